/*
 * Writes any object to an XML file with DataContractSerializer and reads it back by type. On
 * failure, both methods log the stack trace and write a warning to the Windows event log under the
 * source "DataContractSerializer". Writing then rethrows, while reading returns null instead.
 */
using System;
using System.Xml;
using System.Runtime.Serialization;
using WebMon.Upgrade.Common;
using System.Diagnostics;

namespace WMCfgUpgradeTool
{
	public static class Serializer
	{
        //Serialize a file
        public static void SerializeObjectDataContract(object objectToSerialize, string filePath)
        {
            // A null object is skipped silently, and any existing file is left untouched.
            if (objectToSerialize != null)
            {
                DataContractSerializer dcs = new DataContractSerializer(objectToSerialize.GetType());

                XmlWriterSettings settings = new XmlWriterSettings();
                settings.OmitXmlDeclaration = true;
                settings.Indent = true;
                // The writer creates or overwrites the file before WriteObject runs; the output
                // has no XML declaration and is indented.
                XmlWriter writer = XmlWriter.Create(filePath, settings);
                try
                {
                    dcs.WriteObject(writer, objectToSerialize);
                }
                catch(Exception ex)
                {
                    Logger.Write(String.Format("Serializer exception: {0}", ex.StackTrace));
                    EventLog.WriteEntry("DataContractSerializer", ex.StackTrace, EventLogEntryType.Warning);
                    throw;
                    
                }
                finally
                {
                    // Closing in finally flushes and releases the file on both success and
                    // failure.
                    writer.Close();
                }
            }
        }

        // Deserialize a file to an object
        public static object DeserializeObjectDataContract(string filePath, Type type)
        {
            // Stays null when the file is missing or ReadObject fails; callers must check for null
            // and cast to the requested type.
            object objectToDeSerialize = null;
            if (System.IO.File.Exists(filePath))
            {
                DataContractSerializer dcs = new DataContractSerializer(type);
                XmlReader reader = XmlReader.Create(filePath);
                try
                {
                    objectToDeSerialize = dcs.ReadObject(reader);
                }
                catch(Exception ex)
                {
                    Logger.Write(String.Format("Deserializer exception: {0}", ex.StackTrace));
                    // The exception is not rethrown, so callers see a corrupt file the same way as
                    // a missing one.
                    EventLog.WriteEntry("DataContractSerializer", ex.StackTrace, EventLogEntryType.Warning);
                }
                finally
                {
                    reader.Close();
                }
            }
            return objectToDeSerialize;
        }
	}
}
