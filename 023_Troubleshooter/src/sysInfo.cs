/*
 * Gathers troubleshooting data named in siconfig.xml (installed updates, registry values and key
 * trees, SystemInformation properties, environment variables, WMI query results, cacls ACL output
 * and COM class searches) into one XML string, then writes it to simoduleresults.xml in the
 * product's support folder. Call getSystemInformationToCollect first: it sets the progress bar
 * Maximum to the item count across all eight sections, and processCollectSystemInformation then
 * adds one to Value per item, including disabled ones. Each WMI item runs on a worker thread that
 * shares fields with the main loop, which polls once per second and aborts the worker after the
 * time limit. nextReady marks progress in a text box after an item is handled, though not the same
 * way in every section.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Reflection;
using System.Security;
using System.Xml;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;

namespace Troubleshooter
{
    public class sysInfo
    {
        /// <summary>
        /// Progress bar shared with the caller. Its Maximum must cover one step per configured
        /// item, because ProgressBar rejects a Value above Maximum.
        /// </summary>
        private ProgressBar pB;
        private String supportFolder;
        /// <summary>
        /// Root folder of the product; the output file goes under it, and it also replaces the
        /// [$prodRoot$] placeholder in ACL paths.
        /// </summary>
        private String productRootPath;
        /// <summary>
        /// First three characters of productRootPath, e.g. "D:\App" gives "D:\", used for the
        /// [$prodDrive$] placeholder in ACL paths.
        /// </summary>
        private String productDrive;
        /// <summary>
        /// XML fragment built by the WMI worker for the current item. The worker resets it to empty
        /// at its start, and the main loop replaces it with a timeout fragment when the worker does
        /// not finish in time.
        /// </summary>
        private string wmixmlResult;
        /// <summary>
        /// Text box handed to the worker so it can call nextReady after a successful query; it is
        /// copied back to the caller's ref after the wait.
        /// </summary>
        private System.Windows.Forms.TextBox wmitxb;
        /// <summary>
        /// Config item the worker reads. It must be set before each worker thread is started.
        /// </summary>
        private XmlNode wmisubelement;
        private Thread wmiSlaveThread;
        /// <summary>
        /// Set to true by the worker as its last step; the main loop polls it to know when
        /// wmixmlResult is complete.
        /// </summary>
        private bool wmiSlaveReady;
        /// <summary>
        /// Maximum number of one-second sleeps the main loop waits for each WMI worker.
        /// </summary>
        private int timeToLive;

        /// <summary>
        /// ProgressBar is a reference type, so the stored field points to the caller's control.
        /// Substring(0, 3) requires productRootPath to be at least three characters long, or it
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public sysInfo(ref ProgressBar pB, String supportFolder, String productRootPath, int WMITTL)
        {
            timeToLive = WMITTL;
            this.pB = pB;
            this.productRootPath  = productRootPath;
            this.supportFolder = supportFolder;
            productDrive = productRootPath.Substring(0, 3);
        }

        /// <summary>
        /// The relative names used by the callers are resolved against the process's current
        /// directory. The reader is disposed once Load has finished. A missing or malformed file
        /// throws to the caller.
        /// </summary>
        public XmlDocument readXmlFile(string filename)
        {
            XmlDocument xdocument = new XmlDocument();
            using (XmlReader reader = XmlReader.Create(filename))
            {
                xdocument.Load(reader);
            }
            return xdocument;
        }

        /// <summary>
        /// Counts every item in the eight sections whether or not it is enabled, matching
        /// processCollectSystemInformation, which steps the bar for disabled items too.
        /// SelectSingleNode returns null when there is no description element, and reading
        /// InnerText then throws.
        /// </summary>
        public String getSystemInformationToCollect()
        {
            XmlDocument xdocument = readXmlFile("siconfig.xml");
            pB.Maximum = 0;
            string description = "";
            List<string> selectors = new List<string>();
            selectors.Add("//systemInfo//registry//item");
            selectors.Add("//systemInfo//registryKey//item");
            selectors.Add("//systemInfo//systemInformationClass//item");
            selectors.Add("//systemInfo//environmentClass//item");
            selectors.Add("//systemInfo//wmi//item");
            selectors.Add("//systemInfo//COMObjectSearch//item");
            selectors.Add("//systemInfo//ACL//item");
            selectors.Add("//systemInfo//windowsUpdates//item");
            foreach (string selector in selectors)
            {
              pB.Maximum +=   xdocument.SelectNodes(selector).Count;
            }
            description = xdocument.SelectSingleNode("//systemInfo//description").InnerText;
            return description;
        }

        /// <summary>
        /// Runs on the worker thread started for one WMI item. Expected child order: 0 key, 1 WQL
        /// query, 2 enabled flag, 3 result cap, then one child per property name from 4 on. The
        /// result is left in wmixmlResult for the main loop to pick up.
        /// </summary>
        public void WMISlaveProc()
        {
            wmixmlResult = "";
            string key = wmisubelement.ChildNodes[0].InnerText.ToString();
            string query = wmisubelement.ChildNodes[1].InnerText.ToString();
            int enabled = int.Parse(wmisubelement.ChildNodes[2].InnerText.ToString());
            int maxResults = int.Parse(wmisubelement.ChildNodes[3].InnerText.ToString());

            int i = 0;
            ArrayList propList = new ArrayList();
            // The XmlNodeList indexer returns null past the last child, which ends the loop.
            // ChildNodes[4] is read before the first check, so an item needs at least one property
            // child. Afterwards i holds the property count: with Name and Version listed, i is 2.
            do
            {
                propList.Add(wmisubelement.ChildNodes[4 + i].InnerText.ToString());
                i++;
            }
            while (wmisubelement.ChildNodes[4 + i] != null);

            // A disabled item leaves wmixmlResult empty, so it adds nothing to the wmi section,
            // but the ready flag is still set.
            if (enabled != 0)
            {
                try
                {
                    wmixmlResult += "<item>";
                    wmixmlResult += "<key>" + SecurityElement.Escape(key) + "</key>";
                    wmixmlResult += "<values>";

                    ManagementScope scope = new ManagementScope();
                    ObjectQuery oquery = new ObjectQuery(query);
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, oquery);
                    searcher.Options.ReturnImmediately = true;
                    int resultCount = 0;

                    using (searcher)
                    using (ManagementObjectCollection results = searcher.Get())
                    foreach (ManagementObject r in results)
                    {
                      try
                      {
                        // The counter goes up before the test, so with a cap of 2 the loop stops
                        // on the third object. A cap of 0 or less means no limit.
                        resultCount++;
                        if (maxResults > 0 && resultCount > maxResults)
                        {
                            break;
                        }

                        int l = 0;
                        wmixmlResult += "<value>";
                        for (l = 0; l < i; l++)
                        {
                            wmixmlResult += "<property><propname>" + SecurityElement.Escape(propList[l].ToString()) + "</propname>";
                            // Reading an unknown property name throws ManagementException. The
                            // catch below closes the propvalue, property and value tags that this
                            // loop left open.
                            if (r[propList[l].ToString()] != null)
                            {
                                string value = r[propList[l].ToString()].ToString();
                                wmixmlResult += "<propvalue>" + SecurityElement.Escape(value) + "</propvalue>";
                            }
                            else
                            {
                                // A property that exists but holds null is written as the literal
                                // text " Null Value ".
                                wmixmlResult += "<propvalue> Null Value </propvalue>";
                            }
                            wmixmlResult += "</property>";
                        }
                        wmixmlResult += "</value>";
                      }
                      catch (ThreadAbortException)
                      {
                      }
                      catch (Exception resex)
                      {
                        wmixmlResult += "<propvalue>" + SecurityElement.Escape(resex.ToString()) + "</propvalue></property></value>";
                      }
                    }
                    wmixmlResult += "</values>";
                    wmixmlResult += "</item>";
                    // Called from the worker thread, so nextReady takes its BeginInvoke path. The
                    // progress marker moves only when the whole query succeeds.
                    nextReady(ref wmitxb);
                }
                catch (ThreadAbortException)
                {
                }
                catch (Exception)
                {
                    // Reached when building or running the query fails, for example on invalid
                    // WQL. The tag is closed with a failure message in place of values.
                    wmixmlResult += "WMI Query failed</values>";
                    wmixmlResult += "</item>";
                }
            }
            // Set last so that when the main loop sees true, wmixmlResult is already complete.
            wmiSlaveReady = true;
        }

        /// <summary>
        /// Walks a key depth first. Child subKey elements are written before the key's own values,
        /// so each subKey element nests the full subtree and then lists its own name/value objects.
        /// A null key (one that OpenSubKey could not find) yields an empty string, which also ends
        /// the recursion for missing subkeys.
        /// </summary>
        public string getKeyListing(RegistryKey rk)
        {
            string result = "";
            int i = 0;
            if (rk == null)
            {
                return "";
            }
            String[] keyNames = rk.GetSubKeyNames();
            result += "<subKey>";
            result += "<subKeyName>" + SecurityElement.Escape(rk.Name) + "</subKeyName>";
            if (keyNames.Length > 0)
            {
                for (i = 0; i < keyNames.Length; i++)
                {
                    using (RegistryKey subKey = rk.OpenSubKey(keyNames[i]))
                    {
                        result += getKeyListing(subKey);
                    }
                }
            }
            String[] valueNames = rk.GetValueNames();
            for (i = 0; i < valueNames.Length; i++)
            {
                result += "<object>";
                result += "<name>" + SecurityElement.Escape(valueNames[i]) + "</name>";
                string value = "No Value";
                // A value missing at read time stays "No Value". Multi-string and binary values
                // print only their .NET type name through ToString, such as System.String[].
                if (rk.GetValue(valueNames[i]) != null)
                {
                    value = rk.GetValue(valueNames[i]).ToString();
                }
                result += "<value>" + SecurityElement.Escape(value) + "</value>";
                result += "</object>";
            }
            result += "</subKey>";
            return result;
        }

        /// <summary>
        /// Each call advances one marker. It removes the first ';' in the box and inserts "
        /// (Ready)" in its place, so "A;B;" becomes "A (Ready)B;".
        /// </summary>
        public void nextReady(ref System.Windows.Forms.TextBox txb)
        {
            try
            {
                if (txb.InvokeRequired)
                {
                    // Anonymous methods cannot capture ref parameters, so the reference is copied
                    // to a local first. BeginInvoke queues the update on the UI thread and returns
                    // at once.
                    System.Windows.Forms.TextBox target = txb;
                    txb.BeginInvoke((MethodInvoker)delegate { nextReady(ref target); });
                    return;
                }
                // When no ';' is left, IndexOf returns -1 and Remove throws. The empty catch
                // swallows this, so extra calls have no effect.
                int batchSize = txb.Text.IndexOf(";");
                txb.Text = txb.Text.Remove(batchSize, 1);
                txb.Text = txb.Text.Insert(batchSize, " (Ready)");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs a program with no window and returns all of its standard output. ReadToEnd blocks
        /// until the program closes its output. The failure text is specific to ACL lookups, the
        /// only caller shown.
        /// </summary>
        public string callCommandLine(string command, string arguments)
        {
            string result = "";
            try
            {
                Process p = new Process();
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.FileName = command;
                p.StartInfo.Arguments = arguments;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.Start();
                result = p.StandardOutput.ReadToEnd();
                p.Close();
            }
            catch (Exception)
            {
                result = "ACL retrieval Failed!";
            }
            return result;
        }
        /// <summary>
        /// Rereads siconfig.xml and appends the sections in a fixed order: windowsUpdates,
        /// registry, registryKey, systemInformationClass, environmentClass, wmi, ACL,
        /// COMObjectSearch. It returns false only when writing the file fails. A non-numeric
        /// enabled flag or a missing child node throws out of the method, because those reads sit
        /// outside the try blocks.
        /// </summary>
        public bool processCollectSystemInformation(string additionalInfo, ref System.Windows.Forms.TextBox txb)
        {
            pB.Minimum = 0;
            pB.Value = 0;
            XmlDocument xdocument = readXmlFile("siconfig.xml");

            //Collect Installed Windows Update information
            string xmlResult = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?> <systemInfo> <windowsUpdates>";
            // Item children: 0 is a key path under HKEY_LOCAL_MACHINE and 1 is the enabled flag.
            // Each subkey of that key is reported as one update, using its Description and
            // InstalledDate values, with "" for either value when it is absent.
            foreach (XmlNode subelement in xdocument.SelectNodes("//systemInfo//windowsUpdates//item"))
            {
                // In this section and the next two, the marker advances before the enabled check,
                // so disabled items still consume a ';' in the text box.
                nextReady(ref txb);
                pB.Value += 1;

                String key = subelement.ChildNodes[0].InnerText.ToString();
                int enabled = int.Parse(subelement.ChildNodes[1].InnerText.ToString());
                if (enabled != 0)
                {
                    try
                    {
                        // A key that does not exist gives null and adds nothing. Exceptions such
                        // as denied access produce the placeholder item below instead.
                        using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(key))
                        if (rk != null)
                        {
                            String[] subKeyNames = rk.GetSubKeyNames();
                            for (int i = 0; i < subKeyNames.Length; i++)
                            {
                                using (RegistryKey rk2 = rk.OpenSubKey(subKeyNames[i]))
                                if (rk2 != null)
                                {
                                    String updName = rk2.GetValue("Description", "").ToString();
                                    String updValue = rk2.GetValue("InstalledDate", "").ToString();
                                    xmlResult += "<item>";
                                    xmlResult += "<description>" + SecurityElement.Escape(updName) + "</description>";
                                    xmlResult += "<installedDate>" + SecurityElement.Escape(updValue) + "</installedDate>";
                                    xmlResult += "</item>";
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        xmlResult += "<item>";
                        xmlResult += "<description>Update not found</description>";
                        xmlResult += "<installedDate>date unavailable</installedDate>";
                        xmlResult += "</item>";
                    }
                }
            }
            xmlResult += "</windowsUpdates>";

            //Collect Registry Values
            xmlResult += "<registry>";
            foreach (XmlNode subelement in xdocument.SelectNodes("//systemInfo//registry//item"))
            {
                nextReady(ref txb);
                pB.Value += 1;

                // Item children: 0 is a key path under HKEY_LOCAL_MACHINE, 1 is the value name, 2
                // is the enabled flag.
                string key = subelement.ChildNodes[0].InnerText.ToString();
                string ifValue = subelement.ChildNodes[1].InnerText.ToString();
                int enabled = int.Parse(subelement.ChildNodes[2].InnerText.ToString());
                if (enabled != 0)
                {
                    try
                    {
                        using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(key))
                        if (rk != null)
                        {
                            // GetValue returns null for a missing value name, and ToString then
                            // throws, so a missing value is reported as "Registry lookup failed".
                            // A missing key adds no item.
                            string value = rk.GetValue(ifValue).ToString();
                            xmlResult += "<item>";
                            xmlResult += "<key>" + SecurityElement.Escape(key) + "</key>";
                            xmlResult += "<object>" + SecurityElement.Escape(ifValue) + "</object>";
                            xmlResult += "<value>" + SecurityElement.Escape(value) + "</value>";
                            xmlResult += "</item>";
                        }
                    }
                    catch (Exception)
                    {
                        xmlResult += "<item>";
                        xmlResult += "<key>" + SecurityElement.Escape(key) + "</key>";
                        xmlResult += "<object>" + SecurityElement.Escape(ifValue) + "</object>";
                        xmlResult += "<value>Registry lookup failed</value>";
                        xmlResult += "</item>";
                    }
                }
            }
            xmlResult += "</registry>";

            //Collect Registry Key Information
            xmlResult += "<registryKey>";
            foreach (XmlNode subelement in xdocument.SelectNodes("//systemInfo//registryKey//item"))
            {
                nextReady(ref txb);
                pB.Value += 1;

                // Item children: 0 is the hive name, 1 is the subkey path, 2 is the enabled flag,
                // 3 is the display name.
                string fkey = subelement.ChildNodes[0].InnerText.ToString();
                string key = subelement.ChildNodes[1].InnerText.ToString();
                int enabled = int.Parse(subelement.ChildNodes[2].InnerText.ToString());
                string displayName = subelement.ChildNodes[3].InnerText.ToString();
                if (enabled != 0)
                {
                    try
                    {
                        xmlResult += "<item>";
                        xmlResult += "<displayName>" + SecurityElement.Escape(displayName) + "</displayName>";
                        // Hive names are compared exactly and case-sensitively. An unrecognised
                        // hive, or a key that does not exist, gives an item holding only
                        // displayName.
                        if (fkey == "HKEY_LOCAL_MACHINE")
                        {
                            using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(key))
                            {
                                xmlResult += getKeyListing(rk);
                            }
                        }
                        if (fkey == "HKEY_CLASSES_ROOT")
                        {
                            using (RegistryKey rk = Registry.ClassesRoot.OpenSubKey(key))
                            {
                                xmlResult += getKeyListing(rk);
                            }
                        }

                        if (fkey == "HKEY_CURRENT_USER")
                        {
                            using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(key))
                            {
                                xmlResult += getKeyListing(rk);
                            }
                        }
                        if (fkey == "HKEY_USERS")
                        {
                            using (RegistryKey rk = Registry.Users.OpenSubKey(key))
                            {
                                xmlResult += getKeyListing(rk);
                            }
                        }

                        if (fkey == "HKEY_CURRENT_CONFIG")
                        {
                            using (RegistryKey rk = Registry.CurrentConfig.OpenSubKey(key))
                            {
                                xmlResult += getKeyListing(rk);
                            }
                        }
                        xmlResult += "</item>";
                    }
                    catch (Exception)
                    {
                        // The item element was already opened above, so this fallback adds a
                        // failed subKey entry and closes the item.
                        xmlResult += "<subKey> <subKeyName>" + SecurityElement.Escape(fkey) + "</subKeyName>";
                        xmlResult += "<object><name>search</name><value>failed</value></object>";
                        xmlResult += "</subKey>";
                        xmlResult += "</item>";
                    }
                }
            }
            xmlResult += "</registryKey>";

            //Collect System.Information class Information
            xmlResult += "<systemInformationClass>";
            foreach (XmlNode subelement in xdocument.SelectNodes("//systemInfo//systemInformationClass//item"))
            {
                pB.Value += 1;

                // Item children: 0 is a static property name of SystemInformation
                // (case-sensitive), 1 is the enabled flag.
                string key = subelement.ChildNodes[0].InnerText.ToString();
                int enabled = int.Parse(subelement.ChildNodes[1].InnerText.ToString());
                if (enabled != 0)
                {
                    try
                    {
                        Type t = typeof(System.Windows.Forms.SystemInformation);
                        // GetProperty returns null for an unknown name, and the GetValue call then
                        // throws, so the item is written as a lookup failure.
                        PropertyInfo pinf = t.GetProperty(key);

                        String value = pinf.GetValue(null, null).ToString();
                        xmlResult += "<item>";
                        xmlResult += "<key>" + SecurityElement.Escape(key) + "</key>";
                        xmlResult += "<value>" + SecurityElement.Escape(value) + "</value>";
                        xmlResult += "</item>";
                        // In this section and the next, the marker advances only after a
                        // successful lookup. Disabled or failed items do not consume a ';'.
                        nextReady(ref txb);
                    }
                    catch (Exception)
                    {
                        xmlResult += "<item>";
                        xmlResult += "<key>" + SecurityElement.Escape(key) + "</key>";
                        xmlResult += "<value>SystemInfo lookup failed</value>";
                        xmlResult += "</item>";
                    }
                }
            }
            xmlResult += "</systemInformationClass>";

            //Collect Environment Variables Information
            xmlResult += "<environmentClass>";
            foreach (XmlNode subelement in xdocument.SelectNodes("//systemInfo//environmentClass//item"))
            {
                pB.Value += 1;

                string key = subelement.ChildNodes[0].InnerText.ToString();
                int enabled = int.Parse(subelement.ChildNodes[1].InnerText.ToString());
                if (enabled != 0)
                {
                    try
                    {
                        // An undefined variable returns null, and ToString then throws, so it is
                        // reported as "Environment lookup failed".
                        string value = Environment.GetEnvironmentVariable(key).ToString();
                        xmlResult += "<item>";
                        xmlResult += "<key>" + SecurityElement.Escape(key) + "</key>";
                        xmlResult += "<value>" + SecurityElement.Escape(value) + "</value>";
                        xmlResult += "</item>";
                        nextReady(ref txb);
                    }
                    catch (Exception)
                    {
                        xmlResult += "<item>";
                        xmlResult += "<key>" + SecurityElement.Escape(key) + "</key>";
                        xmlResult += "<value>Environment lookup failed</value>";
                        xmlResult += "</item>";
                    }
                }
            }
            xmlResult += "</environmentClass>";

            //Collect WMI Query Results
            xmlResult += "<wmi>";
            foreach (XmlNode subelement in xdocument.SelectNodes("//systemInfo//wmi//item"))
            {
                pB.Value += 1;

                // These shared fields must be set before Start, because the worker reads them as
                // soon as it runs.
                wmisubelement = subelement;
                wmitxb = txb;
                int TTLCount = 0;

                wmiSlaveReady = false;
                wmiSlaveThread = new Thread(new ThreadStart(WMISlaveProc));
                wmiSlaveThread.Start();
                // Polls at one-second steps. With a limit of 30, a query that takes 2.3 seconds is
                // collected after the third sleep, and one still running after 30 sleeps is
                // aborted. With 0 the loop is skipped, so the item counts as timed out unless the
                // worker has already finished.
                for (TTLCount = 0;TTLCount < timeToLive && !wmiSlaveReady; TTLCount++)
                {
                    Thread.Sleep(1000);
                }
                if (!wmiSlaveReady)
                {
                    if (wmiSlaveThread != null)
                    {
                        wmiSlaveThread.Abort();
                    }
                    // Replaces whatever the aborted worker had written, so the section gets one
                    // well-formed timeout item.
                    wmixmlResult = "<item><key>WMI Query</key><values><value>"
                                 + "<property><propname>WMI Timer</propname>"
                                 + "<propvalue>Timed Out</propvalue></property>"
                                 + "</value></values></item>";
                }
                txb = wmitxb;
                // A disabled item adds the empty string the worker left here.
                xmlResult += wmixmlResult;
            }
            xmlResult += "</wmi>";

            //Collect Access Control List Information
            xmlResult += "<ACL>";
            foreach (XmlNode subelement  in  xdocument.SelectNodes("//systemInfo//ACL//item"))
            {
                pB.Value += 1;
                // Item children: 0 is a path that may hold the [$prodDrive$] and [$prodRoot$]
                // placeholders, 1 is the enabled flag.
                string path = subelement.ChildNodes[0].InnerText.ToString();
                path = path.Replace("[$prodDrive$]", productDrive);
                path = path.Replace("[$prodRoot$]", productRootPath);

                int enabled = int.Parse(subelement.ChildNodes[1].InnerText.ToString());
                if (enabled != 0)
                {
                    string outputStr = "";
                    // Quotes are stripped from the path before it is wrapped in quotes, so cacls
                    // receives it as a single argument even when it contains spaces.
                    string result = callCommandLine("cacls", "\"" + path.Replace("\"", "") + "\"");

                    // Both texts are lowercased so the echoed path can be cut from the output. The
                    // path written into the item is therefore lowercase too.
                    result = result.ToLower();
                    path = path.ToLower();
                    result = result.Replace(path, "");

                    if (result.Trim().Length == 0)
                    {
                        result = "The Cacls command could not gather the ACL information.";
                    }

                    // This exact lowercased cacls message is turned into a fixed note rather than
                    // output.
                    if (result.Trim() == "the cacls command can be run only on disk drives that use the ntfs file system.")
                    {
                        outputStr = "<subItem>ACLS cannot be retrieved from a non NTFS drive.</subItem>";
                    }
                    else
                    {
                        outputStr = "<subItem>" + SecurityElement.Escape(result) + "</subItem>";
                        // Expands cacls permission letters. For example, "
                        // builtin\administrators:(oi)(ci)f" first has ")f" turned into ")Full
                        // Control", then the inheritance flags expanded, giving
                        // "administrators:(Object Inherit)(Container Inherit)Full Control".
                        outputStr = outputStr.Replace(":n", ":None");
                        outputStr = outputStr.Replace(":r", ":Read");
                        outputStr = outputStr.Replace(":w", ":Write");
                        outputStr = outputStr.Replace(":c", ":Change");
                        outputStr = outputStr.Replace(":f", ":Full Control");
                        outputStr = outputStr.Replace(")n", ")None");
                        outputStr = outputStr.Replace(")r", ")Read");
                        outputStr = outputStr.Replace(")w", ")Write");
                        outputStr = outputStr.Replace(")c", ")Change");
                        outputStr = outputStr.Replace(")f", ")Full Control");
                        outputStr = outputStr.Replace("(oi)", "(Object Inherit)");
                        outputStr = outputStr.Replace("(ci)", "(Container Inherit)");
                        outputStr = outputStr.Replace("(io)", "(Inherit Only)");
                        // Each output line becomes its own subItem.
                        outputStr = outputStr.Replace("\r\n", "</subItem><subItem>");
                        // Removes spaces two at a time, so a run of five spaces shrinks to one and
                        // a run of four disappears.
                        while(outputStr.IndexOf("  ") > -1 )
                        {
                            outputStr = outputStr.Remove(outputStr.IndexOf("  "), 2);
                        }
                        outputStr = outputStr.Replace("</subItem><subItem> FILE_APPEND_DATA", "FILE_APPEND_DATA");
                        outputStr = outputStr.Replace("</subItem><subItem> FILE_WRITE_DATA", "FILE_WRITE_DATA");
                        // Drops the subItems left empty by blank lines and trailing line breaks.
                        outputStr = outputStr.Replace("<subItem></subItem>", "");
                        outputStr = outputStr.Replace("<subItem> </subItem>", "");
                    }

                    xmlResult = xmlResult + "<item><path>" + SecurityElement.Escape(path) + "</path>" + outputStr + "</item>";
                }
            }
            xmlResult += "</ACL>";

            //Collect COM Class Information
            xmlResult += "<COMObjectSearch>";
            foreach (XmlNode subelement in xdocument.SelectNodes("//systemInfo//COMObjectSearch//item"))
            {
                pB.Value += 1;

                // Item children: 0 to 4 are condition fragments for Caption, Description,
                // InstallDate, Name and Status; 5 is the enabled flag.
                string caption = subelement.ChildNodes[0].InnerText.ToString();
                string description = subelement.ChildNodes[1].InnerText.ToString();
                string installDate = subelement.ChildNodes[2].InnerText.ToString();
                string name = subelement.ChildNodes[3].InnerText.ToString();
                string status = subelement.ChildNodes[4].InnerText.ToString();
                int enabled = int.Parse(subelement.ChildNodes[5].InnerText.ToString());
                if (enabled != 0)
                {
                    try{
                        int searchParamCount = 0;
                        string query = "SELECT * FROM Win32_COMClass";
                        // Each non-blank fragment is appended raw after its property name, so it
                        // must carry its own operator. With caption "= 'X'" and name "LIKE 'Y%'"
                        // the query becomes SELECT * FROM Win32_COMClass WHERE Caption = 'X' AND
                        // Name LIKE 'Y%'. The counter only decides whether WHERE or AND comes
                        // next.
                        if (caption.Trim() != "")
                        {
                            query += " WHERE Caption " + caption;
                            searchParamCount++;
                        }
                        if (description.Trim() != "" && searchParamCount == 0)
                        {
                            query += " WHERE Description " + description;
                            searchParamCount++;
                        }
                        else if (description.Trim() != "" && searchParamCount > 0)
                        {
                            query += " AND Description " + description;
                        }
                        if (installDate.Trim() != "" && searchParamCount == 0)
                        {
                            query += " WHERE InstallDate " + installDate;
                            searchParamCount++;
                        }
                        else if (installDate.Trim() != "" && searchParamCount > 0)
                        {
                            query += " AND InstallDate " + installDate;
                        }
                        if (name.Trim() != "" && searchParamCount == 0)
                        {
                            query += " WHERE Name " + name;
                            searchParamCount++;
                        }
                        else if (name.Trim() != "" && searchParamCount > 0)
                        {
                            query += " AND Name " + name;
                        }
                        if (status.Trim() != "" && searchParamCount == 0)
                        {
                            query += " WHERE Status " + status;
                        }
                        else if (status.Trim() != "" && searchParamCount > 0)
                        {
                            query += " AND Status " + status;
                        }

                        xmlResult += "<item>";
                        // The key records the five raw fragments, including blank ones, so each
                        // search can be identified in the output.
                        xmlResult += "<key>" + SecurityElement.Escape("(" + caption + " , " + description + " , " + installDate + " , " + name + " , " + status + ")") + "</key>";

                        xmlResult += "<values>";
                        ManagementScope scope = new ManagementScope();
                        ObjectQuery oquery = new ObjectQuery(query);
                        int resultCount = 0;
                        using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, oquery))
                        using (ManagementObjectCollection results = searcher.Get())
                        foreach (ManagementObject r in results)
                        {
                            try
                            {
                                // Builds a single text line per COM class, such as "( Caption : x
                                // , Description :y , ... Status :z )". A property that is null
                                // gets an empty slot such as "Caption: , ".
                                string val = "( ";
                                if (r["Caption"] != null)
                                {
                                    val += "Caption : " + r["Caption"].ToString() + " , ";
                                }
                                else
                                {
                                    val += "Caption: , ";
                                }
                                if (r["Description"] != null)
                                {
                                    val += "Description :" + r["Description"].ToString() + " , ";
                                }
                                else
                                {
                                    val += "Description: , ";
                                }
                                if (r["InstallDate"] != null)
                                {
                                    val += "InstallDate :" + r["InstallDate"].ToString() + " , ";
                                }
                                else
                                {
                                    val += "InstallDate: , ";
                                }
                                if (r["Name"] != null)
                                {
                                    val += "Name :" + r["Name"].ToString() + " , ";
                                }
                                else
                                {
                                    val += "Name: , ";
                                }
                                if (r["Status"] != null)
                                {
                                    val += "Status :" + r["Status"].ToString() + " )";
                                }
                                else
                                {
                                    val += "Status: )";
                                }
                                xmlResult += "<value>" + SecurityElement.Escape(val) + "</value>";
                                // Only objects that formatted successfully are counted. Failures
                                // appear as exception text in a value element but are left out of
                                // total.
                                resultCount++;
                            }
                            catch (Exception ex)
                            {
                                xmlResult += "<value>" + SecurityElement.Escape(ex.ToString()) + "</value>";
                            }
                        }
                        xmlResult += "</values>";
                        xmlResult += "<total>" + resultCount.ToString() + "</total>";
                        xmlResult += "</item>";
                        nextReady(ref txb);
                    }
                    catch (Exception)
                    {
                        // Closes the values and item elements opened above and reports a total of
                        // 0.
                        xmlResult += "<value>COM Search failed</value></values>";
                        xmlResult += "<total>0</total>";
                        xmlResult += "</item>";
                    }
                }
            }

            xmlResult += "</COMObjectSearch>";
            xmlResult += "</systemInfo>";
            try
            {
                // File.CreateText overwrites any existing file and writes UTF-8, matching the XML
                // declaration at the start of the string. It does not create missing folders.
                // Windows accepts the mix of "\\" and "//" separators in the path.
                StreamWriter sw = File.CreateText(productRootPath + "\\" + supportFolder + "//simoduleresults.xml");
                using (sw)
                {
                    sw.Write(xmlResult);
                }

                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}
