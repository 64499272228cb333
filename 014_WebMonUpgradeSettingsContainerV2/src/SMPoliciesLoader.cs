/*
 * Loads streaming media policies from the configuration database through BasePolicyLoader, whose
 * inherited table names the constructor points at the streaming media tables. GetAllPolicies lists
 * the policies and builds full data for each one by id. GetPolicyData first fills the shared base
 * fields, then adds media actions, the schedule, and the included and excluded site lists, using
 * one query each.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    internal class SMPoliciesLoader : BasePolicyLoader
    {
        /// <summary>
        /// Sets the inherited default policy id and the policy, user and notification table names
        /// to their streaming media values.
        /// </summary>
        public SMPoliciesLoader(string webmonPath) : base(webmonPath)
        {
            defaultPolicyGuid = Constants.StreamingMediaDefaultPolicyID;
            basePolicyTableName = "tb_StreamingMediaPolicies";
            basePolicyUsersTableName = "tb_StreamingMediaPoliciesUsers";
            basePolicyNotificationsTableName = "tb_StreamingMediaPoliciesNotifications";
        }

        public List<StreamingMediaPolicyData> GetAllPolicies()
        {
            var policiesInformation = GetPolicies();
            // Each listed policy is reloaded in full through GetPolicyData, which costs several
            // queries per policy.
            return policiesInformation.Select(policy => GetPolicyData(policy.ID)).ToList();
        }

        public StreamingMediaPolicyData GetPolicyData(Guid id)
        {
            var policyData = new StreamingMediaPolicyData();

            // The setters below key their queries on policyData.ID rather than on id, so they run
            // after the base fill.
            GetBasePolicyData(policyData, id);

            SetSMPolicyEntityList(policyData);
            SetSchedule(policyData);
            SetIncludedWebsites(policyData);
            SetExcludedWebsites(policyData);

            return policyData;
        }

        private void SetSchedule(StreamingMediaPolicyData policyData)
        {
            // ToString is called directly on the scalar result, so the policy row is expected to
            // exist.
            policyData.Schedule = sqlHelper.ExecuteScalar("SELECT rule_schedule FROM tb_StreamingMediaPolicies WHERE lower(id) = lower(@id)",
                new[] { new SQLiteParameter("@id", policyData.ID.ToString()) }).ToString();
        }

        private void SetIncludedWebsites(StreamingMediaPolicyData policyData)
        {
            // Ids are lowered on both sides of the comparison, so stored ids match whatever their
            // case.
            policyData.IncludedWebsites = sqlHelper.ReadData<string>(
               (dataReader) => { return dataReader["url"].ToString(); },
               "SELECT url FROM tb_StreamingMediaPoliciesIncluded WHERE lower(ruleID) = lower(@id)",
               new[] { new SQLiteParameter("@id", policyData.ID.ToString()) });
        }

        private void SetExcludedWebsites(StreamingMediaPolicyData policyData)
        {
            policyData.ExcludedWebsites = sqlHelper.ReadData<string>(
               (dataReader) => { return dataReader["url"].ToString(); },
               "SELECT url FROM tb_StreamingMediaPoliciesExcluded WHERE lower(ruleID) = lower(@id)",
               new[] { new SQLiteParameter("@id", policyData.ID.ToString()) });
        }

        private void SetSMPolicyEntityList(StreamingMediaPolicyData policyData)
        {
            // The inner join drops media actions whose mediatype_id has no matching tb_FileTypes
            // row.
            string getPolicyEntitiesSql =
@"SELECT name, mediatype_id, action, stream_classification
                                    FROM tb_StreamingMediaPoliciesActions INNER JOIN tb_FileTypes ON mediatype_id = filetype_id
                                    WHERE lower(parent_id) = lower(@id)";

            policyData.EntityPolicyList = sqlHelper.ReadData<StreamingMediaPolicyEntity>(
                        (dataReader) => {
                            // Int32.Parse throws on a non-numeric mediatype_id. The action number
                            // and the stream_classification text are converted by
                            // ConversionMethods.
                            return new StreamingMediaPolicyEntity()
                            {
                                Id = Int32.Parse(dataReader["mediatype_id"].ToString()),
                                Name = dataReader["name"].ToString(),
                                PolicyAction = ConversionMethods.ToPolicyAction(Convert.ToInt32(dataReader["action"])),
                                Type = ConversionMethods.ToMediaType(dataReader["stream_classification"].ToString())
                            };
                        },
                        getPolicyEntitiesSql,
                        new[] { new SQLiteParameter("@id", policyData.ID.ToString()) });
        }
    }
}
