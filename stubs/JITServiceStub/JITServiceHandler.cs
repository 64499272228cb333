/*
 * Stand-in for the just-in-time data process (a server that can't be had here): answers each JITService call by
 * computing it from the JITData it was handed. Throughput is the sessions' bytes per second of the configured time
 * slot (the data has no time series); active sessions are listed only while monitoring runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts;

namespace JITServiceStub
{
    public class JITServiceHandler : JITService.Iface
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private readonly JITData data;
        private readonly object sync = new object();
        private int timeSlotInMs = 1000;
        private DateTime monitoringUntil = DateTime.MinValue;

        public JITServiceHandler(JITData data)
        {
            this.data = data;
        }

        public BandwidthData GetBandwidthData()
        {
            lock (sync)
            {
                var sessions = data.Sessions;
                long received = sessions.Sum(s => s.BytesReceived), sent = sessions.Sum(s => s.BytesSent);
                return new BandwidthData(received, sent, received * 1000 / timeSlotInMs, sent * 1000 / timeSlotInMs,
                    sessions.Count == 0 ? 0 : (long)sessions.Average(s => s.LatencyInMilliseconds), ToEpochMs(DateTime.UtcNow));
            }
        }

        public WebSessionsCount GetWebSessionsCount()
        {
            lock (sync)
            {
                return new WebSessionsCount
                {
                    Allowed = data.Sessions.Count(s => s.Action == PolicyAction.allowed),
                    Blocked = data.Sessions.Count(s => s.Action == PolicyAction.blocked),
                    Warned = data.Sessions.Count(s => s.Action == PolicyAction.warned)
                };
            }
        }

        public long GetTotalUsersCount()
        {
            lock (sync)
            {
                return data.Sessions.Select(s => s.Username).Distinct().Count();
            }
        }

        public void ConfigureTimeSlot(int timeSlotInMs)
        {
            lock (sync)
            {
                this.timeSlotInMs = timeSlotInMs;
            }
        }

        public List<TopEntityData> GetTopUsersByBandwidth(int count)
        {
            return Top(data.Sessions, s => s.Username, g => g.Sum(s => s.BytesReceived + s.BytesSent), count);
        }

        public List<TopEntityData> GetTopCategories(int count, TopCriteria criteria, PolicyAction action)
        {
            return Top(data.Sessions.Where(s => s.Action == action), s => s.Category, ValueOf(criteria), count);
        }

        public List<TopEntityData> GetTopWebApplications(int count, TopCriteria criteria, PolicyAction action)
        {
            return Top(data.Sessions.Where(s => s.Action == action), s => s.Application, ValueOf(criteria), count);
        }

        public List<TopEntityData> GetTopBlockingRules()
        {
            return Top(data.Sessions.Where(s => s.Action == PolicyAction.blocked), s => s.BlockingRule, g => g.Count(), int.MaxValue);
        }

        public List<QuotaEntity> GetQuotaValues(QuotaFilter filter, PageInfo pageInfo, SortInfo sortInfo)
        {
            lock (sync)
            {
                var quotas = Filter(filter);
                if (sortInfo != null && sortInfo.Column != QuotaSortColumn.none)
                {
                    Func<QuotaEntity, object> key = SortKey(sortInfo.Column);
                    quotas = sortInfo.Direction == SortDirection.sortDescending ? quotas.OrderByDescending(key) : quotas.OrderBy(key);
                }
                if (pageInfo != null)
                {
                    quotas = quotas.Skip(pageInfo.StartRecord - 1).Take(pageInfo.RecordCount);
                }
                return quotas.ToList();
            }
        }

        public void ResetAllQuotas()
        {
            Reset(q => true);
        }

        public void ResetQuotas(List<QuotaId> quotas)
        {
            Reset(q => quotas.Any(id => id.RuleId == q.Id.RuleId && id.Username == q.Id.Username));
        }

        public void ResetQuotasForRule(string ruleId)
        {
            Reset(q => q.Id.RuleId == ruleId);
        }

        public int GetQuotaCount(QuotaFilter filter)
        {
            lock (sync)
            {
                return Filter(filter).Count();
            }
        }

        public SecurityStatus GetSecurityStatus()
        {
            lock (sync)
            {
                var threats = data.Sessions.Where(s => s.Threat != null).ToList();
                return new SecurityStatus { ThreatsDetected = threats.Count, ThreatsBlocked = threats.Count(s => s.Action == PolicyAction.blocked) };
            }
        }

        public List<WebSession> GetActiveWebSessions()
        {
            lock (sync)
            {
                if (DateTime.UtcNow >= monitoringUntil)
                {
                    return new List<WebSession>();
                }
                return data.Sessions.Select(s => new WebSession
                {
                    Id = s.Id,
                    Username = s.Username,
                    Url = s.Url,
                    BytesReceived = s.BytesReceived,
                    BytesSent = s.BytesSent,
                    StartTime = ToEpochMs(s.StartTime)
                }).ToList();
            }
        }

        public void TerminateWebSession(long sessionId)
        {
            lock (sync)
            {
                data.Sessions.RemoveAll(s => s.Id == sessionId);
            }
        }

        public void StartActiveWebSessionsMonitoring(int seconds)
        {
            lock (sync)
            {
                monitoringUntil = DateTime.UtcNow.AddSeconds(seconds);
            }
        }

        public void StopActiveWebSessionsMonitoring()
        {
            lock (sync)
            {
                monitoringUntil = DateTime.MinValue;
            }
        }

        public List<LicensedUserData> GetLicensedUsers()
        {
            lock (sync)
            {
                return data.Sessions.GroupBy(s => s.Username)
                    .Select(g => new LicensedUserData { Username = g.Key, LastSeen = ToEpochMs(g.Max(s => s.StartTime)) })
                    .ToList();
            }
        }

        private static Func<IEnumerable<JITSessionRecord>, long> ValueOf(TopCriteria criteria)
        {
            if (criteria == TopCriteria.numberOfUsers)
            {
                return g => g.Select(s => s.Username).Distinct().Count();
            }
            return g => g.Sum(s => s.BytesReceived + s.BytesSent);
        }

        private List<TopEntityData> Top(IEnumerable<JITSessionRecord> sessions, Func<JITSessionRecord, string> name,
            Func<IEnumerable<JITSessionRecord>, long> value, int count)
        {
            lock (sync)
            {
                return sessions.GroupBy(name)
                    .Select(g => new TopEntityData { Name = g.Key, Value = value(g) })
                    .OrderByDescending(e => e.Value).ThenBy(e => e.Name)
                    .Take(count).ToList();
            }
        }

        private IEnumerable<QuotaEntity> Filter(QuotaFilter filter)
        {
            return data.Quotas.Where(q => filter == null
                || (Contains(q.Id.Username, filter.Username) && Contains(q.RuleName, filter.RuleName)));
        }

        private static bool Contains(string value, string part)
        {
            return string.IsNullOrEmpty(part) || (value ?? "").IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private static Func<QuotaEntity, object> SortKey(QuotaSortColumn column)
        {
            switch (column)
            {
                case QuotaSortColumn.ruleName: return q => q.RuleName;
                case QuotaSortColumn.username: return q => q.Id.Username;
                case QuotaSortColumn.limitType: return q => q.Type;
                case QuotaSortColumn.currentValue: return q => q.CurrentValue;
                default: return q => q.Treshold;
            }
        }

        private void Reset(Func<QuotaEntity, bool> match)
        {
            lock (sync)
            {
                data.Quotas.Where(match).ToList().ForEach(q => q.CurrentValue = 0);
            }
        }

        private static long ToEpochMs(DateTime time)
        {
            return (long)(time.ToUniversalTime() - Epoch).TotalMilliseconds;
        }
    }
}
