/*
 * Reads a data reader column as a boolean: a database NULL gives false, and any other value goes
 * through Convert.ToBoolean.
 */
using System;
using System.Data;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    static class ExtensionMethods
    {
        public static bool GetBoolean(this IDataReader dataReader, string name)
        {
            var value = dataReader[name];

            return value != DBNull.Value
                   && Convert.ToBoolean(value);
        }
    }
}
