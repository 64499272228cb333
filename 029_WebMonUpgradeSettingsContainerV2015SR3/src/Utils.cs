/*
 * Helpers for upgrading stored settings: backing up a folder's top-level files, deleting and
 * zipping folders, and copying proxy cache, HTTPS and network settings from stored settings data
 * onto a ProxyConfiguration. Both backup overloads create the backup folder, copy through
 * CopyFiles and log success; on any failure they log and rethrow. DeleteFolder instead logs and
 * swallows its errors. SetProxySettingsData fills the interface, port, authentication and
 * chained-proxy fields, then derives NetworkConfiguration from the ExternalInterface it has just
 * set, so that step must stay after the assignment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Authentication;
using ICSharpCode.SharpZipLib.Zip;
using WebMon.Upgrade.Common;

namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    public static class Utils
    {
        /// <summary>
        /// Copies only the files directly in targetPath, not its subfolders, into backupPath,
        /// overwriting files of the same name.
        /// </summary>
        public static void BackupFolder(string targetPath, string backupPath)
        {
            try
            {
                // CreateDirectory does nothing if the folder already exists, so repeated backups
                // into the same path reuse it.
                Directory.CreateDirectory(backupPath);
                // A failure here or in CopyFiles is caught below, logged and rethrown.
                var files = Directory.EnumerateFiles(targetPath).Select(file => new FileInfo(file));

                CopyFiles(files, backupPath);

                Logger.Write("Backup successfully completed for folder {0}", targetPath);
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to backup data folder settings files: {0}", ex.Message);
                // A bare throw keeps the original stack trace, so the caller still sees the
                // failure after it is logged.
                throw;
            }
        }

        /// <summary>
        /// Works like the two-argument overload but copies only files for which fileCondition
        /// returns true; it receives each path as EnumerateFiles gives it, targetPath joined with
        /// the file name.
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
        /// Copies each file into destinationFolderPath under its own name, overwriting. The first
        /// failing copy stops the loop and leaves earlier copies in place, and the destination
        /// folder must already exist.
        /// </summary>
        public static void CopyFiles(IEnumerable<FileInfo> files, string destinationFolderPath)
        {
            foreach (var file in files)
            {
                File.Copy(file.FullName, Path.Combine(destinationFolderPath, file.Name), true);
            }
        }

        /// <summary>
        /// Deletes the folder and everything under it; every failure, including a missing folder,
        /// is only logged and never thrown.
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
        /// Zips every file under folderPath, subfolders included, into a sibling file named
        /// folderPath plus .zip at compression level 9. Entry names drop the first
        /// folderPath.Length + 1 characters, so folderPath must not end with a separator: C:\data
        /// with C:\data\sub\a.xml gives sub\a.xml.
        /// </summary>
        public static void CompressFolder(string folderPath)
        {
            var fileList = Directory.EnumerateFiles(folderPath, "*.*", SearchOption.AllDirectories);
            // File.Create overwrites any existing zip of that name.
            using (var zipFile = new ZipOutputStream(File.Create(folderPath + ".zip")))
            {
                zipFile.SetLevel(9);
                const int bufferSize = 4096;
                var buffer = new byte[bufferSize];
                foreach (var filePath in fileList)
                {

                    // Each entry is stamped with the current local time, not the file's own time.
                    var entry = new ZipEntry(filePath.Substring(folderPath.Length + 1)) { DateTime = DateTime.Now };
                    zipFile.PutNextEntry(entry);
                    using (var fileStream = File.OpenRead(filePath))
                    {
                        int bufferReadResult;

                        // The loop ends after a read returns 0, and that last pass writes zero
                        // bytes. For example, a 10000-byte file is written as 4096, 4096, 1808,
                        // then 0.
                        do
                        {
                            bufferReadResult = fileStream.Read(buffer, 0, buffer.Length);
                            zipFile.Write(buffer, 0, bufferReadResult);
                        } while (bufferReadResult > 0);
                    }
                }
                // Finish writes the zip's central directory, so it must come after the last entry.
                zipFile.Finish();
            }
        }

        /// <summary>
        /// Copies the cache on/off flag, the maximum size in KB and the cache path unchanged.
        /// </summary>
        public static void SetProxyCacheSettings(ProxyConfiguration proxyConfiguration, ProxyCacheSettingsData sourceData)
        {
            proxyConfiguration.IsCacheActive = sourceData.Enabled;
            proxyConfiguration.MaxCacheSizeKb = sourceData.MaxSizeKb;
            proxyConfiguration.ProxyCachePath = sourceData.Path;
        }

        /// <summary>
        /// The three exception lists are copied into new lists only when present; a null source
        /// list leaves the target's current list as it is.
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

            // Only the raw bytes are checked for null, so sourceData.CACertificate itself must not
            // be null.
            if (sourceData.CACertificate.RawCACertificate != null)
            {
                proxyConfiguration.RawCACertificate = sourceData.CACertificate.RawCACertificate;
            }

            // SslProtocols.None in the stored data becomes SslProtocols.Default, so the proxy
            // always gets an explicit protocol; any other value is copied as it is.
            if (sourceData.SslProtocolForRemoteServers == SslProtocols.None)
            {
                proxyConfiguration.SslProtocolForRemoteServers = SslProtocols.Default;
            }
            else
            {
                proxyConfiguration.SslProtocolForRemoteServers = sourceData.SslProtocolForRemoteServers;
            }
        }

        /// <summary>
        /// sourceData.ProxySettingsData, its IPsThatWillNotBeAuthenticated list and its
        /// ChainedProxyData must all be non-null.
        /// </summary>
        public static void SetProxySettingsData(ProxyConfiguration proxyConfiguration, SettingsData sourceData)
        {
            proxyConfiguration.ExternalInterface = sourceData.ExternalInterface;
            proxyConfiguration.ProxyInterface = sourceData.ProxySettingsData.ListenToAllInterfaces ? "0.0.0.0" : sourceData.ProxySettingsData.Interface;
            proxyConfiguration.PortNumber = sourceData.ProxySettingsData.Port;
            proxyConfiguration.UseWPADService = sourceData.ProxySettingsData.UseWPADService;
            // With authentication off the type is "None"; with it on, Basic gives "Basic",
            // Integrated gives "Negotiate" and any other type gives an empty string.
            proxyConfiguration.AuthenticationType = sourceData.ProxySettingsData.AuthenticationEnabled ? GetAuthenticationType(sourceData.ProxySettingsData.AuthenticationType) : "None";
            proxyConfiguration.IPsThatWillNotBeAuthenticated = sourceData.ProxySettingsData.IPsThatWillNotBeAuthenticated.ToList();
            proxyConfiguration.UseProxyAsIP = sourceData.ProxySettingsData.WPADType == WPADListeningType.PublishIP;
            // A disabled chained proxy gets an empty name, but its port and password are still
            // copied. The user name is empty unless UseAlternativeCredentials is set.
            proxyConfiguration.ChainedProxyName = sourceData.ProxySettingsData.ChainedProxyData.Enabled ? sourceData.ProxySettingsData.ChainedProxyData.Name : string.Empty;
            proxyConfiguration.ChainedProxyPort = sourceData.ProxySettingsData.ChainedProxyData.Port;
            proxyConfiguration.ChainedProxyUserName = sourceData.ProxySettingsData.ChainedProxyData.UseAlternativeCredentials ? sourceData.ProxySettingsData.ChainedProxyData.Username : string.Empty;
            proxyConfiguration.ChainedProxyEncryptedPassword = sourceData.ProxySettingsData.ChainedProxyData.Password;
            proxyConfiguration.NetworkConfiguration = GetNetworkConfiguration(proxyConfiguration.ExternalInterface);
        }

        public static NetworkConfiguration GetNetworkConfiguration(string externalInterface)
        {
            if (externalInterface == "0.0.0.0")
            {
                return NetworkConfiguration.SimpleProxy;
            }
            if (externalInterface == "1.0.0.0")
            {
                return NetworkConfiguration.GatewayMode;
            }
            return NetworkConfiguration.SimpleProxy;
        }

        private static string GetAuthenticationType(ProxyAuthenticationType type)
        {
            switch (type)
            {
                case ProxyAuthenticationType.Basic:
                    return "Basic";
                case ProxyAuthenticationType.Integrated:
                    return "Negotiate";
                default:
                    return string.Empty;
            }
        }
    }
}
