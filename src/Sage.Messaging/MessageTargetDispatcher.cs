using System.Collections;
using System.Reflection;
using Sage.Diagnostics;

namespace Sage.Messaging
{
	/// <summary>
	/// Registers an object's method, found by name, as the target of a message.
	/// </summary>
	public interface IMessageTargetDispatcher
	{
		void RegisterMessageTargetDelegate(string messageId, object target, string methodName);

		void UnRegisterMessageTargetDelegate(string messageId, object target, string methodName);
	}

	/// <summary>
	/// An object that receives its messages through a dispatcher.
	/// </summary>
	public interface IMessageTargetDispatcherProvider
	{
		IMessageTargetDispatcher MessageTargetDispatcher { get; }
	}

	/// <summary>
	/// Calls a method void Name(string message, object attachment) of the target, public or not,
	/// for every message of the ID it is registered for on the board.
	/// </summary>
	public class MessageTargetDispatcher : IMessageTargetDispatcher
	{
		private readonly IMessageBoard _board;
		/// <summary>
		/// Each registration as { messageId, target, methodName, delegator }.
		/// </summary>
		private readonly ArrayList _registrations = new ArrayList();

		public MessageTargetDispatcher(IMessageBoard board)
		{
			ArgumentValidator.ValidateNonNullReference(board, "board", "MessageTargetDispatcher");
			_board = board;
		}

		public void RegisterMessageTargetDelegate(string messageId, object target, string methodName)
		{
			ArgumentValidator.ValidateNonNullReference(target, "target", "MessageTargetDispatcher");
			MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
				null, new System.Type[] { typeof(string), typeof(object) }, null);
			ArgumentValidator.ValidateNonNullReference(method, methodName, "MessageTargetDispatcher");

			MessageTargetDelegator delegator = new MessageTargetDelegator(messageId);
			delegator.MessageRecieved += (MessageHandler)System.Delegate.CreateDelegate(typeof(MessageHandler), target, method);
			_registrations.Add(new object[] { messageId, target, methodName, delegator });
			_board.TargetCache.AddRunningTarget(messageId, delegator);
		}

		public void UnRegisterMessageTargetDelegate(string messageId, object target, string methodName)
		{
			foreach (object[] registration in _registrations)
			{
				if ((string)registration[0] == messageId && registration[1] == target && (string)registration[2] == methodName)
				{
					_board.TargetCache.RemoveRunningTarget(messageId, (IMessageTarget)registration[3]);
					_registrations.Remove(registration);
					return;
				}
			}
		}
	}
}
