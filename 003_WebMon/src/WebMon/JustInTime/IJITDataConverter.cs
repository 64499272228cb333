/*
 * Contract for translating between the Contracts types and the WebMon.Common.Data types. Results
 * such as bandwidth, session counts, security status, top lists, connections and licensed users go
 * from Contracts into Common models. Quota filter, paging and sort requests go the other way.
 */
using WebMon.Common.Data;

using System;
using System.Collections.Generic;

namespace WebMon.JustInTime
{
    public interface IJITDataConverter
    {
        BandwidthDataInfo ConvertToBandwidthDataInfo(Contracts.BandwidthData data);
        WebSessionsCount ConvertToWebSessionsCount(Contracts.WebSessionsCount data);
        SecurityStatus ConvertToSecurityStatus(Contracts.SecurityStatus data);
        TopInfo ConvertTopEntityData(IEnumerable<Contracts.TopEntityData> data);
        TopInfo ConvertTopApplicationData(IEnumerable<Contracts.TopEntityData> data);
        TopFilterRules ConvertTopBlockingRules(IEnumerable<Contracts.TopEntityData> data);

        Contracts.QuotaFilter ConvertToQuotaFilter(QuotaFilter filter);
        Contracts.PageInfo ConvertToPageInfo(PageInfo pageInfo);
        Contracts.SortInfo ConvertToSortInfo(SortInfo sortInfo);
        /// <summary>
        /// Quota kinds become Common threshold types, and quota intervals become browsing policy
        /// time periods.
        /// </summary>
        ThresholdType ConvertToThresholdType(Contracts.QuotaType quotaType);
        BrowsingPolicyTimePeriod ConvertToTimePeriod(Contracts.QuotaTimeInterval timeInterval);

        IEnumerable<ConnectionData> ConvertConnectionData(IEnumerable<Contracts.WebSession> data);

        LicensedEntityData ConvertLicensedUserData(Contracts.LicensedUserData user);

        /// <summary>
        /// Turns a long count since an epoch into a GMT DateTime.
        /// </summary>
        DateTime ToGMTTime(long timeSinceEpoch);
    }
}
