/*
 * Reads the installed build number and version from the 64-bit local-machine registry through
 * RegistryHelper. It never throws: any failure is logged, and the defaults of 0 and an empty
 * string are kept.
 */
using System;
using WebMon.Upgrade.Common;

namespace WebMon.Upgrade.Common.Utils
{
    public static class VersionUtils
    {
        public static Versioning DetermineCurrentWebMonitorVersion()
        {
            var ret = new Versioning
                      {
                          BuildNumber = 0,
                          Version = string.Empty
                      };
            try
            {
                RegistryHelper regHelper = new RegistryHelper();

                var buildValue = regHelper.GetValue("SOFTWARE\\LANDETRO\\WebMonitor", "Build");

                if (!string.IsNullOrEmpty(buildValue))
                {
                    ret.BuildNumber = Convert.ToInt32(buildValue);
                }

                // This is assigned after the build number. A non-numeric Build value such as abc
                // therefore throws FormatException first, leaving BuildNumber at 0 and Version
                // empty.
                ret.Version = regHelper.GetValue("SOFTWARE\\LANDETRO\\WebMonitor", "Version");

            }
            catch (Exception ex)
            {
                Logger.Write("Failed to determine current WebMonitor version: {0}", ex.Message);
            }

            return ret;
        }
    }
}
