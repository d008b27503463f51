/*
 * Turns a dictionary into an XML element with one child per key, holding that key's value.
 */
using System.Xml.Linq;

namespace POSBusiness.Helpers;

public static class XMLHelper
{
    public static XElement BuildXMLPrintProperties(Dictionary<string, object> properties, string rootName)
    {
        return new XElement(rootName, properties.Select(p => new XElement(p.Key, p.Value)));
    }
}
