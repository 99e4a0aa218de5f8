/*
 * Gives access to the application-scoped settings through a single shared instance wrapped by
 * Synchronized. VerPrefixed reads the configured prefix and yields "V" when none is configured.
 */
using System.Configuration;

namespace CALVIVO.Properties
{
    /// <summary>
    /// 程序设置
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// 版本号前缀
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("V")]
        public string VerPrefixed
        {
            get { return (string)this["VerPrefixed"]; }
        }
    }
}
