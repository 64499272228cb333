using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using WebMon.Tests.V2013SR1ToV2015;
using WebMon.Upgrade.Common;
using WebMon.Upgrade.Core;
using WMCfgUpgradeTool;
using Xunit;
using V11 = WebMon.Upgrade.SettingsContainerV11;
using V2015 = WebMon.Upgrade.SettingsContainerV2015;
using V2015SR2 = WebMon.Upgrade.SettingsContainerV2015SR2;
using V2016 = WebMon.Upgrade.SettingsContainerV2016;

namespace WebMon.Tests.UpgradeTool
{
    /// <summary>
    /// The upgrade tool on install folders that each test makes: started as the installer starts it
    /// (the exe under mono) or through DBUpgrader, which the program's Main constructs.
    /// </summary>
    public class UpgradeToolTests
    {
        static readonly SettingsVersion[] Steps = { SettingsVersion.V2013SR1, SettingsVersion.V2015, SettingsVersion.V2015SR2, SettingsVersion.V2015SR3, SettingsVersion.V2016, SettingsVersion.V2016SR1 };

        StringWriter log;

        static string NewInstall(params string[] sql)
        {
            var root = Path.Combine(Path.GetTempPath(), "wmtool-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "Interface", "App_Data"));
            Directory.CreateDirectory(Path.Combine(root, "Data"));
            if (sql.Length > 0) Exec(Db(root), sql);
            return root;
        }

        static string Db(string root, string name = "configuration.db")
        {
            return Path.Combine(root, "Interface", "App_Data", name);
        }

        static void Exec(string file, params string[] sql)
        {
            using (var conn = new SQLiteConnection("Data Source=" + file + ";Version=3"))
            {
                conn.Open();
                foreach (var s in sql)
                    using (var cmd = new SQLiteCommand(s, conn)) cmd.ExecuteNonQuery();
            }
        }

        static List<string> Query(string root, string sql, params object[] values)
        {
            var rows = new List<string>();
            using (var conn = new SQLiteConnection("Data Source=" + Db(root) + ";Version=3"))
            using (var cmd = new SQLiteCommand(sql, conn))
            {
                conn.Open();
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read()) rows.Add(Convert.ToString(reader[0]));
            }
            return rows;
        }

        static string Config(string root, string item)
        {
            return Query(root, "SELECT Value FROM Config WHERE Item = @p0", item).Single();
        }

        /// <summary>Runs DBUpgrader as Main does (the folder ends in a backslash) and returns the settings steps it launched.</summary>
        List<SettingsVersion> Run(string root, string key = "", bool upgrade = false, string oldBuild = "")
        {
            log = new StringWriter();
            var listener = new TextWriterTraceListener(log);
            Trace.Listeners.Add(listener);
            try
            {
                new DBUpgrader(key, "", "", "", "", upgrade, root + "\\", "11.0", "1100", "", false, oldBuild);
            }
            finally
            {
                Trace.Listeners.Remove(listener);
                SQLiteConnection.ClearAllPools();
            }
            return Regex.Matches(log.ToString(), @"Upgrader from (\w+) was launched").Cast<Match>()
                .Select(m => (SettingsVersion)Enum.Parse(typeof(SettingsVersion), m.Groups[1].Value)).ToList();
        }

        static void RunExe(params string[] args)
        {
            var start = new ProcessStartInfo("mono", "\"" + Exe() + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = Process.Start(start))
            {
                process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(120000));
            }
        }

        static string Exe([CallerFilePath] string source = "")
        {
#if DEBUG
            const string configuration = "Debug";
#else
            const string configuration = "Release";
#endif
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", "..", "..", "005_WMCfgUpgradeTool", "bin", configuration, "net48", "WMCfgUpgradeTool.exe"));
        }

