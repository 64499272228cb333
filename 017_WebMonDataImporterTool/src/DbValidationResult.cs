/*
 * The validators' codes as FormMain tells them apart: the Constants codes, and the SQL Server
 * error numbers that SqlDbValidator returns for an unknown database (4060), a login from an
 * untrusted domain (18452) and a failed login (18456). Any other code is a generic error.
 */
namespace WebMonDataImporterTool
{
    public enum DbValidationResult : long
    {
        Valid = Constants.customValidDatabase,
        NokNotLatestVersion = Constants.customNotLatestDBVersion,
        NokSourceDbIsDestinationDb = Constants.sameSourceAndDestination,
        NokInvalidFbConnectionData = Constants.customFbErrorGeneric,
        NokInvalidSqlConnectionData = Constants.customSqlErrorGeneric,
        NotSupportedDBVersion = Constants.customNotSupportedDBVersion,
        NotMatchDBVersion = Constants.customNotMatchDBVersion,
        NokInvalidSqlDatabase = 4060,
        NokUntrustedDomain = 18452,
        NokLoginFailed = 18456,
    }
}
