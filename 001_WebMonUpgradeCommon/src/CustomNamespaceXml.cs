/*
 * Rewrites an XML file in place by replacing every occurrence of one namespace string with another
 * as plain text. The whole file is read into memory and then written back, and WriteLine adds a
 * line break at the end.
 */
using System.IO;

namespace WebMon.Upgrade.Common
{
    public static class CustomNamespaceXml
    {
        public static void ModifyNamespace(string xmlPath, string originalNms, string targetNms)
        {
            string fileContent = string.Empty;

            using (StreamReader readerSR = File.OpenText(xmlPath))
            {
                fileContent = readerSR.ReadToEnd();

                //replaces old namespace with new one.
                fileContent = fileContent.Replace(originalNms, targetNms);
            }
            
            using (StreamWriter writerSW = new StreamWriter(xmlPath))
            {
                writerSW.WriteLine(fileContent);
            }
        }
    } 
}
