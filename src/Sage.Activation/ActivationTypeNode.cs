using System;
using System.Xml;

namespace Sage.Activation
{
	/// <summary>
	/// Reads the attributes that say which type a component or task element is:
	/// Assembly (simple name), Type (full name) and, optionally, Codebase (its folder).
	/// </summary>
	public static class ActivationTypeNode
	{
		public static string GetAssemblyAttributeValue(XmlNode node)
		{
			return GetRequired(node, "Assembly");
		}

		public static string GetTypeAttributeValue(XmlNode node)
		{
			return GetRequired(node, "Type");
		}

		/// <summary>
		/// The Codebase attribute, or null.
		/// </summary>
		public static string GetCodebaseAttributeValue(XmlNode node)
		{
			XmlNode codebase = node.Attributes.GetNamedItem("Codebase");
			return codebase == null ? null : codebase.Value;
		}

		private static string GetRequired(XmlNode node, string name)
		{
			XmlNode attribute = node.Attributes.GetNamedItem(name);
			if (attribute == null)
				throw new ArgumentException(string.Format("{0} has no {1} attribute.", node.Name, name), "node");
			return attribute.Value;
		}
	}
}
