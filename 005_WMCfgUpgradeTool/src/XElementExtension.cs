/*
 * Returns the first direct child whose local name matches, ignoring its XML namespace, or null
 * when none matches.
 */
using System.Linq;
using System.Xml.Linq;

namespace WMCfgUpgradeTool
{
    public static class XElementExtension
    {
        //helper method for linq
        public static XElement LocalNameElement(this XElement parent, string localName)
        {
            return parent.Elements().FirstOrDefault(e => e.Name.LocalName == localName);
        }
    }
}
