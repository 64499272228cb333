/*
 * Tests the upgrade library's CsvSerializer and Serializer. CSV rows are read from temporary files
 * into Row objects, with header names matched to Row's fields and values converted to each field's
 * type. Unknown columns and unconvertible values must throw. A Versioning object must come back
 * unchanged from a data-contract file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WebMon.Upgrade.Common;
using Xunit;

namespace WebMon.Tests.Common
{
    public class CommonTests
    {
        /// <summary>
        /// The header names must match these public field names for the CSV to map.
        /// </summary>
        public class Row
        {
            public string Name;
            public int Age;
        }

        /// <summary>
        /// GetTempFileName creates an empty file, which is then overwritten with the text.
        /// </summary>
        private static string WriteTemp(string text)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void CsvRowsMapToFieldsByHeaderWithQuotedCommas()
        {
            // The quoted header name and the quoted value holding a comma must both be read
            // without their quotes.
            string path = WriteTemp("\"Name\",Age\n\"Bob,Jr\",42\nAnn,7\n");

            List<Row> rows = new CsvSerializer().DeserializeFile<Row>(path).ToList();

            Assert.Equal(new[] { "Bob,Jr", "Ann" }, rows.Select(r => r.Name));
            Assert.Equal(new[] { 42, 7 }, rows.Select(r => r.Age));
        }

        [Fact]
        public void CsvRejectsUnknownColumnsAndUnconvertibleValues()
        {
            // Height matches no field of Row, and "old" cannot become the int Age.
            Assert.Throws<KeyNotFoundException>(() => new CsvSerializer().DeserializeFile<Row>(WriteTemp("Name,Height\nBob,2\n")).ToList());
            Assert.Throws<FormatException>(() => new CsvSerializer().DeserializeFile<Row>(WriteTemp("Name,Age\nBob,old\n")).ToList());
        }

        [Fact]
        public void DataContractSerializerRoundTripsAFile()
        {
            string path = Path.GetTempFileName();
            Serializer.SerializeObjectDataContract(new Versioning { BuildNumber = 1100, Version = "11.0" }, path);

            var read = (Versioning)Serializer.DeserializeObjectDataContract(path, typeof(Versioning));

            Assert.Equal(1100, read.BuildNumber);
            Assert.Equal("11.0", read.Version);
        }
    }
}
