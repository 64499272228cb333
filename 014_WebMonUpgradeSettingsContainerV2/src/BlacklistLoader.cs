/*
 * Reads the blacklist from tb_BlacklistItems. Rows of type 'site' become website names, and rows
 * of type 'ip' or 'user' become user entities; GetBlacklistPolicy joins both lists. Only the base
 * class's database helper is used, because these queries name their table directly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    class BlacklistLoader : BasePolicyLoader
    {
        public BlacklistLoader(string webmonPath)
            :base(webmonPath)
        {}

        public BlacklistPolicyData GetBlacklistPolicy()
        {
            return new BlacklistPolicyData() { Websites = GetBlacklistedWebsites(), Users = GetBlacklistedUsers() };
        }

        private List<string> GetBlacklistedWebsites()
        {
            const string commandText = "select name from tb_BlacklistItems where item_type='site'";

            return sqlHelper.ReadData<string>(dataReader => dataReader["name"].ToString(), commandText)
                   .ToList();
        }

        /// <summary>
        /// Rows with any other item_type are read by neither query.
        /// </summary>
        private List<UserEntity> GetBlacklistedUsers()
        {
            const string commandText = "select name, item_type from tb_BlacklistItems where item_type='ip' or item_type='user'";

            return
                sqlHelper.ReadData<UserEntity>(
                    dataReader => new UserEntity
                                  {
                                      Value = dataReader["name"].ToString(),
                                      EntityType = dataReader["item_type"].ToString().ToUserEntityType()
                                  },
                    commandText)
                .ToList();
        }
    }
}
