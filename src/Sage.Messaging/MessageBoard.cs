using System;
using System.Collections;
using Sage.Diagnostics;

namespace Sage.Messaging
{
	/// <summary>
	/// The targets registered on a message board, by message ID.
	/// </summary>
	public interface ITargetCache
	{
		void AddRunningTarget(string messageId, IMessageTarget target);

		void RemoveRunningTarget(string messageId, IMessageTarget target);
	}

	/// <summary>
	/// Delivers messages to the targets registered for their ID.
	/// </summary>
	public interface IMessageBoard
	{
		ITargetCache TargetCache { get; }

		/// <summary>
		/// Delivers the message on the calling thread to every target registered for its
		/// MessageId, in the order they were added, and returns their answers.
		/// </summary>
		MessageResponse[] SendMessage(string messageXml, object attachment);
	}

	/// <summary>
	/// A message board within one process (or served to others over remoting).
	/// </summary>
	public class MessageBoard : MarshalByRefObject, IMessageBoard, ITargetCache
	{
		private readonly Hashtable _targets = new Hashtable();

		public ITargetCache TargetCache
		{
			get { return this; }
		}

		public void AddRunningTarget(string messageId, IMessageTarget target)
		{
			ArgumentValidator.ValidateNonEmptyString(messageId, "messageId", "MessageBoard");
			ArgumentValidator.ValidateNonNullReference(target, "target", "MessageBoard");
			lock (_targets.SyncRoot)
			{
				ArrayList targets = (ArrayList)_targets[messageId];
				if (targets == null)
					_targets[messageId] = targets = new ArrayList();
				targets.Add(target);
			}
		}

		public void RemoveRunningTarget(string messageId, IMessageTarget target)
		{
			lock (_targets.SyncRoot)
			{
				ArrayList targets = (ArrayList)_targets[messageId];
				if (targets != null)
					targets.Remove(target);
			}
		}

		public MessageResponse[] SendMessage(string messageXml, object attachment)
		{
			string messageId = MessageTypeDescriptor.FromXml(messageXml).MessageId;
			IMessageTarget[] targets;
			lock (_targets.SyncRoot)
			{
				ArrayList registered = (ArrayList)_targets[messageId];
				targets = registered == null ? new IMessageTarget[0] : (IMessageTarget[])registered.ToArray(typeof(IMessageTarget));
			}

			// A target that fails answers unsuccessfully; the others still get the message.
			MessageResponse[] responses = new MessageResponse[targets.Length];
			for (int i = 0; i < targets.Length; i++)
			{
				try
				{
					responses[i] = targets[i].ReceiveMessage(messageXml, attachment);
				}
				catch (Exception e)
				{
					EventLogger.WriteMessage("MessageBoard", messageId + ": " + e, MessageType.Error);
					responses[i] = new MessageResponse(false);
				}
			}
			return responses;
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
