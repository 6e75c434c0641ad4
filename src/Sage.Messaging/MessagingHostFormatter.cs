using System.Configuration;

namespace Sage.Messaging
{
	/// <summary>
	/// Fills a URI template with the shell's ID, the setting "ShellID" of the shell's own
	/// settings file (AppShell.exe.config beside the AppShell assembly), so the shell and its
	/// clients on the machine format the same URIs.
	/// </summary>
	public class MessagingHostFormatter : IFormatter
	{
		private readonly string _hostID = ConfigurationManager.OpenExeConfiguration(typeof(MessagingHostFormatter).Assembly.Location).AppSettings.Settings["ShellID"].Value;

		public string Format(string uriTemplate)
		{
			return string.Format(uriTemplate, _hostID);
		}
	}
}