        [Theory]
        [InlineData("/sourcepath=")]
        [InlineData("/destinationpath=")]
        public void FreshInstallStartedAsExeGetsTablesDefaultsAndVersionRows(string pathArgument)
        {
            var root = NewInstall("CREATE TABLE Config (Item TEXT, Value TEXT)");

            RunExe(pathArgument + root, "/version=11.0", "/build=1100");

            Assert.Equal("20130131", Config(root, "DB_Version"));
            Assert.Equal("11.0", Config(root, "Version"));
            Assert.Equal("1100", Config(root, "Version_Build"));
            Assert.Equal("Evaluation", Config(root, "Lic_Key"));
            Assert.Contains("127.0.0.1", Query(root, "SELECT name FROM tb_AdministrativeAccessControl"));
            Assert.NotEmpty(Query(root, "SELECT category FROM tb_WebFilteringPoliciesCategories"));
            Assert.Contains("Facebook Apps", Query(root, "SELECT name FROM tb_FileTypes"));
            Assert.True(File.Exists(Db(root, "quarantine.db")));
            Assert.True(File.Exists(Path.Combine(root, "Data", "FilterRules.xml")));
        }

        [Fact]
        public void DatabaseAt20100412IsSteppedTo20130131()
        {
            const string imPolicy = "A661C127-84AB-4b1d-9C6B-F2179BB0DA16";
            var root = NewInstall(
                "CREATE TABLE Config (Item TEXT, Value TEXT)",
                "INSERT INTO Config VALUES ('DB_Version', '20100412'), ('Version', '6.0'), ('Version_Build', '600'), ('Lic_Key', 'Evaluation')",
                "CREATE TABLE tb_DownloadControlPolicies (id TEXT, name TEXT, [order] INTEGER)",
                "CREATE TABLE tb_DownloadControlPoliciesFileTypes (parent_id TEXT, filetype_id INTEGER, action INTEGER)",
                "CREATE TABLE tb_VirusScanningPolicies (id TEXT)",
                "CREATE TABLE tb_VirusScanningPoliciesFileTypes (parent_id TEXT, filetype_id INTEGER, action INTEGER, use_bitdefender TEXT, use_kaspersky TEXT, use_norman TEXT, show_downloadcontrolwindow TEXT)",
                "CREATE TABLE tb_FileTypes (filetype_id TEXT, contenttype TEXT, name TEXT, description TEXT)",
                "CREATE TABLE tb_WebFilteringPolicies (id TEXT)",
                "CREATE TABLE tb_WhitelistPermItems (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, item_type TEXT)",
                "INSERT INTO tb_DownloadControlPolicies VALUES ('{" + imPolicy + "}', 'IM', 10000)",
                "INSERT INTO tb_DownloadControlPoliciesFileTypes VALUES ('{" + imPolicy + "}', 33, 1)");

            Run(root);

            Assert.Equal("20130131", Config(root, "DB_Version"));
            Assert.Equal("11.0", Config(root, "Version"));
            Assert.Equal("1", Config(root, "RemoteFilteringFileVersion"));
            Assert.Subset(new HashSet<string>(Query(root, "SELECT name FROM tb_FileTypes")), new HashSet<string> { "Silverlight", "Facebook Apps", "Google Plus", "Twitter", "Social Other" });
            Assert.Equal(new[] { imPolicy + " Default IM / Social Control Policy" }, Query(root, "SELECT id || ' ' || name FROM tb_DownloadControlPolicies"));
            Assert.Equal(new[] { "44", "45", "46", "47" }, Query(root, "SELECT filetype_id FROM tb_DownloadControlPoliciesFileTypes WHERE parent_id = @p0 AND filetype_id >= 44 ORDER BY 1", imPolicy));
            Assert.Empty(Query(root, "SELECT parent_id FROM tb_DownloadControlPoliciesFileTypes WHERE parent_id LIKE '{%'"));
        }

        [Fact]
        public void FreshInstallKeepsOneRowPerSocialFileType()
        {
            var root = NewInstall("CREATE TABLE Config (Item TEXT, Value TEXT)");

            Run(root);

            Assert.Equal(new[] { "44", "45", "46", "47" }, Query(root, "SELECT filetype_id FROM tb_DownloadControlPoliciesFileTypes WHERE filetype_id >= 44 ORDER BY 1"));
        }

