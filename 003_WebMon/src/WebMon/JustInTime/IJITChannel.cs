/*
 * Contract for the channel that supplies live monitoring data: bandwidth, session counts, top
 * lists, security status, quota listing and reset, active connections and licensed users.
 */
using System;
using System.Collections.Generic;

using WebMon.Common.Data;

namespace WebMon.JustInTime
{
    public interface IJITChannel
    {
        BandwidthDataInfo GetBandwidthDataInfo();
        WebSessionsCount GetWebSessionsCount();
        long GetMonitoredUsers();
        TopInfo GetTopCategoriesByBandwidth(int categoriesNo);
        TopInfo GetTopUsersByBandwidth(int count);
        TopInfo GetTopCategoriesByUsers(int count);
        TopInfo GetTopAppsByBandwidth(int count);
        TopInfo GetTopAppsByUsers(int count);
        TopFilterRules GetTopBlockingRules();
        /// <summary>
        /// The time slot is given in milliseconds, while StartActiveWebSessionMonitoring takes
        /// seconds, so callers must pass each value in its own unit.
        /// </summary>
        void ConfigureTimeSlot(int timeSlotInMs);
        SecurityStatus GetWebSecurityStatus();
        /// <summary>
        /// WebQuota passes its list and count queries here unchanged; PageInfo selects the page and
        /// SortInfo sets the order.
        /// </summary>
        IEnumerable<QuotaItem> GetQuotaItems(QuotaFilter filter, PageInfo pageInfo, SortInfo sortInfo);
        void ResetAllQuotas();
        void ResetQuotas(List<QuotaId> quotas);
        int GetQuotaItemsCount(QuotaFilter filter);
        void ResetQuotasForRule(string ruleId);
        IEnumerable<ConnectionData> GetActiveConnections();
        void TerminateConnection(Int64 connectionID);
        void StartActiveWebSessionMonitoring(int seconds);
        void StopActiveWebSessionsMonitoring();

        IEnumerable<LicensedEntityData> GetLicensedUsers();
    }
}
