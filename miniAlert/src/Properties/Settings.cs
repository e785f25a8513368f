/*
 * Exposes the user-scoped login settings through a single shared instance, Default, which
 * ApplicationSettingsBase stores per user.
 */
using System;
using System.Configuration;

namespace miniAlert.Properties
{
    //用户设置：登录时保存帐户、密码（已加密）、自动登录和服务器地址
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so it can be used from several threads.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Each indexer key must match its property name. Assigned values stay in memory until Save
        /// is called on Default.
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("")]
        public string UserName
        {
            get { return ((string)(this["UserName"])); }
            set { this["UserName"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("")]
        public string Password
        {
            get { return ((string)(this["Password"])); }
            set { this["Password"] = value; }
        }

        /// <summary>
        /// Defaults to false, while the string settings default to empty.
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("False")]
        public bool AutoLogin
        {
            get { return ((bool)(this["AutoLogin"])); }
            set { this["AutoLogin"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("")]
        public string OAUrl
        {
            get { return ((string)(this["OAUrl"])); }
            set { this["OAUrl"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("")]
        public string MailUrl
        {
            get { return ((string)(this["MailUrl"])); }
            set { this["MailUrl"] = value; }
        }
    }
}
