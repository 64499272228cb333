/*
 * Reads the licence key from the XML file anew on each call.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using WebMon.Common.Interfaces;

namespace WebMon.Service
{
    /// <summary>
    /// The licence key stored in Data\Licensing.xml.
    /// </summary>
    public class GeneralSettings : IGeneralSettings
    {
        private readonly string licensingPath;

        public GeneralSettings(string installFolder)
        {
            this.licensingPath = Path.Combine(installFolder, "Data", "Licensing.xml");
        }

        public string GetLicenseKey()
        {
            // Takes the first child of the root whose local name is LicenseKey, in any namespace.
            // First throws when there is none, as Load does for a missing file.
            return XDocument.Load(this.licensingPath).Root.Elements().First(e => e.Name.LocalName == "LicenseKey").Value;
        }
    }
}
