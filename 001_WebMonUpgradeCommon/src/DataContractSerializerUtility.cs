/*
 * Adapts the data-contract methods of Serializer to ISerializer<T>. Before writing, it creates the
 * target directory and an empty target file.
 */
using System.IO;

namespace WebMon.Upgrade.Common
{
    public class DataContractSerializerUtility<T> : ISerializer<T> where T : class
    {
        public void Serialize(T objectToSerialize, string filePath)
        {
            var dirPath = Path.GetDirectoryName(filePath);

            if(!string.IsNullOrEmpty(dirPath) && !Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }

            File.Create(filePath).Close();

            Serializer.SerializeObjectDataContract(objectToSerialize, filePath);
        }

        public T Deserialize(string filePath)
        {
            // Throws the ApplicationException from Serializer when the file cannot be read as T.
            T ret = (T)Serializer.DeserializeObjectDataContract(filePath, typeof(T));

            return ret;
        }
    }
}
