/*
 * Holds the action alert list, plus a NextId integer that XmlSerializer writes as an XML
 * attribute.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    public class ActionAlertsSettingsList
    {
        [XmlAttribute]
        public int NextId;
        public List<ActionAlertSettings> ActionAlerts = new List<ActionAlertSettings>();
    }
}
