namespace Sage.Messaging
{
	/// <summary>
	/// A target for one message ID that raises MessageRecieved for each message delivered.
	/// </summary>
	public class MessageTargetDelegator : IMessageTarget
	{
		private readonly string _targetMessageID;

		public MessageTargetDelegator(string messageId)
		{
			_targetMessageID = messageId;
		}

		public event MessageHandler MessageRecieved;

		public string TargetMessageID
		{
			get { return _targetMessageID; }
		}

		public MessageResponse ReceiveMessage(string message, object attachment)
		{
			if (MessageRecieved != null)
				MessageRecieved(message, attachment);
			return new MessageResponse(true);
		}
	}
}
