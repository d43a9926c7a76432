using System;
using System.Configuration;
namespace EyesBaby
{
    /// <summary>
    /// The program's settings, kept in the appSettings of its config file (EyesBaby.exe.config)
    /// under keys named like the members. Each set writes the file at once, so the next start reads
    /// what the user chose; each get reads the file, as Mono keeps serving ConfigurationManager's
    /// cached AppSettings after a save.
    /// </summary>
    public static class ConfigHelper
    {
        public static string AutoHideMinute
        {
            get { return GetValue("AutoHideMinute"); }
            set { SetValue("AutoHideMinute", value); }
        }
        public static string AutoShowMinute
        {
            get { return GetValue("AutoShowMinute"); }
            set { SetValue("AutoShowMinute", value); }
        }
        public static bool IsWinMax
        {
            get { return Convert.ToBoolean(GetValue("IsWinMax")); }
            set { SetValue("IsWinMax", value.ToString()); }
        }
        public static bool IsOpenWinScreenAdjust
        {
            get { return Convert.ToBoolean(GetValue("IsOpenWinScreenAdjust")); }
            set { SetValue("IsOpenWinScreenAdjust", value.ToString()); }
        }
        public static string WinForeColor
        {
            get { return GetValue("WinForeColor"); }
            set { SetValue("WinForeColor", value); }
        }

        private static string GetValue(string key)
        {
            return ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings[key].Value;
        }
        private static void SetValue(string key, string value)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings[key].Value = value;
            config.Save(ConfigurationSaveMode.Modified);
        }
    }
}
