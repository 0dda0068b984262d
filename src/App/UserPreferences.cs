/*
 * Holds per-user preference values and writes each change through to a per-user setting keyed by
 * the server URL and a resource-string name looked up by number. The constructor seeds three flags
 * from AppConfig integers. The other fields start at defaults and are not loaded here. Each setter
 * assigns its backing field before writing, because the write call reads the value back through
 * the property getter. Of these properties, only LoginIDSaveFlag also calls Notice.
 */
using Hardcodet.Wpf.TaskbarNotification;
using Microsoft.Win32;
using System;
using System.Windows;

namespace App
{
    public sealed class UserPreferences : ChartBuilderBase
    {
        /// <summary>
        /// Public field: assigning it directly skips the registry write that the Guid setter
        /// performs.
        /// </summary>
        public string GuidValue;
        private bool _loginIDSaveFlag;
        private bool _autoStart;
        private bool _auto3DayAlarm;
        private bool _autoOrgnExpandAll;
        private bool _autoLogin;
        private string _ReadAlarmDate;
        private string _LoginID;
        private string _LoginPassword;

        public UserPreferences()
        {
            // Any nonzero integer counts as enabled, so a stored 2 yields true and 0 yields false.
            _autoStart = AppConfig.ReadInt(4764) != 0;
            _auto3DayAlarm = AppConfig.ReadInt(4768) != 0;
            _autoLogin = AppConfig.ReadInt(4772) != 0;
            // Empty strings rather than null, so callers reading LoginID or LoginPassword before
            // any assignment get "".
            _LoginID = "";
            _LoginPassword = "";
        }

        public string Guid
        {
            get => GuidValue;
            set
            {
                GuidValue = value;
                // Guid is read after GuidValue was set, so the new value is written.
                RegistryHelper.WriteUserSetting(AppHost.serverUrl, ResourceStrings.Get(21868), Guid);
            }
        }

        public bool LoginIDSaveFlag
        {
            get => _loginIDSaveFlag;
            set
            {
                _loginIDSaveFlag = value;
                RegistryHelper.WriteUserSetting(AppHost.serverUrl, ResourceStrings.Get(750), LoginIDSaveFlag);

                // The change notification is raised after the value is persisted.
                Notice("LoginIDSaveFlag");
            }
        }

        public bool AutoStart
        {
            get => _autoStart;
            set
            {
                _autoStart = value;
                RegistryHelper.WriteUserSetting(AppHost.serverUrl, ResourceStrings.Get(21877), AutoStart);
            }
        }

        public bool Auto3DayAlarm
        {
            get => _auto3DayAlarm;
            set
            {
                _auto3DayAlarm = value;
                RegistryHelper.WriteUserSetting(AppHost.serverUrl, ResourceStrings.Get(800), Auto3DayAlarm);
            }
        }

        public bool AutoOrgnExpandAll
        {
            get => _autoOrgnExpandAll;
            set
            {
                _autoOrgnExpandAll = value;
                RegistryHelper.WriteUserSetting(AppHost.serverUrl, ResourceStrings.Get(21896), AutoOrgnExpandAll);
            }
        }

        public bool AutoLogin
        {
            get => _autoLogin;
            set
            {
                _autoLogin = value;
                RegistryHelper.WriteUserSetting(AppHost.serverUrl, ResourceStrings.Get(781), AutoLogin);
            }
        }

        // 받은 알림클릭 날짜 세팅
        public string ReadAlarmDate
        {
            get => _ReadAlarmDate;
            set
            {
                _ReadAlarmDate = value;
                RegistryHelper.WriteUserSetting(AppHost.serverUrl, ResourceStrings.Get(836), ReadAlarmDate);
            }
        }

        /// <summary>
        /// Unlike the other properties, this value is kept in memory and never written to the user
        /// settings.
        /// </summary>
        public string FileReceivePath { get; set; }

        // 로그인 ID.
        public string LoginID
        {
            get => _LoginID;
            set
            {
                _LoginID = value;
                RegistryHelper.WriteUserSetting(AppHost.serverUrl, ResourceStrings.Get(902), LoginID);
            }
        }

        // 로그인 암호.
        public string LoginPassword
        {
            get => _LoginPassword;
            set
            {
                _LoginPassword = value;
                // The field keeps the value as assigned, while only the AppHost.EncryptText result
                // is written.
                RegistryHelper.WriteUserSetting(AppHost.serverUrl, ResourceStrings.Get(917), AppHost.EncryptText(LoginPassword));
            }
        }
    }
}