        // The legacy tables and columns that the tool's SELECTs read from avapicfg.mdb.
        const string LegacyTables = "tb_accesspermission(item_value,item_type);tb_alerting(sender,smtpserver,smtpport);tb_alerting_emails(email_address);" +
            "tb_antiphishing(check_hours,check_for_updates,notify_updates_successful,enabled,notify_users,notify_admins,admin_notification_message,user_notification_message);" +
            "tb_antiphishing_notifications(email_address);tb_av_bitdefender(check_hours,check_for_updates,notify_updates_successful,enabled);" +
            "tb_av_kaspersky(check_hours,check_for_updates,notify_updates_successful,enabled,suspicious,corrupted,hidden);tb_av_norman(check_hours,check_for_updates,notify_updates_successful,enabled);" +
            "tb_blacklistitem(id,item_value,item_type);tb_whitelistpermitem(id,item_value,item_type);tb_whitelisttempitem(id,grant_value,grant_type,access,ttl);" +
            "tb_dcrules(id,name,description,enabled,order,notify_users,notify_admins,admin_notification_message,user_notification_message);" +
            "tb_vsrules(id,name,description,enabled,order,notify_users,notify_admins,admin_notification_message,user_notification_message);" +
            "tb_scrules(id,name,description,enabled,order,notify_users,notify_admins,admin_notification_message,user_notification_message,rule_schedule);" +
            "tb_dcrule_contenttypes(parent_id,content_type,description,action);tb_vsrule_contenttypes(parent_id,content_type,description,action,av_bitdefender,av_kaspersky,av_norman,dcwindow);" +
            "tb_dcrule_filetypes(parent_id,file_type_id,action);tb_vsrule_filetypes(parent_id,file_type_id,action,av_bitdefender,av_kaspersky,av_norman,dcwindow);" +
            "tb_dcrule_notifications(parent_id,email_address);tb_scrule_notifications(parent_id,email_address);tb_vsrule_notifications(parent_id,email_address);" +
            "tb_dcrule_users(parent_id,item_value,item_type);tb_scrule_users(parent_id,item_value,item_type);tb_vsrule_users(parent_id,item_value,item_type);" +
            "tb_filetypes(file_type,content_type,name,description);tb_general(serial,temp_rules_ttl,cache_hours,retain_days);tb_reportpack(enabled,sqladdress,dbname,sqlusername);" +
            "tb_scrule_categories(parent_id,categories,action,priority);tb_webfiltering(check_hours,check_for_updates,notify_updates_successful,enabled)";

