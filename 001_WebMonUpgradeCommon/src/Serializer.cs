/*
 * Static helpers that write and read objects as indented XML with no XML declaration, using
 * XmlSerializer or DataContractSerializer. Any failure during the serialization step itself is
 * wrapped in an ApplicationException that names the path. The reader or writer is closed in every
 * case.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace WebMon.Upgrade.Common
{
    public class Serializer
    {
        #region simple methods

        /// <summary>
        /// Returns null when the file does not exist or when its root element is not one that
        /// XmlSerializer accepts for the given type. Callers must therefore handle null as well as
        /// exceptions.
        /// </summary>
        public static object DeserializeObject(string filePath, Type type)
        {
            object ret = null;

            if (File.Exists(filePath))
            {
                XmlSerializer Deserializer = new XmlSerializer(type);
                XmlReader reader = XmlReader.Create(filePath);
                try
                {
                    //this check is to avoid content (such as data contract files) that the Deserializer will not "understand".
                    if (Deserializer.CanDeserialize(reader))
                    {
                        ret = Deserializer.Deserialize(reader);
                    }
                }
                catch(Exception ex)
                {
                    throw new ApplicationException(string.Format("Failed to deserialize the object from path: {0}, type: {1}",filePath, type), ex);
                }
                finally
                {
                    reader.Close();
                }
            }
            
            return ret;
        }

        public static void SerializeObject(object objectToSerialize, string filePath)
        {
            // A null object writes nothing and raises no error, so no file is created.
            if (objectToSerialize != null)
            {
                //create the folder path
                var dirPath = Path.GetDirectoryName(filePath);

                //If the directory doesn't exist, create it.
                if (!string.IsNullOrEmpty(dirPath) && !Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                }

                XmlSerializer serializer = new XmlSerializer(objectToSerialize.GetType());
                XmlWriterSettings options = new XmlWriterSettings();
                options.OmitXmlDeclaration = true;
                options.Indent = true;
                // XmlWriter.Create replaces any existing file at filePath. It is called outside
                // the try, so an error while opening the file is not wrapped in
                // ApplicationException.
                XmlWriter writer = XmlWriter.Create(filePath, options);
                try
                {
                    serializer.Serialize(writer, objectToSerialize);
                }
                catch(Exception ex)
                {
                    throw new ApplicationException(string.Format("Failed to serialize the object to path: {0}, type: {1}", filePath, objectToSerialize.GetType()), ex);
                }
                finally
                {   
                    writer.Close();
                }
            }
        }
        #endregion

        #region dc serializer
        
        public static void SerializeObjectDataContract(object objectToSerialize, string filePath)
        {
            // Unlike SerializeObject, this method creates no directory, so the folder must already
            // exist. DataContractSerializerUtility creates it before calling here.
            if (objectToSerialize != null)
            {
                // The serializer is built for the runtime type of the object, so a subclass is
                // written with its own contract and root name.
                DataContractSerializer serializer = new DataContractSerializer(objectToSerialize.GetType());
                XmlWriterSettings options = new XmlWriterSettings();
                options.OmitXmlDeclaration = true;
                options.Indent = true;
                XmlWriter writer = XmlWriter.Create(filePath, options);
                try
                {
                    serializer.WriteObject(writer, objectToSerialize);
                }
                catch (Exception ex)
                {
                    // The inner message is copied into the text, and the original exception is
                    // kept as InnerException.
                    throw new ApplicationException(
                        string.Format(
                            "Failed to serialize the data contract object to path: {0}, inner message: {1}", 
                            filePath, 
                            ex.Message
                    ), ex);
                }
                finally
                {   
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// There is no existence check here. A missing file makes XmlReader.Create throw before the
        /// try, so that error is not wrapped, while a failure inside ReadObject is wrapped.
        /// </summary>
        public static object DeserializeObjectDataContract(string filePath, Type type)
        {
            object ret = null;
            DataContractSerializer deserializer = new DataContractSerializer(type);
            XmlReader reader = XmlReader.Create(filePath);
            try
            {
                ret = deserializer.ReadObject(reader);
            }
            catch(Exception ex)
            {   
                throw new ApplicationException(string.Format("Failed to deserialize the data contract object from path: {0}, type: {1}", filePath, type), ex);
            }
            finally
            {
                reader.Close();
            }
            return ret;
        }
        
        #endregion
    }
}
