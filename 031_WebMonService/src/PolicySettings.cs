using System.IO;
using System.Linq;
using System.Xml.Linq;
using WebMon.Common.Data;
using WebMon.Common.Interfaces;

namespace WebMon.Service
{
    /// <summary>
    /// The remote rules file, Data\RemoteRules.xml, as agents get it; its version is the highest
    /// Version of its rules (0 when it has none).
    /// </summary>
    public class PolicySettings : IPolicySettings
    {
        private readonly string rulesPath;

        public PolicySettings(string installFolder)
        {
            this.rulesPath = Path.Combine(installFolder, "Data", "RemoteRules.xml");
        }

        public RemoteFilteringPolicyVersionAndData GetRemoteFilteringPolicyVersionAndData()
        {
            var content = File.ReadAllBytes(this.rulesPath);
            var rules = XDocument.Load(new MemoryStream(content)).Root.Elements();
            var version = rules.SelectMany(r => r.Elements().Where(e => e.Name.LocalName == "Version"))
                .Select(e => (long)e).DefaultIfEmpty(0).Max();
            return new RemoteFilteringPolicyVersionAndData { Version = version, FileContent = content };
        }
    }
}
