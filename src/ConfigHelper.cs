using System;
using System.Configuration;
namespace EyesBaby
{
    /// <summary>
    /// 程序设置，保存在程序的配置文件 (EyesBaby.exe.config) 的 appSettings 中，键名与属性名相同。
    /// Each set writes the file at once, so the next start reads what the user chose.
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
