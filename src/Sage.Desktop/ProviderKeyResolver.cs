using Sage.Configuration;
using Sage.Messaging;
using Sage.Registrar;

namespace Sage.Desktop
{
	/// <summary>
	/// Answers the message "ResolveProviderKey", whose attachment is a registered provider's key,
	/// with the provider's folder as the return parameter "ProviderFolder"; an unknown key fails.
	/// </summary>
	public class ProviderKeyResolver : IMessageTarget
	{
		public const string MessageId = "ResolveProviderKey";

		public MessageResponse ReceiveMessage(string message, object attachment)
		{
			ITaskInfoSetReadable provider = DesktopRegistrar.TaskRegistrar.GetRegisteredTaskInfo((string)attachment);
			MessageResponse response = new MessageResponse(provider != null);
			if (provider != null)
				response.ReturnParams.Add("ProviderFolder", DesktopRegistrar.PathRegistrar.ResolveUrl(provider.Path));
			return response;
		}
	}
}
