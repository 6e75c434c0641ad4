using Sage.Messaging;

namespace Sage.Remoting
{
	/// <summary>
	/// Gives the IPC URLs of the objects a shell publishes on its channel.
	/// </summary>
	public class DataStoreUrlReader : IUrlReader
	{
		/// <summary>
		/// The shell's IPC port, by the shell's ID, so shells of other IDs get their own.
		/// </summary>
		internal const string PORT_NAME = "EVNONOR_APPLICATION{0}";

		private readonly IFormatter _formatter;

		public DataStoreUrlReader(IFormatter formatter)
		{
			_formatter = formatter;
		}

		/// <summary>
		/// E.g. ipc://EVNONOR_APPLICATIONAppShell/EVNONOR_APPLICATIONAppShell_THEME_MANAGER.REM.
		/// </summary>
		public string GetUrl(string uriTemplate)
		{
			return string.Format("ipc://{0}/{1}", _formatter.Format(PORT_NAME), _formatter.Format(uriTemplate));
		}
	}
}