        [Fact]
        public void UpgradeOfAnOldDatabaseImportsTheLegacyTablesThroughTheJetStandIn()
        {
            // Databases older than 20090722 have no DB_Version row.
            var root = NewInstall("CREATE TABLE Config (Item TEXT, Value TEXT)", "INSERT INTO Config VALUES ('Lic_Key', 'OLD-KEY')");
            Exec(Db(root, "avapicfg.mdb"), LegacyTables.Split(';').Select(t => Regex.Replace(t, @"^(\w+)\((.*)\)$",
                m => "CREATE TABLE " + m.Groups[1].Value + " ([" + m.Groups[2].Value.Replace(",", "],[") + "])")).Concat(new[]
            {
                "INSERT INTO tb_accesspermission VALUES ('10.0.0.5', '3')",
                "INSERT INTO tb_alerting VALUES ('webmon@example.org', 'smtp.example.org', '25')",
                "INSERT INTO tb_blacklistitem VALUES (7, 'bad.example.com', '6')",
                "INSERT INTO tb_dcrules VALUES ('{D0000000-0000-0000-0000-000000000001}', 'Legacy downloads', 'old', 'True', 3, 'False', 'True', 'a', 'u')",
                "INSERT INTO tb_dcrule_users VALUES ('{D0000000-0000-0000-0000-000000000001}', 'bob', '1')",
            }).ToArray());

            Run(root, upgrade: true);

            Assert.Equal("20130131", Config(root, "DB_Version"));
            Assert.Equal("1100", Config(root, "Version_Build"));
            Assert.Equal("OLD-KEY", Config(root, "Lic_Key"));
            Assert.Equal("smtp.example.org", Config(root, "Notifications_Smtp_Server"));
            Assert.Equal(new[] { "10.0.0.5 ip" }, Query(root, "SELECT name || ' ' || item_type FROM tb_AdministrativeAccessControl"));
            Assert.Equal(new[] { "7 bad.example.com site" }, Query(root, "SELECT id || ' ' || name || ' ' || item_type FROM tb_BlacklistItems"));
            Assert.Equal(new[] { "D0000000-0000-0000-0000-000000000001 Legacy downloads" }, Query(root, "SELECT id || ' ' || name FROM tb_DownloadControlPolicies"));
            Assert.Equal(new[] { "D0000000-0000-0000-0000-000000000001 bob user" }, Query(root, "SELECT parent_id || ' ' || name || ' ' || item_type FROM tb_DownloadControlPoliciesUsers"));
        }

        // On a current database (stamped past the last step) no step and no conversion runs, so only the key is written.
        [Theory]
        [InlineData("K-7788-XY", true)]
        [InlineData("evaluation", false)]
        public void LicenceKeyIsStoredUnlessEvaluation(string key, bool stored)
        {
            var root = NewInstall("CREATE TABLE Config (Item TEXT, Value TEXT)", "INSERT INTO Config VALUES ('DB_Version', '20140101'), ('Lic_Key', 'Evaluation')");

            Assert.Empty(Run(root, key));

            var file = Path.Combine(root, "Data", "Licensing.xml");
            Assert.Equal(stored, File.Exists(file));
            if (stored)
            {
                Assert.Contains(key, File.ReadAllText(file));
                Assert.Equal(key, Config(root, "Lic_Key"));
            }
            else
            {
                Assert.Equal("evaluation", Config(root, "Lic_Key"), ignoreCase: true);
            }
        }

        [Fact]
        public void V2013SR1InstallEndsWithV11SettingsAfterEveryStep()
        {
            using (var folder = new InstallFolder2013())
            {
                folder.Insert("Config", "Item, Value", "DB_Version", "20130131");
                folder.Insert("tb_WebFilteringPoliciesCategories", "parent_id, category, action, priority", "11111111-0000-0000-0000-000000000001", "News", 2, 1);
                foreach (var name in new[] { "SiteCategoryGroups.xml", "SiteCategoryMapping.xml" })
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name), Path.Combine(folder.Root, name), true);

                Assert.Equal(string.Join(",", Steps), string.Join(",", Run(folder.Root, oldBuild: "20130910")));
                Assert.DoesNotContain("Error while trying", log.ToString());

