/*
 * Loads a data-contract object from a file whose XML uses a different namespace. The file is
 * copied, the namespace text in the copy is replaced, and the copy is deserialized through
 * DataContractSerializerUtility and then deleted. The source file itself is only read and is never
 * changed.
 */
using System.IO;

namespace WebMon.Upgrade.Common
{
    public class CustomNamespaceXmlLoader<T> where T : class
    {
        /// <summary>
        /// Namespace to be replaced
        /// </summary>
        private string originalNamespace;

        /// <summary>
        /// Namespace to use instead
        /// </summary>
        private string targetNamespace;

        public CustomNamespaceXmlLoader(string originalNamespace, string targetNamespace)
        {
            this.originalNamespace = originalNamespace;
            this.targetNamespace = targetNamespace;
        }

        public T GetObject(string filePath)
        {
            // The copy is placed in the same directory as the source. File.Copy throws if a file
            // already exists at that path, so a copy left behind by an earlier call makes this
            // method fail. The copy is deleted even if deserialization throws.
            string backupPath = string.Format("{0}\\{1}-backup.{2}", Path.GetDirectoryName(filePath), Path.GetFileNameWithoutExtension(filePath), Path.GetExtension(filePath));

            //copy the original file
            File.Copy(filePath, backupPath);

            try
            {
                //Modify Namespace on the backup file
                ModifyNamespace(backupPath);

                //create a new loader using the DataContractSerializer.
                DataContractSerializerUtility<T> loader = new DataContractSerializerUtility<T>();

                //deserialize the object.
                T ret = loader.Deserialize(backupPath);

                return ret;
            }
            finally
            {
                //delete the backup config file
                File.Delete(backupPath);
            }
        }

        /// <summary>
        /// Auxiliar method to call CustomNamespaceXml
        /// </summary>
        /// <param name="path"></param>
        private void ModifyNamespace(string path)
        {
            CustomNamespaceXml.ModifyNamespace(path, originalNamespace, targetNamespace);
        }
    }
}
