namespace DalteLin.Properties
{
    /// <summary>
    /// User settings of the program: the session box values that SaveSettings and LoadSettings (frmMain.FilesAndSettings.cs) keep.
    /// </summary>
    internal sealed partial class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string grpSessionValues
        {
            get { return (string)this["grpSessionValues"]; }
            set { this["grpSessionValues"] = value; }
        }
    }
}
