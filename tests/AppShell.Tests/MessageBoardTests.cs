/*
 * Sends messages through a MessageBoard whose target cache holds two running targets under
 * different message ids. It checks that a message reaches only the target registered under the id
 * in its descriptor XML, and that a target's successful response comes back with its return
 * parameters. It also checks that a target which throws yields no success and that an id with no
 * target returns nothing.
 */
using System;
using Sage.Messaging;
using Xunit;

namespace AppShell.Tests
{
	public class MessageBoardTests
	{
		private class Answering : IMessageTarget
		{
			public MessageResponse ReceiveMessage(string message, object attachment)
			{
				// A null attachment throws here, and the test expects the board to turn that into
				// zero successes rather than let the exception out.
				if (attachment == null)
					throw new InvalidOperationException("No key");
				MessageResponse response = new MessageResponse(true);
				response.ReturnParams.Add("ProviderFolder", "/providers/" + attachment);
				return response;
			}
		}

		[Fact]
		public void MessagesReachOnlyTheTargetsOfTheirIdAndTheirAnswersComeBack()
		{
			IMessageBoard board = new MessageBoard();
			string other = null;
			MessageTargetDelegator delegator = new MessageTargetDelegator("OTHER");
			// The delegator records the raw message text, so the check after the OTHER send can
			// parse it back with FromXml and read its id.
			delegator.MessageRecieved += delegate(string message, object attachment) { other = message; };
			board.TargetCache.AddRunningTarget("OTHER", delegator);
			board.TargetCache.AddRunningTarget("ResolveProviderKey", new Answering());

			MessageResponseCollection responses = new MessageResponseCollection(
				board.SendMessage(new MessageTypeDescriptor("ResolveProviderKey").Xml, "Sales"));

			Assert.Null(other);
			Assert.Equal(1, responses.SuccessCount);
			Assert.Equal("/providers/Sales", responses.Successes.Item(0).ReturnParams.Find("ProviderFolder").Text);
			Assert.Null(responses.Successes.Item(0).ReturnParams.Find("Missing"));
			Assert.Equal(0, new MessageResponseCollection(board.SendMessage(new MessageTypeDescriptor("ResolveProviderKey").Xml, null)).SuccessCount);
			Assert.Empty(board.SendMessage(new MessageTypeDescriptor("NOBODY").Xml, null));

			board.SendMessage(new MessageTypeDescriptor("OTHER").Xml, null);
			Assert.Equal("OTHER", MessageTypeDescriptor.FromXml(other).MessageId);
		}
	}
}
