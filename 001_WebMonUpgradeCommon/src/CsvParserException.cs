/*
 * Declares a serializable exception type whose only constructor passes a message to the base
 * Exception.
 */
namespace WebMon.Upgrade.Common
{
    using System;
    using System.Data.SqlTypes;

    [Serializable()]
    public class CsvParserException : System.Exception
    {
        public CsvParserException(string message) : base(message) { }
    }
}
