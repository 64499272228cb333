/*
 * Base for loaders that read policy tables from the configuration database. The base constructor
 * builds an SQLiteDbHelper from ConfigDBHelper's connection string; each subclass constructor then
 * sets the three table names and the default policy GUID. GetPolicies and GetBasePolicyData paste
 * those names into their SQL text, so they only work once a subclass has set them. GetPolicies
 * gives one summary per policy with all of its users merged, and GetBasePolicyData fills a
 * caller's object with one policy's row, users and notification emails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SQLite;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    abstract class BasePolicyLoader
    {
        protected string webmonPath;
        protected SQLiteDbHelper sqlHelper;

        /// <summary>
        /// Policy, user and notification table names. They stay empty until a subclass sets them,
        /// and with empty names the formatted SQL has no table to read.
        /// </summary>
        protected string basePolicyTableName = string.Empty;
        protected string basePolicyUsersTableName = string.Empty;
        protected string basePolicyNotificationsTableName = string.Empty;
        /// <summary>
        /// Compared with each policy id to set IsDefault; it stays Guid.Empty unless a subclass
        /// assigns it.
        /// </summary>
        protected Guid defaultPolicyGuid = Guid.Empty;

        protected BasePolicyLoader(string webmonPath)
        {
            this.webmonPath = webmonPath;

            var dbHelper = new ConfigDBHelper(webmonPath);
            this.sqlHelper = new SQLiteDbHelper(dbHelper.ConnectionString);
        }

        /// <summary>
        /// The inner join returns one row per policy and user pair, so a policy with no user rows
        /// is left out entirely. Both ids are lowercased so a difference in GUID letter case still
        /// joins.
        /// </summary>
        public virtual IEnumerable<PolicySettingsInformation> GetPolicies()
        {
            IList<PolicySettingsInformation> policyList = new List<PolicySettingsInformation>();

            string selectQuery = @"SELECT policies.id, policies.name, policies.enabled, policies.[order], policiesUsers.name as userName, policiesUsers.item_type as userType 
                           FROM {0} as policies
                           INNER JOIN {1} as policiesUsers ON lower(policiesUsers.parent_id) = lower(policies.id)
                           ORDER BY policies.[order] DESC";

            policyList = sqlHelper.ReadData<PolicySettingsInformation>(
                dataReader => new PolicySettingsInformation()
                {
                    ID = dataReader.GetGuid(0),
                    Name = dataReader[1].ToString(),
                    IsActive = string.Compare(dataReader[2].ToString(), bool.TrueString, true) == 0,
                    IsDefault = string.Compare(dataReader.GetGuid(0).ToString(), this.defaultPolicyGuid.ToString(), true) == 0,
                    Order = dataReader.GetInt32(3),
                    Users = new List<UserEntity>
                    {
                        new UserEntity{
                            Value = dataReader[4].ToString(),
                            EntityType = dataReader[5].ToString().ToUserEntityType()
                        }
                    }
                },
                string.Format(selectQuery, this.basePolicyTableName, this.basePolicyUsersTableName));

            // Folds adjacent rows of the same policy into the first one. For example, rows A(u1),
            // A(u2), B(u3) become A with users u1 and u2, and B with u3. Only neighbouring rows
            // are joined, so this relies on each policy's rows coming out next to each other.
            PolicySettingsInformation previousItem = null;
            List<PolicySettingsInformation> itemsToBeChanged = new List<PolicySettingsInformation>();

            foreach (var item in policyList)
            {
                if (previousItem != null && item.ID == previousItem.ID)
                {
                    var newUsers = new List<UserEntity>(previousItem.Users);
                    newUsers.AddRange(item.Users);
                    previousItem.Users = newUsers;
                    itemsToBeChanged.Add(item);
                }
                else
                    previousItem = item;
            }

            // Removal waits until the loop has finished, because removing items during the foreach
            // would break the enumeration.
            foreach (var item in itemsToBeChanged)
                policyList.Remove(item);

            return policyList;
        }

        /// <summary>
        /// Guid.ToString gives lowercase text, and lower(id) on the column makes the match work
        /// whatever case is stored. If no row matches, the caller's object is left as it was.
        /// </summary>
        protected void GetBasePolicyData(BasePolicyData basePolicyData, Guid id)
        {
            IList<BasePolicyData> policyData = sqlHelper.ReadData<BasePolicyData>(
                dataReader => new BasePolicyData()
                {
                    ID = new Guid(dataReader["id"].ToString()),
                    Name = dataReader["name"].ToString(),
                    Description = dataReader["description"].ToString(),
                    IsActive = "true".Equals(dataReader["enabled"].ToString(), StringComparison.InvariantCultureIgnoreCase)
                               ? true : false,
                    PolicyViolationNotification = new PolicyViolationNotificationData()
                    {
                        NotifyUsers = 
                            "true".Equals(dataReader["notify_users"].ToString(), StringComparison.InvariantCultureIgnoreCase)
                               ? true : false,
                        NotifyAdministrators =
                            "true".Equals(dataReader["notify_admins"].ToString(), StringComparison.InvariantCultureIgnoreCase)
                               ? true : false,
                        AdminMessage = dataReader["admin_notification_message"].ToString(),
                        UserMessage = dataReader["user_notification_message"].ToString()
                    }
                },
                string.Format(@"select id, name, description, enabled , notify_users, notify_admins, 
                    admin_notification_message, user_notification_message from {0} where lower(id)='{1}'",
                basePolicyTableName,
                id));

            if (policyData.Count > 0)
            {
                basePolicyData.ID = policyData[0].ID;
                basePolicyData.Name = policyData[0].Name;
                basePolicyData.Description = policyData[0].Description;
                basePolicyData.IsActive = policyData[0].IsActive;
                basePolicyData.PolicyViolationNotification = policyData[0].PolicyViolationNotification;
                // IsDefault is only ever set to true here and never reset to false, so a caller's
                // object keeps any earlier true.
                if (basePolicyData.ID.Equals(defaultPolicyGuid))
                    basePolicyData.IsDefault = true;

                // Users and notification emails are read by the requested id, matched on parent_id
                // in the same lowercased way.
                basePolicyData.Users = sqlHelper.ReadData<UserEntity>(
                    dataReader => new UserEntity
                    {
                        Value = dataReader["name"].ToString(),
                        EntityType = dataReader["item_type"].ToString().ToUserEntityType()
                    },
                    string.Format("select name, item_type from {0} where lower(parent_id)='{1}'",
                    basePolicyUsersTableName,
                    id));

                var notificationEmails = sqlHelper.ReadData<string>(
                    dataReader => dataReader["email_address"].ToString(),
                    string.Format("select email_address from {0} where lower(parent_id)='{1}'",
                    basePolicyNotificationsTableName,
                    id));

                // The emails go onto the notification object that was just copied from the policy
                // row.
                basePolicyData.PolicyViolationNotification.AdminNotificationEmails = notificationEmails;
            }
        }
    }
}
