/*
 * Helpers for the settings upgrade that copy and archive files, move settings from the older data
 * objects into a ProxyConfiguration, renumber rule priorities and map authentication types to
 * strings, followed by enums marked for data-contract serialization. The backup overloads create
 * the destination, copy only the top-level files through CopyFiles, and log and rethrow any
 * failure. DeleteFolder only logs errors, while CompressFolder lets them propagate. The three Set
 * methods overwrite fields on a ProxyConfiguration the caller passes in. Some fields are written
 * unconditionally and others only when the source value is present, so the target must already
 * hold sensible defaults. Every member is static and keeps no state of its own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WebMon.Upgrade.Common;
using WebMon.Upgrade.SettingsContainerV11.ProxyConfig;
using ICSharpCode.SharpZipLib.Zip;

namespace WebMon.Upgrade.SettingsContainerV11
{
  public static class Utils
  {
    #region File Utilities
    /// <summary>
    /// Copies all files from the source folder to the destination folder.
    /// Creates destination folder if it doesn't exist
    /// </summary>
    /// <param name="targetPath">Source folder</param>
    /// <param name="backupPath">Destination folder</param>
    public static void BackupFolder(string targetPath, string backupPath)
    {
      // Creating the destination first lets CopyFiles write into it, and one handler covers
      // creating, enumerating and copying.
      try
      {
        //make the backups directory if it doesn't exist
        Directory.CreateDirectory(backupPath);

        // Only files directly inside targetPath are taken, and subfolders are not copied. The
        // query is lazy, so enumeration runs inside CopyFiles and its errors are still caught by
        // this handler.
        var filesToCopy = Directory.EnumerateFiles(targetPath).Select(file => new FileInfo(file));
        CopyFiles(filesToCopy, backupPath);
        Logger.Write("Backup successfully completed for folder {0}", targetPath);
      }
      catch (Exception ex)
      {
        // Only the exception message is logged. The bare throw that follows keeps the original
        // stack trace, so the caller decides whether the upgrade can continue.
        Logger.Write("Failed to backup data folder settings files: {0}", ex.Message);
        throw;
      }
    }

    /// <summary>
    /// Copies all files from the source folder to the destination folder
    /// If it corresponds to given condition.
    /// Creates destination folder if it doesn't exist
    /// </summary>
    /// <param name="targetPath">Source folder</param>
    /// <param name="backupPath">Destination folder</param>
    /// <param name="fileCondition">Delegate for condition</param>
    public static void BackupFolder(string targetPath, string backupPath, StringConditionDelegate fileCondition)
    {
      try
      {
        //make the backups directory if it doesn't exist
        Directory.CreateDirectory(backupPath);

        // fileCondition receives each path as EnumerateFiles yields it, which is targetPath joined
        // with the file name, not the bare name. Files for which it returns false are skipped. It
        // runs lazily during CopyFiles, so an exception it throws is logged and rethrown like a
        // copy failure.
        var filesToCopy = Directory.EnumerateFiles(targetPath).
          Where(file => fileCondition(file)).
          Select(file => new FileInfo(file));

        CopyFiles(filesToCopy, backupPath);
        Logger.Write("Backup successfully completed for folder {0}", targetPath);
      }
      catch (Exception ex)
      {
        Logger.Write("Failed to backup data folder settings files: {0}", ex.Message);
        throw;
      }
    }

    /// <summary>
    /// Copies all given files to the destination folder
    /// </summary>
    /// <param name="files">Array of FileInfo</param> 
    /// <param name="destinationFolderPath">Destination folder</param>
    public static void CopyFiles(IEnumerable<FileInfo> files, String destinationFolderPath)
    {
      // Each file lands directly in destinationFolderPath under its own name, so the source layout
      // is flattened. Two inputs with the same name overwrite each other, and the later one wins.
      // The destination folder must already exist.
      foreach (var fileToCopy in files)
      {
        // Passing true for overwrite replaces an existing file of the same name instead of
        // throwing IOException.
        File.Copy(fileToCopy.FullName, Path.Combine(destinationFolderPath, fileToCopy.Name), true);
      }
    }

    /// <summary>
    /// Deletes recursively given folder and all the files in it
    /// </summary>
    /// <param name="folderPath">Folder to delete</param> 
    public static void DeleteFolder(String folderPath)
    {
      try
      {
        // Deletes recursively, including all subfolders and read-write files.
        Directory.Delete(folderPath, true);
      }
      catch (Exception ex)
      {
        // Any error, such as a missing folder or a locked file, is logged and swallowed, so
        // callers get no signal that the folder may still exist.
        Logger.Write("Failed to delete the folder: {0}. Error: {1}", folderPath, ex.Message);
      }
    }

    /// <summary>
    /// Zips given folder and all its subfiles
    /// </summary>
    /// <param name="folderPath"></param>
    public static void CompressFolder(string folderPath)
    {
      // Walks every subfolder. Empty subfolders produce no zip entry because only files are
      // listed.
      var files = Directory.EnumerateFiles(folderPath, "*.*", SearchOption.AllDirectories);

      // The archive is created beside the folder, not inside it: for folderPath C:\Backup the
      // result is C:\Backup.zip, and an existing file of that name is replaced. Any exception here
      // or below propagates to the caller without being logged.
      using (var zipStream = new ZipOutputStream(System.IO.File.Create(folderPath + ".zip")))
      {
        // Level 9 is the strongest Deflate setting in SharpZipLib's 0 to 9 range, trading speed
        // for size.
        zipStream.SetLevel(9);
        var buffer = new byte[4096];

        foreach (var file in files)
        {
          // Entry names are relative to folderPath, and the +1 skips the separator after the
          // folder name, so C:\Backup\Logs\a.txt becomes Logs\a.txt. This expects folderPath to
          // have no trailing separator.
          var entry = new ZipEntry(file.Substring(folderPath.Length + 1));
          // Entries are stamped with the time of zipping, not with the source file's last write
          // time.
          entry.DateTime = DateTime.Now;
          zipStream.PutNextEntry(entry);


          using (var fs = System.IO.File.OpenRead(file))
          {
            // Each file is streamed through the one 4096-byte buffer so large files are never
            // loaded whole. The loop ends once Read returns 0 at end of file, after passing that
            // zero-length chunk to Write.
            int sourceBytes;
            do
            {
              sourceBytes = fs.Read(buffer, 0, buffer.Length);
              zipStream.Write(buffer, 0, sourceBytes);
            } while (sourceBytes > 0);
          }
        }
        // Finish writes the zip central directory, and the using block then closes the underlying
        // file stream.
        zipStream.Finish();
      }
    }
    #endregion

    /// <summary>
    /// Copies proxy cache data from cache config source object ProxyConfigInfo to target ProxyConfiguration object 
    /// </summary>
    /// <param name="proxyConfiguration">Target ProxyConfiguration object</param>
    /// <param name="sourceData">Source ProxyCacheSettingsData</param>
    public static void SetProxyCacheSettings(ProxyConfiguration proxyConfiguration, ProxyCacheSettingsData sourceData)
    {
      // Cache settings map one to one. A null white list becomes an empty list, and a non-null one
      // is copied with ToList, so later edits to the target do not change the source collection.
      proxyConfiguration.IsCacheActive = sourceData.Enabled;
      proxyConfiguration.MaxCacheSizeKb = sourceData.MaxSizeKb;
      proxyConfiguration.ProxyCachePath = sourceData.Path;
      proxyConfiguration.CacheWhiteList = sourceData.CacheWhiteList == null ?
                                          new List<string>() :
                                          sourceData.CacheWhiteList.ToList();
    }

    /// <summary>
    /// Copies proxy HTTPS data from HTTPS config source object ProxyConfigInfo to target ProxyConfiguration object 
    /// </summary>
    /// <param name="proxyConfiguration">Target ProxyConfiguration object</param>
    /// <param name="sourceData">Source ProxyHttpsSettingsData</param>
    public static void SetProxyHttpsSettings(ProxyConfiguration proxyConfiguration, ProxyHttpsSettingsData sourceData)
    {
      // HTTPS settings
      proxyConfiguration.EnableHTTPSInspection = sourceData.InspectionEnabled;
      // These certificate checks and the warning flag are copied unconditionally, overwriting
      // whatever the target held.
      proxyConfiguration.BlockExpiredCertificates = sourceData.BlockExpiredCertificates;
      proxyConfiguration.ExpiredCertExtendedValidityDays = sourceData.ExpiredCertExtendedValidityDays;
      proxyConfiguration.BlockNotYetValidCertificates = sourceData.BlockNotYetValidCertificates;
      proxyConfiguration.CheckForCertificateRevocation = sourceData.CheckForCertificateRevocation;
      proxyConfiguration.DisplayHttpsWarning = sourceData.DisplayWarning;
      // Each exception list is copied into a new List only when the source has one. A null source
      // list leaves the target's current list untouched rather than clearing it.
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

      // The raw CA certificate is likewise copied only when present, so a null value keeps the
      // target's certificate. sourceData.CACertificate itself has to be non-null for this read.
      if (sourceData.CACertificate.RawCACertificate != null)
      {
        proxyConfiguration.RawCACertificate = sourceData.CACertificate.RawCACertificate;
      }
      // SslProtocols.None in the old data is turned into SslProtocols.Default, and any other
      // value, including combined flags, passes through unchanged.
      proxyConfiguration.SslProtocolForRemoteServers =
        (sourceData.SslProtocolForRemoteServers == System.Security.Authentication.SslProtocols.None)
        ? System.Security.Authentication.SslProtocols.Default
        : sourceData.SslProtocolForRemoteServers;
    }

    /// <summary>
    /// Copies settings data from source object SettingsData to target ProxySettings object
    /// </summary>
    /// <param name="proxyConfiguration">Target ProxyConfiguration object</param>
    /// <param name="sourceData">Source SettingsData</param>
    public static void SetProxySettingsData(ProxyConfiguration proxyConfiguration, SettingsData sourceData)
    {
      // Listening on all interfaces is stored as the wildcard address 0.0.0.0. Otherwise the
      // configured interface string is used as is. sourceData.ProxySettingsData must be non-null,
      // since every assignment below reads it.
      proxyConfiguration.ProxyInterface = sourceData.ProxySettingsData.ListenToAllInterfaces
                                            ? "0.0.0.0"
                                            : sourceData.ProxySettingsData.Interface;
      proxyConfiguration.PortNumber = sourceData.ProxySettingsData.Port;
      proxyConfiguration.NetMask = sourceData.ProxySettingsData.NetMask;
      proxyConfiguration.UseWPADService = sourceData.ProxySettingsData.UseWPADService;
      // The authentication string is derived only when authentication is enabled. For example,
      // Enabled=false with a stored Basic type still yields "None".
      proxyConfiguration.AuthenticationType = sourceData.ProxySettingsData.AuthenticationEnabled
                                                ? GetAuthenticationType(sourceData.ProxySettingsData.AuthenticationType)
                                                : "None";
      // Null bypass lists become empty lists, so the target never receives null for these two
      // properties.
      proxyConfiguration.IPsThatWillNotBeAuthenticated = sourceData.ProxySettingsData.IPsThatWillNotBeAuthenticated == null
                                                           ? new List<string>()
                                                           : sourceData.ProxySettingsData.IPsThatWillNotBeAuthenticated.ToList();
      proxyConfiguration.HostsThatWillNotBeAuthenticated = sourceData.ProxySettingsData.HostsThatWillNotBeAuthenticated == null
                                                             ? new List<string>()
                                                             : sourceData.ProxySettingsData.HostsThatWillNotBeAuthenticated.ToList();
      // True only for the PublishIP WPAD mode, and false for every other WPADListeningType.
      proxyConfiguration.UseProxyAsIP = sourceData.ProxySettingsData.WPADType == WPADListeningType.PublishIP;

      // chained data
      proxyConfiguration.ChainedProxyName = sourceData.ProxySettingsData.ChainedProxyData.Enabled
                                              ? sourceData.ProxySettingsData.ChainedProxyData.Name
                                              : string.Empty;
      // A disabled chained proxy gets an empty name, but its port is still copied. The user name
      // is emptied unless alternative credentials are used, while the password below is copied in
      // every case exactly as stored in the source.
      proxyConfiguration.ChainedProxyPort = sourceData.ProxySettingsData.ChainedProxyData.Port;
      proxyConfiguration.ChainedProxyUserName = sourceData.ProxySettingsData.ChainedProxyData.UseAlternativeCredentials
                                                  ? sourceData.ProxySettingsData.ChainedProxyData.Username
                                                  : string.Empty;
      proxyConfiguration.ChainedProxyEncryptedPassword = sourceData.ProxySettingsData.ChainedProxyData.Password;

      proxyConfiguration.NetworkConfiguration = sourceData.ProxySettingsData.NetworkConfiguration;
      proxyConfiguration.AuthenticationCacheInactiveUsersRemovalSec = sourceData.ProxySettingsData.AuthenticationCacheInactiveUsersRemovalSec;

      // transparent proxy settings
      if (sourceData.TransparentProxySettingsData != null)
      {
        // These transparent proxy fields are set only when that block exists in the source, and
        // otherwise they keep the target's existing values.
        proxyConfiguration.IsTransparentProxyActive = sourceData.TransparentProxySettingsData.Enabled;
        proxyConfiguration.TransparentAuthenticationExceptedIPs = sourceData.TransparentProxySettingsData.AuthenticationExceptedIPs == null
                                                                    ? new List<string>()
                                                                    : sourceData.TransparentProxySettingsData.AuthenticationExceptedIPs.ToList();
        // Same rule as the general proxy: a disabled flag forces "None" whatever the stored type.
        proxyConfiguration.TransparentAuthenticationType = sourceData.TransparentProxySettingsData.AuthenticationEnabled
                                                             ? GetAuthenticationType(sourceData.TransparentProxySettingsData.AuthenticationType)
                                                             : "None";
        proxyConfiguration.TransparentProxyExceptedClientIPs = sourceData.TransparentProxySettingsData.TransparentProxyExceptedClientIPs == null
                                                                 ? new List<string>()
                                                                 : sourceData.TransparentProxySettingsData.TransparentProxyExceptedClientIPs.ToList();
        proxyConfiguration.TransparentProxyPort = sourceData.TransparentProxySettingsData.TransparentProxyPort;
        proxyConfiguration.InheritGeneralProxyAuthSettings = sourceData.TransparentProxySettingsData.InheritGeneralProxyAuthSettings;
      }
    }

    /// <summary>
    /// Renumbers in place. The list is sorted ascending by current priority, and then every
    /// TemporaryAllow rule gets 1, 2, 3 and so on in that order. Every other rule that is not
    /// Default continues the count, and Default rules keep their old value. Example: priorities 3,
    /// 4, 7 (TemporaryAllow) and 9 (Default) become 2, 3, 1 and 9. The list stays ordered by the
    /// old priorities.
    /// </summary>
    public static void RecomputePriorities(List<Rule> rules)
    {
      // List.Sort is not stable, so rules with equal priorities can end up in either order before
      // renumbering.
      rules.Sort((x, y) => x.RuleInfo.Priority.CompareTo(y.RuleInfo.Priority));
      int startPriority = 1;
      // The filter tests Behavior, which neither loop changes, so updating Priority during the
      // lazy Where enumeration does not alter which rules are visited.
      foreach (Rule r in rules.Where(r => r.RuleInfo.Behavior == RuleBehavior.TemporaryAllow))
      {
        r.RuleInfo.Priority = startPriority++;
      }
      foreach (Rule r in rules.Where(r => r.RuleInfo.Behavior != RuleBehavior.TemporaryAllow))
      {
        // The counter advances only for non-Default rules, so Default rules consume no numbers.
        r.RuleInfo.Priority = (r.RuleInfo.Behavior != RuleBehavior.Default) ? startPriority++ :
                              r.RuleInfo.Priority;
      }
    }

    /// <summary>
    /// Converts authentication type from old (enum) to new ("string") format
    /// Only several authorization types were supported in pre-11 version.
    /// Other types are converted to "None"
    /// </summary>
    /// <param name="type">Authentication type</param>
    /// <returns>Updated type value</returns>
    private static string GetAuthenticationType(ProxyAuthenticationType type)
    {
      // Basic maps to "Basic" and Integrated to "Negotiate". Every other value falls out of the
      // switch to "None".
      switch (type)
      {
        case ProxyAuthenticationType.Basic:
          {
            return "Basic";
          }
        case ProxyAuthenticationType.Integrated:
          {
            return "Negotiate";
          }
      }
      return "None";
    }

    public static List<string> GetOriginalReportIdList()
    {
      // A new list is built on each call, so callers can add or remove entries without affecting
      // later calls. The strings are returned exactly as written, in mixed upper and lower case,
      // so an ordinal comparison against them depends on case.
      return new List<string>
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
      "D9C46F1C-0676-4871-8BEC-2E6E37E4FBCB"
      };
    }
  }

  #region Webmon 11 Models

  /// <summary>
  /// Each value is a single bit, so actions can be combined with |, and None is 0. All and
  /// AllBlocked are bits of their own, not unions of the values above them.
  /// </summary>
  [Flags]
  [System.Runtime.Serialization.DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
  public enum ActionType
  {
    [System.Runtime.Serialization.EnumMember]
    None = 0,
    [System.Runtime.Serialization.EnumMember]
    Allowed = 1,
    [System.Runtime.Serialization.EnumMember]
    Blocked = 2,
    [System.Runtime.Serialization.EnumMember]
    Limited = 4,
    [System.Runtime.Serialization.EnumMember]
    Warned = 8,
    [System.Runtime.Serialization.EnumMember]
    WarnedAndContinue = 16,
    [System.Runtime.Serialization.EnumMember]
    All = 32,
    [System.Runtime.Serialization.EnumMember]
    AllBlocked = 64
  }
  /// <summary>
  /// Data-contract enums are serialized by member name, so renaming a member changes the form sent
  /// over the wire even if its value stays the same.
  /// </summary>
  [System.Runtime.Serialization.DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
  public enum AgentInfoFilterGroupByColumn
  {
    [System.Runtime.Serialization.EnumMember]
    Version,
  }
  /// <summary>
  /// All is the separate bit 1024, not the union of the flags above it, which would be 31.
  /// </summary>
  [Flags]
  [System.Runtime.Serialization.DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
  public enum AlertType
  {
    [System.Runtime.Serialization.EnumMember]
    None = 0,
    [System.Runtime.Serialization.EnumMember]
    Information = 1,
    [System.Runtime.Serialization.EnumMember]
    Success = 2,
    [System.Runtime.Serialization.EnumMember]
    Warning = 4,
    [System.Runtime.Serialization.EnumMember]
    Critical = 8,
    [System.Runtime.Serialization.EnumMember]
    AccessRequest = 16,
    [System.Runtime.Serialization.EnumMember]
    All = 1024
  }
  /// <summary>
  /// Members without explicit values number from 0 in declaration order. Inserting a member in the
  /// middle shifts the integer values of those after it.
  /// </summary>
  [System.Runtime.Serialization.DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
  public enum AntivirusEngine
  {
    [System.Runtime.Serialization.EnumMember]
    BitDefender,
    [System.Runtime.Serialization.EnumMember]
    Kaspersky
  }
  [System.Runtime.Serialization.DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
  public enum ApplicationControlAction
  {
    [System.Runtime.Serialization.EnumMember]
    Allow,
    [System.Runtime.Serialization.EnumMember]
    Block
  }
  [System.Runtime.Serialization.DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
  public enum AuthentificationType
  {
    [System.Runtime.Serialization.EnumMember]
    WindowsAuthentification,
    [System.Runtime.Serialization.EnumMember]
    SQLServerAuthentification,
    [System.Runtime.Serialization.EnumMember]
    FirebirdAuthentification,
  }
  [System.Runtime.Serialization.DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
  public enum BandwidthConstraints
  {
    [System.Runtime.Serialization.EnumMember]
    NoConstraints,
    [System.Runtime.Serialization.EnumMember]
    DownloadOnly,
    [System.Runtime.Serialization.EnumMember]
    UploadOnly,
  }
  [System.Runtime.Serialization.DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
  public enum BandwithDataUnits
  {
    [System.Runtime.Serialization.EnumMember]
    KB,
    [System.Runtime.Serialization.EnumMember]
    MB,
    [System.Runtime.Serialization.EnumMember]
    GB,
  }
  [System.Runtime.Serialization.DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
  public enum BasicPolicyType
  {
    [System.Runtime.Serialization.EnumMember]
    Antiphishing,
    [System.Runtime.Serialization.EnumMember]
    DownloadControl,
    [System.Runtime.Serialization.EnumMember]
    WebFiltering,
    [System.Runtime.Serialization.EnumMember]
    ScanEngines,
    [System.Runtime.Serialization.EnumMember]
    Blacklist,
    [System.Runtime.Serialization.EnumMember]
    WebBrowsing,
    [System.Runtime.Serialization.EnumMember]
    InstantMessaging,
    [System.Runtime.Serialization.EnumMember]
    StreamingMedia,
    [System.Runtime.Serialization.EnumMember]
    ThreatTrack
  }
  /// <summary>
  /// Values here run from 0 to 3, while the ActionType members with the same names are the bits 2,
  /// 4, 8 and 16, so casting between the two enums does not line up.
  /// </summary>
  [System.Runtime.Serialization.DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
  public enum BlockActionType
  {
    [System.Runtime.Serialization.EnumMember]
    Blocked,
    [System.Runtime.Serialization.EnumMember]
    Limited,
    [System.Runtime.Serialization.EnumMember]
    Warned,
    [System.Runtime.Serialization.EnumMember]
    WarnedAndContinue,
  }
  [System.Runtime.Serialization.DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
  public enum DalEntityType
  {
    [System.Runtime.Serialization.EnumMember]
    Website,
    [System.Runtime.Serialization.EnumMember]
    WebCategory,
    [System.Runtime.Serialization.EnumMember]
    Application,
    [System.Runtime.Serialization.EnumMember]
    AppCategory,
    [System.Runtime.Serialization.EnumMember]
    AllRequests,
    [System.Runtime.Serialization.EnumMember]
    AllCategories,
    [System.Runtime.Serialization.EnumMember]
    User,
    [System.Runtime.Serialization.EnumMember]
    Domain,
    [System.Runtime.Serialization.EnumMember]
    Policy,
    [System.Runtime.Serialization.EnumMember]
    FileType,
    [System.Runtime.Serialization.EnumMember]
    Virus,
    [System.Runtime.Serialization.EnumMember]
    Group,
    [System.Runtime.Serialization.EnumMember]
    Protocol,
    [System.Runtime.Serialization.EnumMember]
    IPAddresses,
    [System.Runtime.Serialization.EnumMember]
    ComputerName,
    [System.Runtime.Serialization.EnumMember]
    Metadata
  }
  /// <summary>
  /// All is 0, so an unset DataType field reads as All.
  /// </summary>
  [System.Runtime.Serialization.DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
  public enum DataType
  {
    [System.Runtime.Serialization.EnumMember]
    All,
    [System.Runtime.Serialization.EnumMember]
    Applications,
    [System.Runtime.Serialization.EnumMember]
    WebSites,
  }
  [System.Runtime.Serialization.DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
  public enum DatabaseType
  {
    [System.Runtime.Serialization.EnumMember]
    Firebird,
    [System.Runtime.Serialization.EnumMember]
    MsSql,
  }
  /// <summary>
  /// Custom is 0, so an unset field reads as Custom, not Today.
  /// </summary>
  [System.Runtime.Serialization.DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
  public enum DateRangeType
  {
    [System.Runtime.Serialization.EnumMember]
    Custom,
    [System.Runtime.Serialization.EnumMember]
    Today,
    [System.Runtime.Serialization.EnumMember]
    Yesterday,
    [System.Runtime.Serialization.EnumMember]
    ThisWeek,
    [System.Runtime.Serialization.EnumMember]
    LastWeek,
    [System.Runtime.Serialization.EnumMember]
    ThisMonth,
    [System.Runtime.Serialization.EnumMember]
    LastMonth,
  }
  /// <summary>
  /// Backed by short, each day is one bit from Sunday=1 to Saturday=64, and AllDays=127 is exactly
  /// their union. For example, Monday|Friday = 2|32 = 34.
  /// </summary>
  [Flags]
  [System.Runtime.Serialization.DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
  public enum DaysOfTheWeek : short
  {
    [System.Runtime.Serialization.EnumMember]
    Sunday = 1,
    [System.Runtime.Serialization.EnumMember]
    Monday = 2,
    [System.Runtime.Serialization.EnumMember]
    Tuesday = 4,
    [System.Runtime.Serialization.EnumMember]
    Wednesday = 8,
    [System.Runtime.Serialization.EnumMember]
    Thursday = 16,
    [System.Runtime.Serialization.EnumMember]
    Friday = 32,
    [System.Runtime.Serialization.EnumMember]
    Saturday = 64,
    [System.Runtime.Serialization.EnumMember]
    AllDays = 127
  }
  /// <summary>
  /// Values start at 1, so default(EngineType) is 0, which is not a named member.
  /// </summary>
  [System.Runtime.Serialization.DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
  public enum EngineType
  {
    [System.Runtime.Serialization.EnumMember]
    ThreatTrack = 1,
    [System.Runtime.Serialization.EnumMember]
    AntiPhishing = 2,
    [System.Runtime.Serialization.EnumMember]
    Kaspersky = 3,
    [System.Runtime.Serialization.EnumMember]
    BitDefender = 4,
    [System.Runtime.Serialization.EnumMember]
    Categorization = 5,
    [System.Runtime.Serialization.EnumMember]
    PatchFiles = 6
  }
  [System.Runtime.Serialization.DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
  public enum EntityType
  {
    [System.Runtime.Serialization.EnumMember]
    User,
    [System.Runtime.Serialization.EnumMember]
    Domain,
    [System.Runtime.Serialization.EnumMember]
    Policy,
    [System.Runtime.Serialization.EnumMember]
    FileType,
    [System.Runtime.Serialization.EnumMember]
    Virus,
    [System.Runtime.Serialization.EnumMember]
    Group,
    [System.Runtime.Serialization.EnumMember]
    Protocol,
    [System.Runtime.Serialization.EnumMember]
    IPAddresses,
    [System.Runtime.Serialization.EnumMember]
    ComputerName,
    [System.Runtime.Serialization.EnumMember]
    Metadata,
    [System.Runtime.Serialization.EnumMember]
    Request,
    [System.Runtime.Serialization.EnumMember]
    Category
  }
  /// <summary>
  /// Not a flags enum, so a field holds exactly one of these, and None is 0, the default.
  /// </summary>
  [System.Runtime.Serialization.DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
  public enum FinalAction
  {
    [System.Runtime.Serialization.EnumMember]
    None,
    [System.Runtime.Serialization.EnumMember]
    Allow,
    [System.Runtime.Serialization.EnumMember]
    Block,
    [System.Runtime.Serialization.EnumMember]
    Warn
  }

  #endregion Webmon 11 Models
}
