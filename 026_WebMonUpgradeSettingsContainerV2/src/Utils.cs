/*
 * Helpers for moving settings between folders and objects. One group backs up the files directly
 * inside a folder, optionally filtered by a predicate. Another deletes a folder tree, logging
 * failures instead of throwing, and a third zips a folder tree into a sibling .zip file. Three
 * setters copy proxy, cache and HTTPS values from source data objects onto a ProxyConfiguration,
 * and another method renumbers rule priorities. The members share no state. The three proxy
 * setters write disjoint sets of ProxyConfiguration properties, so they can run on one object in
 * any order.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WebMon.Upgrade.Common;
using WebMon.Upgrade.SettingsContainerV2016SR1.ProxyConfig;

namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    public static class Utils
    {
        /// <summary>
        /// Backs up only the files directly inside targetPath, since EnumerateFiles is called
        /// without a search option, and overwrites same-named files already in backupPath.
        /// CreateDirectory does nothing if the folder exists. Any exception is logged and rethrown,
        /// so files copied before the failure stay in the backup folder.
        /// </summary>
        public static void BackupFolder(string targetPath, string backupPath)
        {
            try
            {
                Directory.CreateDirectory(backupPath);
                // The query is lazy, so path errors may surface here or while CopyFiles enumerates
                // it; both sit inside the try, so they are logged either way.
                var files = Directory.EnumerateFiles(targetPath).Select(file => new FileInfo(file));

                CopyFiles(files, backupPath);
                Logger.Write("Backup successfully completed for folder {0}", targetPath);
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to backup data folder settings files: {0}", ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Works like the overload above, but fileCondition receives each file's full path as
        /// returned by EnumerateFiles, not just its name. A null fileCondition throws only once
        /// CopyFiles starts enumerating, which still happens inside the try.
        /// </summary>
        public static void BackupFolder(string targetPath, string backupPath, StringConditionDelegate fileCondition)
        {
            try
            {
                Directory.CreateDirectory(backupPath);
                var files = Directory.EnumerateFiles(targetPath).Where(file => fileCondition(file)).Select(file => new FileInfo(file)); 

                CopyFiles(files, backupPath);
                Logger.Write("Backup successfully completed for folder {0}", targetPath);
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to backup data folder settings files: {0}", ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Each file is written under its bare Name, so two inputs from different folders with the
        /// same name collide and the later one overwrites the earlier. The destination folder must
        /// already exist, because File.Copy does not create it.
        /// </summary>
        public static void CopyFiles(IEnumerable<FileInfo> files, string destinationFolderPath)
        {
            foreach (var file in files)
            {
                File.Copy(file.FullName, Path.Combine(destinationFolderPath, file.Name), true);
            }
        }

        /// <summary>
        /// Deletes recursively. Every failure, such as a missing folder or a locked file, is only
        /// logged and never thrown, so the caller carries on without knowing the folder may still
        /// exist.
        /// </summary>
        public static void DeleteFolder(string folderPath)
        {
            try
            {
                Directory.Delete(folderPath, true);
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to delete the folder: {0}. Error: {1}", folderPath, ex.Message);
            }
        }

        /// <summary>
        /// Zips the whole tree, including subfolders, into folderPath + ".zip", next to the folder
        /// rather than inside it. For example, C:\Data\Bak becomes C:\Data\Bak.zip. File.Create
        /// replaces any existing archive of that name.
        /// </summary>
        public static void CompressFolder(string folderPath)
        {
            var files = Directory.EnumerateFiles(folderPath, "*.*", SearchOption.AllDirectories);
            using (var stream = new ZipOutputStream(File.Create(folderPath + ".zip")))
            {
                // Level 9 is the highest compression level on the library's 0 to 9 scale.
                stream.SetLevel(9);
                byte[] buffer = new byte[4096];
                foreach (var file in files)
                {
                    // Strips the folder path plus one separator to get a relative entry name:
                    // C:\Data\Bak\sub\a.xml becomes sub\a.xml. This expects folderPath to have no
                    // trailing separator.
                    var entry = new ZipEntry(file.Substring(folderPath.Length + 1));
                    // Entries are stamped with the time of zipping, not the source file's
                    // modification time.
                    entry.DateTime = DateTime.Now;
                    stream.PutNextEntry(entry);
                    using (FileStream fs = File.OpenRead(file))
                    {
                        int sourceBytes;
                        // The loop copies until Read returns 0. Its last pass writes zero bytes,
                        // which leaves the entry unchanged.
                        do
                        {
                            sourceBytes = fs.Read(buffer, 0, buffer.Length);
                            stream.Write(buffer, 0, sourceBytes);
                        } while (sourceBytes > 0);
                    }
                }
                // Finish writes the archive's closing directory before the using block disposes
                // the stream.
                stream.Finish();
            }
        }

        /// <summary>
        /// A null white list becomes an empty list rather than null. A non-null one is copied by
        /// ToList, so later changes to the source list do not reach the configuration.
        /// </summary>
        public static void SetProxyCacheSettings(ProxyConfiguration proxyConfiguration, ProxyCacheSettingsData sourceData)
        {
            proxyConfiguration.IsCacheActive = sourceData.Enabled;
            proxyConfiguration.MaxCacheSizeKb = sourceData.MaxSizeKb;
            proxyConfiguration.ProxyCachePath = sourceData.Path;
            proxyConfiguration.CacheWhiteList = sourceData.CacheWhiteList == null ? new List<string>() : sourceData.CacheWhiteList.ToList();
        }

        /// <summary>
        /// The three exception lists and the CA certificate are replaced only when the source value
        /// is non-null, so a null keeps whatever the configuration already held.
        /// sourceData.CACertificate itself is dereferenced and must not be null.
        /// </summary>
        public static void SetProxyHttpsSettings(ProxyConfiguration proxyConfiguration, ProxyHttpsSettingsData sourceData)
        {
            proxyConfiguration.EnableHTTPSInspection = sourceData.InspectionEnabled;
            proxyConfiguration.BlockExpiredCertificates = sourceData.BlockExpiredCertificates;
            proxyConfiguration.ExpiredCertExtendedValidityDays = sourceData.ExpiredCertExtendedValidityDays;
            proxyConfiguration.BlockNotYetValidCertificates = sourceData.BlockNotYetValidCertificates;
            proxyConfiguration.CheckForCertificateRevocation = sourceData.CheckForCertificateRevocation;
            proxyConfiguration.DisplayHttpsWarning = sourceData.DisplayWarning;

            if (sourceData.DomainsExcepted != null)
            {
                proxyConfiguration.DomainsExceptedFromHTTPSInspection = new List<string>(sourceData.DomainsExcepted);
            }
            if (sourceData.UsersExcepted != null)
            {
                proxyConfiguration.UsersExceptedFromHTTPSInspection = new List<string>(sourceData.UsersExcepted);
            }
            if (sourceData.IPsExcepted != null)
            {
                proxyConfiguration.UserIPsExceptedFromHTTPSInspection = new List<string>(sourceData.IPsExcepted);
            }

            if (sourceData.CACertificate.RawCACertificate != null)
                proxyConfiguration.RawCACertificate = sourceData.CACertificate.RawCACertificate;

            // SslProtocols.None in the source is treated as unset and becomes
            // SslProtocols.Default; any other value is copied as is.
            proxyConfiguration.SslProtocolForRemoteServers = sourceData.SslProtocolForRemoteServers == System.Security.Authentication.SslProtocols.None
                ? System.Security.Authentication.SslProtocols.Default
                : sourceData.SslProtocolForRemoteServers;
        }

        /// <summary>
        /// ProxySettingsData and its ChainedProxyData are dereferenced and must not be null.
        /// TransparentProxySettingsData is optional, and when it is null every transparent-proxy
        /// property keeps its previous value.
        /// </summary>
        public static void SetProxySettingsData(ProxyConfiguration proxyConfiguration, SettingsData sourceData)
        {
            proxyConfiguration.ProxyInterface = sourceData.ProxySettingsData.ListenToAllInterfaces ? "0.0.0.0" : sourceData.ProxySettingsData.Interface;
            proxyConfiguration.PortNumber = sourceData.ProxySettingsData.Port;
            proxyConfiguration.NetMask = sourceData.ProxySettingsData.NetMask;
            proxyConfiguration.UseWPADService = sourceData.ProxySettingsData.UseWPADService;
            // When authentication is disabled the type is "None" whatever AuthenticationType
            // holds; otherwise GetAuthenticationType maps it to a string.
            proxyConfiguration.AuthenticationType = sourceData.ProxySettingsData.AuthenticationEnabled ? GetAuthenticationType(sourceData.ProxySettingsData.AuthenticationType) : "None";
            proxyConfiguration.IPsThatWillNotBeAuthenticated = sourceData.ProxySettingsData.IPsThatWillNotBeAuthenticated == null ? new List<string>() : sourceData.ProxySettingsData.IPsThatWillNotBeAuthenticated.ToList();
            proxyConfiguration.HostsThatWillNotBeAuthenticated = sourceData.ProxySettingsData.HostsThatWillNotBeAuthenticated == null ? new List<string>() : sourceData.ProxySettingsData.HostsThatWillNotBeAuthenticated.ToList();
            proxyConfiguration.UseProxyAsIP = sourceData.ProxySettingsData.WPADType == WPADListeningType.PublishIP;
            // The chained proxy name is blanked when chaining is disabled, but the port and
            // password are copied regardless.
            proxyConfiguration.ChainedProxyName = sourceData.ProxySettingsData.ChainedProxyData.Enabled ? sourceData.ProxySettingsData.ChainedProxyData.Name : string.Empty;
            proxyConfiguration.ChainedProxyPort = sourceData.ProxySettingsData.ChainedProxyData.Port;
            // The user name is kept only when alternative credentials are used; otherwise it is an
            // empty string.
            proxyConfiguration.ChainedProxyUserName = sourceData.ProxySettingsData.ChainedProxyData.UseAlternativeCredentials ? sourceData.ProxySettingsData.ChainedProxyData.Username : string.Empty;
            proxyConfiguration.ChainedProxyEncryptedPassword = sourceData.ProxySettingsData.ChainedProxyData.Password;
            proxyConfiguration.NetworkConfiguration = sourceData.ProxySettingsData.NetworkConfiguration;
            proxyConfiguration.AuthenticationCacheInactiveUsersRemovalSec = sourceData.ProxySettingsData.AuthenticationCacheInactiveUsersRemovalSec;

            if (sourceData.TransparentProxySettingsData != null)
            {
                proxyConfiguration.IsTransparentProxyActive = sourceData.TransparentProxySettingsData.Enabled;
                proxyConfiguration.TransparentAuthenticationExceptedIPs = sourceData.TransparentProxySettingsData.AuthenticationExceptedIPs == null ? new List<string>() : sourceData.TransparentProxySettingsData.AuthenticationExceptedIPs.ToList();
                proxyConfiguration.TransparentAuthenticationType = sourceData.TransparentProxySettingsData.AuthenticationEnabled ? GetAuthenticationType(sourceData.TransparentProxySettingsData.AuthenticationType) : "None";
                proxyConfiguration.TransparentProxyExceptedClientIPs = sourceData.TransparentProxySettingsData.TransparentProxyExceptedClientIPs == null ? new List<string>() : sourceData.TransparentProxySettingsData.TransparentProxyExceptedClientIPs.ToList();
                proxyConfiguration.TransparentProxyPort = sourceData.TransparentProxySettingsData.TransparentProxyPort;
                proxyConfiguration.InheritGeneralProxyAuthSettings = sourceData.TransparentProxySettingsData.InheritGeneralProxyAuthSettings;
            }
        }

        /// <summary>
        /// Sorts the list in place by current priority, then renumbers it. TemporaryAllow rules get
        /// 1, 2 and so on, and other non-Default rules continue the count. Default rules keep their
        /// old number. List.Sort is unstable, so rules with equal priorities may swap. For example,
        /// with D AlwaysBlock 2, A Regular 5, B TemporaryAllow 9 and C Default 100, the result is B
        /// 1, D 2, A 3, C 100.
        /// </summary>
        public static void RecomputePriorities(List<Rule> rules)
        {
            rules.Sort((x, y) => x.RuleInfo.Priority.CompareTo(y.RuleInfo.Priority));

            int increment = 1;
            // Priority changes made while iterating do not reorder the list; the sort ran
            // beforehand, so the second pass still walks the sorted order.
            foreach (var rule in rules.Where(r => r.RuleInfo.Behavior == RuleBehavior.TemporaryAllow))
            {
                rule.RuleInfo.Priority = increment++;
            }

            foreach (var rule in rules.Where(r => r.RuleInfo.Behavior != RuleBehavior.TemporaryAllow))
            {
                rule.RuleInfo.Priority = rule.RuleInfo.Behavior != RuleBehavior.Default ? increment++ : rule.RuleInfo.Priority;
            }
        }

        #region private methods

        /// <summary>
        /// Basic maps to "Basic" and Integrated to "Negotiate". None, and any integer that names no
        /// member, falls to the default branch and yields "None".
        /// </summary>
        private static string GetAuthenticationType(ProxyAuthenticationType type)
        {
            switch (type)
            {
                default:
                    return "None";
                case (ProxyAuthenticationType.Basic):
                    return "Basic";
                case (ProxyAuthenticationType.Integrated):
                    return "Negotiate";
            }
        }

        /// <summary>
        /// Builds a new list on every call, so callers may change it freely. The entries mix upper-
        /// and lower-case hex, so matching them regardless of case needs a case-insensitive
        /// comparer.
        /// </summary>
        public static List<string> GetOriginalReportIdList()
        {
            return new List<string>()
            {
                "1781C825-5F8E-4956-8D60-89EBBDED0E2B",
                "1781C825-5F8E-4956-8D60-89EBBDED0E2B",
                "1956aaef-5826-474a-a833-3089d441248c",
                "298ac14e-be77-4410-a6ed-f2f87f39c4b3",
                "43ae8618-737b-4fc6-89dd-7f0aee200fd7",
                "454596F3-5763-408F-895E-699DDF15CE72",
                "5C3DAE26-4B39-4F4E-947D-D656E9B97617",
                "5fde2e97-bc8c-4f9c-a41e-111ee0438bf2",
                "6053bf4a-d2ec-4bfb-a2fd-63a738bf842c",
                "6c16ad80-eb1c-44d0-b046-a64c2f30be83",
                "79311DCF-5674-437D-A353-81966A728652",
                "965BDA9F-253D-4368-83C9-FBDC2D096F2C",
                "997cecea-25af-44df-a511-a7a60c6c2c1f",
                "a693cd6f-b3d9-4a6f-8c66-5b5f4cca3cb1",
                "a9ab6b1c-b906-4b4d-95f7-0b4b640ddf84",
                "b7b36f46-1db6-48de-8d8a-b97863401873",
                "D9C46F1C-0676-4871-8BEC-2E6E37E4FBCB",
            };
        }
        
        #endregion
    }
}
