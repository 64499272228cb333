/*
 * Converts one older web filtering policy into newer rules. AddSourcePolicy sorts the policy's
 * category entries into blocked and warned lists, then asks AddDerivedRule for one rule per
 * non-empty list. AddDerivedRule starts from the base class's AddBasePolicy result, sets the
 * action and the converted schedule, and appends destination filters. A policy with no categories
 * but with reputation blocking or included websites still yields one block rule.
 */
using System.Collections.Generic;
using System.Linq;
using WebMon.Upgrade.Common;
using WebMon.Upgrade.SettingsContainerV2013SR1;
using WebMon.Upgrade.SettingsContainerV2015;
using Category = WebMon.Upgrade.SettingsContainerV2015.Category;


namespace WebMon.Upgrade.ConvertV2013SR1ToV2015
{
	internal class WebFilterPoliciesBuilder : BasePolicyBuilder
	{
		public WebFilterPoliciesBuilder(bool activityLoggingEnabled) : base(activityLoggingEnabled) {}

		public void AddSourcePolicy(WebFilteringPolicyData input)
		{
			var blockedCategories = new List<Category>();
			var warnCategories = new List<Category>();

			foreach (var entityPolicyList in input.EntityPolicyList)
			{
				// Quarantine is converted exactly like Block. An entry with any other action adds
				// no category.
				if (entityPolicyList.PolicyAction == WebFilteringPolicyAction.Block 
					|| entityPolicyList.PolicyAction == WebFilteringPolicyAction.Quarantine)
				{
					blockedCategories.Add(DataConvertionHelper.ConvertCategory(entityPolicyList.Value));
				}
				else if (entityPolicyList.PolicyAction == WebFilteringPolicyAction.Warn)
				{
					warnCategories.Add(DataConvertionHelper.ConvertCategory(entityPolicyList.Value));
				}
			}

			AddBlockRule(input, blockedCategories);
			AddWarnRule(input, warnCategories);

			// Si no hay reglas con categorias y solo hay reglas de reputación o sitios incluidos, creo una marcada como block que hereda de la base rule
			if (!blockedCategories.Any() && !warnCategories.Any() && HasReputationOrIncludedWebsites(input))
			{
				// Null categories make SetCategoriesFilter add nothing, so this rule holds only
				// reputation and website filters.
				AddDerivedRule(FinalAction.Block, null, input);
			}
		}

		private void AddWarnRule(WebFilteringPolicyData input, List<Category> warnCategories)
		{
			if (warnCategories.Any())
			{
				var rule = AddDerivedRule(FinalAction.Warn, warnCategories, input);
				// The suffix tells the warn rule apart from the block rule when one policy yields
				// both.
				if (rule != null) rule.RuleInfo.Name = $"{rule.RuleInfo.Name} - warn";
			}
		}

		private void AddBlockRule(WebFilteringPolicyData input, List<Category> blockedCategories)
		{
			if (blockedCategories.Any())
			{
				var rule = AddDerivedRule(FinalAction.Block, blockedCategories, input);
				if (rule != null) rule.RuleInfo.Name = $"{rule.RuleInfo.Name} - block";
			}
		}

		private Rule AddDerivedRule(FinalAction action, List<Category> categories, WebFilteringPolicyData input)
		{
			var rule = AddBasePolicy(input);
			rule.Action = action;
			// Destination may be null at this point, so it is created before any filter is
			// appended.
			rule.Destination = rule.Destination ?? new List<DestinationFilter>();
			rule.Schedules = DataConvertionHelper.ConvertSchedule(input.Schedule);

			SetCategoriesFilter(categories, rule);

			// Only block rules get the reputation filter and the included websites. A warn rule
			// gets only its categories and the excluded websites.
			if (action == FinalAction.Block)
				rule.Destination.Add(DataConvertionHelper.ConvertReputation(input.WebGradeReputation));

			if (action == FinalAction.Block && !input.IncludedWebsites.IsNullOrEmpty())
			{
				rule.Destination.AddRange(DataConvertionHelper.ConvertWebsitesFilter(input.IncludedWebsites, false));
			}

			// Excluded websites go into every derived rule, passed with true where included
			// websites use false.
			if (!input.ExcludedWebsites.IsNullOrEmpty())
			{
				rule.Destination.AddRange(DataConvertionHelper.ConvertWebsitesFilter(input.ExcludedWebsites, true));
			}

			return rule;
		}

		private void SetCategoriesFilter(List<Category> categories, Rule baseRule)
		{
			if (!categories.IsNullOrEmpty())
			{
				foreach (var category in categories)
				{
					baseRule.Destination.Add(new WebCategoryFilter {Category = category});
				}
			}
		}

		private bool HasReputationOrIncludedWebsites(WebFilteringPolicyData input)
		{
			return input.WebGradeReputation.EnableBlocking || !input.IncludedWebsites.IsNullOrEmpty();
		}
	}
}
