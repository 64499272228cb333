/*
 * Loads IM control policies, which are stored in the download-control tables. The constructor
 * points the base loader at those tables but uses the IM default GUID. GetAllPolicies keeps only
 * summaries whose Order is 10000 or more, and each policy gets its base data plus its file-type
 * rows as IM entities holding an id, a name and an action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    class IMPoliciesLoader : BasePolicyLoader
    {
        public IMPoliciesLoader(string webmonPath) 
            : base(webmonPath)
        {
            this.defaultPolicyGuid = Constants.IMDefaultPolicyID;
            // These are the download-control tables; only the Order threshold in GetAllPolicies
            // separates IM policies from download policies.
            this.basePolicyTableName = "tb_DownloadControlPolicies";
            this.basePolicyUsersTableName = "tb_DownloadControlPoliciesUsers";
            this.basePolicyNotificationsTableName = "tb_DownloadControlPoliciesNotifications";
        }

        public List<IMControlPolicyData> GetAllPolicies()
        {
            IEnumerable<PolicySettingsInformation> policySettings = GetPolicies();
            
            return policySettings
                .Where(policy => policy.Order >= 10000)
                .Select(policy => GetPolicyData(policy.ID)).ToList();
        }

        public IMControlPolicyData GetPolicyData(Guid id)
        {
            var policyData = new IMControlPolicyData();
            GetBasePolicyData(policyData, id);

            // This query uses the id argument rather than policyData.ID, so it filters on the
            // requested id even when no base row matched.
            SetDownloadPolicyEntities(policyData, id);

            return policyData;
        }

        void SetDownloadPolicyEntities(IMControlPolicyData policyData, Guid id)
        {
            string commandText = string.Format(@"SELECT ft.name, d.filetype_id, d.action, ft.description, ft.contenttype
                                    FROM tb_DownloadControlPoliciesFileTypes AS d INNER JOIN tb_FileTypes AS ft ON ft.filetype_id = d.filetype_id
                                    WHERE lower(d.parent_id) = '{0}'", id);

            policyData.EntityPolicyList =
                sqlHelper.ReadData<IMControlPolicyEntity>(
                    dataReader => new IMControlPolicyEntity
                    {
                        PolicyAction = Convert.ToInt32(dataReader["action"]).ToPolicyAction(),
                        Id = Convert.ToInt32(dataReader["filetype_id"]),
                        Name = dataReader["name"].ToString()
                    },
                    commandText);
        }
    }
}
