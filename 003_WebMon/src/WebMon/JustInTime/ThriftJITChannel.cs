namespace WebMon.JustInTime
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System;
    using Client = Contracts.JITService.Client;
    using Common;
    using Common.Data;
    using Common.Interfaces;
    using ThriftHelper;

    /// <summary>
    /// Class used for communication with Just in time db implemented using Apache Thrift IPC
    /// </summary>
    [Export(typeof(IJITChannel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class ThriftJITChannel : IJITChannel
    {
        /// <summary>
        /// Name of the pipe used for Thrift communication
        /// </summary>
        private readonly string ThriftPipeName = "WebMonitor-JITChannel-e2e1517a";
        private IJITDataConverter jitDataConverter;
        private IFilterRulesSettings filterRulesSettings;

        /// <summary>
        /// Constructor
        /// </summary>
        [ImportingConstructor]
        public ThriftJITChannel(IJITDataConverter bandwidthDataConverter, IFilterRulesSettings filterRulesSettings)
        {
            this.jitDataConverter = bandwidthDataConverter;
            this.filterRulesSettings = filterRulesSettings;
        }

        /// <summary>
        /// Gets bandwidth saved in JIT database
        /// </summary>
        /// <returns> Object containing bandwidth</returns>
        public BandwidthDataInfo GetBandwidthDataInfo()
        {
            using (var comm = this.CreateJitCommunicator())
            {
                Contracts.BandwidthData bandwidthData = comm.WithClient(client => client.GetBandwidthData());

                BandwidthDataInfo bandwidthDataInfo = jitDataConverter.ConvertToBandwidthDataInfo(bandwidthData);
                return bandwidthDataInfo;
            }
        }

        /// <summary>
        /// Gets web sessions count saved in JIT database
        /// </summary>
        /// <returns> Object containing web sessions count</returns>
        public WebSessionsCount GetWebSessionsCount()
        {
            using (var comm = this.CreateJitCommunicator())
            {
                Contracts.WebSessionsCount webSessionsCount = comm.WithClient(client => client.GetWebSessionsCount());

                WebSessionsCount data = jitDataConverter.ConvertToWebSessionsCount(webSessionsCount);
                return data;
            }
        }

        /// <summary>
        /// Gets info about monitored users
        /// </summary>
        /// <returns>Number of monitored users</returns>
        public long GetMonitoredUsers()
        {
            using (var comm = this.CreateJitCommunicator())
            {
                long monitoredUsers = comm.WithClient(client => client.GetTotalUsersCount());
                return monitoredUsers;
            }
        }

        /// <summary>
        /// Configures time slot in miliseconds. Time slot is a time interval for collecting and aggregating data in JIT db
        /// </summary>
        /// <param name="timeSlotInMs">Time slot to be configured</param>
        public void ConfigureTimeSlot(int timeSlotInMs)
        {
            using (var comm = this.CreateJitCommunicator())
            {
                comm.WithClient(client => client.ConfigureTimeSlot(timeSlotInMs));
            }
        }

        /// <summary>
        /// Gets top users by used bandwidth
        /// </summary>
        /// <param name="topCount">number of top users to be returned</param>
        /// <returns>List of top users data</returns>
        public TopInfo GetTopUsersByBandwidth(int topCount)
        {
            using (var comm = this.CreateJitCommunicator())
            {
                List<Contracts.TopEntityData> topList = comm.WithClient(client => client.GetTopUsersByBandwidth(topCount));
                TopInfo topInfo = this.jitDataConverter.ConvertTopEntityData(topList);
                return topInfo;
            }
        }

        /// <summary>
        /// Gets top categories by number of users
        /// </summary>
        /// <param name="count">number of top categories to be returned</param>
        /// <returns>List of top categories data</returns>
        public TopInfo GetTopCategoriesByUsers(int count)
        {
            using (var comm = this.CreateJitCommunicator())
            {
                List<Contracts.TopEntityData> topList = comm.WithClient(client => client.GetTopCategories(count, Contracts.TopCriteria.numberOfUsers, Contracts.PolicyAction.allowed));
                TopInfo topInfo = jitDataConverter.ConvertTopEntityData(topList);
                return topInfo;
            }
        }

        /// <summary>
        /// Gets top categories used bandwith(interested bandwidth)
        /// </summary>
        /// <param name="categoriesNo">number of top categories to be returned</param>
        /// <returns>List of top categories data</returns>
        public TopInfo GetTopCategoriesByBandwidth(int categoriesNo)
        {
            using (var comm = this.CreateJitCommunicator())
            {
                List<Contracts.TopEntityData> topList = comm.WithClient(client => client.GetTopCategories(categoriesNo, Contracts.TopCriteria.usedBandwidth, Contracts.PolicyAction.allowed));
                return this.jitDataConverter.ConvertTopEntityData(topList);
            }
        }

        /// <summary>
        /// Gets top web applications by used bandwidth
        /// </summary>
        /// <param name="count">number of top web applications to be returned</param>
        /// <returns>List of top web applications data</returns>
        public TopInfo GetTopAppsByBandwidth(int count)
        {
            using (var comm = this.CreateJitCommunicator())
            {
                List<Contracts.TopEntityData> topList = comm.WithClient(client => client.GetTopWebApplications(count, Contracts.TopCriteria.usedBandwidth, Contracts.PolicyAction.allowed));
                TopInfo topInfo = jitDataConverter.ConvertTopApplicationData(topList);
                return topInfo;
            }
        }

        /// <summary>
        /// Gets top web applications by different users
        /// </summary>
        /// <param name="count">number of top web applications to be returned</param>
        /// <returns>List of top web applications data</returns>
        public TopInfo GetTopAppsByUsers(int count)
        {
            using (var comm = this.CreateJitCommunicator())
            {
                List<Contracts.TopEntityData> topList = comm.WithClient(client => client.GetTopWebApplications(count, Contracts.TopCriteria.numberOfUsers, Contracts.PolicyAction.allowed));
                TopInfo topInfo = jitDataConverter.ConvertTopApplicationData(topList);
                return topInfo;
            }
        }

        public TopFilterRules GetTopBlockingRules()
        {
            using (var comm = this.CreateJitCommunicator())
            {
                List<Contracts.TopEntityData> tfrList = comm.WithClient(client => client.GetTopBlockingRules());
                TopFilterRules topFilterRules = this.jitDataConverter.ConvertTopBlockingRules(tfrList);
                return topFilterRules;
            }
        }

        /// <summary>
        /// Gets QuotaItems from repository.
        /// </summary>
        /// <param name="filter">Filter object</param>
        /// <returns>Returns collection of QuotaItem</returns>
        public IEnumerable<QuotaItem> GetQuotaItems(QuotaFilter filter, PageInfo pageInfo, SortInfo sortInfo)
        {
            using (var comm = this.CreateJitCommunicator())
            {
                var quotaEntitys = comm.WithClient(client => client.GetQuotaValues(jitDataConverter.ConvertToQuotaFilter(filter), jitDataConverter.ConvertToPageInfo(pageInfo), jitDataConverter.ConvertToSortInfo(sortInfo)));

                List<QuotaItem> result = new List<QuotaItem>();

                quotaEntitys.ForEach(qItem =>
                {
                    ThresholdType currentThreshholdType = jitDataConverter.ConvertToThresholdType(qItem.Type);

                    result.Add(new QuotaItem
                    {
                        CurrentThreshold = currentThreshholdType == ThresholdType.MB ? ConvertBytesToMb(qItem.CurrentValue) : qItem.CurrentValue,
                        UserName = qItem.Id.Username.Trim('\0'),
                        PolicyId = qItem.Id.RuleId,
                        PolicyName = qItem.RuleName,
                        Threshold = currentThreshholdType == ThresholdType.MB ? ConvertKbToMb(qItem.Treshold) : qItem.Treshold,
                        ThresholdType = currentThreshholdType,
                        QuotaStatisticsTip = new QuotaStatiscticsMessage
                        {
                            LimitPer = jitDataConverter.ConvertToTimePeriod(qItem.TimeInterval),
                            Order = GetRulePriority(qItem.Id.RuleId)
                        }
                    });
                });

                return result;
            }
        }

        private int GetRulePriority(string ruleID)
        {
            int qItemRulePriority;
            Guid qItemRuleGuid;
            if (Guid.TryParse(ruleID, out qItemRuleGuid))
            {
                qItemRulePriority = this.filterRulesSettings.GetRulePriority(qItemRuleGuid);
                return qItemRulePriority;
            }

            return 0;
        }

        /// <summary>
        /// Resets all user quotas from repository.
        /// </summary>
        public void ResetAllQuotas()
        {
            using (var comm = this.CreateJitCommunicator())
            {
                comm.WithClient(client => client.ResetAllQuotas());
            }
        }

        /// <summary>
        /// Resets quotas by supplied keys.
        /// </summary>
        /// <param name="quotas">List of quotas with username and rule identifier</param>
        public void ResetQuotas(List<QuotaId> quotas)
        {
            using (var comm = this.CreateJitCommunicator())
            {
                var quotasId = new List<Contracts.QuotaId>();
                quotas.ForEach(qi => quotasId.Add(new Contracts.QuotaId {RuleId = qi.RuleId, Username = qi.Username}));

                comm.WithClient(client => client.ResetQuotas(quotasId));
            }
        }

        /// <summary>
        /// Resets quotas for the specified rule.
        /// </summary>
        /// <param name="ruleId">rule identifier</param>
        public void ResetQuotasForRule(string ruleId)
        {
            using (var comm = this.CreateJitCommunicator())
            {
                comm.WithClient(client => client.ResetQuotasForRule(ruleId));
            }
        }

        /// <summary>
        /// Gets count of quota items matching the filter.
        /// </summary>
        /// <param name="filter">Filter object</param>
        /// <returns>Count of quota items in database.</returns>
        public int GetQuotaItemsCount(QuotaFilter filter)
        {
            using (var comm = this.CreateJitCommunicator())
            {
                return comm.WithClient(client => client.GetQuotaCount(jitDataConverter.ConvertToQuotaFilter(filter)));
            }
        }

        public SecurityStatus GetWebSecurityStatus()
        {
            using (var comm = this.CreateJitCommunicator())
            {
                var status = comm.WithClient(client => client.GetSecurityStatus());

                return jitDataConverter.ConvertToSecurityStatus(status);
            }
        }

        public IEnumerable<ConnectionData> GetActiveConnections()
        {
            using (var comm = this.CreateJitCommunicator())
            {
                var connectionList = comm.WithClient(client => client.GetActiveWebSessions());

                var returningConnections = this.jitDataConverter.ConvertConnectionData(connectionList);

                return returningConnections;
            }
        }

        public void TerminateConnection(long connectionID)
        {
            using (var comm = this.CreateJitCommunicator())
            {
                comm.WithClient(client => client.TerminateWebSession(connectionID));
            }
        }

        public void StartActiveWebSessionMonitoring(int seconds)
        {
            using (var comm = this.CreateJitCommunicator())
            {
                comm.WithClient(client => client.StartActiveWebSessionsMonitoring(seconds));
            }
        }

        public void StopActiveWebSessionsMonitoring()
        {
            using (var comm = this.CreateJitCommunicator())
            {
                comm.WithClient(client => client.StopActiveWebSessionsMonitoring());
            }
        }

        public IEnumerable<LicensedEntityData> GetLicensedUsers()
        {
            List<Contracts.LicensedUserData> serviceData;

            using (var comm = this.CreateJitCommunicator())
            {
                serviceData = comm.WithClient(client => client.GetLicensedUsers());
                var returningList = new List<LicensedEntityData>();

                serviceData.ForEach(userData => returningList.Add(this.jitDataConverter.ConvertLicensedUserData(userData)));

                return returningList;
            }
        }

        private double ConvertKbToMb(long size)
        {
            double valueKb = 1024;
            double result = size / valueKb;
            return Math.Round(result, 2);
        }

        private double ConvertBytesToMb(long size)
        {
            double valueMb = 1024 * 1024;
            double result = size / valueMb;
            return Math.Round(result, 2);
        }

        private ThriftCommunication<Client> CreateJitCommunicator()
        {
            var communication = new ThriftCommunication<Client>(this.ThriftPipeName);
            communication.TimeOut = Constants.ThriftJitCommunicationTimeout;
            communication.OpenCommunicationChannel();
            return communication;
        }
    }
}
