/*
 * Serves quota data through the shared IJITChannel and adds grouped summaries on top of it. List,
 * count and reset calls go straight to the channel. GetFilterItems fetches every quota item that
 * matches a filter, groups the items by user or by threshold type, then sorts and pages the
 * summaries itself. The filter count reruns that whole grouping and counts the rows. Two equality
 * comparers let the threshold-type grouping count distinct policies and distinct users.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using WebMon.Common.Interfaces;
using WebMon.Common.Data;

namespace WebMon.JustInTime
{
    /// <summary>
    /// A single shared instance is exported through MEF, which supplies the channel to the
    /// importing constructor.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IWebQuota))]
    public class WebQuota : IWebQuota
    {
        private IJITChannel JITChannel;

        [ImportingConstructor]
        public WebQuota(IJITChannel channel)
        {
            JITChannel = channel;
        }

        public IEnumerable<QuotaItem> GetQuotaItems(QuotaFilter filter, PageInfo pageInfo, SortInfo sortInfo)
        {
            return JITChannel.GetQuotaItems(filter, pageInfo, sortInfo);
        }

        public int GetQuotaItemsCount(QuotaFilter quotaFilter)
        {
            return JITChannel.GetQuotaItemsCount(quotaFilter);
        }

        public IEnumerable<QuotaFilterItem> GetFilterItems(QuotaFilter columnFilter, PageInfo pageInfo, SortInfo sortInfo, QuotaFilterGroupByColumn groupByColumn)
        {
            IEnumerable<QuotaFilterItem> quotaFilterItems = new List<QuotaFilterItem>();
            
            // Asks for records from 1 up to int.MaxValue, so the grouping works on all matching
            // items rather than on one page. The username/NotSet sort goes only to the channel,
            // and the order of the summary rows is set later.
            var allQuotaItems = GetQuotaItems(columnFilter, new PageInfo() { StartRecord = 1, RecordCount = int.MaxValue },
                new SortInfo() { SortColumn = SortColumns.username, SortDirection = SortOrder.NotSet });

            switch (groupByColumn)
            {
                case QuotaFilterGroupByColumn.UserName:
                    // Makes one row per user: Value1 counts that user's Time quotas and Value2
                    // counts the MB ones, and other or null types add to neither. For example, two
                    // Time quotas and one MB quota give Value1 2 and Value2 1.
                    quotaFilterItems = allQuotaItems.GroupBy(qi => qi.UserName)
                        .Select(grouping => new QuotaFilterItem
                        {
                            Name = grouping.Key,
                            Value1 = grouping.Count(qi => qi.ThresholdType == ThresholdType.Time && qi.ThresholdType != null),
                            Value2 = grouping.Count(qi => qi.ThresholdType == ThresholdType.MB && qi.ThresholdType != null)
                        });
                    break;

                case QuotaFilterGroupByColumn.ThresholdType:
                    // Makes one row per threshold type, a null type included, with Value1 the
                    // number of distinct policies and Value2 the number of distinct users. For
                    // example, MB items from policies A, A and B for users u1, u2 and u2 give 2
                    // and 2.
                    quotaFilterItems = allQuotaItems.GroupBy(qi => qi.ThresholdType)
                        .Select(grouping => new QuotaFilterItem
                        {
                            Name = GetStringForThresholdType(grouping.Key),
                            Value1 = grouping.Distinct(new ComparerByPolicy()).Count(),
                            Value2 = grouping.Distinct(new ComparerByUser()).Count()
                        });
                    break;

                default:
                    // Any other grouping value throws before any sorting or paging takes place.
                    throw new ArgumentOutOfRangeException("Invalid Quota FilterGroupByColumn value - " + groupByColumn);
            }

            // Sorting comes before paging, so each page is cut from the fully ordered rows; a null
            // sortInfo keeps the grouping order.
            quotaFilterItems = SortFilterItems(quotaFilterItems, sortInfo);
            var finalResultItems = quotaFilterItems;
            if (pageInfo != null)
            {
                // StartRecord counts from one: StartRecord 1 with RecordCount 10 skips nothing and
                // takes ten rows. A null pageInfo returns every row.
                finalResultItems = finalResultItems.Skip(pageInfo.StartRecord - 1).Take(pageInfo.RecordCount);
            }

            // ToList runs the deferred grouping, sorting and paging at this point.
            return finalResultItems.ToList();
        }

        public int GetFilterItemsCount(QuotaFilter columnFilter, QuotaFilterGroupByColumn groupByColumn)
        {
            // Full paging means no row is dropped, and the sort only orders the rows without
            // changing their count. Each call repeats the whole channel query and grouping.
            return GetFilterItems(columnFilter, new PageInfo() { StartRecord = 1, RecordCount = int.MaxValue },
                new SortInfo() { SortColumn = SortColumns.username, SortDirection = SortOrder.NotSet }, groupByColumn).Count();
        }

        public void ResetAllQuotas()
        {
            JITChannel.ResetAllQuotas();
        }

        public void ResetQuotas(List<QuotaId> quotas)
        {
            JITChannel.ResetQuotas(quotas);
        }

        public void ResetQuotasForRule(string ruleId)
        {
            JITChannel.ResetQuotasForRule(ruleId);
        }

        /// <summary>
        /// The null group that GroupBy keeps for items without a threshold type gets an empty name.
        /// </summary>
        private string GetStringForThresholdType(ThresholdType? type)
        {
            if (type != null)
            {
                return type.Value.ToString();
            }

            return "";
        }

        /// <summary>
        /// The sort key is Name for username, Value1 for numberPolicies and limitedUsers, and
        /// Value2 for totalActive and limitReached; any other column throws.
        /// </summary>
        private IEnumerable<QuotaFilterItem> SortFilterItems(IEnumerable<QuotaFilterItem> items, SortInfo sortInfo)
        {
            if (sortInfo != null)
            {
                switch (sortInfo.SortColumn)
                {
                    case SortColumns.username:
                        items = SortByDirection(items, sortInfo.SortDirection, fi => fi.Name);
                        break;

                    case SortColumns.numberPolicies:
                    case SortColumns.limitedUsers:
                        items = SortByDirection(items, sortInfo.SortDirection, fi => fi.Value1);
                        break;

                    case SortColumns.totalActive:
                    case SortColumns.limitReached:
                        items = SortByDirection(items, sortInfo.SortDirection, fi => fi.Value2);
                        break;

                    default:
                        throw new ArgumentOutOfRangeException("Invalid FilterItem SortColumn value - " + sortInfo.SortColumn);
                }
            }
            
            return items;
        }

        /// <summary>
        /// NotSet sorts ascending, the same as Ascending, and any other direction throws. OrderBy
        /// is stable, so rows with equal keys keep their grouping order.
        /// </summary>
        private IOrderedEnumerable<TSource> SortByDirection<TSource, TKey>(IEnumerable<TSource> filterItems,
                                                                           SortOrder sortDirection, Func<TSource, TKey> keySelector)
        {
            IOrderedEnumerable<TSource> result = null;
            switch (sortDirection)
            {
                case SortOrder.NotSet:
                    result = filterItems.OrderBy(keySelector);
                    break;

                case SortOrder.Ascending:
                    result = filterItems.OrderBy(keySelector);
                    break;

                case SortOrder.Descending:
                    result = filterItems.OrderByDescending(keySelector);
                    break;

                default:
                    throw new ArgumentOutOfRangeException("Invalid FilterItem SortDirection value - " + sortDirection);
            }

            return result;
        }
    }

    /// <summary>
    /// Items count as equal when their PolicyId matches, so Distinct keeps one item per policy, and
    /// items with a null PolicyId all hash to 0.
    /// </summary>
    public class ComparerByPolicy : IEqualityComparer<QuotaItem>
    {
        public bool Equals(QuotaItem x, QuotaItem y)
        {
            //Check whether the policies' properties are equal.
            return x.PolicyId == y.PolicyId;
        }

        // If Equals() returns true for a pair of objects 
        // then GetHashCode() must return the same value for these objects.

        public int GetHashCode(QuotaItem obj)
        {
            //Calculate the hash code for the policy id.
            return obj.PolicyId == null ? 0 : obj.PolicyId.GetHashCode();
        }
    }

    /// <summary>
    /// Works the same way but keys on UserName, so Distinct counts each user once within a
    /// threshold-type group.
    /// </summary>
    public class ComparerByUser : IEqualityComparer<QuotaItem>
    {
        public bool Equals(QuotaItem x, QuotaItem y)
        {
            //Check whether the users' properties are equal.
            return x.UserName == y.UserName;
        }

        // If Equals() returns true for a pair of objects 
        // then GetHashCode() must return the same value for these objects.

        public int GetHashCode(QuotaItem obj)
        {
            //Calculate the hash code for the user name.
            return obj.UserName == null ? 0 : obj.UserName.GetHashCode();
        }
    }
}
