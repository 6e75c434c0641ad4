using System;
using System.Xml;

namespace Sage.Messaging
{
	/// <summary>
	/// Describes a message: the ID its targets are registered under, and extra XML for them.
	/// </summary>
	public interface IMessageTypeDescriptor
	{
		string MessageId { get; set; }

		string ExtendedXml { get; set; }

		string Xml { get; }
	}

	/// <summary>
	/// A message description, written as &lt;MessageType MessageId="..."&gt;extended xml&lt;/MessageType&gt;.
	/// </summary>
	[Serializable]
	public class MessageTypeDescriptor : IMessageTypeDescriptor
	{
		private string _messageId;
		private string _extendedXml;

		public MessageTypeDescriptor()
		{
		}

		public MessageTypeDescriptor(string messageId)
		{
			_messageId = messageId;
		}

		/// <summary>
		/// Reads a description back from its Xml.
		/// </summary>
		public static MessageTypeDescriptor FromXml(string xml)
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(xml);
			MessageTypeDescriptor descriptor = new MessageTypeDescriptor(document.DocumentElement.GetAttribute("MessageId"));
			descriptor.ExtendedXml = document.DocumentElement.InnerXml;
			return descriptor;
		}

		public string MessageId
		{
			get { return _messageId; }
			set { _messageId = value; }
		}

		public string ExtendedXml
		{
			get { return _extendedXml; }
			set { _extendedXml = value; }
		}

		public string Xml
		{
			get
			{
				XmlDocument document = new XmlDocument();
				XmlElement root = document.CreateElement("MessageType");
				root.SetAttribute("MessageId", _messageId);
				if (_extendedXml != null)
					root.InnerXml = _extendedXml;
				return root.OuterXml;
			}
		}
	}
}
