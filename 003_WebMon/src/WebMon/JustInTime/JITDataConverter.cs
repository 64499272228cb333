/*
 * Converts between the just-in-time data process's Thrift contract types and the WebMon.Common data types, as one
 * shared MEF IJITDataConverter instance. Times on the wire are milliseconds since the Unix epoch, UTC.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using WebMon.Common.Data;

namespace WebMon.JustInTime
{
    /// <summary>
    /// MEF exports this class as IJITDataConverter, and the Shared policy makes the container hand
    /// out one instance. The class holds no mutable state, only the static Epoch.
    /// </summary>
    [Export(typeof(IJITDataConverter))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class JITDataConverter : IJITDataConverter
    {
        /// <summary>
        /// Kind Utc makes every converted time a UTC DateTime rather than a local one.
        /// </summary>
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// The five counters are copied unchanged, and the millisecond TimePoint goes through
        /// ToGMTTime. data is read without a null check.
        /// </summary>
        public BandwidthDataInfo ConvertToBandwidthDataInfo(Contracts.BandwidthData data)
        {
            return new BandwidthDataInfo
            {
                TotalDownloadInBytes = data.TotalDownloadInBytes,
                TotalUploadInBytes = data.TotalUploadInBytes,
                DownloadThroughputInBytes = data.DownloadThroughputInBytes,
                UploadThroughputInBytes = data.UploadThroughputInBytes,
                LatencyInMilliseconds = data.LatencyInMilliseconds,
                TimePoint = ToGMTTime(data.TimePoint)
            };
        }

        public WebSessionsCount ConvertToWebSessionsCount(Contracts.WebSessionsCount data)
        {
            return new WebSessionsCount { Allowed = data.Allowed, Blocked = data.Blocked, Warned = data.Warned };
        }

        public SecurityStatus ConvertToSecurityStatus(Contracts.SecurityStatus data)
        {
            return new SecurityStatus { ThreatsDetected = data.ThreatsDetected, ThreatsBlocked = data.ThreatsBlocked };
        }

        /// <summary>
        /// Each entity becomes a name/value pair in input order. ToPairs enumerates data once and
        /// copies it into a list.
        /// </summary>
        public TopInfo ConvertTopEntityData(IEnumerable<Contracts.TopEntityData> data)
        {
            return new TopInfo { Items = ToPairs(data) };
        }

        /// <summary>
        /// Applications come in the same form as the other top entities.
        /// </summary>
        public TopInfo ConvertTopApplicationData(IEnumerable<Contracts.TopEntityData> data)
        {
            return ConvertTopEntityData(data);
        }

        public TopFilterRules ConvertTopBlockingRules(IEnumerable<Contracts.TopEntityData> data)
        {
            return new TopFilterRules { Rules = ToPairs(data) };
        }

        /// <summary>
        /// A null filter maps to null, so callers can pass an absent filter straight through.
        /// UserName maps to Username and PolicyName maps to RuleName.
        /// </summary>
        public Contracts.QuotaFilter ConvertToQuotaFilter(QuotaFilter filter)
        {
            if (filter == null)
            {
                return null;
            }

            return new Contracts.QuotaFilter { Username = filter.UserName, RuleName = filter.PolicyName };
        }

        /// <summary>
        /// Null maps to null; otherwise the start record and the record count are copied unchanged.
        /// </summary>
        public Contracts.PageInfo ConvertToPageInfo(PageInfo pageInfo)
        {
            if (pageInfo == null)
            {
                return null;
            }

            return new Contracts.PageInfo { StartRecord = pageInfo.StartRecord, RecordCount = pageInfo.RecordCount };
        }

        /// <summary>
        /// The quota list's columns keep their names and values in the contract; the grouped views' columns have no
        /// quota column and go as none.
        /// </summary>
        public Contracts.SortInfo ConvertToSortInfo(SortInfo sortInfo)
        {
            if (sortInfo == null)
            {
                return null;
            }

            // Columns up to threshold are cast by number, so their order must match
            // QuotaSortColumn, and any later SortColumns member is sent as none. The direction is
            // also cast by number, so the two direction enums must keep the same values.
            return new Contracts.SortInfo
            {
                Column = sortInfo.SortColumn <= SortColumns.threshold ? (Contracts.QuotaSortColumn)sortInfo.SortColumn : Contracts.QuotaSortColumn.none,
                Direction = (Contracts.SortDirection)sortInfo.SortDirection
            };
        }

        /// <summary>
        /// Surfing time quotas count time; bandwidth, upload and download quotas count data.
        /// </summary>
        public ThresholdType ConvertToThresholdType(Contracts.QuotaType quotaType)
        {
            // Every quota type other than surfTime falls to MB, including a number with no named
            // member.
            return quotaType == Contracts.QuotaType.surfTime ? ThresholdType.Time : ThresholdType.MB;
        }

        public BrowsingPolicyTimePeriod ConvertToTimePeriod(Contracts.QuotaTimeInterval timeInterval)
        {
            // This is a plain numeric cast, so the two interval enums must keep the same values,
            // and a number with no match passes through unchanged.
            return (BrowsingPolicyTimePeriod)timeInterval;
        }

        public IEnumerable<ConnectionData> ConvertConnectionData(IEnumerable<Contracts.WebSession> data)
        {
            // ToList runs the projection at once, so later changes to data do not affect the
            // result. Null session strings pass through as null.
            return data.Select(session => new ConnectionData
            {
                ID = session.Id,
                UserName = session.Username,
                URL = session.Url,
                BytesReceived = session.BytesReceived,
                BytesSent = session.BytesSent,
                StartTime = ToGMTTime(session.StartTime)
            }).ToList();
        }

        public LicensedEntityData ConvertLicensedUserData(Contracts.LicensedUserData user)
        {
            return new LicensedEntityData { Name = user.Username, LastSeen = ToGMTTime(user.LastSeen) };
        }

        /// <summary>
        /// The millisecond count is added to the UTC epoch; for example, 1500 gives 1.5 seconds
        /// after it. Negative values give times before the epoch, and a result outside DateTime's
        /// range throws ArgumentOutOfRangeException.
        /// </summary>
        public DateTime ToGMTTime(long timeSinceEpoch)
        {
            return Epoch.AddMilliseconds(timeSinceEpoch);
        }

        /// <summary>
        /// A null Name is kept as the pair's key, and duplicate names all stay, because the result
        /// is a list and not a dictionary.
        /// </summary>
        private static List<KeyValuePair<string, long>> ToPairs(IEnumerable<Contracts.TopEntityData> data)
        {
            return data.Select(entity => new KeyValuePair<string, long>(entity.Name, entity.Value)).ToList();
        }
    }
}
