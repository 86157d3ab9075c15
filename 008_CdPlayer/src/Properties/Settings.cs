/*
 * Holds read-only, application-scoped settings for the catalogue and credits addresses. The
 * attribute defaults apply when the config file has no value, and Default is one shared
 * synchronized instance.
 */
using System.Configuration;

namespace CdPlayer.Properties
{
    // the addresses of the catalogue and of the credits, from cdplayer.exe.config
    public sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [ApplicationScopedSetting]
        [DefaultSettingValue("https://www.tutorialhost.example/tutorials/video_data.txt")]
        public string datafile => (string)this["datafile"];

        [ApplicationScopedSetting]
        [DefaultSettingValue("https://www.tutorialhost.example/tutorials/credits.txt")]
        public string credits => (string)this["credits"];
    }
}
