/*
 * Loads antivirus scanning policies from the configuration database through BasePolicyLoader,
 * which the constructor points at the virus scanning tables. GetPolicyData fills the shared base
 * fields, sets all three engine flags, and then reads two rule lists. The first list is
 * per-file-type rules joined with tb_FileTypes; the second is custom rules keyed by content type.
 * GetAllPolicies repeats this for every policy the base loader lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    internal class SecurityPolicyLoader : BasePolicyLoader 
    {
        public SecurityPolicyLoader(string webmonPath) : base(webmonPath)
        {
            defaultPolicyGuid = Constants.SecurityDefaultPolicyID;
            basePolicyTableName = "tb_VirusScanningPolicies";
            basePolicyUsersTableName = "tb_VirusScanningPoliciesUsers";
            basePolicyNotificationsTableName = "tb_VirusScanningPoliciesNotifications";
        }

        public List<SecurityPolicyData> GetAllPolicies()
        {
            var policiesInformation = GetPolicies();
            // Each listed policy is reloaded in full by id, which costs several queries per
            // policy.
            return policiesInformation.Select(policy => GetPolicyData(policy.ID)).ToList();
        }

        public SecurityPolicyData GetPolicyData(Guid id)
        {
            var policyData = new SecurityPolicyData();

            // Base fields come first, because both entity readers key their queries on
            // policyData.ID.
            GetBasePolicyData(policyData, id);
            // These engine flags are set to true for every policy, whatever is stored; per-rule
            // engine choices are folded into IsScanned instead.
            policyData.UseBitDefender = true;
            policyData.UseKaspersky = true;
            policyData.UseVipre = true;
            
            SetSecurityPolicyEntities(policyData);
            SetCustomSecurityPolicyEntity(policyData);
 
            return policyData;
        }

        private void SetCustomSecurityPolicyEntity(SecurityPolicyData policyData)
        {
            // The parameter is not lowered in SQL. It still matches because Guid.ToString yields
            // lowercase hex, and the stored id is lowered before the comparison.
            string getCustomPolicyEntitiesSql =
                @"select contenttype, description, action, use_bitdefender, use_kaspersky, use_norman, show_downloadcontrolwindow
                          from tb_VirusScanningPoliciesContentTypes where lower(parent_id)=@id";

            IList<CustomSecurityPolicyEntity> customEntityPolicies = sqlHelper.ReadData<CustomSecurityPolicyEntity>(
                       (dataReader) =>
                       {
                           // IsScanned is true when any of the bitdefender, kaspersky or norman
                           // columns is set; for example, 0,1,0 gives true and 0,0,0 gives false.
                           // Convert.ToBoolean reads any nonzero number as true.
                           return new CustomSecurityPolicyEntity()
                           {
                               PolicyAction = ConversionMethods.ToSecurityPolicyAction(Convert.ToInt32(dataReader["action"])),
                               Description = dataReader["description"].ToString(),
                               ContentType = dataReader["contenttype"].ToString(),
                               IsScanned = Convert.ToBoolean(dataReader["use_bitdefender"]) || Convert.ToBoolean(dataReader["use_kaspersky"]) || Convert.ToBoolean(dataReader["use_norman"]),
                               ShowDownloadWindow = Convert.ToBoolean(dataReader["show_downloadcontrolwindow"])
                           };
                       },
                       getCustomPolicyEntitiesSql,
                       new[] { new SQLiteParameter("@id", policyData.ID.ToString()) });

            policyData.CustomEntityPolicyList = customEntityPolicies;
        }

        private void SetSecurityPolicyEntities(SecurityPolicyData policyData)
        {
            // File types are joined case-insensitively on filetype_id, so a rule whose file type
            // has no tb_FileTypes row is dropped.
            string getPolicyEntitiesSql =
                @"select tb_VirusScanningPoliciesFileTypes.filetype_id, action, use_bitdefender, use_kaspersky, use_norman, show_downloadcontrolwindow, tb_FileTypes.contenttype as contenttype, tb_FileTypes.name as name, tb_FileTypes.description as description
                from tb_VirusScanningPoliciesFileTypes
                inner join tb_FileTypes on lower(tb_VirusScanningPoliciesFileTypes.filetype_id) = lower(tb_FileTypes.filetype_id) where lower(parent_id)=@id";

            IList<SecurityPolicyEntity> policyEntities = sqlHelper.ReadData<SecurityPolicyEntity>(
                        (dataReader) =>
                        {
                            // IsScanned follows the same rule as for custom rules. The FileType is
                            // built from the joined columns, with filetype_id converted to an int.
                            return new SecurityPolicyEntity()
                            {
                                PolicyAction = ConversionMethods.ToSecurityPolicyAction(Convert.ToInt32(dataReader["action"])),
                                IsScanned = Convert.ToBoolean(dataReader["use_bitdefender"]) || Convert.ToBoolean(dataReader["use_kaspersky"]) || Convert.ToBoolean(dataReader["use_norman"]),
                                ShowDownloadWindow = Convert.ToBoolean(dataReader["show_downloadcontrolwindow"]),
                                FileType = new FileType()
                                {
                                    ID = Convert.ToInt32(dataReader["filetype_id"]),
                                    Description = dataReader["description"].ToString(),
                                    Name = dataReader["name"].ToString(),
                                    ContentType = dataReader["contenttype"].ToString()
                                }
                            };
                        },
                        getPolicyEntitiesSql,
                        new[] { new SQLiteParameter("@id", policyData.ID.ToString()) });

            // File-type rules go to EntityPolicyList, while content-type rules go to
            // CustomEntityPolicyList.
            policyData.EntityPolicyList = policyEntities;
        }
    }
}
