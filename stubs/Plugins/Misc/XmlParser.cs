// Stand-in for the small XML plug-in's XmlParser and XmlNode (library): parsing handed to System.Xml, the result in the plug-in's node shape.
using System.Collections.Generic;

public class XmlNode
{
    public string[] attrName = new string[0];

    public string[] attrValue = new string[0];

    public List<XmlNode> ChildNodes = new List<XmlNode>();
}

public static class XmlParser
{
    // Returns the root element; blank text (e.g. a failed download) gives an empty node.
    // Malformed XML throws System.Xml.XmlException.
    public static XmlNode Parse(string text)
    {
        if (string.IsNullOrWhiteSpace(text)) return new XmlNode();

        var document = new System.Xml.XmlDocument();
        document.LoadXml(text);
        return Convert(document.DocumentElement);
    }

    private static XmlNode Convert(System.Xml.XmlElement element)
    {
        var node = new XmlNode();

        int count = element.Attributes.Count;
        node.attrName = new string[count];
        node.attrValue = new string[count];
        for (int i = 0; i < count; i++)
        {
            node.attrName[i] = element.Attributes[i].Name;
            node.attrValue[i] = element.Attributes[i].Value;
        }

        foreach (System.Xml.XmlNode child in element.ChildNodes)
        {
            var childElement = child as System.Xml.XmlElement;
            if (childElement != null) node.ChildNodes.Add(Convert(childElement));
        }

        return node;
    }
}
