/*
 * Parses /name=value command-line switches, sets up a trace log in the temp folder and a console
 * window, then passes the collected values to the DBUpgrader constructor. Main first opens the log
 * and the console, then fills local strings from the switches. Next it takes the install path from
 * /sourcepath or /destinationpath, or else from the registry. Unless /fbdbonly is given, it builds
 * the upgrader and makes sure the Temporary ASP.NET Files folder exists.
 */
using System;
using System.Linq;
using System.IO;
using WebMon.Upgrade.Common;
using Microsoft.Win32;

namespace WMCfgUpgradeTool
{
    class Program
    {
        #region Console dependency
        /// <summary>
        /// Win32 value that makes AttachConsole use the console of the parent process.
        /// </summary>
        private const UInt32 ATTACH_PARENT_PROCESS = 0xFFFFFFFF;
        private static bool AttachConsole(UInt32 dwProcessId)
        {
            return NativeMethods.AttachConsole(dwProcessId);
        }
        private static bool AllocConsole()
        {
            return NativeMethods.AllocConsole();
        }
        #endregion Console dependency

        [STAThread]
        static void Main(string[] args)
        {
            // File.Create truncates a log left by an earlier run; GetTempPath ends with a
            // separator, so plain concatenation forms a valid file name.
            System.IO.Stream myFile = System.IO.File.Create(System.IO.Path.GetTempPath() + "Webmon.Upgrade.log");
            System.Diagnostics.Trace.Listeners.Add(new System.Diagnostics.TextWriterTraceListener(myFile, "logListener"));
            System.Diagnostics.Trace.AutoFlush = true;            
            Logger.Write("WMCfgUpgradeTool was called with parameters: " + String.Join(", ", args));

            #region Console Window
            // AttachConsole returns false when the parent has no console, and AllocConsole then
            // opens a new one; the catch handles a failing call the same way.
            try
            {
                // attach to existing process if exists for feedback from console otherwise alloc new windows
                if (!AttachConsole(ATTACH_PARENT_PROCESS))
                    AllocConsole();
            }
            catch 
            { 
                AllocConsole(); 
            }
            #endregion Console Window

            string HKey = "";
            string DBServer = "";
            string DBPort = "";
            string WMRoot = "";
            string FBPath = "";
            string NewVersion = "";
            string OldBuild = "";
            string NewBuild = "";
            string IPs = "";

            bool isMU = false;
            bool upgradeReporter = false;

            string argKey = "";
            string argval = "";
            string[] splitPath;
            bool bFBOnly = false;
            string DestPath = "";

            foreach (string strParam in args)
            {
                // Only the text before the first '=' and between the first and second '=' is used,
                // so "/key=a=b" gives the value "a"; a switch without '=' gets "".
                splitPath = strParam.Split('=');
                argKey = splitPath[0];
                if (splitPath.Length > 1)
                    argval = splitPath[1];
                else
                    argval = "";
                // Keys match case-insensitively after trimming; unknown switches are ignored, and
                // a repeated switch overwrites the earlier value.
                switch (argKey.ToLower().Trim())
                {
                    case "/key":
                        HKey = argval;
                        break;
                    case "/server":
                        DBServer = argval;
                        break;
                    case "/port":
                        DBPort = argval;
                        break;
                    case "/to":
                        WMRoot = argval;
                        break;
                    case "/from":
                        FBPath = argval;
                        break;
                    case "/version":
                        NewVersion = argval;
                        break;
                    case "/build":
                        NewBuild = argval;
                        break;
                    case "/oldbuild":
                        OldBuild = argval;
                        break;
                    case "/ipuser":
                        IPs = argval;
                        break;
                    case "/mu":
                        // Only the exact value "1" sets the flag; "/mu=true" leaves it false.
                        if (argval.Equals("1"))
                            isMU = true;
                        break;
                    // Any non-empty value sets the flag, so "/u=0" also enables it; /fbdbonly
                    // below works the same way.
                    case "/u":
                        if (argval != "")
                            upgradeReporter = true;
                        break;
                    case "/fbdbonly":
                        if (argval != "")
                            bFBOnly = true;
                        break;
                    // Both path switches write DestPath, so whichever comes last wins; an empty
                    // /sourcepath is ignored.
                    case "/sourcepath":
                        if (argval != "")
                            DestPath = AppendPath(argval);
                        break;
                    case "/destinationpath":
                        // argval is never null here, so "/destinationpath=" goes through
                        // AppendPath, gets "" back and clears any earlier path.
                        if (argval != null)
                            DestPath = AppendPath(argval);
                        break;
                }
            }

            string strWMSPath = "";

            // With no path switch, the Path value is read from the 64-bit registry view even in a
            // 32-bit process; a missing key or value leaves strWMSPath empty, and it is still
            // passed on.
            if (DestPath == "")
                using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                {
                    RegistryKey wmKey = baseKey.OpenSubKey("SOFTWARE\\LANDETRO\\WebMonitor");
                    if (wmKey != null)
                    {
                        object pathObj = wmKey.GetValue("Path");

                        if (pathObj != null)
                            strWMSPath = pathObj.ToString();
                    }
                }
            else
                strWMSPath = DestPath;

            if (bFBOnly == false)
            {
                DBUpgrader upgrader = new DBUpgrader(
                    HKey,
                    DBServer,
                    DBPort,
                    WMRoot,
                    FBPath,
                    upgradeReporter,
                    strWMSPath,
                    NewVersion,
                    NewBuild,
                    IPs,
                    isMU,
                    OldBuild);
                {
                    // CreateDirectory also creates any missing parent folders of this .NET 2.0
                    // path under SystemRoot.
                    string path = Environment.GetEnvironmentVariable("SystemRoot");
                    path += "\\Microsoft.NET\\Framework\\v2.0.50727\\Temporary ASP.NET Files";

                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                }
            }
        }

        /// <summary>
        /// TrimEnd with an empty array trims trailing whitespace, and one backslash is then added
        /// unless the result is empty: "C:\WM " becomes "C:\WM\", "C:\WM\" stays as is, and ""
        /// stays "".
        /// </summary>
        private static string AppendPath(string path)
        {
            path = path.TrimEnd(new char[] { });

            if (!string.IsNullOrEmpty(path))
            { if (!path.EndsWith("\\")) path += "\\"; }

            return path;
        }
    }
}
