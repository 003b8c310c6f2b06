namespace Obrotro.GroupPolicy.Accessors
{
    // Marks a property of a PolicySettingsBase class as the accessor of one policy value.
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public sealed class PolicySettingAttribute : System.Attribute
    {
        /// <summary>
        /// Initial values are kept after the first read. Absolute ones are read on every access
        /// unless Locking is Lock.
        /// </summary>
        public Phase Phase { get; set; }

        // The key under the session's policy key, and the value's name in it.
        public string Path { get; set; }
        public string Value { get; set; }

        // Taken when no value is stored, and when the stored value cannot be read.
        public object Default { get; set; }
        /// <summary>
        /// An unreadable value gives this rather than Default, so the two may differ, as they do
        /// for TWAINRedirectionEnable.
        /// </summary>
        public object SecureDefault { get; set; }
    }

    public enum Phase
    {
        // The value in force now, read anew on each access.
        Absolute,
        // The value the session began with, read once and kept.
        Initial,
    }
}
