namespace PointCloudForm.Properties
{
    // Impostazioni utente (user.config): la cartella dell'ultimo file di nuvola di punti, dove va
    // la cartella Section3D delle sezioni salvate.
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string last_folder
        {
            get { return ((string)(this["last_folder"])); }
            set { this["last_folder"] = value; }
        }
    }
}
