/*
 * Result codes returned by the database validators, plus the latest schema version text. Every
 * code lies above int.MaxValue, so none can equal an int SQL Server error number that
 * SqlDbValidator may return instead.
 */
using System;

namespace WebMonDataImporterTool
{
    public class Constants
    {
        public const Int64 customValidDatabase = (Int64)int.MaxValue + 1;
        public const Int64 customSqlErrorGeneric = (Int64)int.MaxValue + 2;
        public const Int64 customNotLatestDBVersion = (Int64)int.MaxValue + 3;
        public const Int64 customFbErrorGeneric = (Int64)int.MaxValue + 4;
        public const Int64 sameSourceAndDestination = (Int64)int.MaxValue + 5;
        public const Int64 customNotSupportedDBVersion = (Int64)int.MaxValue + 6;
        public const Int64 customNotMatchDBVersion = (Int64)int.MaxValue + 7;
        public const string latestDbVersion = "11.0";

    }
}
