/*
 * Keeps the user-scoped img_folder value in user.config, reached through one shared Default
 * instance.
 */
namespace MissionMgr.Properties
{
    // Impostazioni utente (user.config): l'ultima cartella delle immagini del rilievo.
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that access from different threads is serialized.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The value is an empty string until one has been saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string img_folder
        {
            get { return ((string)(this["img_folder"])); }
            set { this["img_folder"] = value; }
        }
    }
}
