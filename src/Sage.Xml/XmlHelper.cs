using System.Xml;

namespace Sage.Xml
{
	/// <summary>
	/// Reads of XML configuration files.
	/// </summary>
	public static class XmlHelper
	{
		/// <summary>
		/// The value of an attribute the element must have.
		/// </summary>
		/// <exception cref="XmlException">The element has no such attribute.</exception>
		public static string GetRequiredAttribute(XmlNode node, string attributeName)
		{
			XmlAttribute attribute = node.Attributes[attributeName];
			if (attribute == null)
				throw new XmlException(string.Format("The {0} element has no {1} attribute.", node.Name, attributeName));
			return attribute.Value;
		}
	}
}
