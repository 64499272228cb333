/*
 * Reads the permanent and temporary whitelist from the configuration database into one
 * WhitelistPolicyData. Three queries run in turn: permanent site entries, permanent user and IP
 * entries, and temporary grants. The temporary grants are then filtered to those that have not yet
 * expired.
 */
namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    using System.Collections.Generic;
    using System.Data.SQLite;
    using System.Linq;

    internal class WhitelistLoader : BasePolicyLoader
    {
        public WhitelistLoader(string webmonPath) : base(webmonPath)
        {
        }

        public WhitelistPolicyData GetWhitelistPolicy()
        {
            return new WhitelistPolicyData()
            {
                Websites = GetWhitelistedWebsites(),
                Users = GetWhitelistedUsers(),
                TemporaryData = GetTemporaryWhitelistData()
            };
        }

        private List<string> GetWhitelistedWebsites()
        {
            // Takes only rows whose item_type is exactly 'site', because the SQLite = operator
            // compares text case-sensitively by default.
            return sqlHelper.ReadData(
                (dataReader) =>
                {
                    return dataReader["name"].ToString();
                },
                "select name from tb_WhitelistPermItems where item_type='site'").ToList();
        }

        private List<UserEntity> GetWhitelistedUsers()
        {
            // The query admits only 'ip' and 'user', so ToUserEntityType yields only IPAddress or
            // User here. Group rows are not read from this table.
            return sqlHelper.ReadData(
                (dataReader) =>
                {
                    return new UserEntity()
                    {
                        Value = dataReader["name"].ToString(),
                        EntityType = ConversionMethods.ToUserEntityType(dataReader["item_type"].ToString())
                    };
                },
                "select name, item_type from tb_WhitelistPermItems where item_type='ip' or item_type='user'").ToList();
        }

        private List<TemporaryWhitelistData> GetTemporaryWhitelistData()
        {
            var result = sqlHelper.ReadData(
                (dataReader) =>
                    {
                        var entity = new UserEntity()
                        {
                            Value = dataReader["grant_name"].ToString(),
                            EntityType = ConversionMethods.ToUserEntityType(dataReader["grant_type"].ToString())
                        };
                        // ttl is parsed by Convert.ToDateTime under the current culture. A value
                        // that does not parse throws and stops the whole read, and so does a
                        // grant_type other than ip, user or group.
                        var tempPolicyData = new TemporaryPolicyData()
                        {
                            URL = dataReader["access"].ToString(),
                            EndTime = System.Convert.ToDateTime(dataReader["ttl"].ToString())
                        };
                        return new TemporaryWhitelistData()
                        {
                            User = entity,
                            Data = tempPolicyData
                        };
                    },
                "select grant_name, grant_type, access, ttl from tb_WhitelistTempItems");

            // Expired grants are dropped after reading, by comparison with local time. A grant
            // that ends exactly now is excluded.
            return result.Where((td) => td.Data.EndTime > System.DateTime.Now).ToList();
        }
    }
}
