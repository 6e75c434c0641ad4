using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

namespace Sage.Remoting
{
	/// <summary>
	/// Registers the remoting channels of this process.
	/// </summary>
	public static class ChannelRegistrar
	{
		private static readonly object _lock = new object();
		private static bool _pipeRegistered;

		/// <summary>
		/// Registers the client IPC channel, the first time only: a channel is registered once
		/// per process.
		/// </summary>
		public static void RegisterPipe()
		{
			lock (_lock)
			{
				if (!_pipeRegistered)
				{
					ChannelServices.RegisterChannel(new IpcClientChannel(), false);
					_pipeRegistered = true;
				}
			}
		}
	}
}
