namespace Gartavo.Properties
{
    using System.Configuration;

    /// <summary>
    /// The program's settings in App.config.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("Host=127.0.0.1;Database=gartavo;Username=gartavo;Password=gartavo")]
        public string ConnectionString
        {
            get { return (string)this["ConnectionString"]; }
        }

        /// <summary>
        /// Where the search, the terminal broadcast and the Loong requests are sent.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("255.255.255.255")]
        public string BroadcastAddress
        {
            get { return (string)this["BroadcastAddress"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("1")]
        public int ShowKQ
        {
            get { return (int)this["ShowKQ"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("1")]
        public int ShowMJ
        {
            get { return (int)this["ShowMJ"]; }
        }

        /// <summary>
        /// The folder the face captures are saved in.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("FacePictures")]
        public string PicturePath
        {
            get { return (string)this["PicturePath"]; }
        }
    }
}
