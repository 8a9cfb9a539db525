/*
 * Per-user settings stored as JSON in a "user setting" folder beside the application executable
 * and loaded through JsonSerializeDeserialize.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace DataShared
{
    public class UserSetting
    {
        public static readonly string SettingFileName = "setting.json";
        public static readonly string UserSettingDirectory = Path.Combine(Application.StartupPath, "user setting");
        public static readonly string SettingFilePath = Path.Combine(UserSettingDirectory, SettingFileName);
        /// <summary>
        /// Collections start empty on a new instance, and values absent from the JSON keep these
        /// empty defaults.
        /// </summary>
        public List<string> RecentFolders { get; set; } = new List<string>();
        public Dictionary<string, Dictionary<string, string>> UserInfo { get; set; } = new Dictionary<string, Dictionary<string, string>>();
        public Dictionary<string, Dictionary<string, object>> UserInfoEx { get; set; } = new Dictionary<string, Dictionary<string, object>>();
        public UserSetting()
        {
        }
        /// <summary>
        /// When the JSON lacks this value it defaults to English, the enum's zero, not None.
        /// </summary>
        public LanguageEnum SelectedLanguage { get; set; }
        public LanguageEnum SelectedLanguageEditor { get; set; }
        /// <summary>
        /// Returns null when the settings file does not exist, so callers must supply their own
        /// default.
        /// </summary>
        public static UserSetting GetUserSetting()
        {
            UserSetting setting = null;
            if (File.Exists(SettingFilePath))
            {
                setting = JsonSerializeDeserialize.Deserialize<UserSetting>(SettingFilePath);
            }
            return setting; 
        }
    }
    public enum LanguageEnum
    {
        None = -1,
        English = 0,
        Chinese = 1,
    }
}