                var settings = new V11.SettingsContainer();
                settings.LoadFromPath(folder.Root);
                Assert.Subset(new HashSet<string>(settings.Data.Policies.Select(p => p.RuleInfo.Name)), new HashSet<string> { "Filtering - block", "Downloads", "Blacklist" });
                Assert.Equal(InstallFolder2013.LicenseKey, settings.Data.Licensing.LicenseKey);
                var block = (V11.Rule)settings.Data.Policies.Single(p => p.RuleInfo.Name == "Filtering - block");
                Assert.Subset(new HashSet<string>(block.Destination.OfType<V11.WebCategoryFilter>().Select(f => f.Category.Name)), new HashSet<string> { "Gambling", "News" });
            }
        }

        // The key the tool stores (under the one data-contract namespace) is read by every container of the chain.
        [Fact]
        public void NewKeyReachesV11FromAV2016Folder()
        {
            var root = NewInstall();
            var old = new V2016.SettingsContainer();
            old.Data.Licensing = new V2016.Licensing { LicenseKey = "OLDKEY" };
            old.SaveToPath(root, SettingsOptions.AllSettings);

            Run(root, "NEWKEY", oldBuild: "20160301");

            var settings = new V11.SettingsContainer();
            settings.LoadFromPath(root);
            Assert.Equal("NEWKEY", settings.Data.Licensing.LicenseKey);
        }

        [Fact]
        public void InfoModalFlagsOfV2015SR2ReachV11()
        {
            var root = NewInstall();
            var old = new V2015SR2.SettingsContainer();
            old.Data.InfoModalFlags = new V2015SR2.InfoModalFlags { ShowWarningForBlacklist = true, Version = 7 };
            old.SaveToPath(root, SettingsOptions.AllSettings);

            Run(root, oldBuild: "20150101");

            var settings = new V11.SettingsContainer();
            settings.LoadFromPath(root);
            Assert.True(settings.Data.InfoModalFlags.ShowWarningForBlacklist);
            Assert.False(settings.Data.InfoModalFlags.ShowCreatePolicyTutorial);
            Assert.Equal(7, settings.Data.InfoModalFlags.Version);
        }

        [Fact]
        public void UpgraderSavesAndConvertsAContainerFile()
        {
            using (var folder = new InstallFolder2013())
            {
                var file2013 = Path.Combine(folder.Root, "settings2013.xml");
                var file2015 = Path.Combine(folder.Root, "settings2015.xml");
                var fromFolder = UpgraderFactory.GetUpgraderInstance(SettingsVersion.V2013SR1);
                fromFolder.Load(folder.Root);
                fromFolder.SaveToFile(file2013, UpgradeOptions.AllSettings);

                var fromFile = UpgraderFactory.GetUpgraderInstance(SettingsVersion.V2013SR1);
                Assert.Equal(UpgradeOptions.AllSettings, fromFile.Load(file2013));
                fromFile.ConvertAndSaveToFile(file2015, UpgradeOptions.AllSettings);

                var settings = new V2015.SettingsContainer();
                settings.LoadFromContainerFile(file2015);
                Assert.Contains("Downloads", settings.Data.Policies.Select(p => p.RuleInfo.Name));
                Assert.Equal(InstallFolder2013.LicenseKey, settings.Data.Licensing.LicenseKey);
            }
        }

        // With no configuration.db the old build alone picks the first settings step; every later step follows up to V11.
        [Theory]
        [InlineData("#20130910", SettingsVersion.V2013SR1)]
        [InlineData("20140800", SettingsVersion.V2015)]
        [InlineData("20150101", SettingsVersion.V2015SR2)]
        [InlineData("20150400", SettingsVersion.V2015SR3)]
        [InlineData("20160101", SettingsVersion.V2016)]
        [InlineData("0", SettingsVersion.NotAvailable)]
        [InlineData("build", SettingsVersion.NotAvailable)]
        public void OldBuildPicksTheFirstSettingsStep(string oldBuild, SettingsVersion first)
        {
            Assert.Equal(Steps.SkipWhile(v => v != first), Run(NewInstall(), oldBuild: oldBuild));
        }

        // An unreadable DB version runs no schema step and keeps the old build; one at the last step converts from V2013SR1.
        [Theory]
        [InlineData("CREATE TABLE Other (x)", SettingsVersion.V2016)]
        [InlineData("CREATE TABLE Config (Item TEXT, Value TEXT); INSERT INTO Config VALUES ('DB_Version', '20130131')", SettingsVersion.V2013SR1)]
        public void DatabaseVersionDecidesStepsAndFirstSettingsStep(string sql, SettingsVersion first)
        {
            var root = NewInstall(sql);

            Assert.Equal(Steps.SkipWhile(v => v != first), Run(root, oldBuild: "20160101"));
            Assert.Empty(Query(root, "SELECT name FROM sqlite_master WHERE name = 'tb_FileTypes'"));
        }
    }
}
