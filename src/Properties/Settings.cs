/*
 * One shared instance holds three user-scoped values. Each property reads and writes the store
 * under its own name, so each string key must match its property name. Until a value is saved, the
 * address and options are empty and simulation is on.
 */
using System.Configuration;

namespace Agilent.ModularInstruments.Common.Sfp.Properties
{
    /// <summary>
    /// The user's last connection, read at startup and saved on exit.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that it can be used from more than one thread.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Address
        {
            get { return (string)this["Address"]; }
            set { this["Address"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Options
        {
            get { return (string)this["Options"]; }
            set { this["Options"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool Simulation
        {
            get { return (bool)this["Simulation"]; }
            set { this["Simulation"] = value; }
        }
    }
}
