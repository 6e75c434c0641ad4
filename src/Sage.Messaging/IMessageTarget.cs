namespace Sage.Messaging
{
	/// <summary>
	/// Handles a message; the signature of the handlers a MessageTargetDelegator calls.
	/// </summary>
	public delegate void MessageHandler(string message, object attachment);

	/// <summary>
	/// Something a message board delivers messages to.
	/// </summary>
	public interface IMessageTarget
	{
		/// <summary>
		/// Handles the message and answers it.
		/// </summary>
		MessageResponse ReceiveMessage(string message, object attachment);
	}
}
