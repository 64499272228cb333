using System.Collections.Generic;
using System.Linq;

namespace WebMon.Upgrade.ConvertV2013SR1ToV2015
{
    using v2013Sr1 = WebMon.Upgrade.SettingsContainerV2013SR1;
    using v2015 = WebMon.Upgrade.SettingsContainerV2015;

    /// <summary>
    /// Turns each security (virus scanning) policy into rules on downloaded file types: the file
    /// types that share an action, a scan flag and a download-window flag make one rule, which
    /// blocks or warns and scans them with the antivirus engines when the policy uses any.
    /// </summary>
    public class SecurityPoliciesBuilder : BasePolicyBuilder
    {
        private readonly CustomFileTypes customFileTypes = new CustomFileTypes();

        public SecurityPoliciesBuilder(bool isLoggingEnabled) : base(isLoggingEnabled)
        {
        }

        public void AddSourcePolicy(v2013Sr1.SecurityPolicyData policyData)
        {
            var entries = (policyData.EntityPolicyList ?? Enumerable.Empty<v2013Sr1.SecurityPolicyEntity>())
                .Select(e => new { FileTypeId = e.FileType.ID, e.PolicyAction, e.IsScanned, e.ShowDownloadWindow })
                .Concat((policyData.CustomEntityPolicyList ?? Enumerable.Empty<v2013Sr1.CustomSecurityPolicyEntity>())
                .Select(e => new { FileTypeId = customFileTypes.GetCustomFileTypeId(e.ContentType, e.Description), e.PolicyAction, e.IsScanned, e.ShowDownloadWindow }));
            bool useAntivirus = policyData.UseBitDefender || policyData.UseKaspersky || policyData.UseVipre;

            foreach (var group in entries.GroupBy(e => new { Action = ToFinalAction(e.PolicyAction), e.IsScanned, e.ShowDownloadWindow }))
            {
                v2015.Rule rule = AddBasePolicy(policyData);
                rule.Action = group.Key.Action;
                rule.AVFilters = new v2015.AVScanning
                {
                    IsAVScanningEnabled = group.Key.IsScanned && useAntivirus,
                    ShouldUseDownloadWindow = group.Key.ShowDownloadWindow
                };
                rule.FileTypes = group.Select(e => (v2015.FileTypeFilter)new v2015.SingleFileTypeFilter
                {
                    Direction = v2015.InetDirection.Download,
                    FileTypeId = e.FileTypeId
                }).ToList();
            }
        }

        private static v2015.FinalAction ToFinalAction(v2013Sr1.PolicyAction action)
        {
            return action == v2013Sr1.PolicyAction.WarnAndAllow ? v2015.FinalAction.Warn : v2015.FinalAction.Block;
        }
    }
}
