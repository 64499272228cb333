/*
 * Fills a JITData with three sessions and three quotas and serves it through JITServiceServer on a
 * fixed pipe name. It also builds a MEF container over ThriftJITChannel's assembly, with itself
 * exported as IFilterRulesSettings. Tests take parts from Get and can read Data directly to see
 * what calls over the pipe changed. Because the pipe name is fixed, fixtures must not overlap.
 * Dispose closes the container before the server.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Contracts;
using JITServiceStub;
using WebMon.Common.Interfaces;
using WebMon.JustInTime;

namespace WebMon.Tests.JustInTime
{
    /// <summary>
    /// Serves two users' sessions and quotas from the just-in-time data process stand-in on the channel's pipe, and
    /// composes 003's exports with MEF as the host does, handing in the rules' priorities (Rule1 before Rule2).
    /// </summary>
    sealed class JITParts : IFilterRulesSettings, IDisposable
    {
        /// <summary>
        /// These ids are created once per application domain, so every fixture in a run shares the
        /// same two rule ids.
        /// </summary>
        public static readonly Guid Rule1 = Guid.NewGuid(), Rule2 = Guid.NewGuid();
        public static readonly DateTime BobLastSeen = new DateTime(2026, 12, 1, 10, 0, 0, DateTimeKind.Utc);

        public readonly JITData Data = new JITData();
        private readonly JITServiceServer server;
        private readonly CompositionContainer container;

        public JITParts()
        {
            // The first user has one allowed session. The second has an allowed session and a
            // later blocked one starting at BobLastSeen, which is the latest of that user's
            // sessions.
            Data.Sessions.Add(new JITSessionRecord { Id = 1, Username = "alice", Category = "News", Action = PolicyAction.allowed,
                BytesReceived = 3000000, BytesSent = 100000, StartTime = BobLastSeen.AddHours(-1) });
            Data.Sessions.Add(new JITSessionRecord { Id = 2, Username = "bob", Category = "Streaming", Action = PolicyAction.allowed,
                BytesReceived = 9000000, BytesSent = 300000, StartTime = BobLastSeen.AddMinutes(-1) });
            Data.Sessions.Add(new JITSessionRecord { Id = 3, Username = "bob", Category = "Games", Action = PolicyAction.blocked,
                BlockingRule = "No games", Threat = "Trojan", StartTime = BobLastSeen });
            Quota(Rule1, "alice", "Daily traffic", QuotaType.bandwidth, QuotaTimeInterval.day, 3100000, 102400);
            // This user name carries two trailing NUL characters; the quota tests still expect it
            // to group with the plain name when grouping by user.
            Quota(Rule1, "bob\0\0", "Daily traffic", QuotaType.bandwidth, QuotaTimeInterval.day, 9300000, 102400);
            Quota(Rule2, "bob", "Surf time", QuotaType.surfTime, QuotaTimeInterval.week, 1800, 7200);
            server = new JITServiceServer("WebMonitor-JITChannel-e2e1517a", new JITServiceHandler(Data));
            server.Start();
            container = new CompositionContainer(new AssemblyCatalog(typeof(ThriftJITChannel).Assembly));
            container.ComposeExportedValue<IFilterRulesSettings>(this);
        }

        public T Get<T>()
        {
            return container.GetExportedValue<T>();
        }

        public int GetRulePriority(Guid ruleId)
        {
            // Any id other than Rule1, including an unknown one, gets priority 2.
            return ruleId == Rule1 ? 1 : 2;
        }

        public void Dispose()
        {
            container.Dispose();
            server.Dispose();
        }

        private void Quota(Guid rule, string user, string ruleName, QuotaType type, QuotaTimeInterval interval, long current, long threshold)
        {
            Data.Quotas.Add(new QuotaEntity { Id = new Contracts.QuotaId { RuleId = rule.ToString(), Username = user }, RuleName = ruleName,
                Type = type, TimeInterval = interval, CurrentValue = current, Treshold = threshold });
        }
    }
}
