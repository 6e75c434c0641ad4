using System.Xml;

namespace Sage.Xml
{
	/// <summary>
	/// Builds an XML document element by element.
	/// </summary>
	public class XmlDocumentBuilder
	{
		private readonly XmlDocument _document;

		public XmlDocumentBuilder(XmlDocument document)
		{
			_document = document;
		}

		/// <summary>
		/// Appends a new element to the parent, or makes it the document element when the parent
		/// is null.
		/// </summary>
		public XmlNode CreateElement(XmlNode parent, string name)
		{
			XmlNode element = _document.CreateElement(name);
			return (parent != null ? parent : _document).AppendChild(element);
		}

		public void AddAttribute(XmlNode node, string name, string value)
		{
			((XmlElement)node).SetAttribute(name, value);
		}

		/// <summary>
		/// Appends the element of the XML fragment to the parent.
		/// </summary>
		public void AddElementsFromXml(XmlNode parent, string xmlFragment)
		{
			XmlDocument fragment = new XmlDocument();
			fragment.LoadXml(xmlFragment);
			parent.AppendChild(_document.ImportNode(fragment.DocumentElement, true));
		}
	}
}
