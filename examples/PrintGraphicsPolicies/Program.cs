using System;
using System.Reflection;
using Obrotro.GroupPolicy.GpfxObjects;

namespace Obrotro.GroupPolicy.Examples
{
    // Prints every graphics policy with its value: for the current session,
    // or for the session whose id is the argument.
    internal static class Program
    {
        private static void Main(string[] args)
        {
            GraphicsAccessors settings;
            if (args.Length > 0)
            {
                // int.Parse throws on an argument that is not a whole number, and only the first
                // argument is read.
                settings = new GraphicsAccessors(int.Parse(args[0]));
            }
            else
            {
                // Initialize may run only once per process; a second call throws
                // InvalidOperationException.
                GraphicsAccessors.Initialize();
                settings = GraphicsAccessors.Settings;
            }

            foreach (PropertyInfo property in typeof(GraphicsAccessors).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                Console.WriteLine("{0} = {1}", property.Name, property.GetValue(settings, null));
            }
        }
    }
}
