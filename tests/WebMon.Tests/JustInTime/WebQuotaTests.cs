/*
 * Checks the quota view over the stub's three quotas: the item list with its unit conversion and
 * rule priority, grouping by user or by threshold type, sorting and paging of groups, and resets
 * by quota id or by rule. Each test gets a fresh JITParts, so a reset does not leak into other
 * tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WebMon.Common.Data;
using WebMon.Common.Interfaces;
using Xunit;

namespace WebMon.Tests.JustInTime
{
    [Collection("JIT pipe")]
    public class WebQuotaTests
    {
        [Fact]
        public void QuotaItemsComeInMegabytesOrTimeWithTheirRulePriority()
        {
            using (var jit = new JITParts())
            {
                var items = jit.Get<IWebQuota>().GetQuotaItems(null, null,
                    new SortInfo { SortColumn = SortColumns.currentValue, SortDirection = SortOrder.Descending }).ToList();

                Assert.Equal(new[] { "bob", "alice", "bob" }, items.Select(i => i.UserName));
                // Bandwidth values are expected in megabytes with two decimals: 9300000 / 1048576
                // ≈ 8.87 and 3100000 / 1048576 ≈ 2.96. A threshold of 102400 is expected as 100,
                // that is divided by 1024. Time values pass through unchanged.
                Assert.Equal(new[] { 8.87, 2.96, 1800 }, items.Select(i => i.CurrentThreshold));
                Assert.Equal(new[] { 100.0, 100, 7200 }, items.Select(i => i.Threshold));
                Assert.Equal(new ThresholdType?[] { ThresholdType.MB, ThresholdType.MB, ThresholdType.Time }, items.Select(i => i.ThresholdType));
                Assert.Equal(BrowsingPolicyTimePeriod.Week, items[2].QuotaStatisticsTip.LimitPer);
                // Order is the rule priority from JITParts.GetRulePriority: 1 for Rule1 and 2 for
                // Rule2.
                Assert.Equal(new[] { 1, 1, 2 }, items.Select(i => i.QuotaStatisticsTip.Order));
            }
        }

        [Fact]
        public void GroupsByUserCountTimeAndDataQuotasAndByTypeCountPoliciesAndUsers()
        {
            using (var jit = new JITParts())
            {
                var quota = jit.Get<IWebQuota>();

                var byUser = quota.GetFilterItems(null, null, null, QuotaFilterGroupByColumn.UserName);
                // Value1 counts time quotas and Value2 data quotas per user: the first user has
                // one data quota, the second has one of each.
                Assert.Equal(new[] { "alice:0:1", "bob:1:1" }, byUser.Select(g => $"{g.Name}:{g.Value1}:{g.Value2}"));
                var byType = quota.GetFilterItems(null, null, null, QuotaFilterGroupByColumn.ThresholdType);
                // For types the values are policies and users: one rule with two users for data,
                // one rule with one user for time. The strings are sorted, so the group order does
                // not matter.
                Assert.Equal(new[] { "MB:1:2", "Time:1:1" }, byType.Select(g => $"{g.Name}:{g.Value1}:{g.Value2}").OrderBy(s => s));
                Assert.Equal(2, quota.GetFilterItemsCount(new QuotaFilter { PolicyName = "traffic" }, QuotaFilterGroupByColumn.UserName));
            }
        }

        [Fact]
        public void SortsGroupsByTheChosenColumnAndDirectionThenPages()
        {
            using (var jit = new JITParts())
            {
                var quota = jit.Get<IWebQuota>();
                Func<SortColumns, SortOrder, PageInfo, IEnumerable<string>> names = (column, order, page) => quota.GetFilterItems(null, page,
                    new SortInfo { SortColumn = column, SortDirection = order }, QuotaFilterGroupByColumn.UserName).Select(g => g.Name);

                Assert.Equal(new[] { "bob", "alice" }, names(SortColumns.username, SortOrder.Descending, null));
                Assert.Equal(new[] { "alice", "bob" }, names(SortColumns.numberPolicies, SortOrder.NotSet, null));
                // StartRecord 2 over two groups leaves only the second group, so records are
                // counted from 1.
                Assert.Equal(new[] { "alice" }, names(SortColumns.limitedUsers, SortOrder.Descending, new PageInfo { StartRecord = 2, RecordCount = 5 }));
                Assert.Throws<ArgumentOutOfRangeException>(() => names(SortColumns.ruleName, SortOrder.Ascending, null));
            }
        }

        [Fact]
        public void ResetsOnlyTheQuotasNamed()
        {
            using (var jit = new JITParts())
            {
                var quota = jit.Get<IWebQuota>();
                quota.ResetQuotas(new List<QuotaId> { new QuotaId { RuleId = JITParts.Rule2.ToString(), Username = "bob" } });
                // Only the Rule2 quota of the plain user name is zeroed; the Rule1 quotas keep
                // their values.
                Assert.Equal(new[] { 3100000L, 9300000, 0 }, jit.Data.Quotas.Select(q => q.CurrentValue));
                quota.ResetQuotasForRule(JITParts.Rule1.ToString());
                Assert.All(jit.Data.Quotas, q => Assert.Equal(0, q.CurrentValue));
            }
        }
    }
}
