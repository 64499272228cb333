/*
 * Wraps a string so that XmlSerializer writes it as a CDATA section, while the schema describes it
 * as a plain xs:string. The implicit conversions let it stand in for a string, and null maps to
 * null in both directions.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace WebMon.Upgrade.Common
{
    [XmlSchemaProvider("GenerateSchema")]
    public sealed class CDataWrapper : IXmlSerializable
    {
        //Covert CDataWrapper to string
        public static implicit operator string(CDataWrapper value)
        {
            if (value != null)
            {
                return value.Value;
            }
            return null;
        }

        //Covert string to CDataWrapper
        public static implicit operator CDataWrapper(string value)
        {
            if (value != null)
            {
                return new CDataWrapper { Value = value };
            }
            return null;
        }

        public string Value { get; set; }
        
        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public static XmlQualifiedName GenerateSchema(XmlSchemaSet xs)
        {
            return XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).QualifiedName;
        }

        public void WriteXml(XmlWriter writer)
        {
            // A null or empty value writes no content and leaves an empty element, which ReadXml
            // reads back as an empty string, not null.
            if (!string.IsNullOrEmpty(this.Value))
                writer.WriteCData(this.Value);
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.IsEmptyElement)
            {
                Value = "";
                reader.Read();
                return;
            }
            // Moves from the start element to its first child. Only text, CDATA or an immediate
            // end tag is accepted, and any other node, such as a child element, throws.
            reader.Read();
            switch (reader.NodeType)
            {
                case XmlNodeType.CDATA:
                case XmlNodeType.Text:
                    // ReadContentAsString reads consecutive text and CDATA nodes and joins them
                    // into one string.
                    Value = reader.ReadContentAsString();
                    break;
                case XmlNodeType.EndElement:
                    Value = "";
                    break;
                default:
                    throw new InvalidOperationException("Expected text/cdata");
            }
            reader.ReadEndElement();
        }

        #endregion

        public override string ToString()
        {
            return this.Value;
        }

    }
}
