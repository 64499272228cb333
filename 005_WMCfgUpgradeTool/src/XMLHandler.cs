/*
 * Converts the agents info XML file under an install root to the current format and writes it back
 * in place. The file's shape decides the path. With no Version element, every child of the root is
 * an old entry converted by AgentsInfoDataUpgrader. With the current version, nothing is written,
 * and otherwise the children of AgentsInfo are read. Every exception is logged by its message only
 * and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using WebMon.Upgrade.Common;

namespace WMCfgUpgradeTool
{
    public class XMLHandler
    {
        public XMLHandler()
        {}

        public static void UpgradeAgentInfoDataStructure(string xmlPath)
        {
            Logger.Write("AgentsInfoData update start");
            List<AgentInfo> agentsInfoList = new List<AgentInfo>();
            IEnumerable<XElement> xmlElements = null;            
            try
            {
                xmlPath += @"\Data\AgentsInfoData.xml";
                bool loadData = true;
                // XElement.Load throws on a missing file or malformed XML; the catch below logs
                // it, and the method returns normally with the file unchanged.
                XElement agentData = XElement.Load(xmlPath); 
                // Matching by local name finds Version and AgentsInfo whatever namespace the
                // serialized file uses.
                XElement version = agentData.LocalNameElement("Version");
                int versionNo = 0;
                if (version == null)
                {
                    xmlElements = agentData.Elements();
                }
                else
                {
                    // int.Parse throws on a non-numeric Version, which also ends in the catch
                    // before anything is written.
                    versionNo = int.Parse(version.Value);
                    if (versionNo == Constants.CurrentAgentsInfoDataVersion)
                    {
                        loadData = false;
                        Logger.Write("Same version of AgentInfoData.xml was found. Update Skipped.");
                    }
                    else
                    {
                         xmlElements = agentData.LocalNameElement("AgentsInfo").Elements();
                    }
                }
                
                if (loadData)
                {                    
                    Logger.Write("AgentsInfoData update in progress.");
                    
                    // Entries are converted only when versionNo is 0, which means the file had no
                    // Version element.
                    foreach (XElement xmlElement in xmlElements)
                    {
                        //if its an old installation (2013) upgrade using this version
                        if(versionNo == 0)
                        {
                            AgentInfo newData = AgentsInfoDataUpgrader.UpgradeFrom2013(xmlElement);
                            agentsInfoList.Add(newData);
                        }                        
                    }

                    AgentsInfoData agentsInfoData = new AgentsInfoData();
                    {
                        agentsInfoData.Version = Constants.CurrentAgentsInfoDataVersion;
                        agentsInfoData.AgentsInfo = agentsInfoList;
                        // Overwrites the file at xmlPath with the converted list, stamped with the
                        // current version number.
                        Serializer.SerializeObjectDataContract(agentsInfoData, xmlPath);
                        Logger.Write("AgentsInfoData update finished succesfully.");
                    }                    
                }
            }
            catch (Exception ex)
            {
                Logger.Write(String.Format("UpgradeAgentInfoStructure encountered an exception with message: {0}", ex.Message));

            }              
        }        
    }
}
