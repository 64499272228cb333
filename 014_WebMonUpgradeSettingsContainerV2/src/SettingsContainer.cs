/*
 * Loads the settings of a WebMon installation folder into one SettingsData object through a series
 * of SettingsLoader calls, and ORs the SettingsOptions flag each call returns into the result.
 * That object can also be written to a data-contract container file and read back. Before loading,
 * the code copies three sets of files into a temporary backup folder: the Data folder files
 * (except .fdb files and earlier settings-backup zips), the Data\Alerting files, and
 * Interface\App_Data\configuration.db. It then zips that folder next to itself and deletes the
 * folder. Backup failures are only logged, so loading still proceeds. Writing settings back to an
 * installation folder is not supported.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WebMon.Upgrade.Common;
using ICSharpCode.SharpZipLib.Zip;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    public class SettingsContainer:SettingsContainerBase
    {
        /// <summary>
        /// Passes SettingsVersion.V2013SR1 to the base class, which tags this container with that
        /// settings version.
        /// </summary>
        public SettingsContainer()
            :base(SettingsVersion.V2013SR1)
        {
            
        }

        /// <summary>
        /// Null until LoadFromPath or LoadFromContainerFile runs, and SaveToContainerFile checks
        /// for that.
        /// </summary>
        private SettingsData data;

        public SettingsData Data
        {
            get
            {
                return this.data;
            }
        }

        /// <summary>
        /// Replaces any earlier data with a fresh SettingsData and takes the backup first. Every
        /// loader then fills that same object.
        /// </summary>
        public override SettingsOptions LoadFromPath(string webmonPath)
        {
            Logger.Write(" *** Start LOADING settings *** ");
            this.data = new SettingsData();

            // Starts at None so the result holds only the flags the loaders report. For example,
            // if only the report and proxy loaders return flags, the result is the union of those
            // two.
            SettingsOptions loadOptions =  SettingsOptions.None;

            //Backup settings files that are going to load
            BackupSettingsFiles(webmonPath);

            loadOptions |= SettingsLoader.LoadReportSettings(webmonPath, this.data);
            loadOptions |= SettingsLoader.LoadGeneralSettings(webmonPath, this.data);
            loadOptions |= SettingsLoader.LoadInternetPoliciesSettings(webmonPath, this.data);
            loadOptions |= SettingsLoader.LoadSecurityPoliciesSettings(webmonPath, this.data);
            loadOptions |= SettingsLoader.LoadDownloadPoliciesSettings(webmonPath, this.data);
            loadOptions |= SettingsLoader.LoadAlwaysBlockedSettings(webmonPath, this.data);
            loadOptions |= SettingsLoader.LoadAlwaysAllowedSettings(webmonPath, this.data);
            loadOptions |= SettingsLoader.LoadRemoteFilteringPoliciesSettings(webmonPath, this.data);
            loadOptions |= SettingsLoader.LoadAlertSettings(webmonPath, this.data);
            loadOptions |= SettingsLoader.LoadProxySettings(webmonPath, this.data);

            loadOptions |= SettingsLoader.LoadSearchSettings(webmonPath, this.data);
            loadOptions |= SettingsLoader.LoadSecurityEnginesSettings(webmonPath, this.data);

            loadOptions |= SettingsLoader.LoadAgentListenerSettings(webmonPath, this.data);
            loadOptions |= SettingsLoader.LoadAgentsInfoData(webmonPath, this.data);

            // Data returns the same field as this.data, so this loader fills the same object as
            // the others.
            loadOptions |= SettingsLoader.LoadProxyPac(webmonPath, this.Data);

            Logger.Write(" *** End LOADING settings *** ");
            return loadOptions;
        }
        public override void SaveToPath(string webmonPath, SettingsOptions saveOptions)
        {
            // Callers get a NotSupportedException because this container cannot write settings
            // into an installation folder.
            throw new NotSupportedException();
        }
        
        public override SettingsOptions LoadFromContainerFile(string filePath)
        {
            // Replaces data with the deserialized object and reports AllSettings whatever the file
            // actually held.
            this.data = (SettingsData)Serializer.DeserializeObjectDataContract(filePath, typeof(SettingsData));

            return SettingsOptions.AllSettings;
        }
        public override void SaveToContainerFile(string filePath, SettingsOptions saveOptions)
        {
            // Nothing is written until some settings have been loaded. saveOptions is not
            // consulted, so the whole object is serialized.
            if(this.data != null)
            {
                Serializer.SerializeObjectDataContract(this.data,filePath);
            }
        }


        #region Backup

        /// <summary>
        /// Any exception from the steps below, including those the helpers rethrow, is logged here
        /// and not passed on, so LoadFromPath goes on loading. The steps must run in order: fill
        /// the folder, compress it, then delete it. If a step throws, the later steps are skipped
        /// and the uncompressed folder is left behind.
        /// </summary>
        private void BackupSettingsFiles(string webmonPath)
        {
            Logger.Write("Backup Files is starting");
            try {
                //Create temporary folder
                string backupFolderPath = Path.Combine(webmonPath, "Data",
                        "WebMon2013SettingsBackup");

                // CreateDirectory does nothing if the folder already exists. Files left in it by
                // an earlier run are then overwritten or kept, and all of them end up in the zip.
                Directory.CreateDirectory(backupFolderPath);

                BackupDataFolderFiles(webmonPath, backupFolderPath);

                BackupAlertingFolderData(webmonPath, backupFolderPath);

                BackupConfigurationDb(webmonPath, backupFolderPath);
 
                //Compress folder as a zip file
                CompressFolder(backupFolderPath);

                //Delete original folder
                DeleteFolder(backupFolderPath);

                Logger.Write("Backup files is completed");
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to backup all the files and folders: {0}", ex);
            }
        }

        /// <summary>
        /// A failed delete is only logged. The zip created before this call stays in place.
        /// </summary>
        private void DeleteFolder(string folderPath)
        {
            try
            {
                Directory.Delete(folderPath, true);
            }
            catch (Exception exc)
            {
                Logger.Write("Failed to delete the original backup folder: {0}", exc);
            }
        }
 
        /// <summary>
        /// Writes folderPath + ".zip" beside the folder, for example
        /// Data\WebMon2013SettingsBackup.zip. File.Create overwrites any existing file with that
        /// name.
        /// </summary>
        private void CompressFolder(string folderPath)
        {
            IEnumerable<string> fileNames = Directory.EnumerateFiles(folderPath,"*.*",
                SearchOption.AllDirectories);
            using (ZipOutputStream zipStream = new ZipOutputStream(File.Create(folderPath + ".zip")))
            {
                // Level 9 is the highest compression level in SharpZipLib.
                zipStream.SetLevel(9);
                byte[] buffer = new byte[4096];
                foreach (string fileName in fileNames)
                {
                    // Entry names are paths relative to the folder, so subfolders are kept. For
                    // folder C:\W\B and file C:\W\B\Data\a.xml the name is Data\a.xml; the +1
                    // drops the separator.
                    ZipEntry entry = new ZipEntry(fileName.Substring(folderPath.Length + 1));
                    entry.DateTime = DateTime.Now;
                    zipStream.PutNextEntry(entry);
                    using (FileStream streamReader = File.OpenRead(fileName))
                    {
                        int sourceBytes;
                        do
                        {
                            // Read returns 0 at end of file. Writing those 0 bytes on the last
                            // pass does nothing, and the loop then ends.
                            sourceBytes = streamReader.Read(buffer, 0, buffer.Length);
                            zipStream.Write(buffer, 0, sourceBytes);
                        } while (sourceBytes > 0);
                    }
                }
                // Finish writes the zip's central directory. The using block then closes the
                // stream and the file under it.
                zipStream.Finish();
            }

        
        }

        private void BackupDataFolderFiles(string webmonPath, string backupFolderPath)
        {
            try
            {
                string dataFolderPath = Path.Combine(webmonPath, "Data");
                string dataBackupFolderPath = Path.Combine(backupFolderPath, "Data");

                //Create data folder in the temporary folder
                Directory.CreateDirectory(dataBackupFolderPath);

                // Only top-level files are taken; the Alerting subfolder and the backup folder
                // itself are not included. Files ending in SettingsBackup.zip are skipped, which
                // excludes the zip an earlier run left in Data.
                IEnumerable<FileInfo> dataFolderFiles =
                    Directory.EnumerateFiles(dataFolderPath)
                        .Where(
                            file =>
                                String.Compare(Path.GetExtension(file),
                                    ".fdb", StringComparison.InvariantCultureIgnoreCase)
                                != 0 &&
                                !file.EndsWith("SettingsBackup.zip", StringComparison.InvariantCultureIgnoreCase))
                        .Select(file => new FileInfo(file));
                CopyFiles(dataFolderFiles, dataBackupFolderPath);

                Logger.Write("Backup successfully completed for Data folder files");
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to backup data folder settings files: {0}", ex);
                // Rethrows so that BackupSettingsFiles skips the remaining backup steps.
                throw;
            }
        }

        private void BackupAlertingFolderData(string webmonPath, string backupFolderPath)
        {
            try
            {
                string alertingFolderPath = Path.Combine(webmonPath, "Data", "Alerting");
                string alertingBackupFolderPath = Path.Combine(backupFolderPath, "Data", "Alerting");

                //Create Alerting folder in the temporary folder
                Directory.CreateDirectory(alertingBackupFolderPath);

                // If the Alerting folder does not exist, EnumerateFiles throws and the whole
                // backup stops.
                IEnumerable<FileInfo> alertingFolderFiles = Directory.EnumerateFiles(alertingFolderPath).Select(file => new FileInfo(file));
                CopyFiles(alertingFolderFiles, alertingBackupFolderPath);

                Logger.Write("Backup successfully completed for Alerting folder files");
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to backup alerting folder files: {0}", ex);
                throw;
            }
        }

        private void BackupConfigurationDb(string webmonPath, string backupFolderPath)
        {
            try
            {
                string interfaceDatabasePath = Path.Combine(webmonPath, "Interface", "App_Data");
                string interfaceBackupFolderPath = Path.Combine(backupFolderPath, "Interface", "App_Data");

                //Create "Interface/App_Data" folder in the temporary folder
                Directory.CreateDirectory(interfaceBackupFolderPath);

                // Single throws unless exactly one file in App_Data is named configuration.db
                // (compared case-insensitively), and that stops the backup.
                string databaseFile = Directory.EnumerateFiles(interfaceDatabasePath)
                    .Single(file => string.Compare(Path.GetFileName(file),
                        "configuration.db", StringComparison.InvariantCultureIgnoreCase) == 0);

                FileInfo file = new FileInfo(databaseFile);

                //Copy Configuration Db to the newly created folder
                File.Copy(file.FullName, Path.Combine(interfaceBackupFolderPath, file.Name), true);

                Logger.Write("Backup successfully completed for Configuration Db file");
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to backup configuration db file: {0}", ex);
                throw;
            }
        }

        private void CopyFiles(IEnumerable<FileInfo> files, string destinationFolderPath)
        {
            foreach (FileInfo file in files)
            {
                // Keeps each file's name and overwrites any file of the same name already in the
                // destination.
                File.Copy(file.FullName, Path.Combine(destinationFolderPath, file.Name), true);
            }
        }



        #endregion

    }
}
