/*
 * Loads web filtering policies from the configuration database through BasePolicyLoader, which the
 * constructor points at the web filtering tables. GetPolicyData fills the shared base fields and
 * then reads the schedule and reputation settings from the policy row. Only when that row exists
 * does it add the denied and allowed site lists, the per-category rules and the override rules.
 * Category rows with priority up to 1 become one entity per category known to a
 * SiteCategoryClassifier. Rows with higher priority become override rules that can combine several
 * categories.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    internal class WebFilteringPolicyLoader : BasePolicyLoader 
    {
        public WebFilteringPolicyLoader(string webmonPath): base(webmonPath) 
        {
            defaultPolicyGuid         = Constants.WebFilteringDefaultPolicyID;
            basePolicyTableName       = "tb_WebFilteringPolicies";
            basePolicyUsersTableName  = "tb_WebFilteringPoliciesUsers";
            basePolicyNotificationsTableName = "tb_WebFilteringPoliciesNotifications";
        }

        public List<WebFilteringPolicyData> GetAllPolicies()
        {
            var policiesInformation = GetPolicies();
            return policiesInformation.Select(policy => GetPolicyData(policy.ID)).ToList();
        }

        public WebFilteringPolicyData GetPolicyData(Guid id)
        {
            var policyData = new WebFilteringPolicyData();

            GetBasePolicyData(policyData, id);

            // Columns are read by position: 0 is rule_schedule, 1 is reputation_enabled and 2 is
            // reputation_index. The object built here only carries those values, which are copied
            // onto policyData below.
            IList<WebFilteringPolicyData> _webFilteringPolicyData = sqlHelper.ReadData<WebFilteringPolicyData>(
                   (dataReader) =>
                   {
                       // EnableBlocking is true only when reputation_enabled reads "true" in any
                       // case; any other text, including "1", gives false.
                       return new WebFilteringPolicyData()
                       {
                           Schedule = dataReader[0].ToString(),
                           WebGradeReputation = new WebGradeReputationData()
                           {
                               EnableBlocking = ("true".Equals(dataReader[1].ToString(), StringComparison.InvariantCultureIgnoreCase)) ? 1 == 1 : 1 == 0,
                               ThresholdIndex = dataReader.GetInt32(2)
                           }
                       };
                   },
                   "select rule_schedule, reputation_enabled, reputation_index from tb_WebFilteringPolicies where lower(id)=@id",
                   new[] { new SQLiteParameter("@id", id.ToString()) });

            // With no matching policy row, the method returns only the base fields, with no site
            // lists, category entities or override rules.
            if (_webFilteringPolicyData.Count > 0)
            {
                policyData.Schedule                  = _webFilteringPolicyData[0].Schedule;
                policyData.WebGradeReputation        = _webFilteringPolicyData[0].WebGradeReputation;

                // Sites in the denied table become IncludedWebsites and sites in the allowed table
                // become ExcludedWebsites. The parameter needs no lower() because Guid.ToString
                // already yields lowercase.
                policyData.IncludedWebsites = sqlHelper.ReadData<string>(
                   (dataReader) => { return dataReader["url"].ToString(); },
                   "select url from scrule_denied where lower(ruleID)= @ruleID",
                   new[] { new SQLiteParameter("@ruleID", id.ToString()) });

                policyData.ExcludedWebsites = sqlHelper.ReadData<string>(
                   (dataReader) => { return dataReader["url"].ToString(); },
                   "select url from scrule_allowed where lower(ruleID)= @ruleID",
                   new[] { new SQLiteParameter("@ruleID", id.ToString()) });

                // One classifier serves both passes below, so category lookups for entities and
                // for override rules use the same data.
                var classifier = new SiteCategoryClassifier(webmonPath);

                GetPolicyEntities(policyData, classifier);

                GetOverrideRules(policyData, classifier);
            }
                     
            return policyData;
        }

        /// <summary>
        /// Builds the full category list in classifier order. Each classifier category gets the
        /// stored action and priority if a row names it; otherwise it gets Allow with priority -1.
        /// For example, with categories A, B and C in the classifier and rows only for B, the
        /// result is A as Allow -1, B as stored, and C as Allow -1.
        /// </summary>
        private void GetPolicyEntities(WebFilteringPolicyData policyData, SiteCategoryClassifier classifier)
        {
            // Only rows with priority 1 or less are plain category rules; higher priorities belong
            // to override rules. Columns are read by position: 0 is category, 1 is action and 2 is
            // priority.
            var policyEntities = sqlHelper.ReadData<WebFilteringPolicyEntity>(
                        (dataReader) =>
                        {
                            return new WebFilteringPolicyEntity()
                            {
                                PolicyAction = ConversionMethods.ToWebFilteringPolicyAction(dataReader.GetInt32(1)),
                                Value = new Category() { Name = dataReader[0].ToString() },
                                Priority = dataReader.GetInt32(2)
                            };
                        },
                        "select category, action, priority from tb_WebFilteringPoliciesCategories where lower(parent_id)=@id and priority <= 1",
                        new[] { new SQLiteParameter("@id", policyData.ID.ToString()) });

            // First throws InvalidOperationException when no row carries the database name of the
            // any-category, so every policy is expected to store one.
            var anyCategory = policyEntities.First((entity) => { return entity.Value.Name == Constants.AnyCategoryNameInDb; });
            // Renaming the row in place lets the case-insensitive match below pair it with a
            // classifier category that has the XML name.
            anyCategory.Value.Name = Constants.AnyCategoryNameInXML;
            IList<WebFilteringPolicyEntity> fullPolicyEntities = new List<WebFilteringPolicyEntity>();
            foreach (var type in classifier.GetCategoryTypes())
            {
                foreach (var category in type.Categories)
                {
                    // Rows whose name matches no classifier category are never visited, so they
                    // are left out of the result.
                    var entity = policyEntities.FirstOrDefault( (cat) => { return cat.Value.Name.Equals(category.Name, StringComparison.InvariantCultureIgnoreCase); } );
                    if (entity != null)
                    {
                        // The entity gets a new Category copied from the classifier, whose type is
                        // copied without a category list; ID and BcValue come from the classifier,
                        // not from the row.
                        var entityAccess = new WebFilteringPolicyEntity()
                        {
                            PolicyAction = entity.PolicyAction,
                            Priority = entity.Priority,
                            Value = new Category() {
                                ID = category.ID,
                                Name = category.Name,
                                Type = new CategoryType()
                                {
                                    ID = category.Type.ID,
                                    Name = category.Type.Name,
                                    Categories = null
                                },
                                BcValue = category.BcValue}
                        };                       
                        fullPolicyEntities.Add(entityAccess);
                    }
                    else 
                    { 
                        var categoryEntitity = new WebFilteringPolicyEntity()
                        {
                            PolicyAction = WebFilteringPolicyAction.Allow,
                            Priority = -1,
                            Value = new Category() {
                                ID = category.ID,
                                Name = category.Name,
                                Type = new CategoryType()
                                {
                                    ID = category.Type.ID,
                                    Name = category.Type.Name,
                                    Categories = null
                                } ,
                                BcValue = category.BcValue}
                            
                        };
                        fullPolicyEntities.Add(categoryEntitity);
                    }
                }
            }
            
            policyData.EntityPolicyList = fullPolicyEntities.ToList();
            
        }

        /// <summary>
        /// Turns each high-priority row into an override rule whose categories come from splitting
        /// the stored text on " AND "; for example, "A AND B" gives A and B. Names the classifier
        /// does not know are skipped, so a rule can end up with fewer categories or none.
        /// </summary>
        private void GetOverrideRules(WebFilteringPolicyData policyData, SiteCategoryClassifier classifier)
        {
            var overrideRules = new List<WebFilteringOverrideEntityPolicy>();
            WebFilteringOverrideEntityPolicy overridePolicy = null;
            string[] categoriesSeparator = new string[] { " AND " };

            var overrideEntityPolicies = sqlHelper.ReadData<OverrideEntityPolicyData>(
                        (dataReader) =>
                        {
                            return new OverrideEntityPolicyData()
                            {
                                Categories = dataReader[0].ToString().Split(categoriesSeparator, StringSplitOptions.RemoveEmptyEntries),
                                Action = dataReader.GetInt32(1),
                                Priority = dataReader.GetInt32(2)
                            };
                        },
                        "select category, action, priority from tb_WebFilteringPoliciesCategories where lower(parent_id)=@id and priority > 1",
                        new[] { new SQLiteParameter("@id", policyData.ID.ToString()) });

            foreach (var policy in overrideEntityPolicies)
            {
                overridePolicy = new WebFilteringOverrideEntityPolicy()
                {
                    PolicyAction = ConversionMethods.ToWebFilteringPolicyAction(policy.Action),
                    Priority = policy.Priority
                };

                var categories = new List<Category>();
                foreach (var category in policy.Categories)
                {
                    // The any-category is stored under its database name and looked up by its XML
                    // name; other names pass through unchanged.
                    var cat = classifier.GetCategoryByName(category == Constants.AnyCategoryNameInDb ? Constants.AnyCategoryNameInXML : category);
                    if (cat == null)
                        continue;
                    categories.Add(new Category() { 
                        ID = cat.ID, 
                        Name = cat.Name,
                        Type = new CategoryType() 
                        {
                            ID = cat.Type.ID,
                            Name = cat.Type.Name,
                            Categories = null
                        }
                    });
                }
                overridePolicy.Categories = categories;

                overrideRules.Add(overridePolicy);
            }
            policyData.OverrideEntityPolicyList = overrideRules;
        }

        /// <summary>
        /// Holds a raw override row: the split category names, and the action and priority as plain
        /// integers before conversion.
        /// </summary>
        private class OverrideEntityPolicyData
        {
            public string[] Categories { get; set; }
            public int Action { get; set; }
            public int Priority { get; set; }
        }
    }
}
