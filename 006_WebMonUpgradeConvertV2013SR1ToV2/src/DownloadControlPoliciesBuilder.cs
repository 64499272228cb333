/*
 * Builds 2015 download rules from 2013 SR1 download control policies. Each AddSourcePolicy call
 * collects the IDs of built-in and custom file types whose action is not Allow. Only when there is
 * at least one such ID does it add a block rule through the base builder, with one download filter
 * per ID. Custom content types get their IDs from this builder's own CustomFileTypes instance.
 */
using System.Collections.Generic;
using System.Linq;

namespace WebMon.Upgrade.ConvertV2013SR1ToV2015
{
    using v2013Sr1 = WebMon.Upgrade.SettingsContainerV2013SR1;
    using v2015 = WebMon.Upgrade.SettingsContainerV2015;

    /// <summary>
    /// Turns each download control policy into one rule that blocks the download of every file
    /// type (built-in or custom content type) that the policy does not allow.
    /// </summary>
    public class DownloadControlPoliciesBuilder : BasePolicyBuilder
    {
        private readonly CustomFileTypes customFileTypes = new CustomFileTypes();

        public DownloadControlPoliciesBuilder(bool isLoggingEnabled) : base(isLoggingEnabled)
        {
        }

        public void AddSourcePolicy(v2013Sr1.DownloadPolicyData policyData)
        {
            // Null lists count as empty, and every action other than Allow counts as blocked.
            // Built-in IDs come before custom ones in the filter order.
            var blockedIds = (policyData.EntityPolicyList ?? Enumerable.Empty<v2013Sr1.DownloadPolicyEntity>())
                .Where(e => e.PolicyAction != v2013Sr1.PolicyAction.Allow)
                .Select(e => e.FileType.ID)
                .Concat((policyData.CustomEntityPolicyList ?? Enumerable.Empty<v2013Sr1.CustomDownloadPolicyEntity>())
                .Where(e => e.PolicyAction != v2013Sr1.PolicyAction.Allow)
                .Select(e => customFileTypes.GetCustomFileTypeId(e.ContentType, e.Description)))
                .ToList();

            // A policy that blocks nothing adds no rule and uses no priority.
            if (blockedIds.Any())
            {
                v2015.Rule rule = AddBasePolicy(policyData);
                rule.Action = v2015.FinalAction.Block;
                rule.FileTypes = blockedIds.Select(id => (v2015.FileTypeFilter)new v2015.SingleFileTypeFilter
                {
                    Direction = v2015.InetDirection.Download,
                    FileTypeId = id
                }).ToList();
            }
        }
    }
}
