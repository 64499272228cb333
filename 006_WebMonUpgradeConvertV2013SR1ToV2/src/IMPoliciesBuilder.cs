/*
 * For each 2013 SR1 IM policy, collects destination filters for the entities it blocks and, if
 * there are any, adds one block rule holding them through BasePolicyBuilder. webmonPath is only
 * passed on to DataConvertionHelper.ConvertToApps.
 */
using System.Collections.Generic;
using System.Linq;

namespace WebMon.Upgrade.ConvertV2013SR1ToV2015
{
    using v2013Sr1 = WebMon.Upgrade.SettingsContainerV2013SR1;
    using v2015 = WebMon.Upgrade.SettingsContainerV2015;

    /// <summary>
    /// Turns each instant messaging policy into one rule that blocks the applications (and their
    /// application and web categories) whose entities the policy blocks.
    /// </summary>
    public class IMPoliciesBuilder : BasePolicyBuilder
    {
        public IMPoliciesBuilder(bool isLoggingEnabled) : base(isLoggingEnabled)
        {
        }

        public void AddSourcePolicy(v2013Sr1.IMControlPolicyData policyData, string webmonPath)
        {
            var destination = new List<v2015.DestinationFilter>();
            foreach (v2013Sr1.IMControlPolicyEntity entity in policyData.EntityPolicyList)
            {
                // Only entities with the Block action count; any other action adds nothing.
                if (entity.PolicyAction == v2013Sr1.PolicyAction.Block)
                {
                    // Application filters are added without a duplicate check, while the category
                    // filters go through AddIfNew.
                    destination.AddRange(DataConvertionHelper.ConvertToApps(entity.Id, webmonPath));
                    AddIfNew(destination, DataConvertionHelper.ConvertToAppCategory(entity.Id));
                    AddIfNew(destination, DataConvertionHelper.ConvertToWebCategory(entity.Id));
                }
            }

            // A policy with no blocked entities adds no rule.
            if (destination.Any())
            {
                v2015.Rule rule = AddBasePolicy(policyData);
                rule.Action = v2015.FinalAction.Block;
                rule.Destination = destination;
            }
        }

        /// <summary>
        /// Skips null and any filter whose runtime type is already in the list. A second filter of
        /// the same type is dropped even if its content differs.
        /// </summary>
        private static void AddIfNew(List<v2015.DestinationFilter> destination, v2015.DestinationFilter filter)
        {
            if (filter != null && !destination.Any(d => d.GetType() == filter.GetType()))
            {
                destination.Add(filter);
            }
        }
    }
}
