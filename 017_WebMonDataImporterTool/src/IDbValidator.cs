/*
 * A source database check: returns one of the codes in Constants, or an SQL Server error number,
 * which FormMain reads as a DbValidationResult.
 */
using System;

namespace WebMonDataImporterTool
{
    public interface IDbValidator
    {
        Int64 ValidateDatabase(DataImporterService.DataImporterType version, DataImporterService.DatabaseSettings configuration);
    }
}
