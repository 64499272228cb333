/*
 * For each 2013 SR1 web browsing policy, AddSourcePolicy adds up to two block rules through
 * BasePolicyBuilder. A filter that is null or has a value of 0 or less adds no rule, so a policy
 * with neither filter adds nothing and uses no priority. Both rules get the same destinations,
 * built separately.
 */
using System.Collections.Generic;
using WebMon.Upgrade.SettingsContainerV2013SR1;
using WebMon.Upgrade.SettingsContainerV2015;
using Category = WebMon.Upgrade.SettingsContainerV2015.Category;

namespace WebMon.Upgrade.ConvertV2013SR1ToV2015
{
	/// <summary>
	/// Turns each web browsing policy into limit rules: one on the surfing time and one on the
	/// downloaded bytes, each blocking the limited sites and categories once its threshold is reached.
	/// </summary>
	internal class WebBrowsingPoliciesBuilder : BasePolicyBuilder
	{
		public WebBrowsingPoliciesBuilder(bool activityLoggingEnabled) : base(activityLoggingEnabled) {}

		public void AddSourcePolicy(WebBrowsingPolicyData input)
		{
			// A missing browsing filter or a value of 0 or less yields no time rule; for example,
			// a Value of 0 skips it.
			if (input.BrowsingFilter != null && input.BrowsingFilter.Value > 0)
			{
				AddLimitRule(input, new SurfTimeThreshold
				{
					Interval = DataConvertionHelper.ToTimeIntervalType(input.BrowsingFilter.Period),
					Units = DataConvertionHelper.ToSurfTimeUnits(input.BrowsingFilter.Units),
					ThresholdValue = input.BrowsingFilter.Value
				});
			}

			// The download limit follows the same rule as the time limit, and its threshold counts
			// only the Download direction.
			if (input.DownloadingFilter != null && input.DownloadingFilter.Value > 0)
			{
				AddLimitRule(input, new BandwidthThreshold
				{
					Interval = DataConvertionHelper.ToTimeIntervalType(input.DownloadingFilter.Period),
					Direction = InetDirection.Download,
					Units = DataConvertionHelper.ToBandwidthDataUnits(input.DownloadingFilter.Units),
					ThresholdValue = input.DownloadingFilter.Value
				});
			}
		}

		/// <summary>
		/// Each call builds a new destination list, so the two rules never share one list object.
		/// </summary>
		private void AddLimitRule(WebBrowsingPolicyData input, Threshold threshold)
		{
			var rule = AddBasePolicy(input);
			rule.Action = FinalAction.Block;
			rule.Threshold = threshold;
			rule.Destination = new List<DestinationFilter>();

			if (input.LimitedSites != null)
			{
				rule.Destination.AddRange(DataConvertionHelper.ConvertWebsitesFilter(input.LimitedSites, false));
			}

			// Each limited category becomes its own WebCategoryFilter, placed after the limited
			// sites.
			if (input.LimitedCategories != null)
			{
				foreach (var category in input.LimitedCategories)
				{
					rule.Destination.Add(new WebCategoryFilter { Category = DataConvertionHelper.ConvertCategory(category) });
				}
			}

			if (input.ExcludedWebsites != null)
			{
				// Excluded websites are converted with the flag true and limited sites with false.
				// Both end up in the same destination list, with the excluded ones last.
				rule.Destination.AddRange(DataConvertionHelper.ConvertWebsitesFilter(input.ExcludedWebsites, true));
			}
		}
	}
}
