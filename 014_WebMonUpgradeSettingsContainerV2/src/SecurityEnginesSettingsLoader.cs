/*
 * Reports which security engines and features are switched on, and gathers their settings from the
 * configuration database. Feature flags come from Config items through ConfigDBHelper, and
 * antivirus engine state and Kaspersky options come through AntivirusEnginesDBHelper. Admin
 * notification emails are read from per-feature tables through a SQLiteDbHelper.
 * GetMaliciousNotificationData merges the antiphishing and ThreatTrack notification settings into
 * one record.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    internal class SecurityEnginesSettingsLoader
    {
        private ConfigDBHelper           configHelper;
        private AntivirusEnginesDBHelper antivirusEnginesHelper;
        private SQLiteDbHelper           sqlHelper;

        public SecurityEnginesSettingsLoader(string webmonPath)
        {
            this.configHelper = new ConfigDBHelper(webmonPath);
            this.antivirusEnginesHelper = new AntivirusEnginesDBHelper(webmonPath);
            // A separate ConfigDBHelper supplies the connection string. If the database is missing
            // at construction, this helper is given a null connection string.
            this.sqlHelper = new SQLiteDbHelper(new ConfigDBHelper(webmonPath).ConnectionString);
        }

        public Boolean IsThreatTrackEnabled()
        {
            return configHelper.GetItemBoolValue(Resources.DbItemName_ThreatTrack);
        }

        public Boolean IsAntiphishingEnabled()
        {
            return configHelper.GetItemBoolValue(Resources.DbItemName_Antiphishing);
        }

        public PolicyViolationNotificationData GetMaliciousNotificationData() 
        {
            // If either feature asks for notification, notification is turned on for the merged
            // record: users are notified when antiphishing or ThreatTrack says so, and the same
            // rule applies to admins.
            var notifyUsers = configHelper.GetItemBoolValue(Resources.DbItemName_Antiphishing_NotifyUsers) || configHelper.GetItemBoolValue(Resources.DbItemName_ThreatTrack_NotifyUsers);
            var notifyAdmins = configHelper.GetItemBoolValue(Resources.DbItemName_Antiphishing_NotifyAdmins) || configHelper.GetItemBoolValue(Resources.DbItemName_ThreatTrack_NotifyAdmins);
            // Union with a case-insensitive comparer removes duplicates. The same address spelled
            // in different case in both tables yields one entry, kept in the spelling met first.
            var notifyAdminsList = GetAdminNotificationEmails("tb_AntiphishingNotifications").Union(GetAdminNotificationEmails("tb_ThreatTrackNotifications"), StringComparer.InvariantCultureIgnoreCase);

            return new PolicyViolationNotificationData()
            {
                AdminMessage = Resources.Malicious_Admin_NotificationMessage,
                UserMessage = Resources.Malicious_User_NotificationMessage,
                NotifyAdministrators = notifyAdmins,
                NotifyUsers = notifyUsers,
                AdminNotificationEmails = notifyAdminsList,
            };
        }

        public Boolean IsWebGradeEnabled()
        {
            return configHelper.GetItemBoolValue(Resources.DbItemName_WebGrade);
        }

        public Boolean IsWebGradeOnlineLookupEnabled()
        {
            return configHelper.GetItemBoolValue(Resources.DbItemName_WebGradeOnlineLookup);
        }

        public Boolean IsBitDefenderEnabled()
        {
            return antivirusEnginesHelper.GetAntivirusEngineState(AntivirusEngine.BitDefender);
        }

        public Boolean IsVipreEnabled()
        {
            return antivirusEnginesHelper.GetAntivirusEngineState(AntivirusEngine.Vipre);
        }

        public Boolean IsKasperskyEnabled()
        { 
            return antivirusEnginesHelper.GetAntivirusEngineState(AntivirusEngine.Kaspersky);
        }

        public KasperskyScanningEngineOptions GetKasperskySettings()
        {
            return antivirusEnginesHelper.GetKasperskyAntivirusEngineOptions();
        }

        /// <summary>
        /// The table name is formatted into the SQL text rather than bound as a parameter, so it
        /// must be one of the fixed table names passed in above.
        /// </summary>
        private IList<string> GetAdminNotificationEmails(string tableName)
        {
            string getAdminNotificationsSql = "SELECT email_address FROM {0}";

            IList<string> policyNotificationsUsers = sqlHelper.ReadData<string>(
                  (dataReader) => { return dataReader["email_address"].ToString(); },
                  string.Format(getAdminNotificationsSql, tableName));

            return policyNotificationsUsers;
        }
    }
}
