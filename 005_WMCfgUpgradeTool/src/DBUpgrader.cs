/*
 * Upgrades the product's SQLite configuration database in place and then runs the settings-file
 * converters, all from inside the DBUpgrader constructor. The constructor derives the legacy .mdb
 * path and the SQLite path from the install folder, optionally writes the licence file, reads the
 * stored DB_Version and applies, in ascending order on one open connection, every schema step
 * whose threshold is above it. The oldest databases get their tables created and filled either
 * from the legacy .mdb over OLE DB or with fixed defaults, and every path refreshes the Version
 * and Version_Build rows. When the database is unknown, absent or has reached the final step, an
 * old build number is mapped to a SettingsVersion and UpgradeConfiguration runs once per version
 * up to the newest. Most failures are logged and swallowed, so later steps still run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SQLite;
using System.Data.OleDb;
using System.IO;
using System.Data;
using WebMon.Upgrade.Core;
using WebMon.Upgrade.Common;
using System.Reflection;
using Microsoft.Win32;
using System.Xml;
using System.Text.RegularExpressions;


namespace WMCfgUpgradeTool
{
    /// <summary>
    /// Provides functionality to upgrade the WebMonitor database
    /// </summary>
    public class DBUpgrader
    {
        //constructor
        public DBUpgrader(string licKey, string smtpServer, string smtpPort, string emailTo, string emailFrom, bool isUpgrade, string path, string version, string build, string ipusers, bool isMajorUpgrade, string oldBuild)
        {
            // Anything that escapes the steps below lands in this try's catch, so construction
            // never throws and the caller gets no signal that the upgrade stopped part-way; the
            // work already committed to the database stays.
            try
            {
                string mdbpath = string.Empty;
                string dbpath = string.Empty;
                // Both paths start as the install folder. dbpath becomes the SQLite file path only
                // when a folder was given, and mdbpath becomes the legacy file path either from
                // the folder or from the console.
                dbpath = path;
                mdbpath = dbpath;

                //Record the location of the WebMonitor folder
                Logger.Write("Path to WMON is: " + dbpath);

                // For a non-blank folder the .mdb path appends a path that starts with a
                // backslash, while GetDBPath appends one without it, so the folder must already
                // end in a backslash for the SQLite path to be well formed.
                if (mdbpath.Trim() != string.Empty)
                {
                    mdbpath = mdbpath + "\\Interface\\App_Data\\avapicfg.mdb";
                    dbpath = GetDBPath(dbpath);
                }
                else
                {      //if not get from command line
                    // With no folder only the .mdb path is asked for; dbpath stays blank or
                    // whitespace, so File.Exists below is false and the whole SQLite part is
                    // skipped, leaving only the settings-file conversion driven by oldBuild.
                    Console.WriteLine("Enter path to avapicfg.mdb:");
                    mdbpath = Console.ReadLine();
                }

                // The licence file is written only for a non-blank key that isn't "evaluation" in
                // any letter case (the third argument makes the compare ignore case). It happens
                // before the database is opened, so it is written even if a later step fails; if
                // writing it throws, the outer catch ends the whole upgrade.
                if (!string.IsNullOrWhiteSpace(licKey) && string.Compare(licKey, "evaluation", true) != 0)
                {
                    StoreLicenseKey(path, licKey);
                }

                // Set when the settings-file converters must run after the database work: the
                // stored version is unreadable, the database file is absent, or the database
                // reaches or already sits at the final schema step.
                bool migratedToLANDETRORemote = false;

                // An absent configuration.db is not treated as an error; it routes straight to the
                // settings-file converters through the else branch.
                if (File.Exists(dbpath))
                {
                    // One connection is shared by every step below, and they run on it in the
                    // order written. No transaction wraps the steps, so each statement commits on
                    // its own and a later failure leaves earlier steps applied.
                    using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + dbpath + ";Version=3")) //configuration.db here
                    {
                        conn.Open();

                        // GetDBVersion yields -1 when the version row can't be read or parsed and
                        // 0 when the Config table exists but has no DB_Version row; 0 is below
                        // every threshold, so it takes the oldest branch.
                        int dbDate = GetDBVersion(conn);

                        Logger.Write("Database version is: " + dbDate);

                        // An unreadable version means no schema step can be placed safely, so none
                        // run; the flag still queues the settings-file converters using the
                        // caller's oldBuild.
                        if (dbDate == Constants.dbUnknownVersion)
                        {
                            Logger.Write("Unknown configuration.db database version detected, not upgrading it.");
                            migratedToLANDETRORemote = true;
                        }
                        else
                        {
                            //Upgrade version dependent on current existing database
                            if (dbDate < 20090722)     //if configuration falls in this suitable range
                            {
                                // Only the oldest databases reach this branch. CreateTablesInDB
                                // creates every policy table, including the browsing-policy
                                // tables, which is why the else-if step just below (which creates
                                // those same tables) must not also run. The later steps are
                                // independent ifs that still see this low dbDate, so all of them
                                // run after this branch.
                                CreateTablesInDB(dbpath, dbDate, conn);     //on upgrade it is required to create extra tables please refer Appendix A-1
                                // isUpgrade picks where the new tables' rows come from: copied
                                // from the legacy .mdb, or fixed defaults for a new install. Both
                                // paths insert a DB_Version row, which the later UpdateDBVersion
                                // calls then rewrite.
                                if (isUpgrade)        //if the case is upgrade than below function has to be called
                                {
                                    //Where:
                                    //isUpgrade=true, Get the data from access mdb's 
                                    GetMDBDatatoDB(mdbpath, conn);          //based upon installation type 
                                }
                                else
                                {
                                    //Where:
                                    //isUpgrade=false, insert the default values.
                                    InsertDefaults(conn);
                                }

                                //Create the initial schema for the quarantine database
                                try
                                {
                                    // Quarantine is constructed only for its side effects, using
                                    // the install folder rather than the SQLite path; a failure is
                                    // logged and the upgrade carries on with the version rows.
                                    new Quarantine(path);
                                }
                                catch (Exception ex)
                                {
                                    Logger.Write("Error in creating quarantine database: {0}", ex);
                                }

                                //insert version->build (installation parameters)
                                InsertVersionBuild(version, build, conn);
                            }
                            else if (dbDate < 20100412)
                            {
                                //insert version->build
                                InsertVersionBuild(version, build, conn);
                                // Reached only by a database at or above the first threshold and
                                // below the second. It adds the browsing-policy tables and one
                                // whitelist entry, which the oldest branch already got through
                                // CreateTablesInDB and InsertDefaults.
                                UpgradeTo20100412(conn);
                                // Each step stamps its own version right after it runs, so a later
                                // run resumes after the last stamped step. The step methods catch
                                // and log their own errors, so the stamp follows whatever the
                                // step's outcome was.
                                UpdateDBVersion(conn, "20100412");
                                Logger.Write("Successfully upgraded to 20100412");
                            }
                            //upgrade 20100412 to 20110527
                            if (dbDate < 20110527)
                            {
                                //insert version->build
                                InsertVersionBuild(version, build, conn);
                                // This is an independent if, not an else-if, so one database can
                                // run several steps in a row. For example, a database stamped with
                                // exactly the second threshold's value skips both branches above
                                // and runs this step and every later one.
                                UpgradeTo20110527(conn);
                                // UpdateDBVersion rewrites the row on the shared connection
                                // outside any transaction, so the new stamp is committed
                                // immediately.
                                UpdateDBVersion(conn, "20110527");
                                Logger.Write("Successfully upgraded to 20110527");
                            }

                            //upgrade 20110527 to 20120101
                            if (dbDate < 20120101)
                            {
                                //insert version->build
                                InsertVersionBuild(version, build, conn);
                                // Adds a fixed list of permanent whitelist sites; it does not look
                                // for names that are already present.
                                UpgradeTo20120101(conn);
                                UpdateDBVersion(conn, "20120101");
                                Logger.Write("Successfully upgraded to 20120101");
                            }

                            //upgrade to 20120207
                            if (dbDate < 20120207)
                            {
                                // Repeating InsertVersionBuild before each step has no cumulative
                                // effect: it updates Version and updates or inserts Version_Build
                                // with the same arguments every time.
                                InsertVersionBuild(version, build, conn);
                                // Strips surrounding braces from id, parent_id and ruleid values
                                // in every table that has them. It runs before the next step,
                                // whose join compares policy ids with parent_id and whose rename
                                // looks a policy up by a bare id, so both sides need the same
                                // form.
                                SanitizeDBGuids(conn);
                                UpdateDBVersion(conn, "20120207");
                                Logger.Write("Successfully upgraded to 20120207");
                            }

                            //upgrade to 20120803
                            if (dbDate < 20120803)
                            {
                                InsertVersionBuild(version, build, conn);
                                // Adds the social file types and attaches them to every policy
                                // with order of 10000 or more; see UpgradeTo20120803 and
                                // UpdateSocialControlEntries.
                                UpgradeTo20120803(conn);
                                UpdateDBVersion(conn, "20120803");
                                Logger.Write("Successfully upgraded to 20120803");
                            }

                            //upgrade to 20130131
                            if (dbDate < 20130131)
                            {
                                InsertVersionBuild(version, build, conn);
                                // Final schema step. Besides stamping the final version, it
                                // overrides the caller's oldBuild with a fixed value that
                                // GetSettingsVersion maps through its first non-default range, and
                                // it queues the settings-file converters to start from there.
                                UpgradeTo20130131(conn);
                                UpdateDBVersion(conn, "20130131");
                                oldBuild = "20130131";
                                migratedToLANDETRORemote = true;
                                Logger.Write("Successfully upgraded to 20130131");
                            }

                            // Tested on the original dbDate, so it is true only for a database
                            // already at the final stamp, not one just upgraded to it. Its forced
                            // oldBuild falls in the same first range of GetSettingsVersion as the
                            // one set above, so both paths start conversion from the same
                            // SettingsVersion.
                            if (dbDate == 20130131)
                            {
                                oldBuild = "20130910";
                                migratedToLANDETRORemote = true;
                                Logger.Write("Upgrade to 2015 is set");
                            }

                            // These branches run after whatever schema steps applied, so the
                            // version rows always end up matching the installer's arguments. A
                            // major upgrade also rewrites Lic_Key when a key is given, and its
                            // Version_Build write is update-only.
                            if (isMajorUpgrade)
                            {
                                UpdateForMajorUpgrade(version, build, licKey, conn);
                                Logger.Write("Update for major upgrade");
                            }
                            else if (isUpgrade)
                            {
                                // Plain upgrade: only Version and Version_Build change, and
                                // licence, mail and access settings already stored are kept.
                                InsertVersionBuild(version, build, conn);
                                Logger.Write("Insert version build");
                            }
                            else
                            {    //in compulsory insert the following
                                // New install: a non-empty licence key, SMTP server and port, and
                                // sender overwrite the defaults, a recipient and ipusers entries
                                // are added if absent, and version and build are written. All
                                // overwrites are UPDATEs, so they depend on InsertDefaults having
                                // created those Config rows.
                                InsertInstallationValuesToDB(licKey, smtpServer, smtpPort, emailTo, emailFrom, conn, version, build, ipusers);
                                Logger.Write("Insert Installation values to db");
                            }
                        }
                    }
                }
                else
                {
                    //Unknown config.db file (which is only present in landetro webmonitor before new .net version)
                    Logger.Write("config.db file not found, possible reason: WebMonitor 2015 or newer.");
                    // No SQLite work is done on this path; conversion starts from the oldBuild the
                    // caller passed.
                    migratedToLANDETRORemote = true;
                }

                // False for a database stamped above the final step's value, since no branch above
                // sets the flag for it, so such a database only gets its version rows refreshed
                // and no settings-file conversion runs.
                if (migratedToLANDETRORemote)
                {
                    //file upgrader calling
                    SettingsVersion ver = GetSettingsVersion(oldBuild);
                    // GetSettingsVersion returns its default value when oldBuild is zero or not a
                    // number after removing leading '#', so there is no known starting point and
                    // nothing is converted. A null oldBuild throws inside GetSettingsVersion and
                    // ends in the outer catch.
                    if (ver == SettingsVersion.NotAvailable)
                    {
                        Logger.Write(string.Format("Upgrader could not parse old build version (from {0})", oldBuild));
                        return;
                    }
                    // Each pass runs the converter for the current version and then advances with
                    // UpgraderFactory.GetNextVersion. The loop stops once the largest
                    // SettingsVersion value is reached, so that value is never passed to
                    // UpgradeConfiguration and a start equal to it runs nothing. Max compares the
                    // enum's underlying numbers, and the loop ends only if repeated GetNextVersion
                    // calls arrive at that maximum.
                    for (SettingsVersion maxVer = Enum.GetValues(typeof(SettingsVersion)).Cast<SettingsVersion>().Max(); ver != maxVer; ver = UpgraderFactory.GetNextVersion(ver))
                    {
                        Logger.Write(string.Format("Upgrader from {0} was launched", ver));
                        // UpgradeConfiguration logs its own load and convert failures and returns,
                        // so one failed converter doesn't stop the next from running against the
                        // same folder; only an exception from UpgraderFactory itself reaches the
                        // outer catch.
                        UpgradeConfiguration(ver, path);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged here, without the stack trace, unlike the step-level
                // catches, which pass the whole exception to Logger.Write.
                Logger.Write(ex.Message);
            }
        }

        ////Utility get SettingsVersion
        private SettingsVersion GetSettingsVersion(string oldBuild)
        {
            // The default result is also what an unparsable string gives, and the constructor
            // treats it as "don't convert".
            SettingsVersion ret = SettingsVersion.NotAvailable;
            int trimedOldBuild = 0;
            // Leading '#' characters are removed first, so "#" followed by digits parses like the
            // bare digits. int.TryParse with default styles also accepts surrounding whitespace
            // and a leading sign; a null argument throws on TrimStart before parsing.
            if (int.TryParse(oldBuild.TrimStart('#'), out trimedOldBuild))
            {
                // Zero is mapped to the default explicitly, so a build given as "0" or "#0" stops
                // the conversion just like unparsable text.
                if (trimedOldBuild == 0)
                {
                    //by default we consider it's WM2012
                    ret = SettingsVersion.NotAvailable;
                }
                else if (20130130 < trimedOldBuild && trimedOldBuild < 20140729)
                {
                    // The ranges are tested in ascending order, each later else-if checking only
                    // its upper bound, so a value lands in the first branch whose bound it is
                    // below.
                    ret = SettingsVersion.V2013SR1;
                }
                else if (trimedOldBuild < 20141122)
                {
                    ret = SettingsVersion.V2015;
                }
                else if (trimedOldBuild < 20150321)
                {
                    ret = SettingsVersion.V2015SR2;
                }
                else if (trimedOldBuild < 20150519)
                {
                    ret = SettingsVersion.V2015SR3;
                }
                else
                {
                    // Anything at or above the last bound maps here, including very large numbers.
                    ret = SettingsVersion.V2016;
                }
            }
            // Always returns one of the six values assigned above.
            return ret;
        }

        //Store the license key
        private void StoreLicenseKey(string wmPath, string licKey)
        {
            Logger.Write("Updating license key.");
            // Path.Combine keeps the relative part's inner backslash, so the file is the
            // Licensing.xml under the Data subfolder of the install folder.
            string licenseFilePath = Path.Combine(wmPath, @"Data\Licensing.xml");
            // Only LicenseKey is set; every other member keeps what the parameterless constructor
            // gives it when the object is serialized.
            Licensing licenseInfo= new Licensing() { LicenseKey = licKey};
            // Any serialization exception is not caught here and propagates to the constructor's
            // outer catch, ending the upgrade before the database is opened.
            Serializer.SerializeObjectDataContract(licenseInfo, licenseFilePath);
            Logger.Write("Update license key finished succesfully.");
        }

        //insert default items to db
        /// <summary>
        /// Inserts default items to tables (during installation)
        /// this is also based on WM versions
        /// </summary>
        /// <param name="conn">SQLite connection</param>
        private void InsertDefaults(SQLiteConnection conn)
        {
            #region insert defaults
            // Every statement is a literal INSERT run in sequence on the shared connection without
            // a transaction, so each commits separately. Apart from the category-XML block, which
            // has its own catch, the first failing insert stops all later ones and propagates to
            // the constructor's outer catch, leaving the table partly seeded.
            string query;

            #region tb_AdministrativeAccessControl
            // Seeds the loopback address as the only admin-access entry, typed ip;
            // InsertInstallationValuesToDB later skips that same address when adding the ipusers
            // list.
            query = "INSERT INTO [tb_AdministrativeAccessControl] ([name], [item_type]) VALUES ('127.0.0.1', 'ip')";
            SQLiteCommand cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();
            #endregion

            #region tb_WhitelistPermItems
            // Permanent whitelist rows use a leading wildcard and the 'site' type, and their id
            // comes from the autoincrement column because it is not given.
            query = "INSERT INTO [tb_WhitelistPermItems] ([name], [item_type]) VALUES ('*.microsoft.com', 'site')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_WhitelistPermItems] ([name], [item_type]) VALUES ('*.landetro.com', 'site')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_WhitelistPermItems] ([name], [item_type]) VALUES ('*.sunbeltsoftware.com', 'site')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_WhitelistPermItems] ([name], [item_type]) VALUES ('*.windowsupdate.com', 'site')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_WhitelistPermItems] ([name], [item_type]) VALUES ('*.gfisoftware.com', 'site')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_WhitelistPermItems] ([name], [item_type]) VALUES ('*.adobe.com', 'site')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_WhitelistPermItems] ([name], [item_type]) VALUES ('*.macromedia.com', 'site')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_WhitelistPermItems] ([name], [item_type]) VALUES ('*.sun.com', 'site')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();
            #endregion

            #region tb_VirusScanningPolicies

            // The default virus-scanning policy is keyed by a fixed id string that every child row
            // below repeats as parent_id, so changing it here means changing every child insert in
            // the same way.
            query = "INSERT INTO [tb_VirusScanningPolicies] ([id], [name], [description], [enabled], [order], [notify_users], [notify_admins], [admin_notification_message], [user_notification_message]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 'Default Virus Scanning Policy', 'This is the Default Virus Scanning Policy', 'True', 0, 'False', 'False', 'LANDETRO WebMonitor has blocked access to download content that breaches a virus scanning policy',  'Your download has been blocked. The content breaches a LANDETRO WebMonitor virus scanning policy.'  )";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            // 'allusers' with type 'user' is the single member row every default policy in this
            // method gets.
            query = "INSERT INTO [tb_VirusScanningPoliciesUsers] ([parent_id], [name], [item_type]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 'allusers', 'user')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            // One row per file type id 0 to 31 follows, matching the tb_FileTypes ids inserted
            // later. Ids 8-17 and 26 use action 2 with all four flag columns 'True'; 18-21 and 24
            // use action 2 with only the last flag 'False'; 1 and 22 use action 2 with every flag
            // 'False'; 2 uses action 1; all others use action 0 with every flag 'False'.
            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 0, 0, 'False', 'False', 'False', 'False')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 1, 2, 'False', 'False', 'False', 'False')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 2, 1, 'False', 'False', 'False', 'False')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 3, 0, 'False', 'False', 'False', 'False')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 4, 0, 'False', 'False', 'False', 'False')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 5, 0, 'False', 'False', 'False', 'False')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 6, 0, 'False', 'False', 'False', 'False')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 7, 0, 'False', 'False', 'False', 'False')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            // From here to id 17 every row turns all four flags on, the first block of the policy
            // that does so.
            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 8, 2, 'True', 'True', 'True', 'True')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 9, 2, 'True', 'True', 'True', 'True')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 10, 2, 'True', 'True', 'True', 'True')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 11, 2, 'True', 'True', 'True', 'True')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 12, 2, 'True', 'True', 'True', 'True')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 13, 2, 'True', 'True', 'True', 'True')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 14, 2, 'True', 'True', 'True', 'True')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 15, 2, 'True', 'True', 'True', 'True')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 16, 2, 'True', 'True', 'True', 'True')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 17, 2, 'True', 'True', 'True', 'True')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            // Ids 18 to 21 keep the first three flags on but store 'False' in
            // show_downloadcontrolwindow.
            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 18, 2, 'True', 'True', 'True', 'False')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 19, 2, 'True', 'True', 'True', 'False')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 20, 2, 'True', 'True', 'True', 'False')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 21, 2, 'True', 'True', 'True', 'False')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            // Id 22 is the one row with action 2 and every flag off after the id 1 row.
            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 22, 2, 'False', 'False', 'False', 'False')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 23, 0, 'False', 'False', 'False', 'False')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 24, 2, 'True', 'True', 'True', 'False')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 25, 0, 'False', 'False', 'False', 'False')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 26, 2, 'True', 'True', 'True', 'True')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 27, 0, 'False', 'False', 'False', 'False')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 28, 0, 'False', 'False', 'False', 'False')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 29, 0, 'False', 'False', 'False', 'False')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 30, 0, 'False', 'False', 'False', 'False')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES ('0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1', 31, 0, 'False', 'False', 'False', 'False')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();
            #endregion

            #region tb_WebFilteringPolicies

            // The default web-filtering policy also fills rule_schedule with a long string of '1'
            // characters, the same literal the default streaming policy uses in UpgradeTo20110527.
            query = "INSERT INTO [tb_WebFilteringPolicies] ([id], [name], [description], [enabled], [order], [notify_users], [notify_admins], [admin_notification_message], [user_notification_message], [rule_schedule]) VALUES ('092A42A5-3C93-4cda-AF05-C0445F6466A1', 'Default Web Filtering Policy', 'This is the Default Policy', 'True', 0, 'False', 'False', 'LANDETRO WebMonitor has blocked access to download content that breaches a web filtering policy.',  'Your download has been blocked. The content breaches a LANDETRO WebMonitor web filtering policy.',  '111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            // Same 'allusers' member row as the other default policies, attached to the
            // web-filtering policy id.
            query = "INSERT INTO [tb_WebFilteringPoliciesUsers] ([parent_id], [name], [item_type]) VALUES ('092A42A5-3C93-4cda-AF05-C0445F6466A1', 'allusers', 'user')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            // The 'any' category row goes in first with action 0 and priority 0, before the
            // per-category rows read from the embedded XML.
            query = "INSERT INTO [tb_WebFilteringPoliciesCategories] ([parent_id], [category], [action], [priority]) VALUES ('092A42A5-3C93-4cda-AF05-C0445F6466A1', 'any', 0, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            // parse a .xml file of SiteCategoryGroups and insert them here
            #region SiteCategoryGroups
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("WMCfgUpgradeTool.SiteCategoryGroups.xml"))  //resource stream of file
            using (System.IO.StreamReader reader = new System.IO.StreamReader(stream))
            {
                // The stream comes from a resource embedded in the assembly under a fixed manifest
                // name. If the resource is absent, GetManifestResourceStream returns null and the
                // StreamReader constructor throws before this try, so the exception skips the rest
                // of InsertDefaults and reaches the constructor's outer catch.
                try
                {
                    System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                    doc.Load(reader);
                    // Only Category elements at this exact path from the document root are picked
                    // up; the XPath is case-sensitive, so differently cased element names match
                    // nothing.
                    System.Xml.XmlNodeList nodelist = doc.SelectNodes("SiteCategoryGrouping/CategoryTypes/Type/Categories/Category");
                    foreach (System.Xml.XmlNode node in nodelist)
                    {
                        // A Category with no Name attribute makes the indexer return null, so
                        // reading Value throws and the catch below ends the loop; rows inserted
                        // before it stay in the table.
                        string name = node.Attributes["Name"].Value;
                        if (name != null)
                        {
                            // Only the fixed parent id is formatted into the SQL; the category
                            // name from the file is bound as a parameter, so names containing
                            // quotes are stored as written. Every category gets action 0 and
                            // priority 0.
                            query = string.Format(@"INSERT INTO [tb_WebFilteringPoliciesCategories] ([parent_id], [category], [action], [priority]) 
                                    VALUES ('{0}', @category, 0, 0)", "092A42A5-3C93-4cda-AF05-C0445F6466A1");
                            cmd = new SQLiteCommand(query, conn);

                            SQLiteParameter Categories = new SQLiteParameter("category");
                            Categories.Value = name;
                            cmd.Parameters.Add(Categories);
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The catch is inside the using block, so a bad XML file is logged and the
                    // download-control and later default inserts still run.
                    Logger.Write("InsertDefaults in SiteCategoryGroups.xml failed: {0}", ex);
                }
            }
            #endregion

            #endregion

            #region tb_DownloadControlPolicies

            // Two download-control policies are seeded: the default with order 0 and the IM/social
            // policy with order 10000. UpdateSocialControlEntries picks policies by order of 10000
            // or more, so that order value is what marks the second one as the IM/social policy.
            query = "INSERT INTO [tb_DownloadControlPolicies] ([id], [name], [description], [enabled], [order], [notify_users], [notify_admins], [admin_notification_message], [user_notification_message]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 'Default Download Control Policy', 'This is the Default Policy', 'True', 0, 'False', 'False', 'LANDETRO WebMonitor has blocked access to download content that breaches a download control policy.', 'Your download has been blocked. The content breaches a LANDETRO WebMonitor download control policy.')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPolicies] ([id], [name], [description], [enabled], [order], [notify_users], [notify_admins], [admin_notification_message], [user_notification_message]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 'Default IM / Social Control Policy', 'This is the Default Policy', 'True', 10000, 'False', 'False', 'A user has breached the Default IM Control Policy. LANDETRO WebMonitor blocked access to this content.',  'WebMonitor has detected that you have breached an IM Control Policy. Please contact the administrator for more information.'  )";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            // Both download-control policies get the same 'allusers' member row under their own
            // id.
            query = "INSERT INTO [tb_DownloadControlPoliciesUsers] ([parent_id], [name], [item_type]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 'allusers', 'user')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesUsers] ([parent_id], [name], [item_type]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 'allusers', 'user')";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            #region tb_DownloadControlPoliciesFileTypes
            // The default download-control policy gets one row for each file type id 0 to 31, all
            // with action 0.
            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 0, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 1, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 2, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 3, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 4, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 5, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 6, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 7, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 8, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 9, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 10, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 11, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 12, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 13, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 14, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 15, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 16, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 17, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 18, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 19, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 20, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 21, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 22, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 23, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 24, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 25, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 26, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 27, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 28, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 29, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 30, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('0235DA35-DA17-4c48-A441-680FF7DFE5F6', 31, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            // The IM/social policy gets its own set of rows for ids 0 to 31, also with action 0.
            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 0, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 1, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 2, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 3, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 4, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 5, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 6, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 7, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 8, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 9, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 10, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 11, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 12, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 13, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 14, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 15, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 16, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 17, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 18, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 19, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 20, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 21, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 22, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 23, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 24, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 25, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 26, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 27, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 28, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 29, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 30, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 31, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            //Adding Social entries to Default IM/Social Control Policy
            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 44, 0)";
            // Only the IM/social policy also gets ids 44 to 47, the social file types that
            // UpgradeTo20120803 later adds to tb_FileTypes; tb_FileTypes itself holds only ids 0
            // to 31 when this method finishes.
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 45, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 46, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES ('A661C127-84AB-4b1d-9C6B-F2179BB0DA16', 47, 0)";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            #endregion

            #endregion

            #region File Types

            // filetype_id is an NVARCHAR column in tb_FileTypes, so these ids are stored as text
            // even though the policy tables keep filetype_id as an integer.
            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('1', 'text/html', 'Html', 'Files which have their HTTP header Content-type text/html OR their signature recognized as that of an Html file.') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            // contenttype may hold several MIME types separated by spaces, as in this row's two
            // image types.
            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('2', 'image/jpeg image/pjpeg', 'Jpg image', 'Files which have their HTTP header Content-type image/jpeg image/pjpeg OR their signature recognized as that of a Jpg image file.') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('3', 'image/gif', 'Gif image', 'Files which have their HTTP header Content-type image/gif OR their signature recognized as that of a Gif image file.') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('4', 'application/x-shockwave-flash', 'Flash', 'Files which have their HTTP header Content-type application/x-shockwave-flash OR their signature recognized as that of a Flash file.') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('5', 'text/css', 'CSS', 'Files which have their HTTP header Content-type text/css OR their signature recognized as that of a CSS file.') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('6', 'text/xml', 'XML .xml .xsl', 'Files which have their HTTP header Content-type text/xml OR their signature recognized as that of a XML (.xml) (.xsl) file.') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('7', 'text/javascript', 'Javascript', 'Files which have their HTTP header Content-type text/javascript application/x-javascript OR their signature recognized as that of a Javascript file.') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('8', 'application/x-zip-compressed', 'Zip', 'Files which have their HTTP header Content-type application/x-zip-compressed OR their signature recognized as that of a Zip file.') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('9', 'application/x-msdownload application/x-msdos-program application/hta', 'Executable', 'Files which have their HTTP header Content-type application/x-msdownload application/x-msdos-program application/hta OR their signature recognized as that of a Executable file.') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('10', 'application/x-rar-compressed', 'RAR archive', 'Files which have their HTTP header Content-type application/x-rar-compressed OR their signature recognized as that of a Rar archive file.') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('11', 'application/msword', 'Word .doc', 'Files which have their HTTP header Content-type application/msword OR their signature recognized as that of a Word (.doc) file.') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('12', 'application/vnd.ms-excel', 'Excel document', 'Files which have their HTTP header Content-type application/vnd.ms-excel OR their signature recognized as that of a Excel document file.') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('13', 'application/vnd.ms-powerpoint', 'Powerpoint .ppt', 'Powerpoint .ppt\tFiles which have their HTTP header Content-type application/vnd.ms-powerpoint OR their signature recognized as that of a Powerpoint (.ppt) file.') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('14', 'application/x-msdownload', 'Ms-package .msi', 'Files which have their HTTP header Content-type application/x-msdownload OR their signature recognized as that of a Ms-package (.msi) file.') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('15', 'audio/mp3 audio/mpeg', 'Mp3 audio', 'Files which have their HTTP header Content-type audio/mp3 audio/mpeg OR their signature recognized as that of a Mp3 audio file.') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('16', 'application/vnd.ms-pps', 'PowerPoint Show (.pps)', 'Files which have their HTTP header Content-type application/vnd.ms-pps OR their signature recognized as that of a PowerPoint Show (.pps) file.') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('17', 'application/pdf', 'Pdf document', 'Files which have their HTTP header Content-type application/pdf OR their signature recognized as that of a Pdf document file.') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('18', 'application/java-archive application/x-jar application/x-java-archive-diff', 'Java package .jar', 'Files which have their HTTP header Content-type application/java-archive application/x-jar application/x-java-archive-diff OR their signature recognized as that of a Java package (.jar) file.') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            // An empty contenttype appears on rows whose description mentions only signature
            // detection or a messaging protocol, not an HTTP header.
            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('19', '', 'Cab archives .cab', 'Files with a signature recognized as that of a Cab archive (.cab) file.') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('20', 'application/x-gzip application/x-gzip-compressed', 'Gzip archive .gz', 'Files which have their HTTP header Content-type application/x-gzip application/x-gzip-compressed OR their signature recognized as that of a Gzip archive (.gz) file.') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('21', 'image/x-wmf application/x-msmetafile', 'Wmf image', 'Files which have their HTTP header Content-type image/x-wmf application/x-msmetafile OR their signature recognized as that of a Wmf image file.') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('22', 'image/x-png', 'Png image', 'Files which have their HTTP header Content-type image/x-png OR their signature recognized as that of a Png image file.') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('23', 'video/mpeg', 'MPEG video', 'Files which have their HTTP header Content-type video/mpeg OR their signature recognized as that of an MPEG video file.') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('24', '', 'Animated Cursor .ani', 'Files with a signature recognized as that of a Animated Cursor (.ani) file.') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('25', 'video/flv', 'FlashVideo', 'Video file type used by Adobe Flash format (.flv).') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('26', '', 'Unknown Attachment', 'Files which have not been identified by any other real type checking and the header contains content-disposition field (i.e. web attachments).') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('27', '', 'MSN In', 'Windows Live Messenger - incoming message') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('28', '', 'MSN Out', 'Windows Live Messenger - outgoing message') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('29', '', 'MSN File-In', 'Windows Live Messenger - incoming file') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('30', '', 'MSN File-Out', 'Windows Live Messenger - outgoing file') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('31', '', 'MSN', 'MSN/Windows Live Messenger') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            // Id '0' is inserted last but is the catch-all entry that every policy row with
            // filetype_id 0 refers to.
            query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('0', '', 'All other files', 'Matches any file that is not defined in the items above.') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            #endregion

            #region Config

            // The seeded DB_Version is a fixed value; the UpdateDBVersion calls made later in the
            // constructor overwrite it, and GetDBVersion reads it on the next run.
            query = "INSERT INTO [config] ([Item], [Value]) VALUES ('DB_Version', '20100527') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            // Version and Version_Build start with fixed values that InsertVersionBuild and
            // InsertInstallationValuesToDB overwrite when the installer passes non-empty
            // arguments.
            query = "INSERT INTO [config] ([Item], [Value]) VALUES ('Version', '5.0') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [config] ([Item], [Value]) VALUES ('Version_Build', '') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            // Numbers are stored as text in the Value column, like every Config value.
            query = "INSERT INTO [config] ([Item], [Value]) VALUES ('General_Data_Retention_Days', '365') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [config] ([Item], [Value]) VALUES ('General_Download_Cache_Hours', '27') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [config] ([Item], [Value]) VALUES ('General_Temp_Whitelist_Hours', '52') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            // On/off settings in Config use the words 'Enabled' and 'Disabled', the same text
            // GetStringFromBoolean produces on the migration path.
            query = "INSERT INTO [config] ([Item], [Value]) VALUES ('Antiphishing', 'Enabled') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [config] ([Item], [Value]) VALUES ('Antiphishing_Check_Hours', '2') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [config] ([Item], [Value]) VALUES ('Antiphishing_Check_For_Updates', 'Enabled') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [config] ([Item], [Value]) VALUES ('Antiphishing_Update_Success_Notifications', 'Enabled') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [config] ([Item], [Value]) VALUES ('Antiphishing_Notify_Users', 'Disabled') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [config] ([Item], [Value]) VALUES ('Antiphishing_Notify_Admins', 'Disabled') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [config] ([Item], [Value]) VALUES ('Antiphishing_Admin_Notification_Message', 'LANDETRO WebMonitor blocked access to a known phishing site.')  ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [config] ([Item], [Value]) VALUES ('Antiphishing_User_Notification_Message', 'LANDETRO WebMonitor protected you from accessing a known phishing site.') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            // Lic_Key starts as 'Evaluation'; InsertInstallationValuesToDB replaces it for a
            // non-empty key, while the constructor writes the licence file separately.
            query = "INSERT INTO [config] ([Item], [Value]) VALUES ('Lic_Key', 'Evaluation') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            // The mail rows start empty so that InsertInstallationValuesToDB has rows to UPDATE;
            // an UPDATE on an absent row would change nothing and raise no error.
            query = "INSERT INTO [config] ([Item], [Value]) VALUES ('Notifications_Email_Address', '') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [config] ([Item], [Value]) VALUES ('Notifications_Smtp_Server', '') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [config] ([Item], [Value]) VALUES ('Notifications_Smtp_Port', '') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [config] ([Item], [Value]) VALUES ('Webgrade_Update_Success_Notifications', 'Enabled') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [config] ([Item], [Value]) VALUES ('Webgrade_Database', 'Enabled') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [config] ([Item], [Value]) VALUES ('Webgrade_Online_Lookup', 'Enabled') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [config] ([Item], [Value]) VALUES ('Webgrade_Auto_Updates', 'Enabled') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [config] ([Item], [Value]) VALUES ('Webgrade_Update_Check_Hours', '9') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            #endregion

            #region tb_AntiVirusEngines

            // Only the first engine row fills the suspicious, corrupted and hidden columns; the
            // other two leave them NULL. The table is named with different casing than in
            // CreateTablesInDB, which SQLite treats as the same table.
            query = "INSERT INTO [tb_AntiVirusEngines] ([id], [check_hours], [check_for_updates], [notify_updates_success], [enabled], [suspicious], [corrupted], [hidden]) VALUES ('kaspersky', 2, 'True', 'True', 'True', 'True', 'False', 'True') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_AntiVirusEngines] ([id], [check_hours], [check_for_updates], [notify_updates_success], [enabled]) VALUES ('bitdefender', 2, 'True', 'True', 'True') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            query = "INSERT INTO [tb_AntiVirusEngines] ([id], [check_hours], [check_for_updates], [notify_updates_success], [enabled]) VALUES ('norman', 2, 'True', 'True', 'True') ";
            cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            #endregion

            #endregion


        }

        /// <summary>
        /// Method to provide the path to WebMonitor database
        /// </summary>
        /// <param name="wmPath">Location of WebMonitor install path</param>
        /// <returns>The path to the database</returns>
        private string GetDBPath(string wmPath)
        {
            // Plain concatenation with no separator added, so wmPath must end in a backslash; for
            // example X:\Folder\ gives X:\Folder\Interface\App_Data\configuration.db.
            string result = wmPath + @"Interface\App_Data\configuration.db";
            return result;
        }



        /// <summary>
        ///     Checks for all SC Tables return boolean
        /// </summary>
        /// <param name="conn"></param>
        /// <returns></returns>
        private bool CheckForSCTables(SQLiteConnection conn)
        {
            // Defaults to false so that any exception from the probe reports the tables as absent.
            bool bRet = false;          //return bool 

            try
            {
                // Tests existence by querying: SELECT COUNT on an absent table throws, and the
                // bare catch turns any exception into false, so another failure such as a locked
                // database also reads as "absent".
                string sQuery = "SELECT COUNT(*) FROM [scrule_allowed]";
                SQLiteCommand oCommand = new SQLiteCommand(sQuery, conn);
                // The count itself is discarded; only whether the query ran matters.
                Convert.ToInt32(oCommand.ExecuteScalar()); //Note: Only to check if it exist in the DB
                bRet = true;

            }
            catch
            {
                bRet = false;
            }

            return bRet;
        }


        /// <summary>
        /// Method to provide the date of the database
        /// </summary>
        /// <param name="conn">SQLite connection for configuration.db</param>
        /// <returns>Date of configuration DB</returns>
        private int GetDBVersion(SQLiteConnection conn)
        {
            // -1 is the value the constructor checks for to skip every schema step.
            int dbDate = Constants.dbUnknownVersion;

            try
            {
                // SQLite table names are case-insensitive, so [Config] here and [config] elsewhere
                // in this class name the same table.
                string query = "SELECT [Value] FROM [Config] WHERE [Item]='DB_Version'";
                using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                {
                    // Convert.ToInt32 turns a null scalar (no DB_Version row) into 0 and numeric
                    // text into its value; non-numeric text throws, as does an absent Config
                    // table, and the catch below leaves -1. With several DB_Version rows the first
                    // row returned is used.
                    dbDate = Convert.ToInt32(cmd.ExecuteScalar());      //fetching configuration.db date
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed so the caller always gets a number back.
                Logger.Write("Unable to get DB Version: {0}", ex);
            }

            return dbDate;
        }

        /// <summary>
        /// Method to create missing tables in the database
        /// </summary>
        /// <param name="dbPath"></param>
        /// <param name="dbDate"></param>
        /// <param name="conn"></param>
        private void CreateTablesInDB(string dbPath, int dbDate, SQLiteConnection conn)
        {
            // Every CREATE statement is appended to one string and run by a single
            // ExecuteNonQuery, which executes them in order. A table that already exists makes its
            // statement throw, the tables after it in the string are not created, and the
            // exception propagates to the constructor's outer catch.
            string query = "";      

            // The two scrule tables are the only ones here created conditionally, after probing
            // shows they are absent.
            if (!CheckForSCTables(conn))
            {
                query += "CREATE TABLE [scrule_allowed] ([ruleID] TEXT  NULL,[url] TEXT  NULL);";
                query += "CREATE TABLE [scrule_denied] ([ruleID] TEXT  NULL, [url] TEXT  NULL);";
            }

            // The Config table is created only when the caller passes -1 as the version.
            if (dbDate == Constants.dbUnknownVersion)
            {
                query += "CREATE TABLE [Config] ([Item] [Text], [Value] [Text]);";
            }

            #region Appendix A-1

            
            // These tables are created unconditionally; their column names and types are what
            // InsertDefaults, GetMDBDatatoDB and the later step methods insert into, so a rename
            // here must be matched there.
            query += "CREATE TABLE [tb_AdministrativeAccessControl] ([name] NVARCHAR(100)  NULL, [item_type] NVARCHAR(50)  NULL);";
            query += "CREATE TABLE [tb_AntiphishingNotifications] ([parent_id] NVARCHAR(50)  NULL, [email_address] NVARCHAR(100)  NULL);";
            // id is the primary key, so inserting the same engine id twice fails, which limits
            // each engine to one row.
            query += "CREATE TABLE [tb_AntivirusEngines] ([id] NVARCHAR(50)  NULL PRIMARY KEY, [check_hours] INTEGER  NULL, [check_for_updates] NVARCHAR(20)  NULL, [notify_updates_success] NVARCHAR(20)  NULL, [enabled] NVARCHAR(20)  NULL, [suspicious] NVARCHAR(20)  NULL, [corrupted] NVARCHAR(20)  NULL, [hidden] NVARCHAR(20)  NULL);";
            // The blacklist and whitelist tables use an autoincrement integer id. GetMDBDatatoDB
            // inserts the legacy ids explicitly, while the default inserts let SQLite assign them.
            query += "CREATE TABLE [tb_BlacklistItems] ([id] INTEGER  PRIMARY KEY AUTOINCREMENT NOT NULL, [name] NVARCHAR(255)  NULL, [item_type] NVARCHAR(50) NULL);";
            // Policy ids are UNIQUE and NOT NULL; child tables refer to them only through
            // parent_id text with no foreign key, so nothing in the schema keeps the two
            // consistent.
            query += "CREATE TABLE [tb_DownloadControlPolicies] ([id] NVARCHAR(50)  UNIQUE NOT NULL, [name] NVARCHAR(50)  NULL, [description] NVARCHAR(255)  NULL, [enabled] NVARCHAR(10)  NULL, [order] INTEGER  NULL, [notify_users] NVARCHAR(10)  NULL, [notify_admins] NVARCHAR(10)  NULL, [admin_notification_message] TEXT  NULL, [user_notification_message] TEXT  NULL,[rule_schedule] NVARCHAR(168)  NULL);";
            query += "CREATE TABLE [tb_DownloadControlPoliciesContentTypes] ([parent_id] nvarchar(50)  NULL, [contenttype] NVARCHAR(255)  NULL, [description] text  NULL, [action] integer  NULL);";
            // Child tables like this one are declared without bracket quoting or NULL clauses;
            // SQLite treats both forms the same.
            query += "CREATE TABLE tb_DownloadControlPoliciesFileTypes(parent_id nvarchar(50), filetype_id integer, action integer);";
            query += "CREATE TABLE tb_DownloadControlPoliciesNotifications(parent_id nvarchar(50), email_address nvarchar(100));";
            query += "CREATE TABLE [tb_DownloadControlPoliciesUsers] ([parent_id] NVARCHAR(50)  NULL, [name] NVARCHAR(50)  NULL, [item_type] NVARCHAR(50)  NULL);";
            query += "CREATE TABLE [tb_FileTypes] ([filetype_id] NVARCHAR(50)  NULL, [contenttype] NVARCHAR(255) NULL, [name] NVARCHAR(255)  NULL, [description] TEXT  NULL);";
            query += "CREATE TABLE [tb_NotificationEmailList] ([email_address] NVARCHAR(100)  NULL);";
            query += "CREATE TABLE [tb_NotificationEmailSettings] ([sender] NVARCHAR(100)  NULL, [smtpserver] NVARCHAR(100)  NULL, [smtpport] INTEGER  NULL);";
            query += "CREATE TABLE [tb_VirusScanningPolicies] ([id] NVARCHAR(50)  UNIQUE NOT NULL, [name] NVARCHAR(50)  NULL, [description] NVARCHAR(255)  NULL, [enabled] NVARCHAR(10)  NULL, [order] INTEGER  NULL, [notify_users] NVARCHAR(10)  NULL, [notify_admins] NVARCHAR(10)  NULL, [admin_notification_message] TEXT  NULL, [user_notification_message] TEXT  NULL, [rule_schedule] NVARCHAR(168)  NULL);";
            query += "CREATE TABLE [tb_VirusScanningPoliciesContentTypes] ([parent_id] nvarchar(50)  NULL, [contenttype] NVARCHAR(255)  NULL, [description] text  NULL, [action] integer  NULL, use_bitdefender nvarchar(20), use_kaspersky nvarchar(20), use_norman nvarchar(20), show_downloadcontrolwindow nvarchar(20));";
            query += "CREATE TABLE tb_VirusScanningPoliciesFileTypes (parent_id nvarchar(50), filetype_id integer, action integer, use_bitdefender nvarchar(20), use_kaspersky nvarchar(20), use_norman nvarchar(20), show_downloadcontrolwindow nvarchar(20) );";
            query += "CREATE TABLE tb_VirusScanningPoliciesNotifications( parent_id nvarchar(50), email_address nvarchar(100));";
            query += "CREATE TABLE [tb_VirusScanningPoliciesUsers] ([parent_id] NVARCHAR(50)  NULL, [name] NVARCHAR(50)  NULL, [item_type] NVARCHAR(50)  NULL );";
            query += "CREATE TABLE [tb_WebFilteringPolicies] ([id] NVARCHAR(50)  UNIQUE NOT NULL, [name] NVARCHAR(50)  NULL, [description] NVARCHAR(255)  NULL, [enabled] NVARCHAR(10)  NULL, [order] INTEGER  NULL, [notify_users] NVARCHAR(10)  NULL, [notify_admins] NVARCHAR(10)  NULL, [admin_notification_message] TEXT  NULL, [user_notification_message] TEXT  NULL, [rule_schedule] NVARCHAR(168)  NULL);";
            query += "CREATE TABLE tb_WebFilteringPoliciesCategories(parent_id nvarchar(50),category text, action integer, priority integer);";
            query += "CREATE TABLE tb_WebFilteringPoliciesNotifications(parent_id nvarchar(50), email_address nvarchar(100));";
            query += "CREATE TABLE [tb_WebFilteringPoliciesUsers] ([parent_id] NVARCHAR(50)  NULL, [name] NVARCHAR(50)  NULL, [item_type] NVARCHAR(50)  NULL);";
            query += "CREATE TABLE [tb_WhitelistPermItems] ([id] INTEGER  PRIMARY KEY AUTOINCREMENT NOT NULL, [name] NVARCHAR(255)  NULL, [item_type] NVARCHAR(50) NULL);";
            // The tripled quotes make the grant_type default the text '0' including its quote
            // characters, not the single digit.
            query += "CREATE TABLE [tb_WhitelistTempItems] ([id] INTEGER  PRIMARY KEY AUTOINCREMENT NOT NULL, [grant_name] NVARCHAR(255)  NULL, [grant_type] NVARCHAR(50) DEFAULT '''0''' NULL, [access] NVARCHAR(255)  NULL, [ttl] NVARCHAR(255) NULL);";
            // The browsing-policy tables here are the same five that UpgradeTo20100412 creates;
            // the constructor's else-if keeps both from running against one database.
            query += "CREATE TABLE [tb_BrowsingPolicies] ([id] NVARCHAR(50)  UNIQUE NOT NULL, [name] NVARCHAR(50)  NULL, [description] NVARCHAR(255)  NULL, [enabled] NVARCHAR(10)  NULL, [order] INTEGER  NULL, [notify_users] NVARCHAR(10)  NULL, [notify_admins] NVARCHAR(10)  NULL, [admin_notification_message] TEXT  NULL, [user_notification_message] TEXT  NULL, [bw_threshold] integer, [time_threshold] integer, [period] nvarchar(20));";
            query += "CREATE TABLE [tb_BrowsingPoliciesCategories]([parent_id] nvarchar(50), [type] nvarchar(50), [cat_url] nvarchar(255));";
            query += "CREATE TABLE [tb_BrowsingPoliciesExcludedSites]([parent_id] nvarchar(50), [url] nvarchar(255));";
            query += "CREATE TABLE [tb_BrowsingPoliciesNotifications]([parent_id] nvarchar(50), [email_address] nvarchar(100));";
            query += "CREATE TABLE [tb_BrowsingPoliciesUsers] ([parent_id] NVARCHAR(50)  NULL, [name] NVARCHAR(50)  NULL, [item_type] NVARCHAR(50)  NULL );";

            // All statements above run as one batch on the shared connection, outside any
            // transaction.
            SQLiteCommand cmd = new SQLiteCommand(query, conn);
            cmd.ExecuteNonQuery();

            #endregion



        }

        /// <summary>
        /// Method to provide the new type
        /// </summary>
        /// <param name="oldType">type name</param>
        /// <returns>returns the new type</returns>
        private string GetNewType(string oldType)
        {
            // Maps the legacy numeric type codes, compared as strings, to the type names the new
            // tables use; for example "3" gives "ip" and "6" gives "site".
            string newType = "";
            // Any other code, including an empty string or a code with spaces, matches no case and
            // leaves the empty string, which callers then store as the item_type.
            switch (oldType)
            {
                case "1":
                    newType = "user";
                    break;
                case "2":
                    newType = "group";
                    break;
                case "3":
                    newType = "ip";
                    break;
                case "4":
                    newType = "email";
                    break;
                case "5":
                    newType = "iprange";
                    break;
                case "6":
                    newType = "site";
                    break;

            }
            return newType;
        }


        /// <summary>
        /// Method that gets data from a mdb and populates the physical database
        /// Method is called during upgrade
        /// </summary>
        /// <param name="mdbPath">path to mdb</param>
        /// <param name="conn">SQLite connection</param>
        ///called within  DatabaseUpgrader.cs
        private void GetMDBDatatoDB(string mdbPath, SQLiteConnection conn)
        {
            // query holds the current legacy SELECT and query1 the current SQLite INSERT; both are
            // reassigned for every legacy table.
            string query = "";
            string query1 = "";
            SQLiteParameter param;

            // Opens the legacy file through the Jet 4.0 OLE DB provider, which exists only as a
            // 32-bit component, so the process must run as 32-bit. An absent or unreadable file
            // makes Open throw to the constructor's outer catch.
            using (OleDbConnection oleDBConn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + mdbPath + ";"))
            {
                oleDBConn.Open();

                #region tb_accesspermission

                // Each section below follows the same pattern: read every row of one legacy table
                // and run one parameterised INSERT per row into its new table. Values go through
                // ToString, so a NULL column (DBNull) becomes an empty string and a boolean
                // becomes "True" or "False".
                query = "SELECT [item_value], [item_type] FROM [tb_accesspermission]";
                OleDbCommand cmdOleDB = new OleDbCommand(query, oleDBConn);
                OleDbDataReader drOleDB = cmdOleDB.ExecuteReader();
                SQLiteCommand cmd;
                string newType = "";
                while (drOleDB.Read())
                {
                    // The legacy numeric type code is translated before insert; unknown codes are
                    // stored as an empty item_type.
                    newType = GetNewType(drOleDB["item_type"].ToString());

                    query1 = "INSERT INTO [tb_AdministrativeAccessControl] ([name], [item_type]) VALUES ( @Value, @typeValue)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter Value = new SQLiteParameter("Value");
                    Value.Value = drOleDB["item_value"].ToString();
                    cmd.Parameters.Add(Value);

                    SQLiteParameter typeValue = new SQLiteParameter("typeValue");
                    typeValue.Value = newType;
                    cmd.Parameters.Add(typeValue);
                    cmd.ExecuteNonQuery();

                }
                #endregion
                #region cmdSQL
                // A fixed DB_Version row is inserted; the constructor's UpdateDBVersion calls
                // later rewrite it as each step completes.
                query1 = "INSERT INTO [config] ([Item], [Value]) VALUES ('DB_Version', '20100527') ";
                cmd = new SQLiteCommand(query1, conn);
                cmd.ExecuteNonQuery();
                #endregion

                #region tb_alerting


                // tb_alerting is read row by row, so each legacy row adds one more set of the
                // three Notifications_* Config rows; a one-row table gives exactly one set.
                drOleDB.Close();
                query = "SELECT [sender], [smtpserver], [smtpport] FROM [tb_alerting]";
                cmdOleDB = new OleDbCommand(query, oleDBConn);
                drOleDB = cmdOleDB.ExecuteReader();
                while (drOleDB.Read())
                {
                    query1 = "INSERT INTO [Config] ([Item], [Value]) VALUES ('Notifications_Email_Address', @Sender)";
                    cmd = new SQLiteCommand(query1, conn);
                    param = new SQLiteParameter("Sender");
                    param.Value = drOleDB["sender"].ToString();
                    cmd.Parameters.Add(param);
                    cmd.ExecuteNonQuery();

                    query1 = "INSERT INTO [Config] ([Item], [Value]) VALUES ('Notifications_Smtp_Server', @Server)";
                    cmd = new SQLiteCommand(query1, conn);
                    param = new SQLiteParameter("Server");
                    param.Value = drOleDB["smtpserver"].ToString();
                    cmd.Parameters.Add(param);
                    cmd.ExecuteNonQuery();

                    query1 = "INSERT INTO [Config] ([Item], [Value]) VALUES ('Notifications_Smtp_Port', @smtpport)";
                    cmd = new SQLiteCommand(query1, conn);
                    param = new SQLiteParameter("smtpport");
                    param.Value = drOleDB["smtpport"].ToString();
                    cmd.Parameters.Add(param);
                    cmd.ExecuteNonQuery();
                }
                #endregion

                #region tb_alerting_emails

                // Each legacy recipient is copied as a new row; the list is not checked for
                // duplicates here.
                drOleDB.Close();
                query = "SELECT [email_address] FROM [tb_alerting_emails]";
                cmdOleDB = new OleDbCommand(query, oleDBConn);
                drOleDB = cmdOleDB.ExecuteReader();
                while (drOleDB.Read())
                {
                    query1 = "INSERT INTO [tb_NotificationEmailList] ([email_address]) VALUES (@Email)";
                    cmd = new SQLiteCommand(query1, conn);
                    param = new SQLiteParameter("Email");
                    param.Value = drOleDB["email_address"].ToString();
                    cmd.Parameters.Add(param);
                    cmd.ExecuteNonQuery();
                }
                #endregion

                #region tb_antiphishing   mismatch

                // Boolean columns go through ToString and then Convert.ToBoolean, which accepts
                // only "True" or "False" in any case. A NULL column gives an empty string, so
                // Convert.ToBoolean throws FormatException, which aborts the rest of the migration
                // through the constructor's outer catch.
                drOleDB.Close();
                query = "SELECT [check_hours], [check_for_updates], [notify_updates_successful], [enabled], [notify_users], [notify_admins], [admin_notification_message], [user_notification_message] FROM [tb_antiphishing]";
                cmdOleDB = new OleDbCommand(query, oleDBConn);
                drOleDB = cmdOleDB.ExecuteReader();
                while (drOleDB.Read())
                {
                    // GetStringFromBoolean converts true to "Enabled" and false to "Disabled", the
                    // text form the Config rows use.
                    string sState = GetStringFromBoolean(Convert.ToBoolean(drOleDB["check_for_updates"].ToString()));

                    query1 = "INSERT INTO [Config] ([Item], [Value]) VALUES ('Antiphishing_Check_For_Updates', @check_for_updates)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter checkForUpdates = new SQLiteParameter("check_for_updates");
                    checkForUpdates.Value = sState;
                    cmd.Parameters.Add(checkForUpdates);

                    cmd.ExecuteNonQuery();

                    sState = GetStringFromBoolean(Convert.ToBoolean(drOleDB["enabled"].ToString()));

                    query1 = "INSERT INTO [Config] ([Item], [Value]) VALUES ('Antiphishing', @enabled)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter enabled = new SQLiteParameter("enabled");
                    enabled.Value = sState;
                    cmd.Parameters.Add(enabled);

                    cmd.ExecuteNonQuery();

                    sState = GetStringFromBoolean(Convert.ToBoolean(drOleDB["notify_updates_successful"].ToString()));

                    query1 = "INSERT INTO [Config] ([Item], [Value]) VALUES ('Antiphishing_Update_Success_Notifications', @notifyupdatessuccessful)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter notifyupdatessuccessful = new SQLiteParameter("notifyupdatessuccessful");
                    notifyupdatessuccessful.Value = sState;
                    cmd.Parameters.Add(notifyupdatessuccessful);
                    cmd.ExecuteNonQuery();

                    sState = GetStringFromBoolean(Convert.ToBoolean(drOleDB["notify_users"].ToString()));

                    query1 = "INSERT INTO [Config] ([Item], [Value]) VALUES ('Antiphishing_Notify_Users', @notifyusers)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter notifyusers = new SQLiteParameter("notifyusers");
                    notifyusers.Value = sState;
                    cmd.Parameters.Add(notifyusers);
                    cmd.ExecuteNonQuery();

                    sState = GetStringFromBoolean(Convert.ToBoolean(drOleDB["notify_admins"].ToString()));

                    query1 = "INSERT INTO [Config] ([Item], [Value]) VALUES ('Antiphishing_Notify_Admins', @notifyadmins)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter notifyadmins = new SQLiteParameter("notifyadmins");
                    notifyadmins.Value = sState;
                    cmd.Parameters.Add(notifyadmins);
                    cmd.ExecuteNonQuery();

                    // check_hours is copied as text without range checks.
                    query1 = "INSERT INTO [Config] ([Item], [Value]) VALUES ('Antiphishing_Check_Hours', @checkhours)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter checkhours = new SQLiteParameter("checkhours");
                    checkhours.Value = drOleDB["check_hours"].ToString();
                    cmd.Parameters.Add(checkhours);
                    cmd.ExecuteNonQuery();

                    query1 = "INSERT INTO [Config] ([Item], [Value]) VALUES ('Antiphishing_Admin_Notification_Message', @AdminMsg)";
                    cmd = new SQLiteCommand(query1, conn);
                    param = new SQLiteParameter("AdminMsg");
                    param.Value = drOleDB["admin_notification_message"].ToString();
                    cmd.Parameters.Add(param);
                    cmd.ExecuteNonQuery();

                    query1 = "INSERT INTO [Config] ([Item], [Value]) VALUES ('Antiphishing_User_Notification_Message', @UserMsg)";
                    cmd = new SQLiteCommand(query1, conn);
                    param = new SQLiteParameter("UserMsg");
                    param.Value = drOleDB["user_notification_message"].ToString();
                    cmd.Parameters.Add(param);
                    cmd.ExecuteNonQuery();

                }
                #endregion

                #region tb_antiphishing_notifications

                drOleDB.Close();
                query = "SELECT [email_address] FROM [tb_antiphishing_notifications]";
                cmdOleDB = new OleDbCommand(query, oleDBConn);
                drOleDB = cmdOleDB.ExecuteReader();
                while (drOleDB.Read())
                {
                    query1 = "INSERT INTO [tb_AntiphishingNotifications] ([email_address]) VALUES (@Email)";
                    cmd = new SQLiteCommand(query1, conn);
                    param = new SQLiteParameter("Email");
                    param.Value = drOleDB["email_address"].ToString();
                    cmd.Parameters.Add(param);
                    cmd.ExecuteNonQuery();
                }
                #endregion

                #region tb_av_bitdefender  mismatch

                // Engine rows keep the legacy boolean text ("True" or "False") rather than
                // Enabled/Disabled, unlike the antiphishing Config rows above.
                drOleDB.Close();
                query = "SELECT [check_hours], [check_for_updates], [notify_updates_successful], [enabled] FROM [tb_av_bitdefender]";
                cmdOleDB = new OleDbCommand(query, oleDBConn);
                drOleDB = cmdOleDB.ExecuteReader();
                while (drOleDB.Read())
                {
                    // The engine id is a fixed literal and the primary key, so a legacy table with
                    // more than one row makes the second INSERT throw.
                    query1 = "INSERT INTO [tb_AntivirusEngines] ([id], [check_hours], [check_for_updates], [notify_updates_success], [enabled] ) VALUES ('bitdefender', @checkhours, @checkforupdates, @notifyupdates, @enabled)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter checkhours = new SQLiteParameter("checkhours");
                    checkhours.Value = drOleDB["check_hours"].ToString();
                    cmd.Parameters.Add(checkhours);

                    SQLiteParameter checkforupdates = new SQLiteParameter("checkforupdates");
                    checkforupdates.Value = drOleDB["check_for_updates"].ToString();
                    cmd.Parameters.Add(checkforupdates);

                    SQLiteParameter notifyupdates = new SQLiteParameter("notifyupdates");
                    notifyupdates.Value = drOleDB["notify_updates_successful"].ToString();
                    cmd.Parameters.Add(notifyupdates);

                    SQLiteParameter enabled = new SQLiteParameter("enabled");
                    enabled.Value = drOleDB["enabled"].ToString();
                    cmd.Parameters.Add(enabled);
                    cmd.ExecuteNonQuery();
                }
                #endregion

                #region tb_av_kaspersky   mismatch

                // Only this engine's section also copies the suspicious, corrupted and hidden
                // columns.
                drOleDB.Close();
                query = "SELECT [check_hours], [check_for_updates], [notify_updates_successful], [enabled], [suspicious], [corrupted], [hidden] FROM [tb_av_kaspersky]";
                cmdOleDB = new OleDbCommand(query, oleDBConn);
                drOleDB = cmdOleDB.ExecuteReader();
                while (drOleDB.Read())
                {
                    query1 = "INSERT INTO [tb_AntivirusEngines] ([id], [check_hours], [check_for_updates], [notify_updates_success], [enabled], [suspicious], [corrupted], [hidden]) VALUES ('kaspersky', @checkhours, @checkforupdates, @notifyupdates, @enabled, @suspicious, @corrupted, @hidden)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter checkhours = new SQLiteParameter("checkhours");
                    checkhours.Value = drOleDB["check_hours"].ToString();
                    cmd.Parameters.Add(checkhours);

                    SQLiteParameter checkforupdates = new SQLiteParameter("checkforupdates");
                    checkforupdates.Value = drOleDB["check_for_updates"].ToString();
                    cmd.Parameters.Add(checkforupdates);

                    SQLiteParameter notifyupdates = new SQLiteParameter("notifyupdates");
                    notifyupdates.Value = drOleDB["notify_updates_successful"].ToString();
                    cmd.Parameters.Add(notifyupdates);

                    SQLiteParameter enabled = new SQLiteParameter("enabled");
                    enabled.Value = drOleDB["enabled"].ToString();
                    cmd.Parameters.Add(enabled);

                    SQLiteParameter suspicious = new SQLiteParameter("suspicious");
                    suspicious.Value = drOleDB["suspicious"].ToString();
                    cmd.Parameters.Add(suspicious);

                    SQLiteParameter corrupted = new SQLiteParameter("corrupted");
                    corrupted.Value = drOleDB["corrupted"].ToString();
                    cmd.Parameters.Add(corrupted);

                    SQLiteParameter hidden = new SQLiteParameter("hidden");
                    hidden.Value = drOleDB["hidden"].ToString();
                    cmd.Parameters.Add(hidden);
                    cmd.ExecuteNonQuery();
                }
                #endregion

                #region tb_av_norman    mismatch

                drOleDB.Close();
                query = "SELECT [check_hours], [check_for_updates], [notify_updates_successful], [enabled] FROM [tb_av_norman]";
                cmdOleDB = new OleDbCommand(query, oleDBConn);
                drOleDB = cmdOleDB.ExecuteReader();
                while (drOleDB.Read())
                {
                    query1 = "INSERT INTO [tb_AntivirusEngines] ([id], [check_hours], [check_for_updates], [notify_updates_success], [enabled] ) VALUES ('norman', @checkhours, @checkforupdates, @notifyupdates, @enabled)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter checkhours = new SQLiteParameter("checkhours");
                    checkhours.Value = drOleDB["check_hours"].ToString();
                    cmd.Parameters.Add(checkhours);

                    SQLiteParameter checkforupdates = new SQLiteParameter("checkforupdates");
                    checkforupdates.Value = drOleDB["check_for_updates"].ToString();
                    cmd.Parameters.Add(checkforupdates);

                    SQLiteParameter notifyupdates = new SQLiteParameter("notifyupdates");
                    notifyupdates.Value = drOleDB["notify_updates_successful"].ToString();
                    cmd.Parameters.Add(notifyupdates);

                    SQLiteParameter enabled = new SQLiteParameter("enabled");
                    enabled.Value = drOleDB["enabled"].ToString();
                    cmd.Parameters.Add(enabled);
                    cmd.ExecuteNonQuery();
                }
                #endregion

                #region tb_blacklistitem

                // Legacy ids are carried over as text; SQLite's integer affinity converts numeric
                // text into the INTEGER PRIMARY KEY, while non-numeric text makes the insert fail.
                drOleDB.Close();
                query = "SELECT [id], [item_value], [item_type] FROM [tb_blacklistitem]";
                cmdOleDB = new OleDbCommand(query, oleDBConn);
                drOleDB = cmdOleDB.ExecuteReader();

                while (drOleDB.Read())
                {
                    newType = GetNewType(drOleDB["item_type"].ToString());

                    query1 = "INSERT INTO [tb_BlacklistItems] ([id], [name], [item_type]) VALUES (@id, @Name, @typeValue)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter id = new SQLiteParameter("id");
                    id.Value = drOleDB["id"].ToString();
                    cmd.Parameters.Add(id);

                    SQLiteParameter Name = new SQLiteParameter("Name");
                    Name.Value = drOleDB["item_value"].ToString();
                    cmd.Parameters.Add(Name);

                    SQLiteParameter typeValue = new SQLiteParameter("typeValue");
                    typeValue.Value = newType;
                    cmd.Parameters.Add(typeValue);

                    cmd.ExecuteNonQuery();
                }
                #endregion

                #region tb_whitelistpermitem

                // Same shape as the blacklist section: the legacy id is kept and item_type is
                // translated.
                drOleDB.Close();
                query = "SELECT [id], [item_value], [item_type] FROM [tb_whitelistpermitem]";
                cmdOleDB = new OleDbCommand(query, oleDBConn);
                drOleDB = cmdOleDB.ExecuteReader();
                while (drOleDB.Read())
                {
                    newType = GetNewType(drOleDB["item_type"].ToString());

                    query1 = "INSERT INTO [tb_WhitelistPermItems] ([id], [name], [item_type]) VALUES (@id, @Name, @typeValue)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter id = new SQLiteParameter("id");
                    id.Value = drOleDB["id"].ToString();
                    cmd.Parameters.Add(id);

                    SQLiteParameter Name = new SQLiteParameter("Name");
                    Name.Value = drOleDB["item_value"].ToString();
                    cmd.Parameters.Add(Name);

                    SQLiteParameter typeValue = new SQLiteParameter("typeValue");
                    typeValue.Value = newType;
                    cmd.Parameters.Add(typeValue);

                    cmd.ExecuteNonQuery();
                }
                #endregion

                #region tb_whitelisttempitem

                // Temporary whitelist rows translate grant_type through GetNewType and copy access
                // and ttl as text.
                drOleDB.Close();
                query = "SELECT [id], [grant_value], [grant_type], [access], [ttl] FROM [tb_whitelisttempitem]";
                cmdOleDB = new OleDbCommand(query, oleDBConn);
                drOleDB = cmdOleDB.ExecuteReader();
                while (drOleDB.Read())
                {
                    newType = GetNewType(drOleDB["grant_type"].ToString());

                    query1 = "INSERT INTO [tb_WhitelistTempItems] ([id], [grant_name], [grant_type], [access], [ttl]) VALUES (@id, @Name, @typeValue, @Access, @ttl)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter id = new SQLiteParameter("id");
                    id.Value = drOleDB["id"].ToString();
                    cmd.Parameters.Add(id);

                    SQLiteParameter Name = new SQLiteParameter("Name");
                    Name.Value = drOleDB["grant_value"].ToString();
                    cmd.Parameters.Add(Name);

                    SQLiteParameter typeValue = new SQLiteParameter("typeValue");
                    typeValue.Value = newType;
                    cmd.Parameters.Add(typeValue);

                    param = new SQLiteParameter("Access");
                    param.Value = drOleDB["access"].ToString();
                    cmd.Parameters.Add(param);

                    SQLiteParameter ttl = new SQLiteParameter("ttl");
                    ttl.Value = drOleDB["ttl"].ToString();
                    cmd.Parameters.Add(ttl);
                    cmd.ExecuteNonQuery();
                }
                #endregion

                #region tb_dcrules

                // Download-control policies keep their legacy ids, which the child sections below
                // use as parent_id. If those ids are wrapped in braces, SanitizeDBGuids later
                // strips them from both sides.
                drOleDB.Close();
                query = "SELECT [id], [name], [description], [enabled], [order], [notify_users], [notify_admins], [admin_notification_message], [user_notification_message] FROM [tb_dcrules]";
                cmdOleDB = new OleDbCommand(query, oleDBConn);
                drOleDB = cmdOleDB.ExecuteReader();
                while (drOleDB.Read())
                {
                    query1 = "INSERT INTO [tb_DownloadControlPolicies] ([id], [name], [description], [enabled], [order], [notify_users], [notify_admins], [admin_notification_message], [user_notification_message]) VALUES (@id, @Name, @Description, @enabled, @order, @notifyusers, @notifyadmins, @AdminMsg, @UserMsg)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter param6 = new SQLiteParameter("id");
                    param6.Value = drOleDB["id"].ToString();
                    cmd.Parameters.Add(param6);

                    param = new SQLiteParameter("Name");
                    param.Value = drOleDB["name"].ToString();
                    cmd.Parameters.Add(param);

                    param = new SQLiteParameter("Description");
                    param.Value = drOleDB["description"].ToString();
                    cmd.Parameters.Add(param);

                    SQLiteParameter param9 = new SQLiteParameter("enabled");
                    param9.Value = drOleDB["enabled"].ToString();
                    cmd.Parameters.Add(param9);

                    SQLiteParameter param6a = new SQLiteParameter("order");
                    param6a.Value = drOleDB["order"].ToString();
                    cmd.Parameters.Add(param6a);

                    SQLiteParameter param7 = new SQLiteParameter("notifyusers");
                    param7.Value = drOleDB["notify_users"].ToString();
                    cmd.Parameters.Add(param7);

                    SQLiteParameter param8 = new SQLiteParameter("notifyadmins");
                    param8.Value = drOleDB["notify_admins"].ToString();
                    cmd.Parameters.Add(param8);

                    param = new SQLiteParameter("AdminMsg");
                    param.Value = drOleDB["admin_notification_message"].ToString();
                    cmd.Parameters.Add(param);

                    param = new SQLiteParameter("UserMsg");
                    param.Value = drOleDB["user_notification_message"].ToString();
                    cmd.Parameters.Add(param);
                    cmd.ExecuteNonQuery();
                }
                #endregion

                #region tb_vsrules

                // Same shape as the previous section, copied into the virus-scanning policy table.
                drOleDB.Close();
                query = "SELECT [id], [name], [description], [enabled], [order], [notify_users], [notify_admins], [admin_notification_message], [user_notification_message] FROM [tb_vsrules]";
                cmdOleDB = new OleDbCommand(query, oleDBConn);
                drOleDB = cmdOleDB.ExecuteReader();
                while (drOleDB.Read())
                {
                    query1 = "INSERT INTO [tb_VirusScanningPolicies] ([id], [name], [description], [enabled], [order], [notify_users], [notify_admins], [admin_notification_message], [user_notification_message]) VALUES (@id, @Name, @Description, @enabled, @order, @notifyusers, @notifyadmins, @AdminMsg, @UserMsg)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter idParam = new SQLiteParameter("id");
                    idParam.Value = drOleDB["id"].ToString();
                    cmd.Parameters.Add(idParam);

                    param = new SQLiteParameter("Name");
                    param.Value = drOleDB["name"].ToString();
                    cmd.Parameters.Add(param);

                    param = new SQLiteParameter("Description");
                    param.Value = drOleDB["description"].ToString();
                    cmd.Parameters.Add(param);

                    SQLiteParameter enabled = new SQLiteParameter("enabled");
                    enabled.Value = drOleDB["enabled"].ToString();
                    cmd.Parameters.Add(enabled);

                    SQLiteParameter order = new SQLiteParameter("order");
                    order.Value = drOleDB["order"].ToString();
                    cmd.Parameters.Add(order);

                    SQLiteParameter notifyUsers = new SQLiteParameter("notifyusers");
                    notifyUsers.Value = drOleDB["notify_users"].ToString();
                    cmd.Parameters.Add(notifyUsers);

                    SQLiteParameter notifyAdmins = new SQLiteParameter("notifyadmins");
                    notifyAdmins.Value = drOleDB["notify_admins"].ToString();
                    cmd.Parameters.Add(notifyAdmins);

                    param = new SQLiteParameter("AdminMsg");
                    param.Value = drOleDB["admin_notification_message"].ToString();
                    cmd.Parameters.Add(param);

                    param = new SQLiteParameter("UserMsg");
                    param.Value = drOleDB["user_notification_message"].ToString();
                    cmd.Parameters.Add(param);
                    cmd.ExecuteNonQuery();
                }
                #endregion

                #region tb_scrules

                // Legacy scrules rows become web-filtering policies; this is the only policy
                // section that also copies rule_schedule.
                drOleDB.Close();
                query = "SELECT [id], [name], [description], [enabled], [order], [notify_users], [notify_admins], [admin_notification_message], [user_notification_message], [rule_schedule] FROM [tb_scrules]";
                cmdOleDB = new OleDbCommand(query, oleDBConn);
                drOleDB = cmdOleDB.ExecuteReader();
                while (drOleDB.Read())
                {
                    query1 = "INSERT INTO [tb_WebFilteringPolicies] ([id], [name], [description], [enabled], [order], [notify_users], [notify_admins], [admin_notification_message], [user_notification_message], [rule_schedule]) VALUES (@id, @Name, @Description, @enabled, @order, @notifyusers, @notifyadmins, @AdminMsg, @UserMsg, @ruleschedule)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter idParam = new SQLiteParameter("id");
                    idParam.Value = drOleDB["id"].ToString();
                    cmd.Parameters.Add(idParam);

                    param = new SQLiteParameter("Name");
                    param.Value = drOleDB["name"].ToString();
                    cmd.Parameters.Add(param);

                    param = new SQLiteParameter("Description");
                    param.Value = drOleDB["description"].ToString();
                    cmd.Parameters.Add(param);

                    SQLiteParameter enabled = new SQLiteParameter("enabled");
                    enabled.Value = drOleDB["enabled"].ToString();
                    cmd.Parameters.Add(enabled);

                    SQLiteParameter order = new SQLiteParameter("order");
                    order.Value = drOleDB["order"].ToString();
                    cmd.Parameters.Add(order);

                    SQLiteParameter notifyUsers = new SQLiteParameter("notifyusers");
                    notifyUsers.Value = drOleDB["notify_users"].ToString();
                    cmd.Parameters.Add(notifyUsers);

                    SQLiteParameter notifyAdmins = new SQLiteParameter("notifyadmins");
                    notifyAdmins.Value = drOleDB["notify_admins"].ToString();
                    cmd.Parameters.Add(notifyAdmins);

                    param = new SQLiteParameter("AdminMsg");
                    param.Value = drOleDB["admin_notification_message"].ToString();
                    cmd.Parameters.Add(param);

                    param = new SQLiteParameter("UserMsg");
                    param.Value = drOleDB["user_notification_message"].ToString();
                    cmd.Parameters.Add(param);

                    SQLiteParameter ruleSchedule = new SQLiteParameter("ruleschedule");
                    ruleSchedule.Value = drOleDB["rule_schedule"].ToString();
                    cmd.Parameters.Add(ruleSchedule);

                    cmd.ExecuteNonQuery();
                }
                #endregion

                #region tb_dcrule_contenttypes

                // The legacy content_type column feeds the new contenttype column.
                drOleDB.Close();
                query = "SELECT [parent_id], [content_type], [description], [action] FROM [tb_dcrule_contenttypes]";
                cmdOleDB = new OleDbCommand(query, oleDBConn);
                drOleDB = cmdOleDB.ExecuteReader();
                while (drOleDB.Read())
                {
                    query1 = "INSERT INTO [tb_DownloadControlPoliciesContentTypes] ([parent_id], [contenttype], [description], [action]) VALUES (@parentid, @ContentType, @Description, @action)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter parentid = new SQLiteParameter("parentid");
                    parentid.Value = drOleDB["parent_id"].ToString();
                    cmd.Parameters.Add(parentid);

                    param = new SQLiteParameter("ContentType");
                    param.Value = drOleDB["content_type"].ToString();
                    cmd.Parameters.Add(param);

                    param = new SQLiteParameter("Description");
                    param.Value = drOleDB["description"].ToString();
                    cmd.Parameters.Add(param);

                    param = new SQLiteParameter("action");
                    param.Value = drOleDB["action"].ToString();
                    cmd.Parameters.Add(param);
                    cmd.ExecuteNonQuery();
                }
                #endregion

                #region tb_vsrule_contenttypes

                // The three legacy engine flags and dcwindow map to the use_* and
                // show_downloadcontrolwindow columns in the same order.
                drOleDB.Close();
                query = "SELECT [parent_id], [content_type], [description], [action], [av_bitdefender], [av_kaspersky], [av_norman], [dcwindow] FROM [tb_vsrule_contenttypes]";
                cmdOleDB = new OleDbCommand(query, oleDBConn);
                drOleDB = cmdOleDB.ExecuteReader();
                while (drOleDB.Read())
                {
                    query1 = "INSERT INTO [tb_VirusScanningPoliciesContentTypes] ([parent_id], [contenttype], [description], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES (@parentid, @ContentType, @Description, @action, @bitdefender, @kaspersky, @norman, @dcwindow)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter parentid = new SQLiteParameter("parentid");
                    parentid.Value = drOleDB["parent_id"].ToString();
                    cmd.Parameters.Add(parentid);

                    param = new SQLiteParameter("ContentType");
                    param.Value = drOleDB["content_type"].ToString();
                    cmd.Parameters.Add(param);

                    param = new SQLiteParameter("Description");
                    param.Value = drOleDB["description"].ToString();
                    cmd.Parameters.Add(param);

                    param = new SQLiteParameter("action");
                    param.Value = drOleDB["action"].ToString();
                    cmd.Parameters.Add(param);

                    SQLiteParameter bitdefender = new SQLiteParameter("bitdefender");
                    bitdefender.Value = drOleDB["av_bitdefender"].ToString();
                    cmd.Parameters.Add(bitdefender);

                    SQLiteParameter kaspersky = new SQLiteParameter("kaspersky");
                    kaspersky.Value = drOleDB["av_kaspersky"].ToString();
                    cmd.Parameters.Add(kaspersky);

                    SQLiteParameter norman = new SQLiteParameter("norman");
                    norman.Value = drOleDB["av_norman"].ToString();
                    cmd.Parameters.Add(norman);

                    SQLiteParameter dcwindow = new SQLiteParameter("dcwindow");
                    dcwindow.Value = drOleDB["dcwindow"].ToString();
                    cmd.Parameters.Add(dcwindow);
                    cmd.ExecuteNonQuery();
                }
                #endregion

                #region tb_dcrule_filetypes

                // file_type_id is bound as text into the integer filetype_id column, where SQLite
                // converts numeric text to an integer.
                drOleDB.Close();
                query = "SELECT [parent_id], [file_type_id], [action] FROM [tb_dcrule_filetypes]";
                cmdOleDB = new OleDbCommand(query, oleDBConn);
                drOleDB = cmdOleDB.ExecuteReader();
                while (drOleDB.Read())
                {
                    query1 = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES (@parentid, @filetypeid, @action)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter parentid = new SQLiteParameter("parentid");
                    parentid.Value = drOleDB["parent_id"].ToString();
                    cmd.Parameters.Add(parentid);

                    SQLiteParameter filetypeid = new SQLiteParameter("filetypeid");
                    filetypeid.Value = drOleDB["file_type_id"].ToString();
                    cmd.Parameters.Add(filetypeid);

                    param = new SQLiteParameter("action");
                    param.Value = drOleDB["action"].ToString();
                    cmd.Parameters.Add(param);

                    cmd.ExecuteNonQuery();
                }
                #endregion

                #region tb_vsrule_filetypes

                drOleDB.Close();
                query = "SELECT [parent_id], [file_type_id], [action], [av_bitdefender], [av_kaspersky], [av_norman], [dcwindow] FROM [tb_vsrule_filetypes]";
                cmdOleDB = new OleDbCommand(query, oleDBConn);
                drOleDB = cmdOleDB.ExecuteReader();
                while (drOleDB.Read())
                {
                    query1 = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES (@parentid, @filetypeid, @action, @bitdefender, @kaspersky, @norman, @dcwindow)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter parentid = new SQLiteParameter("parentid");
                    parentid.Value = drOleDB["parent_id"].ToString();
                    cmd.Parameters.Add(parentid);

                    SQLiteParameter filetypeid = new SQLiteParameter("filetypeid");
                    filetypeid.Value = drOleDB["file_type_id"].ToString();
                    cmd.Parameters.Add(filetypeid);

                    param = new SQLiteParameter("action");
                    param.Value = drOleDB["action"].ToString();
                    cmd.Parameters.Add(param);

                    SQLiteParameter bitdefender = new SQLiteParameter("bitdefender");
                    bitdefender.Value = drOleDB["av_bitdefender"].ToString();
                    cmd.Parameters.Add(bitdefender);

                    SQLiteParameter kaspersky = new SQLiteParameter("kaspersky");
                    kaspersky.Value = drOleDB["av_kaspersky"].ToString();
                    cmd.Parameters.Add(kaspersky);

                    SQLiteParameter norman = new SQLiteParameter("norman");
                    norman.Value = drOleDB["av_norman"].ToString();
                    cmd.Parameters.Add(norman);

                    SQLiteParameter dcwindow = new SQLiteParameter("dcwindow");
                    dcwindow.Value = drOleDB["dcwindow"].ToString();
                    cmd.Parameters.Add(dcwindow);
                    cmd.ExecuteNonQuery();
                }
                #endregion

                #region tb_dcrule_notifications

                // Notification recipients are copied per policy, keyed by the legacy parent_id.
                drOleDB.Close();
                query = "SELECT [parent_id], [email_address] FROM [tb_dcrule_notifications]";
                cmdOleDB = new OleDbCommand(query, oleDBConn);
                drOleDB = cmdOleDB.ExecuteReader();
                while (drOleDB.Read())
                {
                    query1 = "INSERT INTO [tb_DownloadControlPoliciesNotifications] ([parent_id], [email_address]) VALUES (@parentid, @Email)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter parentid = new SQLiteParameter("parentid");
                    parentid.Value = drOleDB["parent_id"].ToString();
                    cmd.Parameters.Add(parentid);

                    param = new SQLiteParameter("Email");
                    param.Value = drOleDB["email_address"].ToString();
                    cmd.Parameters.Add(param);
                    cmd.ExecuteNonQuery();
                }
                #endregion

                #region tb_scrule_notifications

                // Same pattern for web-filtering policy recipients.
                drOleDB.Close();
                query = "SELECT [parent_id], [email_address] FROM [tb_scrule_notifications]";
                cmdOleDB = new OleDbCommand(query, oleDBConn);
                drOleDB = cmdOleDB.ExecuteReader();
                while (drOleDB.Read())
                {
                    query1 = "INSERT INTO [tb_WebFilteringPoliciesNotifications] ([parent_id], [email_address]) VALUES (@parentid, @Email)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter parentid = new SQLiteParameter("parentid");
                    parentid.Value = drOleDB["parent_id"].ToString();
                    cmd.Parameters.Add(parentid);

                    param = new SQLiteParameter("Email");
                    param.Value = drOleDB["email_address"].ToString();
                    cmd.Parameters.Add(param);
                    cmd.ExecuteNonQuery();
                }
                #endregion

                #region tb_vsrule_notifications

                // Same pattern for virus-scanning policy recipients.
                drOleDB.Close();
                query = "SELECT [parent_id], [email_address] FROM [tb_vsrule_notifications]";
                cmdOleDB = new OleDbCommand(query, oleDBConn);
                drOleDB = cmdOleDB.ExecuteReader();
                while (drOleDB.Read())
                {
                    query1 = "INSERT INTO [tb_VirusScanningPoliciesNotifications] ([parent_id], [email_address]) VALUES (@parentid, @Email)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter parentid = new SQLiteParameter("parentid");
                    parentid.Value = drOleDB["parent_id"].ToString();
                    cmd.Parameters.Add(parentid);

                    param = new SQLiteParameter("Email");
                    param.Value = drOleDB["email_address"].ToString();
                    cmd.Parameters.Add(param);
                    cmd.ExecuteNonQuery();
                }
                #endregion

                #region tb_dcrule_users

                // Policy members translate item_type through GetNewType, as the access-permission
                // section does.
                drOleDB.Close();
                query = "SELECT [parent_id], [item_value], [item_type] FROM [tb_dcrule_users]";
                cmdOleDB = new OleDbCommand(query, oleDBConn);
                drOleDB = cmdOleDB.ExecuteReader();
                while (drOleDB.Read())
                {
                    newType = GetNewType(drOleDB["item_type"].ToString());

                    query1 = "INSERT INTO [tb_DownloadControlPoliciesUsers] ([parent_id], [name], [item_type]) VALUES (@parentid, @Name, @typeValue)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter parentid = new SQLiteParameter("parentid");
                    parentid.Value = drOleDB["parent_id"].ToString();
                    cmd.Parameters.Add(parentid);

                    param = new SQLiteParameter("Name");
                    param.Value = drOleDB["item_value"].ToString();
                    cmd.Parameters.Add(param);

                    SQLiteParameter typeValue = new SQLiteParameter("typeValue");
                    typeValue.Value = newType;
                    cmd.Parameters.Add(typeValue);
                    cmd.ExecuteNonQuery();
                }
                #endregion

                #region tb_scrule_users

                // Web-filtering members follow the same pattern.
                drOleDB.Close();
                query = "SELECT [parent_id], [item_value], [item_type] FROM [tb_scrule_users]";
                cmdOleDB = new OleDbCommand(query, oleDBConn);
                drOleDB = cmdOleDB.ExecuteReader();
                while (drOleDB.Read())
                {
                    newType = GetNewType(drOleDB["item_type"].ToString());

                    query1 = "INSERT INTO [tb_WebFilteringPoliciesUsers] ([parent_id], [name], [item_type]) VALUES (@parentid, @Name, @typeValue)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter parentid = new SQLiteParameter("parentid");
                    parentid.Value = drOleDB["parent_id"].ToString();
                    cmd.Parameters.Add(parentid);

                    param = new SQLiteParameter("Name");
                    param.Value = drOleDB["item_value"].ToString();
                    cmd.Parameters.Add(param);

                    SQLiteParameter typeValue = new SQLiteParameter("typeValue");
                    typeValue.Value = newType;
                    cmd.Parameters.Add(typeValue);
                    cmd.ExecuteNonQuery();

                }
                #endregion

                #region tb_vsrule_users

                // Virus-scanning members follow the same pattern.
                drOleDB.Close();
                query = "SELECT [parent_id], [item_value], [item_type] FROM [tb_vsrule_users]";
                cmdOleDB = new OleDbCommand(query, oleDBConn);
                drOleDB = cmdOleDB.ExecuteReader();
                while (drOleDB.Read())
                {
                    newType = GetNewType(drOleDB["item_type"].ToString());

                    query1 = "INSERT INTO [tb_VirusScanningPoliciesUsers] ([parent_id], [name], [item_type]) VALUES (@parentid, @Name, @typeValue)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter parentid = new SQLiteParameter("parentid");
                    parentid.Value = drOleDB["parent_id"].ToString();
                    cmd.Parameters.Add(parentid);

                    param = new SQLiteParameter("Name");
                    param.Value = drOleDB["item_value"].ToString();
                    cmd.Parameters.Add(param);

                    SQLiteParameter typeValue = new SQLiteParameter("typeValue");
                    typeValue.Value = newType;
                    cmd.Parameters.Add(typeValue);
                    cmd.ExecuteNonQuery();
                }
                #endregion

                #region tb_filetypes

                // The migration path never calls InsertDefaults, so tb_FileTypes holds only the
                // legacy file types here, plus whatever the later schema steps add.
                drOleDB.Close();
                query = "SELECT [file_type], [content_type], [name], [description] FROM [tb_filetypes]";
                cmdOleDB = new OleDbCommand(query, oleDBConn);
                drOleDB = cmdOleDB.ExecuteReader();
                while (drOleDB.Read())
                {
                    query1 = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES (@filetype, @contenttype, @name, @description)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter parentid = new SQLiteParameter("filetype");
                    parentid.Value = drOleDB["file_type"].ToString();
                    cmd.Parameters.Add(parentid);

                    SQLiteParameter ContentType = new SQLiteParameter("contenttype");
                    ContentType.Value = drOleDB["content_type"].ToString();
                    cmd.Parameters.Add(ContentType);

                    SQLiteParameter Name = new SQLiteParameter("name");
                    Name.Value = drOleDB["name"].ToString();
                    cmd.Parameters.Add(Name);

                    param = new SQLiteParameter("description");
                    param.Value = drOleDB["description"].ToString();
                    cmd.Parameters.Add(param);
                    cmd.ExecuteNonQuery();
                }
                #endregion

                #region tb_general

                // tb_general supplies the Lic_Key stored in Config; the licence file written by
                // the constructor is separate and may hold a different key.
                drOleDB.Close();
                query = "SELECT [serial], [temp_rules_ttl], [cache_hours], [retain_days] FROM [tb_general]";
                cmdOleDB = new OleDbCommand(query, oleDBConn);
                drOleDB = cmdOleDB.ExecuteReader();
                while (drOleDB.Read())
                {
                    query1 = "INSERT INTO [Config] ([Item], [Value]) VALUES ('Lic_Key', @serial)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter serial = new SQLiteParameter("serial");
                    serial.Value = drOleDB["serial"].ToString();
                    cmd.Parameters.Add(serial);
                    cmd.ExecuteNonQuery();

                    query1 = "INSERT INTO [Config] ([Item], [Value]) VALUES ('General_Temp_Whitelist_Hours', @temprulesttl)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter temprulesttl = new SQLiteParameter("temprulesttl");
                    temprulesttl.Value = drOleDB["temp_rules_ttl"].ToString();
                    cmd.Parameters.Add(temprulesttl);
                    cmd.ExecuteNonQuery();

                    query1 = "INSERT INTO [Config] ([Item], [Value]) VALUES ('General_Download_Cache_Hours', @cachehours)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter cachehours = new SQLiteParameter("cachehours");
                    cachehours.Value = drOleDB["cache_hours"].ToString();
                    cmd.Parameters.Add(cachehours);
                    cmd.ExecuteNonQuery();

                    query1 = "INSERT INTO [Config] ([Item], [Value]) VALUES ('General_Data_Retention_Days', @retaindays)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter retaindays = new SQLiteParameter("retaindays");
                    retaindays.Value = drOleDB["retain_days"].ToString();
                    cmd.Parameters.Add(retaindays);
                    cmd.ExecuteNonQuery();
                }
                #endregion

                #region tb_reportpack

                // Only the on/off flag, server, database name and user are read from the reporting
                // table.
                drOleDB.Close();
                query = "SELECT [enabled], [sqladdress], [dbname], [sqlusername] FROM [tb_reportpack]";
                cmdOleDB = new OleDbCommand(query, oleDBConn);
                drOleDB = cmdOleDB.ExecuteReader();
                while (drOleDB.Read())
                {
                    string state = GetStringFromBoolean(Convert.ToBoolean(drOleDB["enabled"].ToString()));
                    query1 = "INSERT INTO [Config] ([Item], [Value]) VALUES ('Reporting', @value)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter value = new SQLiteParameter("value");
                    value.Value = state;
                    cmd.Parameters.Add(value);
                    cmd.ExecuteNonQuery();

                    query1 = "INSERT INTO [Config] ([Item], [Value]) VALUES ('Reporting_Sql_Server', @Address)";
                    cmd = new SQLiteCommand(query1, conn);
                    param = new SQLiteParameter("Address");
                    param.Value = drOleDB["sqladdress"].ToString();
                    cmd.Parameters.Add(param);
                    cmd.ExecuteNonQuery();

                    query1 = "INSERT INTO [Config] ([Item], [Value]) VALUES ('Reporting_Sql_Database', @DBName)";
                    cmd = new SQLiteCommand(query1, conn);
                    param = new SQLiteParameter("DBName");
                    param.Value = drOleDB["dbname"].ToString();
                    cmd.Parameters.Add(param);
                    cmd.ExecuteNonQuery();

                    query1 = "INSERT INTO [Config] ([Item], [Value]) VALUES ('Reporting_Sql_User', @Name)";
                    cmd = new SQLiteCommand(query1, conn);
                    param = new SQLiteParameter("Name");
                    param.Value = drOleDB["sqlusername"].ToString();
                    cmd.Parameters.Add(param);
                    cmd.ExecuteNonQuery();
                }


                #endregion

                #region tb_scrule_categories

                // Category names, actions and priorities are copied as text.
                drOleDB.Close();
                query = "SELECT [parent_id], [categories], [action], [priority] FROM [tb_scrule_categories]";
                cmdOleDB = new OleDbCommand(query, oleDBConn);
                drOleDB = cmdOleDB.ExecuteReader();
                while (drOleDB.Read())
                {
                    query1 = "INSERT INTO [tb_WebFilteringPoliciesCategories] ([parent_id], [category], [action], [priority]) VALUES (@parentid, @categories, @action, @priority)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter parentid = new SQLiteParameter("parentid");
                    parentid.Value = drOleDB["parent_id"].ToString();
                    cmd.Parameters.Add(parentid);

                    SQLiteParameter Categories = new SQLiteParameter("categories");
                    Categories.Value = drOleDB["categories"].ToString();
                    cmd.Parameters.Add(Categories);

                    param = new SQLiteParameter("action");
                    param.Value = drOleDB["action"].ToString();
                    cmd.Parameters.Add(param);

                    SQLiteParameter priority = new SQLiteParameter("priority");
                    priority.Value = drOleDB["priority"].ToString();
                    cmd.Parameters.Add(priority);
                    cmd.ExecuteNonQuery();
                }
                #endregion

                #region tb_webfiltering

                // The legacy column names differ from the Config items: enabled feeds
                // Webgrade_Database, check_hours feeds Webgrade_Update_Check_Hours,
                // notify_updates_successful feeds Webgrade_Update_Success_Notifications and
                // check_for_updates feeds Webgrade_Auto_Updates.
                drOleDB.Close();
                query = "SELECT [check_hours], [check_for_updates], [notify_updates_successful], [enabled] FROM [tb_webfiltering]";
                cmdOleDB = new OleDbCommand(query, oleDBConn);
                drOleDB = cmdOleDB.ExecuteReader();
                while (drOleDB.Read())
                {
                    string state = GetStringFromBoolean(Convert.ToBoolean(drOleDB["enabled"].ToString()));
                    query1 = "INSERT INTO [Config] ([Item], [Value]) VALUES ('Webgrade_Database', @value)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter value = new SQLiteParameter("value");
                    value.Value = state;
                    cmd.Parameters.Add(value);
                    cmd.ExecuteNonQuery();

                    query1 = "INSERT INTO [Config] ([Item], [Value]) VALUES ('Webgrade_Update_Check_Hours', @checkhours)";
                    cmd = new SQLiteCommand(query1, conn);
                    SQLiteParameter checkhours = new SQLiteParameter("checkhours");
                    checkhours.Value = drOleDB["check_hours"].ToString();
                    cmd.Parameters.Add(checkhours);
                    cmd.ExecuteNonQuery();

                    state = GetStringFromBoolean(Convert.ToBoolean(drOleDB["notify_updates_successful"].ToString()));

                    query1 = "INSERT INTO [Config] ([Item], [Value]) VALUES ('Webgrade_Update_Success_Notifications', @value)";
                    cmd = new SQLiteCommand(query1, conn);
                    value = new SQLiteParameter("value");
                    value.Value = state;
                    cmd.Parameters.Add(value);
                    cmd.ExecuteNonQuery();

                    state = GetStringFromBoolean(Convert.ToBoolean(drOleDB["check_for_updates"].ToString()));

                    query1 = "INSERT INTO [Config] ([Item], [Value]) VALUES ('Webgrade_Auto_Updates', @value)";
                    cmd = new SQLiteCommand(query1, conn);
                    value = new SQLiteParameter("value");
                    value.Value = state;
                    cmd.Parameters.Add(value);
                    cmd.ExecuteNonQuery();
                }

                drOleDB.Close();
                //mozzfiltering does not present in database 

                #endregion
            }

        }

        /// <summary>
        /// Method to populate the database with installation parameters passed in
        /// </summary>
        /// <param name="licKey">License Key</param>
        /// <param name="smtpServer">SMTP Server</param>
        /// <param name="smtpPort">SMTP Port</param>
        /// <param name="emailTo">E-Mail address for recipient</param>
        /// <param name="emailFrom">E-Mail address for sender</param>
        /// <param name="conn">SQLite connection</param>
        /// <param name="version">LANDETRO WebMonitor version</param>
        /// <param name="build">LANDETRO WebMonitor build</param>
        /// <param name="ipusers"></param>
        private void InsertInstallationValuesToDB(string licKey, string smtpServer, string smtpPort, string emailTo, string emailFrom, SQLiteConnection conn, string version, string build, string ipusers)
        {
            // Each setting is touched only when its argument differs from "", so the installer can
            // leave fields unchanged by passing empty strings; a null argument still passes the
            // test.
            string query = "";
            SQLiteParameter param;

            if (licKey != "")
            {
                // UPDATE only: if the Lic_Key row is absent nothing changes and no error is
                // raised. The same holds for every Config item below.
                query = "UPDATE [config] SET [Value]=@licensekey WHERE [Item]='Lic_Key'";
                using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                {
                    param = new SQLiteParameter("licensekey");
                    param.Value = licKey;
                    cmd.Parameters.Add(param);
                    cmd.ExecuteNonQuery();
                }
            }

            if (smtpServer != "")
            {
                query = "UPDATE [config] SET [Value]=@smtpserver WHERE [Item]='Notifications_Smtp_Server'";
                using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                {
                    param = new SQLiteParameter("smtpserver");
                    param.Value = smtpServer;
                    cmd.Parameters.Add(param);
                    cmd.ExecuteNonQuery();
                }
            }

            if (smtpPort != "")
            {
                query = "UPDATE [config] SET [Value]=@smtpport WHERE [Item]='Notifications_Smtp_Port'";
                using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                {
                    param = new SQLiteParameter("smtpport");
                    param.Value = smtpPort;
                    cmd.Parameters.Add(param);
                    cmd.ExecuteNonQuery();
                }
            }

            // emailFrom is stored under Notifications_Email_Address, the same item GetMDBDatatoDB
            // fills from the legacy sender column.
            if (emailFrom != "")
            {
                query = "UPDATE [config] SET [Value]=@Email WHERE [Item]='Notifications_Email_Address'";
                using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                {
                    param = new SQLiteParameter("Email");
                    param.Value = emailFrom;
                    cmd.Parameters.Add(param);
                    cmd.ExecuteNonQuery();
                }
            }

            // The recipient is added only when it isn't already in the list, so repeating an
            // install doesn't duplicate it.
            if (emailTo != "" && CheckIfValueExists(conn, "tb_NotificationEmailList", emailTo, "email_address") == 0)
            {
                query = "INSERT INTO [tb_NotificationEmailList] ([email_address]) VALUES (@Email)";
                using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                {
                    param = new SQLiteParameter("Email");
                    param.Value = emailTo;
                    cmd.Parameters.Add(param);
                    cmd.ExecuteNonQuery();
                }
            }

            if (version != "")
            {
                query = "UPDATE [config] SET [Value]=@version WHERE [Item]='Version'";
                using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                {
                    param = new SQLiteParameter("version");
                    param.Value = version;
                    cmd.Parameters.Add(param);
                    cmd.ExecuteNonQuery();
                }
            }

            if (build != "")
            {
                query = "UPDATE [config] SET [Value]=@build WHERE [Item]='Version_Build'";
                using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                {
                    param = new SQLiteParameter("build");
                    param.Value = build;
                    cmd.Parameters.Add(param);
                    cmd.ExecuteNonQuery();
                }
            }

            if (ipusers != "")
            {
                string type = "ip";
                string[] ipusers1 = ipusers.Split(';');
                for (int i = 0; i < ipusers1.Length; i++)
                {
                    if (!ipusers1[i].Equals("127.0.0.1") && !(ipusers1[i].Trim().Equals("")) && CheckIfValueExists(conn, "tb_AdministrativeAccessControl", ipusers1[i], "name") == 0)
                    {
                        // IPValid decides the type; anything that doesn't contain a dotted-quad
                        // match is stored as a user name.
                        if (IPValid(ipusers1[i]))
                        {
                            type = "ip";
                        }
                        else
                        {
                            type = "user";
                        }

                        // type always holds one of the two literals set just above; the name
                        // itself is bound as a parameter.
                        query = "INSERT INTO [tb_AdministrativeAccessControl] ([name], [item_type]) VALUES (@Name, '" + type + "')";
                        using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                        {
                            param = new SQLiteParameter("Name");
                            param.Value = ipusers1[i];
                            cmd.Parameters.Add(param);
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Method to check if a value exists in the config database
        /// </summary>
        /// <param name="conn">connection string</param>
        /// <param name="tableName">the table to search for</param>
        /// <param name="value">the value to search for</param>
        /// <param name="columnName">column name</param>
        /// <returns>
        /// 0 if false
        /// 1 if true
        /// </returns>
        private int CheckIfValueExists(SQLiteConnection conn, string tableName, string value, string columnName)
        {
            // Table and column names are concatenated into the SQL inside brackets, so callers
            // pass fixed identifiers and only the value is a parameter. The result is the number
            // of matching non-null values, which can be above 1; callers here only test for 0.
            string query = "SELECT COUNT([" + columnName + "]) FROM [" + tableName + "] WHERE [" + columnName + "]=@value;";
            SQLiteCommand cmd = new SQLiteCommand(query, conn);

            SQLiteParameter valueParam = new SQLiteParameter("value");
            valueParam.Value = value;
            cmd.Parameters.Add(valueParam);

            return Convert.ToInt32(cmd.ExecuteScalar());

        }

        /// <summary>
        /// Method to get String if passed value is true/false
        /// </summary>
        /// <param name="value">true/false</param>
        /// <returns>
        /// Enabled if true, 
        /// Disabled if false
        /// </returns>
        private string GetStringFromBoolean(bool value)
        {
            // Used only on the migration path, for Config on/off items.
            string result = "";
            if (value == true)
            {
                result = "Enabled";
            }
            else
            {
                result = "Disabled";
            }
            return result;
        }

        /// <summary>
        /// Method to update version details during major upgrade
        /// </summary>
        /// <param name="version">Version number</param>
        /// <param name="build">build number</param>
        /// <param name="licKey">License key</param>
        /// <param name="conn">SQLite connection</param>
        private void UpdateForMajorUpgrade(string version, string build, string licKey, SQLiteConnection conn)
        {
            // Lic_Key, Version and Version_Build are each updated only for a non-empty argument.
            // Unlike InsertVersionBuild, the build write here is UPDATE only, so a database with
            // no Version_Build row still has none afterwards.
            string query = "";
            if (licKey != "")
            {
                query = "UPDATE [config] SET [Value]=@licKey WHERE [Item]='Lic_Key'";
                using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                {
                    SQLiteParameter param = new SQLiteParameter("licKey");
                    param.Value = licKey;
                    cmd.Parameters.Add(param);
                    cmd.ExecuteNonQuery();
                }
            }
            if (version != "")
            {
                query = "UPDATE [config] SET [Value]=@version WHERE [Item]='Version'";
                using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                {
                    SQLiteParameter param = new SQLiteParameter("version");
                    param.Value = version;
                    cmd.Parameters.Add(param);
                    cmd.ExecuteNonQuery();
                }
            }

            if (build != "")
            {
                query = "UPDATE [config] SET [Value]=@build WHERE [Item]='Version_Build'";
                using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                {
                    SQLiteParameter param = new SQLiteParameter("build");
                    param.Value = build;
                    cmd.Parameters.Add(param);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Method to insert version and build details
        /// </summary>
        /// <param name="version">version number</param>
        /// <param name="build">build number</param>
        /// <param name="conn">SQLite connection</param>
        private void InsertVersionBuild(string version, string build, SQLiteConnection conn)
        {
            // Version is update-only, while Version_Build is inserted when absent, so the build
            // row exists afterwards whenever build is non-empty.
            string query = "";
            if (version != "")
            {
                query = "UPDATE [config] SET [Value]=@version WHERE [Item]='Version'";
                using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                {
                    SQLiteParameter param = new SQLiteParameter("version");
                    param.Value = version;
                    cmd.Parameters.Add(param);
                    cmd.ExecuteNonQuery();
                }
            }

            if (build != "")
            {
                query = "SELECT COUNT(*) FROM [config] WHERE [Item] = 'Version_Build'";
                long rows;
                using (SQLiteCommand cmd2 = new SQLiteCommand(query, conn))
                {
                    // SQLite returns COUNT(*) as a 64-bit integer, so the cast is to long; casting
                    // the boxed value to int would throw InvalidCastException.
                    rows = (long)cmd2.ExecuteScalar();

                }
                if (rows > 0)
                {
                    query = "UPDATE [config] SET [Value]=@build WHERE [Item]='Version_Build'";
                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        SQLiteParameter param = new SQLiteParameter("build");
                        param.Value = build;
                        cmd.Parameters.Add(param);
                        cmd.ExecuteNonQuery();
                    }
                }
                else
                {
                    query = "INSERT INTO [config] ([Item], [Value]) VALUES ('Version_Build', @build)";
                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        SQLiteParameter param = new SQLiteParameter("build");
                        param.Value = build;
                        cmd.Parameters.Add(param);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Checks if an IP Address is valid or not
        /// </summary>
        /// <param name="p_sIPAddress">ip address</param>
        /// <returns></returns>
        public static bool IPValid(String p_sIPAddress)
        {

            Regex _Regex = new Regex(@"\b(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\b");
            return _Regex.IsMatch(p_sIPAddress.Trim());         //true or false is returned

        }

        /// <summary>
        /// Method to upgrade dbms version
        /// </summary>
        /// <param name="conn">SQL connection</param>
        /// <param name="dbVersion">database version</param>
        public void UpdateDBVersion(SQLiteConnection conn, String dbVersion)
        {
            // Rewrites every Config row whose Item is DB_Version; with no such row nothing is
            // written and GetDBVersion would read 0 on the next run.
            string query = "UPDATE [config] SET [Value]=@dbVersion WHERE [Item]='DB_Version'";
            using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
            {
                SQLiteParameter param = new SQLiteParameter("dbVersion");
                param.Value = dbVersion;
                cmd.Parameters.Add(param);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Method to upgrade database to 20120101
        /// </summary>
        /// <param name="conn">SQLite connection</param>
        public void UpgradeTo20120101(SQLiteConnection conn)
        {
            // Add Remote Admin Entries
            try
            {
                // All inserts share one try: the first failure skips the rest, rows already
                // inserted stay, and the constructor still stamps the version afterwards.
                string query = "INSERT INTO [tb_WhitelistPermItems] ([name], [item_type]) VALUES ('*.teamviewer.com', 'site')";
                using (var cmd = new SQLiteCommand(query, conn))
                    cmd.ExecuteNonQuery();

                query = "INSERT INTO [tb_WhitelistPermItems] ([name], [item_type]) VALUES ('*.dyngate.com', 'site')";
                using (var cmd = new SQLiteCommand(query, conn))
                    cmd.ExecuteNonQuery();

                query = "INSERT INTO [tb_WhitelistPermItems] ([name], [item_type]) VALUES ('*.hound-dog.co.uk', 'site')";
                using (var cmd = new SQLiteCommand(query, conn))
                    cmd.ExecuteNonQuery();

                query = "INSERT INTO [tb_WhitelistPermItems] ([name], [item_type]) VALUES ('*.hound-dog.us', 'site')";
                using (var cmd = new SQLiteCommand(query, conn))
                    cmd.ExecuteNonQuery();

                query = "INSERT INTO [tb_WhitelistPermItems] ([name], [item_type]) VALUES ('*.hound-dog.ie', 'site')";
                using (var cmd = new SQLiteCommand(query, conn))
                    cmd.ExecuteNonQuery();

                query = "INSERT INTO [tb_WhitelistPermItems] ([name], [item_type]) VALUES ('*.hound-dog.fr', 'site')";
                using (var cmd = new SQLiteCommand(query, conn))
                    cmd.ExecuteNonQuery();

                query = "INSERT INTO [tb_WhitelistPermItems] ([name], [item_type]) VALUES ('*.hound-dog.com.au', 'site')";
                using (var cmd = new SQLiteCommand(query, conn))
                    cmd.ExecuteNonQuery();

                query = "INSERT INTO [tb_WhitelistPermItems] ([name], [item_type]) VALUES ('*.systemmonitor.co.uk', 'site')";
                using (var cmd = new SQLiteCommand(query, conn))
                    cmd.ExecuteNonQuery();

                query = "INSERT INTO [tb_WhitelistPermItems] ([name], [item_type]) VALUES ('*.systemmonitor.us', 'site')";
                using (var cmd = new SQLiteCommand(query, conn))
                    cmd.ExecuteNonQuery();

                query = "INSERT INTO [tb_WhitelistPermItems] ([name], [item_type]) VALUES ('*.systemmonitor.eu.com', 'site')";
                using (var cmd = new SQLiteCommand(query, conn))
                    cmd.ExecuteNonQuery();

                query = "INSERT INTO [tb_WhitelistPermItems] ([name], [item_type]) VALUES ('*.system-monitor.com', 'site')";
                using (var cmd = new SQLiteCommand(query, conn))
                    cmd.ExecuteNonQuery();

                query = "INSERT INTO [tb_WhitelistPermItems] ([name], [item_type]) VALUES ('*.mav.system-monitor.com', 'site')";
                using (var cmd = new SQLiteCommand(query, conn))
                    cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logger.Write("UpgradeTo20120101 failed: {0}", ex);
            }
        }


        /// <summary>
        /// Method to upgrade database to 20110527
        /// </summary>
        /// <param name="conn">SQLite connection</param>
        public void UpgradeTo20110527(SQLiteConnection conn)
        {
            try
            {
                // Add Streaming Media
                string query = "SELECT id FROM tb_DownloadControlPolicies";
                // For every existing download-control policy, adds rows for file type ids 32
                // through 43 (the loop bound 44 is exclusive), all with action 0.
                SQLiteCommand cmd = new SQLiteCommand(query, conn);
                // The reader stays open while INSERTs run on the same connection, and it is closed
                // before result is reused for the next SELECT.
                SQLiteDataReader result = cmd.ExecuteReader();

                while (result.Read())
                {
                    string parentId = result["id"].ToString();

                    for (int i = 32; i < 44; i++)
                    {
                        query = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES (@policyId, @i, 0)";
                        cmd = new SQLiteCommand(query, conn);
                        SQLiteParameter param = new SQLiteParameter("policyId");
                        param.Value = parentId;
                        cmd.Parameters.Add(param);
                        SQLiteParameter param1 = new SQLiteParameter("i");
                        param1.Value = i.ToString();
                        cmd.Parameters.Add(param1);
                        cmd.ExecuteNonQuery();
                    }
                }

                result.Close();

                query = "SELECT id FROM tb_VirusScanningPolicies";
                cmd = new SQLiteCommand(query, conn);
                result = cmd.ExecuteReader();

                while (result.Read())
                {
                    string parentId = result["id"].ToString();

                    for (int i = 32; i < 44; i++)
                    {
                        // Virus-scanning policies get the same id range with action 0 and every
                        // flag 'False'.
                        query = "INSERT INTO [tb_VirusScanningPoliciesFileTypes] ([parent_id], [filetype_id], [action], [use_bitdefender], [use_kaspersky], [use_norman], [show_downloadcontrolwindow]) VALUES (@policyId, @i, 0, 'False', 'False', 'False', 'False')";
                        cmd = new SQLiteCommand(query, conn);
                        SQLiteParameter param = new SQLiteParameter("policyId");
                        param.Value = parentId;
                        cmd.Parameters.Add(param);
                        SQLiteParameter param1 = new SQLiteParameter("i");
                        param1.Value = i.ToString();
                        cmd.Parameters.Add(param1);
                        cmd.ExecuteNonQuery();
                    }
                }

                result.Close();

                // Types 32 to 36 are inserted as fixed rows and 37 to 43 by the loop below, so
                // every id the policy loops above referenced now exists in tb_FileTypes.
                query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('32', '', 'Silverlight', 'Silverlight')";
                cmd = new SQLiteCommand(query, conn);
                cmd.ExecuteNonQuery();

                query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('33', '', 'Yahoo', 'Yahoo! Messenger')";
                cmd = new SQLiteCommand(query, conn);
                cmd.ExecuteNonQuery();

                query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('34', '', 'Gmail', 'Gmail Chat/GTalk')";
                cmd = new SQLiteCommand(query, conn);
                cmd.ExecuteNonQuery();

                query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('35', '', 'Facebook', 'Facebook Chat')";
                cmd = new SQLiteCommand(query, conn);
                cmd.ExecuteNonQuery();

                query = "INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) VALUES ('36', '', 'Portals', 'Online Portals')";
                cmd = new SQLiteCommand(query, conn);
                cmd.ExecuteNonQuery();

                #region Streaming Media
                string[] nameArray = { "Streaming Media", "Image and Video Search", "iTunes", "QuickTime", "Winamp", "Windows Media Player", "Generic Stream" };
                string[] descArray = { "Streaming Media", "Image and Video Search", "iTunes", "QuickTime", "Winamp", "Windows Media Player", "Generic Site Streams (YouTube, Vimeo, MetaCafe, etc.)" };


                // nameArray and descArray must keep the same length and order; entry i becomes
                // filetype_id i + 37, so i = 6 gives 43, the last id in the range the policy loops
                // used.
                for (int i = 0; i < nameArray.Length; i++)
                {
                    query = @"INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description]) 
                            VALUES (@i, '', @names, @descriptions)";
                    cmd = new SQLiteCommand(query, conn);

                    SQLiteParameter index = new SQLiteParameter("i");
                    index.Value = (i + 37).ToString();
                    cmd.Parameters.Add(index);
                    SQLiteParameter names = new SQLiteParameter("names");
                    names.Value = nameArray[i];
                    cmd.Parameters.Add(names);
                    SQLiteParameter descriptions = new SQLiteParameter("descriptions");
                    descriptions.Value = descArray[i];
                    cmd.Parameters.Add(descriptions);
                    cmd.ExecuteNonQuery();
                }

                // CREATE TABLE has no IF NOT EXISTS, so an existing table throws here and the
                // method's single catch skips every statement after it.
                query = "CREATE TABLE [tb_StreamingMediaPolicies] ([id] NVARCHAR(50)  UNIQUE NOT NULL, [name] NVARCHAR(50)  NULL, [description] NVARCHAR(255) NULL, [enabled] NVARCHAR(10)  NULL, [order] INTEGER  NULL, [notify_users] NVARCHAR(10)  NULL, [notify_admins] NVARCHAR(10)  NULL, [admin_notification_message] TEXT  NULL, [user_notification_message] TEXT  NULL, [rule_schedule] NVARCHAR(168)  NULL)";
                cmd = new SQLiteCommand(query, conn);
                cmd.ExecuteNonQuery();

                query = "INSERT INTO [tb_StreamingMediaPolicies] ([id], [name], [description], [enabled], [order], [notify_users], [notify_admins], [admin_notification_message], [user_notification_message], [rule_schedule]) VALUES ('825D2867-1816-4D73-9CBE-B88D1FB9A1BD', 'Default Streaming Media Policy', 'This is the Default Streaming Media Policy', 'True', 0, 'False', 'False', 'LANDETRO WebMonitor has blocked access to download streaming media related content',  'Your download has been blocked. The content breaches a LANDETRO WebMonitor streaming media policy.', '111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111')";
                cmd = new SQLiteCommand(query, conn);
                cmd.ExecuteNonQuery();

                // mediatype_id in the actions table refers to the streaming file type ids 37 to
                // 43.
                query = "CREATE TABLE [tb_StreamingMediaPoliciesActions] ([parent_id] nvarchar(50),[mediatype_id] integer,[action] integer,[stream_classification] INTEGER)";
                cmd = new SQLiteCommand(query, conn);
                cmd.ExecuteNonQuery();

                // One action row for each streaming type 37 to 43, all with action 0;
                // stream_classification is chosen by id: 37 and 38 get 1, 39 through 42 get 2, and
                // 43 gets 3.
                for (int i = 37; i < 44; i++)
                {
                    query = @"INSERT INTO [tb_StreamingMediaPoliciesActions] ([parent_id], [mediatype_id], [action], [stream_classification]) 
                                VALUES ( '825D2867-1816-4D73-9CBE-B88D1FB9A1BD', @i, 0, ";

                    if (i >= 37 && i <= 38)
                    {
                        // Image and Music
                        query += "1";
                    }
                    else if (i >= 39 && i <= 42)
                    {
                        // Phone, Audio, Video
                        query += "2";
                    }
                    else
                    {
                        // Generic Stream
                        query += "3";
                    }

                    // The classification digit is concatenated into the SQL text; only the media
                    // type id is a parameter.
                    query += ")";

                    cmd = new SQLiteCommand(query, conn);
                    SQLiteParameter index4 = new SQLiteParameter("i");
                    index4.Value = i.ToString();
                    cmd.Parameters.Add(index4);
                    cmd.ExecuteNonQuery();
                }

                query = @"CREATE TABLE [tb_StreamingMediaPoliciesExcluded] ([ruleID] TEXT NULL, [url] TEXT NULL)";
                cmd = new SQLiteCommand(query, conn);
                cmd.ExecuteNonQuery();

                query = @"CREATE TABLE [tb_StreamingMediaPoliciesIncluded] ([ruleID] TEXT NULL, [url] TEXT NULL)";
                cmd = new SQLiteCommand(query, conn);
                cmd.ExecuteNonQuery();

                query = @"CREATE TABLE [tb_StreamingMediaPoliciesNotifications] (parent_id nvarchar(50), email_address nvarchar(100))";
                cmd = new SQLiteCommand(query, conn);
                cmd.ExecuteNonQuery();

                query = @"CREATE TABLE [tb_StreamingMediaPoliciesUsers] ([parent_id] NVARCHAR(50) NULL, [name] NVARCHAR(50) NULL, [item_type] NVARCHAR(50)  NULL)";
                cmd = new SQLiteCommand(query, conn);
                cmd.ExecuteNonQuery();

                query = @"INSERT INTO [tb_StreamingMediaPoliciesUsers] ([parent_id], [name], [item_type]) VALUES ('825D2867-1816-4D73-9CBE-B88D1FB9A1BD', 'allusers', 'user')";
                cmd = new SQLiteCommand(query, conn);
                cmd.ExecuteNonQuery();
                #endregion

                // items and values are paired by index, so both arrays must keep the same length
                // and order; here each item gets the value at the same position.
                string[] items = { "StreamingMedia_Check_For_Updates", "StreamingMedia_Check_Hours", "StreamingMedia_Update_Success_Notifications", "InstantMessaging_Check_For_Updates", "InstantMessaging_Check_Hours", "InstantMessaging_Update_Success_Notifications" };
                string[] values = { "Enabled", "24", "Enabled", "Enabled", "24", "Enabled" };

                for (int i = 0; i < items.Length; i++)
                {
                    query = @"INSERT INTO [Config] ([Item], [Value]) 
                                VALUES (@items1, @values1)";

                    cmd = new SQLiteCommand(query, conn);
                    SQLiteParameter index1 = new SQLiteParameter("items1");
                    index1.Value = items[i];
                    cmd.Parameters.Add(index1);
                    SQLiteParameter index2 = new SQLiteParameter("values1");
                    index2.Value = values[i];
                    cmd.Parameters.Add(index2);
                    cmd.ExecuteNonQuery();
                }

                #region ThreatTrack
                // The same pairing rule applies to these two arrays, which seed the ThreatTrack
                // Config rows.
                string[] items1 = { "ThreatTrack", "ThreatTrack_Check_For_Updates", "ThreatTrack_Check_Hours", "ThreatTrack_Update_Success_Notifications", "ThreatTrack_Notify_Users", "ThreatTrack_Notify_Admins", "ThreatTrack_Admin_Notification_Message", "ThreatTrack_User_Notification_Message" };
                string[] values2 = { "Enabled", "Enabled", "1", "Enabled", "Disabled", "Disabled", "LANDETRO WebMonitor blocked access to a known ThreatTrack site.", "LANDETRO WebMonitor protected you from accessing a known ThreatTrack site." };

                for (int i = 0; i < items1.Length; i++)
                {
                    query = @"INSERT INTO [Config] ([Item], [Value]) 
                                VALUES (@items, @values)";

                    cmd = new SQLiteCommand(query, conn);
                    SQLiteParameter index2 = new SQLiteParameter("items");
                    index2.Value = items1[i];
                    cmd.Parameters.Add(index2);
                    SQLiteParameter index5 = new SQLiteParameter("values");
                    index5.Value = values2[i];
                    cmd.Parameters.Add(index5);
                    cmd.ExecuteNonQuery();
                }

                query = @"CREATE TABLE [tb_ThreatTrackNotifications] ([parent_id] NVARCHAR(50)  NULL, [email_address] NVARCHAR(100) NULL)";
                cmd = new SQLiteCommand(query, conn);
                cmd.ExecuteNonQuery();
                #endregion

                #region WebReputation
                // ALTER TABLE ADD COLUMN gives every existing web-filtering policy row these
                // column defaults, so no separate UPDATE is needed.
                query = "ALTER TABLE [tb_WebFilteringPolicies] ADD COLUMN [reputation_enabled] NVARCHAR(10) DEFAULT False";
                cmd = new SQLiteCommand(query, conn);
                cmd.ExecuteNonQuery();

                query = "ALTER TABLE [tb_WebFilteringPolicies] ADD COLUMN [reputation_index] INTEGER DEFAULT 61";
                cmd = new SQLiteCommand(query, conn);
                cmd.ExecuteNonQuery();
                #endregion
            }
            catch (Exception ex)
            {
                Logger.Write("UpgradeTo20110527 failed: {0}", ex);
            }
        }

        /// <summary>
        /// Method to upgrade database from before 20100412
        /// </summary>
        /// <param name="conn">SQLite connection</param>
        public void UpgradeTo20100412(SQLiteConnection conn)
        {
            #region conversion: Add two new tables for Browsing Policies
            try
            {
                // The five browsing-policy tables are created in one batched command; if one
                // already exists, that statement and the later ones in the batch are not run, and
                // the error is logged.
                string query = "CREATE TABLE [tb_BrowsingPolicies] ([id] NVARCHAR(50)  UNIQUE NOT NULL, [name] NVARCHAR(50)  NULL, [description] NVARCHAR(255)  NULL, [enabled] NVARCHAR(10)  NULL, [order] INTEGER  NULL, [notify_users] NVARCHAR(10)  NULL, [notify_admins] NVARCHAR(10)  NULL, [admin_notification_message] TEXT  NULL, [user_notification_message] TEXT  NULL, [bw_threshold] integer, [time_threshold] integer, [period] nvarchar(20));";
                query += "CREATE TABLE [tb_BrowsingPoliciesCategories]([parent_id] nvarchar(50), [type] nvarchar(50), [cat_url] nvarchar(255));";
                query += "CREATE TABLE [tb_BrowsingPoliciesExcludedSites]([parent_id] nvarchar(50), [url] nvarchar(255));";
                query += "CREATE TABLE [tb_BrowsingPoliciesNotifications]([parent_id] nvarchar(50), [email_address] nvarchar(100));";
                query += "CREATE TABLE [tb_BrowsingPoliciesUsers] ([parent_id] NVARCHAR(50)  NULL, [name] NVARCHAR(50)  NULL, [item_type] NVARCHAR(50)  NULL );";

                using (var cmd = new SQLiteCommand(query, conn))
                    cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logger.Write("UpgradeTo20100412 failed: {0}", ex);
            }

            #endregion

            #region conversion: insert new default entry into Whitelist
            // This runs in its own try, so the whitelist insert still happens when the table
            // creation above failed.
            try
            {
                string query = string.Format(@"INSERT INTO [tb_WhitelistPermItems] ([name], [item_type]) VALUES ('*.sunbeltsoftware.com', 'site')");
                using (var cmd = new SQLiteCommand(query, conn))
                    cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logger.Write("UpgradeTo20100412 - insert into tb_WhitelistPermItems failed: {0}", ex);
            }
            #endregion
        }


        /// <summary>
        /// Method to upgrade from before 20120803 to current
        /// </summary>
        /// <param name="conn">SQLite connection string</param>
        public void UpgradeTo20120803(SQLiteConnection conn)
        {
            // Adding Social Options
            try
            {
                string query;

                // Social types get filetype_id i + x with x = 44, so i = 3 gives 47 for "Social
                // Other". These are the same ids InsertDefaults gives the IM/social policy and the
                // ids UpdateSocialControlEntries adds and excludes.
                string[] nameArray = { "Facebook Apps", "Google Plus", "Twitter", "Social Other" };
                string[] descArray = { "Facebook Apps", "Google Plus", "Twitter", "Social Other (LinkedIn, etc.)" };
                int x = 44;

                for (int i = 0; i < nameArray.Length; i++)
                {
                    query = @"INSERT INTO [tb_FileTypes] ([filetype_id], [contenttype], [name], [description])  VALUES (@index, '', @socialNames, @socialDescriptions)";
                    SQLiteCommand cmd = new SQLiteCommand(query, conn);

                    SQLiteParameter index = new SQLiteParameter("index");
                    index.Value = (i + x).ToString();
                    cmd.Parameters.Add(index);
                    SQLiteParameter socialNames = new SQLiteParameter("socialNames");
                    socialNames.Value = nameArray[i];
                    cmd.Parameters.Add(socialNames);
                    SQLiteParameter socialDescriptions = new SQLiteParameter("socialDescriptions");
                    socialDescriptions.Value = descArray[i];
                    cmd.Parameters.Add(socialDescriptions);
                    cmd.ExecuteNonQuery();
                }

                // Runs after the social file types exist and attaches them to every policy with
                // order of 10000 or more; it throws rather than logging, and the catch below
                // records the failure.
                UpdateSocialControlEntries(conn);

                string policyId = "A661C127-84AB-4b1d-9C6B-F2179BB0DA16";
                string policyName = "Default IM / Social Control Policy";

                // The fixed id and name are concatenated into the SQL; the rename has no effect
                // when no policy has that id, for example if that id is still wrapped in braces.
                query = @"UPDATE [tb_DownloadControlPolicies] SET [name]='" + policyName + @"' WHERE [id]='" + policyId + @"'";
                SQLiteCommand cmd1 = new SQLiteCommand(query, conn);
                cmd1.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logger.Write("UpgradeTo20120803 failed: {0}", ex);
            }
        }

        /// <summary>
        /// Final schema step: adds one Config row, and failures are logged without stopping the
        /// constructor, which stamps the version afterwards.
        /// </summary>
        public void UpgradeTo20130131(SQLiteConnection conn)
        {
            try
            {
                string query = @"INSERT INTO [Config] ([Item], [Value]) VALUES ('RemoteFilteringFileVersion', '1')";
                using (var cmd = new SQLiteCommand(query, conn))
                    cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logger.Write("UpgradeTo20130131 failed: {0}", ex);
            }
        }

        /// <summary>
        /// Public and not self-catching: any failure propagates to the caller, which here is
        /// UpgradeTo20120803's catch.
        /// </summary>
        public void UpdateSocialControlEntries(SQLiteConnection connection)
        {
            // The SELECT and all INSERTs share one transaction that is committed only after every
            // policy is processed; an exception skips Commit and disposing the uncommitted
            // transaction rolls it back, so either all social rows are added or none are.
            using (SQLiteTransaction transaction = connection.BeginTransaction())
            using (SQLiteCommand cmd = connection.CreateCommand())
            {
                //Gets the rule id of all the DU and IM entries
                string cmdString = @"SELECT parent_id, filetype_id, action " +
                                    "FROM [tb_DownloadControlPoliciesFileTypes] " +
                                    "INNER JOIN" +
                                        "[tb_DownloadControlPolicies] " +
                                    "ON " +
                                        "tb_DownloadControlPolicies.id = " +
                                        " tb_DownloadControlPoliciesFileTypes.parent_id " +
                                    "WHERE [filetype_id]!= 44 " +
                                    "AND [filetype_id] != 45 " +
                                    "AND [filetype_id] != 46 " +
                                    "AND [filetype_id] != 47 " +
                                    "AND parent_id NOT IN (SELECT parent_id FROM [tb_DownloadControlPoliciesFileTypes] WHERE [filetype_id] IN (44, 45, 46, 47)) " +
                                    "AND [order] >= 10000 " +
                                    "GROUP BY parent_id";
                // The join keeps policies with order of 10000 or more that have at least one
                // file-type row outside 44 to 47 and no row for 44 to 47 yet, and GROUP BY parent_id returns one row per such
                // policy, so each gets the four social ids added once per call.
                cmd.CommandText = cmdString;
                cmd.Transaction = transaction;
                var reader = cmd.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // GetString and GetInt32 expect parent_id stored as text and filetype_id
                        // and action stored as integers; a value stored with another type makes
                        // the reader throw.
                        string ruleId = reader.GetString(0);
                        int fileType = reader.GetInt32(1);
                        int action = reader.GetInt32(2);

                        // Adds social entries to current table
                        List<int> socialCategories = new List<int> { 44, 45, 46, 47 };
                        foreach (int value in socialCategories)
                        {
                            using (SQLiteCommand insertCmd = connection.CreateCommand())
                            {
                                // Every added social row gets action 0, whatever actions the
                                // policy's existing rows carry.
                                insertCmd.CommandText = "INSERT INTO [tb_DownloadControlPoliciesFileTypes] ([parent_id], [filetype_id], [action]) VALUES (@parentId, @id, 0)";
                                SQLiteParameter param = new SQLiteParameter("parentId");
                                param.Value = ruleId;
                                insertCmd.Parameters.Add(param);
                                SQLiteParameter paramID = new SQLiteParameter("id");
                                paramID.Value = value.ToString();
                                insertCmd.Parameters.Add(paramID);

                                insertCmd.Transaction = transaction;
                                insertCmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// Sanitizes all the key fields of any type and all tables in the given database, removing the curly brace markers around GUID values
        /// </summary>
        private void SanitizeDBGuids(SQLiteConnection connection)
        {
            try
            {
                using (var transaction = connection.BeginTransaction())
                {
                    // Three passes list tables from sqlite_master by a LIKE test on their CREATE
                    // text, then trim braces from one column where the value starts with '{' and
                    // ends with '}', e.g. "{AB-12}" becomes "AB-12". The doubled braces are
                    // string.Format escapes for single ones. The first pass targets tables
                    // mentioning id but not parent_id, ruleid or filetype_id; ASCII LIKE ignores
                    // case, so ruleID counts as ruleid.
                    UpdateValues(connection, transaction, "SELECT name FROM sqlite_master WHERE type='table' AND sql like '%id%' AND not sql like '%parent_id%' AND not sql like '%ruleid%' AND not sql like '%filetype_id%'", "UPDATE {0} SET id = trim(id, '{{}}') WHERE id like '{{%}}'");
                    UpdateValues(connection, transaction, "SELECT name FROM sqlite_master WHERE type='table' AND sql like '%parent_id%'", "UPDATE {0} SET parent_id = trim(parent_id, '{{}}') WHERE parent_id like '{{%}}'");
                    UpdateValues(connection, transaction, "SELECT name FROM sqlite_master WHERE type='table' AND sql like '%ruleid%'", "UPDATE {0} SET ruleid = trim(ruleid, '{{}}') WHERE ruleid like '{{%}}'");

                    // Committed once after all three passes; per-table failures are caught inside
                    // UpdateValues, so the updates that succeeded are still committed.
                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                Logger.Write("SanitizeDBGuids failed: {0}", ex);
            }
        }

        /// <summary>
        /// Runs retreiveCommandText to list table names, formats each name into updateCommandText's
        /// {0} and executes it, all on the given transaction. Each table's failure is logged
        /// separately so the others still run; a listed table lacking the target column just logs
        /// an error. Literal braces in the update text must be written as {{ and }}.
        /// </summary>
        private void UpdateValues(SQLiteConnection connection, SQLiteTransaction transaction, string retreiveCommandText, string updateCommandText)
        {
            try
            {
                // Get all tablenames, and update GUID seperators in all tables that requires the fix
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = retreiveCommandText;
                    command.Transaction = transaction;

                    // The reader stays open while the per-table UPDATEs run on the same connection
                    // and transaction.
                    var reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        try
                        {
                            // Update current table
                            var tableName = reader[0].ToString();

                            using (var tableCommand = connection.CreateCommand())
                            {
                                // The table name is inserted into the SQL unquoted, exactly as
                                // sqlite_master returns it.
                                tableCommand.CommandText = string.Format(updateCommandText, tableName);
                                tableCommand.Transaction = transaction;
                                tableCommand.ExecuteNonQuery();
                            }
                        }
                        catch (Exception ex)
                        {
                            // Logged and skipped so one table's failure doesn't stop the loop.
                            Logger.Write("UpdateValues failed: {0}", ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write("UpdateValues failed: {0}", ex);
            }
        }

        /// <summary>
        /// Static, so it runs without a DBUpgrader instance. It loads old settings from sourcePath
        /// with the upgrader UpgraderFactory returns for previousVersion, then converts and saves
        /// them to destinationPath, which defaults to sourcePath. A load failure is logged and
        /// nothing is saved.
        /// </summary>
        public static void UpgradeConfiguration(SettingsVersion previousVersion, string sourcePath, string destinationPath = "")
        {
            //run upgrader
            Logger.Write("Starting WebMon.Upgrade");
            // Called outside both try blocks, so an exception from the factory reaches the caller;
            // in the constructor that is the outer catch, which ends all further conversions.
            IUpgrader upgrader = UpgraderFactory.GetUpgraderInstance(previousVersion);
            try
            {
                // Loading comes first and must succeed, since the conversion below works from what
                // Load read.
                upgrader.Load(sourcePath);
                Logger.Write("Old configurations loaded");
            }
            catch (Exception ex)
            {
                Logger.Write(String.Format("Error while trying to load old configurations. {0}\nStackTrace:\n{1}", ex.Message, ex.StackTrace));
                return;
            }
            try
            {
                // A null or empty destination means the converted settings are written back over
                // the source folder.
                if (string.IsNullOrEmpty(destinationPath)) { destinationPath = sourcePath; }
                // Always converts with UpgradeOptions.All; callers have no way to choose a subset.
                upgrader.ConvertAndSaveToFolder(destinationPath, UpgradeOptions.AllSettings);
                Logger.Write("WebMon Successfully upgraded");
            }
            catch (Exception ex)
            {
                Logger.Write(String.Format("Error while trying to convert and save configurations. {0}\nStackTrace:\n{1}", ex.Message, ex.StackTrace));
            }
        }
    }


}
