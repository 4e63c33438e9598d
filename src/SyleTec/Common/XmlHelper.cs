using System;
using System.Xml;

namespace SyleTec.Common
{
    public class XmlHelper
    {
        public XmlHelper()
        { 
        }

        /// <summary>
        /// node is an XPath for SelectSingleNode, and an empty attribute reads inner text. Any
        /// failure, whether bad XML, no match or a missing attribute, returns "".
        /// </summary>
        public static string Read(string xmlString, string node, string attribute)
        {
            String strValue = "";
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(xmlString);
                XmlNode xn = xmlDoc.SelectSingleNode(node);
                strValue = attribute.Equals("") ? xn.InnerText : xn.Attributes[attribute].Value;
            }
            catch { }
            return strValue;
        }


        /// <summary>
        /// An empty element sets the attribute on the node itself, and does nothing if the
        /// attribute is empty too. Otherwise a new child holds the value as text or as an
        /// attribute. Returns the changed XML; on an error, the XML as given.
        /// </summary>
        public static string Insert(string xmlString, string node, string element, string attribute, string value)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(xmlString);
                XmlNode xn = xmlDoc.SelectSingleNode(node);
                if (element.Equals(""))
                {
                    if (!attribute.Equals(""))
                    {
                        XmlElement xe = (XmlElement)xn;
                        xe.SetAttribute(attribute, value);
                    }
                }
                else
                {
                    XmlElement xe = xmlDoc.CreateElement(element);
                    if (attribute.Equals("")) xe.InnerText = value;
                    else xe.SetAttribute(attribute, value);
                    xn.AppendChild(xe);
                }
                return xmlDoc.OuterXml;
            }
            catch { }
            return xmlString;
        }


        /// <summary>
        /// An empty attribute replaces inner text. Returns the changed XML; a missing or non-element
        /// node is swallowed as an error and the XML comes back as given.
        /// </summary>
        public static string Update(string xmlString, string node, string attribute, string value)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(xmlString);
                XmlNode xn = xmlDoc.SelectSingleNode(node);
                XmlElement xe = (XmlElement)xn;
                if (attribute.Equals("")) xe.InnerText = value;
                else xe.SetAttribute(attribute, value);

                return xmlDoc.OuterXml;

            }
            catch { }
            return xmlString;
        }


        /// <summary>
        /// An empty attribute removes the whole node from its parent; otherwise only that attribute
        /// is removed. Returns the changed XML; on an error, the XML as given.
        /// </summary>
        public static string Delete(string xmlString, string node, string attribute)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(xmlString);
                XmlNode xn = xmlDoc.SelectSingleNode(node);
                XmlElement xe = (XmlElement)xn;
                if (attribute.Equals("")) xn.ParentNode.RemoveChild(xn);
                else xe.RemoveAttribute(attribute);

                return xmlDoc.OuterXml;

            }
            catch { }
            return xmlString;
        }
    }
}//namespace SyleTec.Common
