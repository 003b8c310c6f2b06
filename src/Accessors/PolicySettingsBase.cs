/*
 * Reads one session's group policy values from the registry through subclass properties whose
 * getters call FindSetting. FindSetting finds the calling property's PolicySettingAttribute, reads
 * the value under the session key, and converts it to the property's type. Whether a value is kept
 * for later reads or read again on each access depends on its phase and on Locking.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.Win32;

namespace Obrotro.GroupPolicy.Accessors
{
    // Reads the policies that group policy stores in the registry for one session,
    // under HKEY_LOCAL_MACHINE\SOFTWARE\Policies\Obrotro\GroupPolicy\<session>\<Path>.
    public abstract class PolicySettingsBase
    {
        private const string PoliciesKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Policies\Obrotro\GroupPolicy";

        /// <summary>
        /// Keyed by property name; holds only the values FindSetting decides to keep, and the first
        /// value stored for a name is returned from then on.
        /// </summary>
        private readonly Dictionary<string, object> keptSettings = new Dictionary<string, object>();

        protected int? ExplicitSession { get; set; }
        protected Guid? ExplicitSessionKey { get; set; }
        protected LockSetting Locking { get; set; }
        protected CacheSetting Caching { get; set; }

        protected void Init()
        {
            // Preloading calls each marked getter; only values that FindSetting keeps stay cached,
            // so with Locking None only Initial settings are fixed here.
            if (Caching == CacheSetting.Preload)
            {
                foreach (PropertyInfo property in GetType().GetProperties())
                {
                    if (property.IsDefined(typeof(PolicySettingAttribute), false))
                    {
                        property.GetValue(this, null);
                    }
                }
            }
        }

        protected T FindSetting<T>([CallerMemberName] string propertyName = null)
        {
            // The calling property must carry PolicySettingAttribute; otherwise setting is null
            // and the next line throws.
            PolicySettingAttribute setting = (PolicySettingAttribute)Attribute.GetCustomAttribute(GetType().GetProperty(propertyName), typeof(PolicySettingAttribute));
            bool keep = setting.Phase == Phase.Initial || Locking == LockSetting.Lock;
            object value;
            if (!keep || !keptSettings.TryGetValue(propertyName, out value))
            {
                value = ReadSetting<T>(setting);
                if (keep)
                {
                    keptSettings[propertyName] = value;
                }
            }

            return (T)value;
        }

        private string SessionKeyName
        {
            get
            {
                // A GUID key wins over a session id and is written in braces, as the "B" format
                // gives; with neither, the process's own session id is used, so session 2 reads
                // ...\GroupPolicy\2.
                string session = ExplicitSessionKey.HasValue
                    ? ExplicitSessionKey.Value.ToString("B")
                    : (ExplicitSession ?? Process.GetCurrentProcess().SessionId).ToString();
                return PoliciesKey + "\\" + session;
            }
        }

        private T ReadSetting<T>(PolicySettingAttribute setting)
        {
            try
            {
                // A missing value or missing key gives null here, which falls back to Default.
                object stored = Registry.GetValue(SessionKeyName + "\\" + setting.Path, setting.Value, null);
                return ConvertSetting<T>(stored ?? setting.Default);
            }
            catch (Exception)
            {
                // Any failure, in the registry read or in converting the stored value or Default,
                // gives SecureDefault instead.
                return ConvertSetting<T>(setting.SecureDefault);
            }
        }

        private static T ConvertSetting<T>(object value)
        {
            // Convert.ChangeType cannot target an enum type, so enums are built from the stored
            // integer.
            if (typeof(T).IsEnum)
            {
                return (T)Enum.ToObject(typeof(T), value);
            }

            return (T)Convert.ChangeType(value, typeof(T));
        }
    }

    public enum CacheSetting
    {
        // Each setting is read when it is first asked for.
        OnDemand,
        // Init() reads every setting at once.
        Preload,
    }

    public enum LockSetting
    {
        // Absolute settings follow the store.
        None,
        // Every setting keeps the value it was first read with.
        Lock,
    }
}
