/*
 * Turns CSV text into a list of objects of type T. Lines come from a LinesReader, which reads from
 * disk by default. The header line maps each column position to a public instance field with the
 * same name, once quotes are removed. Each later line is split into values by a regex, and each
 * value is stripped of quotes and converted to the type of the field at its position. Example:
 * header "Name",Age and row "Bob",42 give an object with Name "Bob" and Age 42.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace WebMon.Upgrade.Common
{
    public class CsvSerializer
    {
        /// <summary>
        /// Source of the raw lines. The parameterless constructor uses FileLinesReader, and the
        /// other constructor accepts any other LinesReader.
        /// </summary>
        private LinesReader reader;

        public CsvSerializer()
        {
            this.reader = new FileLinesReader();
        }

        public CsvSerializer(LinesReader newReader)
        {
            this.reader = newReader;
        }

        /// <summary>
        /// This method reads a CSV file and returns a list of objects of the type specified.
        /// The <typeparamref name="T"/> type must have all the fields/properties listed in the CSV header line 
        /// with zero paramaters public constructor.
        /// </summary>
        /// <param name="filePath">CSV file path</param>
        /// <returns>collection of objects of type specified</returns>
        public IEnumerable<T> DeserializeFile<T>(string filePath)
        {
            var ret = new List<T>();
            var lines = this.reader.ReadLines(filePath);

            //first row (header) with the fields:
            var fieldOrderDictionary = GetFieldOrderDictionary(lines.ElementAt(0), typeof(T));

            //remaining rows with data
            for (int i = 1; i < lines.Count(); i++)
            {
                ret.Add((T)DeserializeObject(lines.ElementAt(i), fieldOrderDictionary, typeof(T)));
            }

            return ret;
        }

        private Dictionary<int, FieldInfo> GetFieldOrderDictionary(string headerLine, Type type)
        {
            var ret = new Dictionary<int, FieldInfo>();

            string[] headerArray = headerLine.Split(',');

            // Only public instance fields are collected, keyed by their exact, case-sensitive
            // name. A header column with no matching field makes the lookup below throw
            // KeyNotFoundException.
            var fieldList = type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.SetProperty).ToDictionary(x => x.Name, x => x);
            
            //creates a new dictionary with the positions for each column and it's type.
            for (int i = 0; i < headerArray.Length; i++)
            {
                // Header quotes are removed, so a column written as "Age" or as Age both map to
                // the field Age at position i.
                ret[i] = fieldList[headerArray[i].Replace("\"", "")];
            }

            return ret;
        }

        private string[] ParseCsvRow(string row)
        {
            List<string> result = new List<string>();

            //this regex first checks if the "," is within quotes. if not, it's a new column.
            var csvRegEx = new Regex("(?<=^|,)(?:(?:\"(?<m>[^\"]*)\")|(?<m>[^,]*))");

            // The full text of each match is kept, so a quoted value keeps its quotes here. For
            // example, the row "Bob,Jr",42 gives the two values "Bob,Jr" with its quotes, and 42.
            // The first alternative of the regex keeps the inner comma in the value, and
            // DeserializeObject removes the quotes.
            foreach (var item in csvRegEx.Matches(row))
            {
                result.Add(item.ToString());
            }

            return result.ToArray();
        }

        /// <summary>
        /// This method converts a CSV line into an object instance of the type specified.
        /// The <paramref name="type"/> type must have a zero paramaters public constructor.
        /// </summary>
        /// <param name="csvLine">CSV line</param>
        /// <param name="fieldOrderDictionary">field order dictionary</param>
        /// <param name="type">type</param>
        /// <returns>object deserialized from CSV line</returns>
        private object DeserializeObject(string csvLine, Dictionary<int, FieldInfo> fieldOrderDictionary, Type type)
        {
            object ret = Activator.CreateInstance(type);
            string[] lineFields = ParseCsvRow(csvLine);
            
            for(int i = 0; i < lineFields.Count(); i++)
            {
                // Value i goes to the field mapped at header position i. Its quotes are removed,
                // then the text is converted to the field's type, so "42" becomes int 42 for an
                // int field. Text that cannot be converted throws from Convert.ChangeType, and a
                // row with more values than header columns throws KeyNotFoundException.
                if (lineFields[i].Length == 0) continue;
                fieldOrderDictionary[i].SetValue(ret, Convert.ChangeType(lineFields[i].Replace("\"", ""), fieldOrderDictionary[i].FieldType));
            }

            return ret;
        }
    }
}
