/*
 * Loads download-control policies. The constructor points the base loader at the download-control
 * tables and the default GUID. GetAllPolicies takes the merged summaries from GetPolicies, keeps
 * those with Order below 10000, and builds full data for each one by id, which takes several
 * queries per policy. A policy's full data is its base fields, its file-type rules joined with
 * tb_FileTypes, and its custom content-type rules.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Linq;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    class DownloadControlPoliciesLoader : BasePolicyLoader
    {
        public DownloadControlPoliciesLoader(string webmonPath) : base(webmonPath)
        {
            this.defaultPolicyGuid = Constants.DownloadControlDefaultPolicyID;
            this.basePolicyTableName = "tb_DownloadControlPolicies";
            this.basePolicyUsersTableName = "tb_DownloadControlPoliciesUsers";
            this.basePolicyNotificationsTableName = "tb_DownloadControlPoliciesNotifications";
        }

        public List<DownloadPolicyData> GetAllPolicies()
        {
            IEnumerable<PolicySettingsInformation> policySettings = GetPolicies();

            return policySettings
                .Where(policy => policy.Order < 10000)
                .Select(policy => GetPolicyData(policy.ID)).ToList();
        }

        /// <summary>
        /// The entity queries read policyData.ID, so they have to run after GetBasePolicyData. When
        /// no policy row matched, that ID is still Guid.Empty and the queries filter on its text.
        /// </summary>
        public DownloadPolicyData GetPolicyData(Guid id)
        {
            var policyData = new DownloadPolicyData();
            GetBasePolicyData(policyData, id);

            SetDownloadPolicyEntities(policyData);
            SetCustomDownloadPolicyEntities(policyData);

            return policyData;
        }

        void SetDownloadPolicyEntities(DownloadPolicyData policyData)
        {
            string commandText = string.Format(@"SELECT ft.name, d.filetype_id, d.action, ft.description, ft.contenttype
                                    FROM tb_DownloadControlPoliciesFileTypes AS d INNER JOIN tb_FileTypes AS ft ON ft.filetype_id = d.filetype_id
                                    WHERE lower(d.parent_id) = '{0}'", policyData.ID);

            policyData.EntityPolicyList =
                sqlHelper.ReadData<DownloadPolicyEntity>(
                    dataReader => new DownloadPolicyEntity
                    {
                        PolicyAction = Convert.ToInt32(dataReader["action"]).ToDownloadControlPolicyAction(),
                        FileType = new FileType
                        {
                            ID = Convert.ToInt32(dataReader["filetype_id"]),
                            Description = dataReader["description"].ToString(),
                            Name = dataReader["name"].ToString(),
                            ContentType = dataReader["contenttype"].ToString()                            
                        }                                                
                    },
                    commandText);
        }

        void SetCustomDownloadPolicyEntities(DownloadPolicyData policyData)
        {
            // Custom rules name a content type directly instead of pointing into tb_FileTypes.
            string commandText = string.Format(@"select contenttype, description, action 
                                    from tb_DownloadControlPoliciesContentTypes where lower(parent_id) = '{0}'",
                                        policyData.ID);

            policyData.CustomEntityPolicyList =
                sqlHelper.ReadData<CustomDownloadPolicyEntity>(
                    dataReader => new CustomDownloadPolicyEntity
                    {
                        PolicyAction = Convert.ToInt32(dataReader["action"]).ToDownloadControlPolicyAction(),
                        Description = dataReader["description"].ToString(),
                        ContentType = dataReader["contenttype"].ToString()
                    },
                    commandText);
        }
    }
}
