/*
 * Stores and loads an object as data-contract XML compressed with GZip, through the same
 * ISerializer<T> contract as the uncompressed utility. It streams straight to and from the file
 * and does not go through Serializer.
 */
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.Common
{
    public class GZipDataContractSerializerUtility<T> :ISerializer<T> where T : class
    {
        public void Serialize(T objectToSerialize, string filePath)
        {   
            FileStream fs = null;
            try
            {
                fs = new FileStream(filePath, FileMode.Create);

                using (GZipStream zipStream = new GZipStream(fs, CompressionMode.Compress))
                {
                    // to avoid the finally if everything went well.
                    fs = null;
                    
                    DataContractSerializer dcs = new DataContractSerializer(typeof (T));

                    dcs.WriteObject(zipStream, objectToSerialize);
                }
            }
            finally
            {
                // to dispose fs if an exception occured.
                if (fs != null)
                {
                    fs.Dispose();
                }
            }
        }

        public T Deserialize(string filePath)
        {
            FileStream fs = null;
            try
            {
                fs = new FileStream(filePath, FileMode.Open);

                using (GZipStream zipStream = new GZipStream(fs, CompressionMode.Decompress))
                {
                    // to avoid the finally if everything went well.
                    fs = null;
                    
                    DataContractSerializer dcs = new DataContractSerializer(typeof (T));

                    // The as cast returns null when the deserialized object is not a T, instead of
                    // throwing.
                    return dcs.ReadObject(zipStream) as T;
                }
            }
            finally
            {
                // to dispose fs if an exception occured.
                if (fs != null)
                {
                    fs.Dispose();
                }
            }
        }
    }
}
