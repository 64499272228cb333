/*
 * Gathers diagnostic data about an installed product into a support folder under the product root,
 * and records each step's outcome in an XML summary. The caller builds MainClass with the folder
 * names plus a progress bar and a text box, then calls processProductInfoCollection. That method
 * runs directory listings, ipconfig, gacutil and msinfo32, copies log and config files through
 * copyFiles, CollectFiles and FileCopy, and finally writes pimoduleresults.xml. Each collection
 * step catches its own exceptions and adds a failure item, so one failing step does not stop the
 * run. The progress bar value doubles as a step counter, which getProductDetailsToRetrieve turns
 * into a checklist of finished steps.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections;
using System.Security;
using Microsoft.Win32;

namespace productInfo
{
    public class MainClass
    {
        /// <summary>
        /// Set by generateAndCopyMSINFO32 to the msinfo32 process it last started; stays null until
        /// that method runs.
        /// </summary>
        public Process nfoProcess;
        public string supportFolder;
        public string productRootPath;
        public string productID;
        /// <summary>
        /// Read once from the registry by the constructor; null when the key or value is absent, in
        /// which case processProductInfoCollection skips both ISA steps.
        /// </summary>
        public string ISAInstallDirectory;
        /// <summary>
        /// Shared with the caller's form: pB.Value counts finished steps and pBT shows the matching
        /// checklist text.
        /// </summary>
        public ProgressBar pB;
        public TextBox pBT;

        public MainClass(string supportFolder, string productRootPath, ref ProgressBar pB, ref TextBox pBT)
        {
            // pB must be stored before the next line, because getProductDetailsToRetrieve reads
            // pB.Value and sets pB.Maximum to 6, the limit the later increments rely on.
            this.pB = pB;
            this.pBT = pBT;
            pBT.Text = this.getProductDetailsToRetrieve();
            this.supportFolder = supportFolder;
            this.productRootPath = productRootPath;
            this.ISAInstallDirectory = this.GetISAInstallDirectory();
        }

        public string getProductID()
        {
            return productID;
        }

        /// <summary>
        /// Builds the six-line checklist shown in pBT, marking line n as (ready) once pB.Value
        /// exceeds n-1. For example, Value 3 marks the directory listing, IP configuration and
        /// assembly cache lines but not MSInfo32.
        /// </summary>
        public string getProductDetailsToRetrieve()
        {
            string xmlOut = "";
            xmlOut = xmlOut + "> Product directory listing ";
            if (pB.Value > 0) { xmlOut = xmlOut + " (ready) "; }
            xmlOut = xmlOut + "\r\n > IP Configuration ";
            if (pB.Value > 1) { xmlOut = xmlOut + " (ready) "; }
            xmlOut = xmlOut + "\r\n > Global Assembly Cache Listing ";
            if (pB.Value > 2) { xmlOut = xmlOut + " (ready) "; }
            xmlOut = xmlOut + "\r\n > MSInfo32 ( May take a few minutes.)";
            if (pB.Value > 3) { xmlOut = xmlOut + " (ready) "; }
            xmlOut = xmlOut + "\r\n > Copying important debug logs ";
            if (pB.Value > 4) { xmlOut = xmlOut + " (ready) "; }
            xmlOut = xmlOut + "\r\n > Copying important config files ";
            if (pB.Value > 5) { xmlOut = xmlOut + " (ready) "; }

            // Reset on every call. processProductInfoCollection raises Value six times in total,
            // so six is exactly the top, and a seventh increment would throw from the ProgressBar
            // setter.
            pB.Maximum = 6;

            return xmlOut;
        }

        public string getProductKey()
        {
            return "key";
        }

        // Runs the given command; when a filename is given, its output is written to that file in the support folder.
        public bool callCommandLine(string command, string arguments, string filename, string path)
        {
            string outputToFile = "";
            Process proc;

            try
            {
                proc = new Process();

                proc.StartInfo.CreateNoWindow = true;
                proc.StartInfo.UseShellExecute = false;

                // An empty path leaves WorkingDirectory unset, so the process starts in this
                // application's current directory; a null path would throw here and be reported as
                // false.
                if (path.Length > 0)
                {
                    proc.StartInfo.WorkingDirectory = path;
                }
                proc.StartInfo.FileName = command;
                proc.StartInfo.Arguments = arguments;

                // With a filename, standard output is redirected and read to the end before
                // anything is written, which waits until the command closes its output. The file
                // lands in productRootPath\supportFolder.
                if (filename.Length > 0)
                {
                    proc.StartInfo.RedirectStandardOutput = true;
                    proc.Start();

                    outputToFile = proc.StandardOutput.ReadToEnd();

                    using (StreamWriter file = File.CreateText(productRootPath + "\\" + supportFolder + "//" + filename))
                    {
                        file.Write(outputToFile);
                    }
                }
                else
                {
                    // Without a filename nothing is captured or awaited; commands that produce
                    // files do so through cmd's own > redirection in their arguments.
                    proc.Start();
                }

                // Close releases this Process object's resources; it does not end the child
                // process.
                proc.Close();
            }
            catch (Exception e)
            {
                // false only means that starting the command or writing the output file threw; a
                // nonzero exit code still returns true.
                return false;
            }

            return true;
        }

        // Removes quotes so a value cannot break out of a quoted command-line argument.
        private static string StripQuotes(string value)
        {
            // Example: C:\a"b becomes C:\ab, and null passes through unchanged.
            return value == null ? value : value.Replace("\"", "");
        }

        public string FileCopy(string s, string d, bool over)
        {
            string xmlOut = "";
            try
            {
                File.Copy(s, d, over);
                xmlOut = "<file>" + s + " Copied </file>";
            }
            catch (Exception e)
            {
                xmlOut = "<file>" + s + " Failed </file>";
            }
            return xmlOut;
        }

        public string generateAndCopyMSINFO32()
        {
            string xmlOut = "";
            // msinfo32 is started from its fixed location under the common files folder, found
            // through the programfiles environment variable.
            string FileName = System.Environment.GetEnvironmentVariable("programfiles") + "\\Common Files\\Microsoft Shared\\MSInfo\\msinfo32";
            string Arguments = "/nfo torlaren.nfo";
            // Holds the support folder path used as the working directory, so the .nfo file is
            // written there; the catch block replaces it with the exception text for the failure
            // item.
            string ErrorMessage = this.productRootPath + "\\" + supportFolder;
            bool Success = true;
            int processExitCode = 0;

            try
            {
                nfoProcess = new Process();
                nfoProcess.StartInfo.CreateNoWindow = true;
                nfoProcess.StartInfo.WorkingDirectory = ErrorMessage;
                nfoProcess.StartInfo.FileName = FileName;
                nfoProcess.StartInfo.Arguments = Arguments;
                nfoProcess.Start();
                // Blocks until msinfo32 exits, which the checklist warns may take several minutes.
                nfoProcess.WaitForExit();
            }
            catch (Exception e)
            {
                Success = false;
                ErrorMessage = e.ToString();
            }

            if (Success == true)
            {
                xmlOut = xmlOut + "<item>";
                xmlOut = xmlOut + "<name>MSINFO</name>";
                xmlOut = xmlOut + "<value>Successfully created in " + ErrorMessage + "</value>";
                xmlOut = xmlOut + "</item>";
            }
            else
            {
                xmlOut = xmlOut + "<item>";
                xmlOut = xmlOut + "<name>MSINFO</name>";
                // Only this value is escaped with SecurityElement.Escape, because exception text
                // can contain characters such as < or & that would break the XML.
                xmlOut = xmlOut + "<value>Failed to create in " + processExitCode + " " + SecurityElement.Escape(ErrorMessage) + "</value>";
                xmlOut = xmlOut + "</item>";
            }
            return xmlOut;
        }

        private string CollectFiles(string destinationPath, string sourceCompletePath, string fileMask = "")
        {
            string xmlOut = string.Empty;
            // prepare destination
            string sDestinationPath = Path.Combine(this.productRootPath, "support", destinationPath);
            // CreateDirectory does nothing if the folder already exists, so several sections can
            // share one destination such as settings.
            Directory.CreateDirectory(sDestinationPath);

            // collect source files
            System.Collections.Generic.IEnumerable<string> sourceFiles = null;
            if (string.IsNullOrEmpty(fileMask))
            {
                sourceFiles = Directory.GetFiles(sourceCompletePath);
            }
            else
            {
                sourceFiles = Directory.GetFiles(sourceCompletePath, fileMask);
            }

            // Copy files to destination
            foreach (string sSourceFile in sourceFiles)
            {
                string fileName = Path.GetFileName(sSourceFile);
                // Copies always overwrite, so running the collection again replaces earlier copies
                // with the current files.
                xmlOut += this.FileCopy(sSourceFile, Path.Combine(sDestinationPath, fileName), true);
            }

            return xmlOut;
        }

        /// <summary>
        /// Gathers debug logs, settings, UI config, install logs and patch history. Each source has
        /// its own try, so a missing folder only adds one failure element and later sources still
        /// run. An empty folder yields an empty section element.
        /// </summary>
        public string copyFiles(ref ProgressBar pB)
        {
            string xmlOut = "";
            string sPath;

            xmlOut += "<debugFiles>";
            try
            {
                sPath = Path.Combine(productRootPath, "DebugLogs");
                xmlOut += this.CollectFiles("debug", sPath);
            }
            catch (Exception e)
            {
                xmlOut += "<file>File copying failed</file>";
            }
            xmlOut += "</debugFiles>";

            xmlOut += "<settingsFiles>";
            try
            {
                sPath = Path.Combine(productRootPath, "Data");
                xmlOut += this.CollectFiles("settings", sPath, "*.xml");
            }
            catch (Exception e)
            {
                xmlOut += "<file>File copying failed</file>";
            }
            xmlOut += "</settingsFiles>";

            xmlOut += "<proxypacFile>";
            try
            {
                // Searches only the top of the product root for proxypac.pac, and places it in the
                // same settings folder as the Data XML files.
                xmlOut += this.CollectFiles("settings", productRootPath, "proxypac.pac");
            }
            catch (Exception e)
            {
                xmlOut += "<file>proxypac.pac copying failed</file>";
            }
            xmlOut += "</proxypacFile>";

            xmlOut += "<uiConfigFiles>";
            try
            {
                sPath = Path.Combine(productRootPath, "WebUI");
                xmlOut += this.CollectFiles("uiSettings", sPath, "*.config");
            }
            catch (Exception e)
            {
                xmlOut += "<file>File copying failed</file>";
            }
            xmlOut += "</uiConfigFiles>";

            xmlOut += "<InstallationFiles>";
            try
            {
                // Installation logs come from the current user's temp folder; the next two blocks
                // take single named log files from the temp folder root.
                sPath = Path.Combine(Path.GetTempPath(), "WebMonInstallLogs");
                xmlOut += this.CollectFiles("installation", sPath);
            }
            catch (Exception e)
            {
                xmlOut += "<file>WebMonInstallLogs copying failed</file>";
            }
            try
            {
                sPath = Path.Combine(Path.GetTempPath());
                xmlOut += this.CollectFiles("installation", sPath, "upgradetool.log");
            }
            catch (Exception e)
            {
                xmlOut += "<file>upgradetool log copying failed</file>";
            }
            try
            {
                sPath = Path.Combine(Path.GetTempPath());
                xmlOut += this.CollectFiles("installation", sPath, "WebMon.Upgrade.log");
            }
            catch (Exception e)
            {
                xmlOut += "<file>WebMon.Upgrade log copying failed</file>";
            }
            try
            {
                sPath = Path.Combine(productRootPath, "Updates\\Patches");
                xmlOut += this.CollectFiles("patches", sPath, "PatchHistoryData.xml");
            }
            catch (Exception e)
            {
                xmlOut += "<file>PatchHistoryData.xml copying failed</file>";
            }
            xmlOut += "</InstallationFiles>";

            return xmlOut;
        }

        /// <summary>
        /// Reads InstallDirectory under HKLM\SOFTWARE\Microsoft\Fpc in the 64-bit registry view, so
        /// a 32-bit process still sees the 64-bit key. Returns null if the key or value is missing
        /// or if any exception occurs, such as denied access.
        /// </summary>
        private string GetISAInstallDirectory()
        {
            string strFullPath = null;

            try
            {
                using (RegistryKey hklm64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                {
                    RegistryKey subKey1 = hklm64.OpenSubKey(@"SOFTWARE\Microsoft\Fpc");
                    if (subKey1 != null)
                    {
                        object value2 = subKey1.GetValue("InstallDirectory");
                        if (value2 != null)
                        {
                            strFullPath = value2.ToString();
                        }
                    }
                }
            }
            catch { }
            return strFullPath;
        }

        /// <summary>
        /// Runs ImportExport.vbs through cmd with the e argument and the backup path. The working
        /// directory is left unset, so the script is resolved against the current directory.
        /// Appends an item with the path on success or FAILED otherwise, and returns the same
        /// result.
        /// </summary>
        private bool ExportISASettings(ref string xmlOut)
        {
            string strFileName = Path.Combine(this.productRootPath, this.supportFolder, "ISASettingsBackup.xml");
            if (callCommandLine("cmd", "/s /c ImportExport.vbs e \"" + StripQuotes(strFileName) + "\"", "", ""))
            {
                xmlOut = xmlOut + "<item>";
                xmlOut = xmlOut + "<name>ISA Settings Backup</name>";
                xmlOut = xmlOut + "<value>" + strFileName + "</value>";
                xmlOut = xmlOut + "</item>";

                return true;
            }

            xmlOut = xmlOut + "<item>";
            xmlOut = xmlOut + "<name>ISA Settings Backup</name>";
            xmlOut = xmlOut + "<value>FAILED</value>";
            xmlOut = xmlOut + "</item>";

            return false;
        }

        private bool ISADirectoryContentsListing(ref string xmlOut)
        {
            string strFileName = Path.Combine(this.productRootPath, this.supportFolder, "dirlistISA.txt");
            string sCmd = "cmd";
            // cmd performs the redirection itself, so callCommandLine gets no filename and does
            // not wait. Example: with directory C:\X the arguments are /s /c dir "C:\X" /s >
            // "...\dirlistISA.txt".
            string sParams = "/s /c dir \"" + StripQuotes(this.ISAInstallDirectory) + "\" /s > \"" + StripQuotes(strFileName) + "\"";
            if (callCommandLine(sCmd, sParams, "", ""))
            {
                xmlOut = xmlOut + "<item>";
                xmlOut = xmlOut + "<name>ISA Root Directory Listing</name>";
                xmlOut = xmlOut + "<value>" + this.ISAInstallDirectory + "</value>";
                xmlOut = xmlOut + "</item>";

                return true;
            }

            xmlOut = xmlOut + "<item>";
            xmlOut = xmlOut + "<name>ISA Root Directory Listing</name>";
            xmlOut = xmlOut + "<value>FAILED</value>";
            xmlOut = xmlOut + "</item>";

            return false;
        }

        // Collects the product information needed by the support team into the support folder
        // and writes a summary to pimoduleresults.xml.
        public bool processProductInfoCollection()
        {
            // getProductID returns null until this line has run.
            productID = "WebMonitor";
            pB.Minimum = 0;
            // Value restarts at zero so each run steps through the checklist from the top.
            pB.Value = 0;

            ///////////////////////////////
            // Create xml resultFile
            string xmlOut = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>  <productInfo>";

            ///////////////////////////////
            // Export Config Information
            {
                xmlOut = xmlOut + "<information>";
                this.getProductKey();

                xmlOut = xmlOut + "<item>";
                xmlOut = xmlOut + "<name>Product</name>";
                xmlOut = xmlOut + "<value>" + productID + "</value>";
                xmlOut = xmlOut + "</item>";
                // cmd redirects a recursive dir of the whole product root into dirlist.txt; quotes
                // are stripped from each path before it is wrapped in quotes.
                if (callCommandLine("cmd", "/s /c dir \"" + StripQuotes(this.productRootPath) + "\" /s > \"" + StripQuotes(this.productRootPath) + "\\" + StripQuotes(supportFolder) + "\\dirlist.txt\"", "", ""))
                {
                    xmlOut = xmlOut + "<item>";
                    xmlOut = xmlOut + "<name>Product Root Directory Listing</name>";
                    xmlOut = xmlOut + "<value>" + this.productRootPath + "</value>";
                    xmlOut = xmlOut + "</item>";
                }
                else
                {
                    xmlOut = xmlOut + "<item>";
                    xmlOut = xmlOut + "<name>Product Root Directory Listing</name>";
                    xmlOut = xmlOut + "<value>FAILED</value>";
                    xmlOut = xmlOut + "</item>";
                }
            }

            // Update progress bar
            pB.Value += 1;
            // Value is now 1, so the checklist marks the product directory listing ready.
            pBT.Text = this.getProductDetailsToRetrieve();

            // The ISA steps run only when the registry lookup found a directory, and they do not
            // advance the progress bar.
            if (!string.IsNullOrWhiteSpace(this.ISAInstallDirectory))
            {
                this.ISADirectoryContentsListing(ref xmlOut);

                this.ExportISASettings(ref xmlOut);
            }

            // Make the ipconfig /all call and save it to ipconfig.txt
            if (callCommandLine("ipconfig", "/all", "ipconfig.txt", ""))
            {
                xmlOut = xmlOut + "<item>";
                xmlOut = xmlOut + "<name>IPConfig check</name>";
                xmlOut = xmlOut + "<value>Successful</value>";
                xmlOut = xmlOut + "</item>";
            }
            else
            {
                xmlOut = xmlOut + "<item>";
                xmlOut = xmlOut + "<name>IPConfig check</name>";
                xmlOut = xmlOut + "<value>Failed</value>";
                xmlOut = xmlOut + "</item>";
            }

            // Update progress bar
            pB.Value += 1;
            // Value 2 marks the IP configuration line ready, whether ipconfig succeeded or not.
            pBT.Text = this.getProductDetailsToRetrieve();

            // Try to call gacutil
            if (callCommandLine("gacutil", "/l", "gacutil.txt", ""))
            {
                xmlOut = xmlOut + "<item>";
                xmlOut = xmlOut + "<name>Global Assembly Cache Contents</name>";
                xmlOut = xmlOut + "<value>Successful</value>";
                xmlOut = xmlOut + "</item>";
            }
            else
            {
                xmlOut = xmlOut + "<item>";
                xmlOut = xmlOut + "<name>Global Assembly Cache Contents</name>";
                xmlOut = xmlOut + "<value>Failed</value>";
                xmlOut = xmlOut + "</item>";
            }

            // Update progress bar
            pB.Value += 1;
            pBT.Text = this.getProductDetailsToRetrieve();

            // Generate the MS Info file in the support folder
            xmlOut = xmlOut + this.generateAndCopyMSINFO32();

            // Update progress bar
            pB.Value += 1;
            // Value reaches 4 only after msinfo32 exits, since generateAndCopyMSINFO32 waits for
            // it.
            pBT.Text = this.getProductDetailsToRetrieve();

            xmlOut = xmlOut + "</information>";

            // Copy files for support
            xmlOut = xmlOut + "<files>";
            xmlOut = xmlOut + this.copyFiles(ref pB);
            xmlOut = xmlOut + "</files>";

            // Update progress bar
            pB.Value += 1;
            // These two increments take Value from 4 to 6, marking the debug log and config file
            // lines ready together, because copyFiles handles both.
            pB.Value += 1;
            pBT.Text = this.getProductDetailsToRetrieve();

            xmlOut = xmlOut + "</productInfo>";

            // Write xml to file.
            try
            {
                // The summary is written beside the other collected output. The method returns
                // false only if this write fails, and true even when individual steps reported
                // failures.
                using (StreamWriter file = File.CreateText(productRootPath + "\\" + supportFolder + "//" + "pimoduleresults.xml"))
                {
                    file.Write(xmlOut);
                }
            }
            catch (Exception e)
            {
                xmlOut = e.ToString();
                return false;
            }

            return true;
        }
    }
}
