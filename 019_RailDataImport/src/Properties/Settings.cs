/*
 * User-scoped settings of the import window, kept by ApplicationSettingsBase in user.config. Every
 * caller shares the one instance returned by Default. Each property is a typed wrapper over the
 * settings indexer under its own name. The strings default to empty and mindelta defaults to 0.
 * Values set through the setters stay in memory until Save is called on the instance.
 */
namespace RailDataImport.Properties
{
    // Impostazioni utente della finestra di importazione (user.config): cartella dell'ultimo file,
    // piani quotati e soglia di sopraelevazione.
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that access from several threads is serialised.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string curDir
        {
            get { return ((string)(this["curDir"])); }
            set { this["curDir"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string leftlayer
        {
            get { return ((string)(this["leftlayer"])); }
            set { this["leftlayer"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string centerlayer
        {
            get { return ((string)(this["centerlayer"])); }
            set { this["centerlayer"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string rightlayer
        {
            get { return ((string)(this["rightlayer"])); }
            set { this["rightlayer"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double mindelta
        {
            // The indexer returns object, and the cast needs the stored value to be a double, as
            // declared.
            get { return ((double)(this["mindelta"])); }
            set { this["mindelta"] = value; }
        }
    }
}
