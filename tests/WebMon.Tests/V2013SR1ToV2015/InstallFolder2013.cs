/*
 * Creates a throwaway V2013SR1 install tree under the temp folder, registers a local user and
 * group with random suffixes, fills an SQLite configuration.db with policy tables and sample rows,
 * and writes the XML, CSV and PAC settings files beside it. The constructor runs in a fixed order:
 * directories first, then the local principals, then WriteDatabase, then WriteFiles, because the
 * database and the serialized files are written inside the directories made first. Tests then
 * change rows through Exec and Insert, which open a fresh connection on each call against Db.
 * Dispose clears the SQLite connection pools and deletes the tree.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.Linq;
using WebMon.Upgrade.Common;
using V2013 = WebMon.Upgrade.SettingsContainerV2013SR1;

namespace WebMon.Tests.V2013SR1ToV2015
{
    /// <summary>
    /// Builds a V2013SR1 install folder: configuration.db with the tables 014 reads, a policy of
    /// each kind with its users, and the XML files 014 loads.
    /// </summary>
    internal sealed class InstallFolder2013 : IDisposable
    {
        /// <summary>
        /// Stored in the Config table as the value of the Lic_Key item by WriteDatabase.
        /// </summary>
        public const string LicenseKey = "LIC-2013-KEY";
        /// <summary>
        /// Each instance gets its own folder from a new GUID in "N" format (32 hex digits, no
        /// hyphens), so repeated or parallel tests do not share a tree.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "wm2013-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The first six hex characters of a fresh GUID make the account name unique per instance;
        /// Policy writes this same name as the user entry of every policy.
        /// </summary>
        public readonly string User = "bob" + Guid.NewGuid().ToString("N").Substring(0, 6);
        /// <summary>
        /// Built the same way as User; Policy writes it as the group entry of every policy.
        /// </summary>
        public readonly string Group = "Sales" + Guid.NewGuid().ToString("N").Substring(0, 6);
        public InstallFolder2013()
        {
            // Creating Data\Alerting also creates Data, and Interface\App_Data is where Db points,
            // so configuration.db and the settings files have parent folders before WriteDatabase
            // and WriteFiles run.
            Directory.CreateDirectory(Path.Combine(Root, "Data", "Alerting"));
            Directory.CreateDirectory(Path.Combine(Root, "Interface", "App_Data"));
            // A machine context saves the principals to the local account store, so the test
            // process needs rights to create local accounts; the random suffixes keep the names
            // from colliding with accounts that already exist.
            var machine = new PrincipalContext(ContextType.Machine);
            // The user has to exist locally because conversion checks policy users against the
            // directory; PolicyUserMissingFromTheDirectoryGetsNoUserFilter shows that an unknown
            // name gets no UserFilter.
            new UserPrincipal(machine) { SamAccountName = User }.Save();
            new GroupPrincipal(machine) { SamAccountName = Group }.Save();
            WriteDatabase();
            WriteFiles();
        }

        /// <summary>
        /// Computed on each read from Root; SQLite creates the file on the first Exec, since the
        /// connection string does not ask for an existing file.
        /// </summary>
        public string Db { get { return Path.Combine(Root, "Interface", "App_Data", "configuration.db"); } }

        public void Exec(string sql, params object[] values)
        {
            using (var conn = new SQLiteConnection("Data Source=" + Db + ";Version=3;"))
            using (var cmd = new SQLiteCommand(sql, conn))
            {
                conn.Open();
                // Placeholder names come from the index, so the SQL text must use @p0 for the
                // first value, @p1 for the second, and so on.
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                // ExecuteNonQuery runs every statement in the text, which is how the
                // multi-statement CREATE TABLE batch in WriteDatabase runs in a single call.
                cmd.ExecuteNonQuery();
            }
        }

        public void Insert(string table, string columns, params object[] values)
        {
            Exec(string.Format("INSERT INTO {0} ({1}) VALUES ({2})", table, columns,
                string.Join(",", values.Select((v, i) => "@p" + i))), values);
        }

        /// <summary>
        /// These columns are shared by all five policy tables. [order] is bracketed because ORDER
        /// is an SQL keyword. Policy inserts the same nine columns in this order.
        /// </summary>
        private const string PolicyColumns = "id TEXT, name TEXT, description TEXT, enabled TEXT, [order] INTEGER, notify_users TEXT, notify_admins TEXT, admin_notification_message TEXT, user_notification_message TEXT";

        /// <summary>
        /// Inserts one policy row and its companion rows: one user and one group in the table's
        /// Users table, and one notification address in its Notifications table, all linked to id
        /// through parent_id. extraColumns must begin with a comma because it is appended straight
        /// after the fixed column list, and extra supplies its values in the same order. Each
        /// policy is enabled, notifies admins but not users, and takes its description and messages
        /// from name.
        /// </summary>
        private void Policy(string table, string id, string name, int order, string extraColumns = "", params object[] extra)
        {
            // extra is appended after the nine fixed values, so the value count follows the column
            // count; the filtering policy adds three names and three values, twelve in all.
            Insert(table, "id, name, description, enabled, [order], notify_users, notify_admins, admin_notification_message, user_notification_message" + extraColumns,
                new object[] { id, name, name + " policy", "True", order, "False", "True", "admin " + name, "user " + name }.Concat(extra).ToArray());
            Insert(table + "Users", "parent_id, name, item_type", id, User, "user");
            Insert(table + "Users", "parent_id, name, item_type", id, Group, "group");
            Insert(table + "Notifications", "parent_id, email_address", id, "admin@example.org");
        }

        private void WriteDatabase()
        {
            // Each policy table gets the base columns, its own extra columns, and Users and
            // Notifications tables named by suffixing the policy table name. Policy depends on
            // those suffixed names.
            foreach (var policyTable in new[] { "tb_WebFilteringPolicies", "tb_BrowsingPolicies", "tb_DownloadControlPolicies", "tb_StreamingMediaPolicies", "tb_VirusScanningPolicies" })
            {
                // Download control and virus scanning get no extra columns, so their Policy calls
                // pass none.
                var extra = policyTable == "tb_WebFilteringPolicies" ? ", rule_schedule TEXT, reputation_enabled TEXT, reputation_index INTEGER"
                    : policyTable == "tb_BrowsingPolicies" ? ", bw_threshold INTEGER, time_threshold INTEGER, period TEXT"
                    : policyTable == "tb_StreamingMediaPolicies" ? ", rule_schedule TEXT" : "";
                Exec("CREATE TABLE " + policyTable + " (" + PolicyColumns + extra + ")");
                Exec("CREATE TABLE " + policyTable + "Users (parent_id TEXT, name TEXT, item_type TEXT)");
                Exec("CREATE TABLE " + policyTable + "Notifications (parent_id TEXT, email_address TEXT)");
            }
            // The remaining tables are created in one multi-statement call. Several of them, such
            // as tb_WhitelistTempItems and scrule_denied, get no rows here.
            Exec(@"CREATE TABLE Config (Item TEXT, Value TEXT);
                CREATE TABLE tb_NotificationEmailList (email_address TEXT);
                CREATE TABLE tb_AntiphishingNotifications (email_address TEXT);
                CREATE TABLE tb_ThreatTrackNotifications (email_address TEXT);
                CREATE TABLE tb_AntivirusEngines (id TEXT, check_hours INTEGER, check_for_updates TEXT, notify_updates_success TEXT, enabled TEXT, suspicious TEXT, corrupted TEXT, hidden TEXT);
                CREATE TABLE tb_FileTypes (filetype_id INTEGER, name TEXT, description TEXT, contenttype TEXT);
                CREATE TABLE tb_WebFilteringPoliciesCategories (parent_id TEXT, category TEXT, action INTEGER, priority INTEGER);
                CREATE TABLE scrule_denied (ruleID TEXT, url TEXT);
                CREATE TABLE scrule_allowed (ruleID TEXT, url TEXT);
                CREATE TABLE tb_BrowsingPoliciesCategories (parent_id TEXT, cat_url TEXT, type TEXT);
                CREATE TABLE tb_BrowsingPoliciesExcludedSites (parent_id TEXT, url TEXT);
                CREATE TABLE tb_DownloadControlPoliciesFileTypes (parent_id TEXT, filetype_id INTEGER, action INTEGER);
                CREATE TABLE tb_DownloadControlPoliciesContentTypes (parent_id TEXT, contenttype TEXT, description TEXT, action INTEGER);
                CREATE TABLE tb_StreamingMediaPoliciesIncluded (ruleID TEXT, url TEXT);
                CREATE TABLE tb_StreamingMediaPoliciesExcluded (ruleID TEXT, url TEXT);
                CREATE TABLE tb_StreamingMediaPoliciesActions (parent_id TEXT, mediatype_id INTEGER, action INTEGER, stream_classification TEXT);
                CREATE TABLE tb_VirusScanningPoliciesFileTypes (parent_id TEXT, filetype_id INTEGER, action INTEGER, use_bitdefender TEXT, use_kaspersky TEXT, use_norman TEXT, show_downloadcontrolwindow TEXT);
                CREATE TABLE tb_VirusScanningPoliciesContentTypes (parent_id TEXT, contenttype TEXT, description TEXT, action INTEGER, use_bitdefender TEXT, use_kaspersky TEXT, use_norman TEXT, show_downloadcontrolwindow TEXT);
                CREATE TABLE tb_BlacklistItems (name TEXT, item_type TEXT);
                CREATE TABLE tb_WhitelistPermItems (name TEXT, item_type TEXT);
                CREATE TABLE tb_WhitelistTempItems (grant_name TEXT, grant_type TEXT, access TEXT, ttl TEXT);");

            // The flat array alternates item and value. Pairing each element with its index and
            // grouping by index / 2 makes two-element groups, whose First is the item and Last is
            // the value. For example, indexes 0 and 1 both give key 0, so the first row is
            // (Lic_Key, LicenseKey). An odd-length array would leave a final group of one,
            // inserted with the same string as both item and value.
            foreach (var item in new[] { "Lic_Key", LicenseKey, "Notifications_Smtp_Server", "smtp.example.org", "Notifications_Smtp_Port", "25",
                "Notifications_Email_Address", "webmon@example.org", "Antiphishing", "Enabled", "ThreatTrack_Notify_Admins", "Enabled",
                "General_Data_Retention_Days", "30", "Webgrade_Database", "Enabled" }.Select((v, i) => new { v, i }).GroupBy(x => x.i / 2))
            {
                Insert("Config", "Item, Value", item.First().v, item.Last().v);
            }
            Insert("tb_NotificationEmailList", "email_address", "ops@example.org");
            // Three engine rows, each with check_hours 2; only kaspersky gets enabled set to True.
            foreach (var engine in new[] { "bitdefender", "kaspersky", "norman" })
            {
                Insert("tb_AntivirusEngines", "id, check_hours, check_for_updates, notify_updates_success, enabled, suspicious, corrupted, hidden",
                    engine, 2, "True", "False", engine == "kaspersky" ? "True" : "False", "True", "False", "False");
            }
            // The download and virus-scanning policies below refer to this row by filetype_id 5.
            Insert("tb_FileTypes", "filetype_id, name, description, contenttype", 5, "Executable", "Programs", "application/x-msdownload");
            Insert("tb_BlacklistItems", "name, item_type", "bad.example.com", "site");
            Insert("tb_WhitelistPermItems", "name, item_type", "good.example.com", "site");

            // The extra values fill rule_schedule with an empty string, reputation_enabled with
            // True and reputation_index with 40.
            Policy("tb_WebFilteringPolicies", "11111111-0000-0000-0000-000000000001", "Filtering", 1, ", rule_schedule, reputation_enabled, reputation_index", "", "True", 40);
            // The filtering policy gets two category rows: "any" with action 0 and priority 0, and
            // Gambling with action 2 and priority 1. Tests change Gambling's action or add rows
            // alongside these.
            Insert("tb_WebFilteringPoliciesCategories", "parent_id, category, action, priority", "11111111-0000-0000-0000-000000000001", "any", 0, 0);
            Insert("tb_WebFilteringPoliciesCategories", "parent_id, category, action, priority", "11111111-0000-0000-0000-000000000001", "Gambling", 2, 1);
            // The bandwidth threshold is 10 * 1024 * 1024 = 10,485,760, time_threshold is -1, and
            // the period is day; BrowsingLimitsKeepTheirUnits overwrites all three.
            Policy("tb_BrowsingPolicies", "22222222-0000-0000-0000-000000000002", "Browsing", 2, ", bw_threshold, time_threshold, period", 10 * 1024 * 1024, -1, "day");
            Insert("tb_BrowsingPoliciesCategories", "parent_id, cat_url, type", "22222222-0000-0000-0000-000000000002", "videos.example.com", "site");
            // The Downloads policy links file type 5 with action 2 and a custom content type with
            // action 3. UnknownDownloadActionCodeLeavesDownloadPoliciesOut rewrites that content
            // type action.
            Policy("tb_DownloadControlPolicies", "33333333-0000-0000-0000-000000000003", "Downloads", 3);
            Insert("tb_DownloadControlPoliciesFileTypes", "parent_id, filetype_id, action", "33333333-0000-0000-0000-000000000003", 5, 2);
            Insert("tb_DownloadControlPoliciesContentTypes", "parent_id, contenttype, description, action", "33333333-0000-0000-0000-000000000003", "application/x-custom", "Custom", 3);
            // A second download policy with order 10001, tied only to file type 37, which is added
            // on the next line with an empty contenttype.
            Policy("tb_DownloadControlPolicies", "44444444-0000-0000-0000-000000000004", "Messaging", 10001);
            Insert("tb_FileTypes", "filetype_id, name, description, contenttype", 37, "Streaming", "Streaming media", "");
            Insert("tb_DownloadControlPoliciesFileTypes", "parent_id, filetype_id, action", "44444444-0000-0000-0000-000000000004", 37, 2);
            // The virus-scanning policy gets a file type 5 row using only bitdefender, and a
            // content type row with show_downloadcontrolwindow set to True.
            Policy("tb_VirusScanningPolicies", "55555555-0000-0000-0000-000000000005", "Scanning", 4);
            Insert("tb_VirusScanningPoliciesFileTypes", "parent_id, filetype_id, action, use_bitdefender, use_kaspersky, use_norman, show_downloadcontrolwindow",
                "55555555-0000-0000-0000-000000000005", 5, 1, "True", "False", "False", "False");
            Insert("tb_VirusScanningPoliciesContentTypes", "parent_id, contenttype, description, action, use_bitdefender, use_kaspersky, use_norman, show_downloadcontrolwindow",
                "55555555-0000-0000-0000-000000000005", "application/x-custom", "Custom", 0, "False", "False", "False", "True");
        }

        /// <summary>
        /// DatabaseSettings, AuthenticationSettings and the report files are written with
        /// DataContractSerializerUtility. The alert list, proxy configuration, search-term settings
        /// and category groups are written with Serializer.SerializeObject, and two plain text
        /// files follow. Each path lies under Data, Data\Alerting, Interface\App_Data or Root, all
        /// of which the constructor created.
        /// </summary>
        private void WriteFiles()
        {
            var data = Path.Combine(Root, "Data");
            new DataContractSerializerUtility<V2013.DatabaseSettings>().Serialize(new V2013.DatabaseSettings
            {
                DatabaseType = V2013.DatabaseType.MsSql, DatabaseName = "WebMonReports", SQLServerAddress = "sql.example.org",
                AuthentificationType = V2013.AuthentificationType.SQLServerAuthentification, UserName = "sa"
            }, Path.Combine(data, "DatabaseSettings.xml"));
            new DataContractSerializerUtility<V2013.AuthenticationSettings>().Serialize(new V2013.AuthenticationSettings
            {
                Enabled = true, AuthorizationRulesList = new List<V2013.AuthorizationRuleSettings>()
            }, Path.Combine(data, "AuthenticationSettings.xml"));
            // One alert is added for each of the two types. Each is per user and daily, covers
            // Gambling, and has a bandwidth of 1024 * 1024 = 1,048,576 bytes. Names come from the
            // enum's ToString, for example "BandwithAlertSettings alert", which RulesTests look up
            // by name.
            var alerts = new V2013.ActionAlertsSettingsList();
            foreach (var type in new[] { V2013.ActionAlertType.AccessedCategoriesAlertSettings, V2013.ActionAlertType.BandwithAlertSettings })
            {
                alerts.ActionAlerts.Add(new V2013.ActionAlertSettings
                {
                    Name = type + " alert", Enabled = true, AlertType = type, MonitoringType = V2013.AlertMonitoringType.PerUser,
                    TimeIntervalType = V2013.TimeIntervalType.Daily, Categories = new List<string> { "Gambling" },
                    ContentTypes = new List<V2013.ContentType>(), AlertEmailAddresses = new List<string> { "admin@example.org" },
                    ExcludedUsers = new List<V2013.UserEntity>(), Bandwidth = new V2013.AlertBandwidth { BytesDownloaded = 1024 * 1024 }
                });
            }
            Serializer.SerializeObject(alerts, Path.Combine(data, "Alerting", "AlertsSettings.xml"));
            Serializer.SerializeObject(new V2013.ProxyConfiguration
            {
                ProxyInterface = "0.0.0.0", PortNumber = 8181, AuthenticationType = "None", UseProxyAsIP = true,
                ChainedProxyName = "upstream.example.org", ChainedProxyPort = 3128
            }, Path.Combine(Root, "Interface", "App_Data", "ProxyConfig.xml"));
            Serializer.SerializeObject(new V2013.SearchTermsMonitoringSettings { Enabled = true, ExcludedUsers = new List<V2013.UserEntity>() },
                Path.Combine(data, "SearchTermsMonitoringSettings.xml"));
            // One category type holding three categories; Gambling and Adult Content match the
            // category names used in the policy rows and in RulesTests.
            Serializer.SerializeObject(new V2013.CategoryTypesXML
            {
                CategoryTypes = new List<V2013.CategoryTypeXML>
                {
                    new V2013.CategoryTypeXML { ID = 1, Name = "General", Categories = new List<V2013.CategoryXML>
                    {
                        new V2013.CategoryXML { ID = 1, Name = "Unavailable", BCValue = 0 },
                        new V2013.CategoryXML { ID = 2, Name = "Gambling", BCValue = 12 },
                        new V2013.CategoryXML { ID = 3, Name = "Adult Content", BCValue = 13 }
                    } }
                }
            }, Path.Combine(Root, "SiteCategoryGroups.xml"));
            // The CSV holds only its header line, with no application rows.
            File.WriteAllText(Path.Combine(data, "applicationlist.csv"), "GUIDString,Name,Description,Category,ProductivityIndex,Risk,PluginName\n");
            File.WriteAllText(Path.Combine(Root, "proxypac.pac"), "function FindProxyForURL(url, host) { return \"DIRECT\"; }");

            // The include filter lists the lowercase file type id "html";
            // ReportFileTypesAndAllUsersHourlyAlertsAreConverted expects it back as "Html".
            var filter = new V2013.ReporterBasicDataFilter { Action = V2013.ActionType.Allowed, FileTypeIds = new List<string> { "html" } };
            new DataContractSerializerUtility<V2013.ReportData>().Serialize(new V2013.ReportData
            {
                reportId = "TopSites", templateId = "TopSites", reportTitle = "Top sites", ReportType = V2013.ReportType.Activity,
                ActionType = V2013.ActionType.Allowed, RecordSetLimit = 50,
                ReporterDataFilter = new V2013.ReporterDataFilter { DateRange = new V2013.DateRange(), Include = filter, Exclude = new V2013.ReporterBasicDataFilter { FileTypeIds = new List<string>() } },
                ScheduledSettings = new V2013.ScheduledSettings { ScheduleReportDistributions = new List<V2013.ScheduleReportDistribution>() }
            }, Path.Combine(data, "Report_TopSites.xml"));
            // Reports.xml holds an empty list of entries.
            new DataContractSerializerUtility<List<V2013.ReportEntry>>().Serialize(new List<V2013.ReportEntry>(), Path.Combine(data, "Reports.xml"));
        }

        /// <summary>
        /// ClearAllPools releases pooled SQLite connections that may still hold configuration.db
        /// open, so the recursive delete can remove it. An IOException from the delete is caught
        /// and ignored, so a leftover file does not make Dispose throw.
        /// </summary>
        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }
}
