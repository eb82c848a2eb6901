using System.Xml;
using UnityEngine;

/// <summary>
/// Reads XML resources into XMLNode form: an element is an XMLNode holding its attributes as
/// "@name", its text as "_text" and its child elements in XMLNodeLists under their tag.
/// </summary>
public static class XmlWmTool
{
	/// <summary>
	/// The returned node holds the root element under its tag, e.g. "map>0>layer>0".
	/// </summary>
	public static XMLNode GetXmlNode(string path)
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml((Resources.Load(path) as TextAsset).ToString());
		return ToNode(doc);
	}

	private static XMLNode ToNode(XmlNode xml)
	{
		XMLNode node = new XMLNode();
		if (xml.Attributes != null)
		{
			foreach (XmlAttribute a in xml.Attributes) node["@" + a.Name] = a.Value;
		}
		foreach (XmlNode child in xml.ChildNodes)
		{
			if (child is XmlElement)
			{
				XMLNodeList list = node[child.Name] as XMLNodeList;
				if (list == null) node[child.Name] = list = new XMLNodeList();
				list.Push(ToNode(child));
			}
			else if (child is XmlText || child is XmlCDataSection)
			{
				node["_text"] = node["_text"] + child.Value;
			}
		}
		return node;
	}
}
