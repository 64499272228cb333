/*
 * Quota listing and reset. Each paged, sorted query has a Count partner that takes the same
 * filter, so a caller can size its pages.
 */
using System.Collections.Generic;
using WebMon.Common.Data;

namespace WebMon.Common.Interfaces
{
    public interface IWebQuota
    {
        IEnumerable<QuotaItem> GetQuotaItems(QuotaFilter filter, PageInfo pageInfo, SortInfo sortInfo);
        int GetQuotaItemsCount(QuotaFilter quotaFilter);
        IEnumerable<QuotaFilterItem> GetFilterItems(QuotaFilter columnFilter, PageInfo pageInfo, SortInfo sortInfo, QuotaFilterGroupByColumn groupByColumn);
        int GetFilterItemsCount(QuotaFilter columnFilter, QuotaFilterGroupByColumn groupByColumn);
        void ResetAllQuotas();
        /// <summary>
        /// Resets only the listed rule and user pairs.
        /// </summary>
        void ResetQuotas(List<QuotaId> quotas);
        void ResetQuotasForRule(string ruleId);
    }
}
