using System;
using System.ComponentModel;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using Sage.Diagnostics;
using Sage.Messaging;
using Sage.Remoting;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Serves a shell's objects to the other processes on the machine, under the URIs that
	/// AppShellClientActivator reads.
	/// </summary>
	internal static class ShellServer
	{
		private static readonly object _lock = new object();
		private static bool _channelRegistered;
		private static bool _publishing;

		/// <summary>
		/// Opens the shell's IPC server channel, once per process, and publishes the objects
		/// until the shell is disposed. The URIs belong to one shell ID, so while one shell of the
		/// process publishes, another made meanwhile publishes nothing.
		/// </summary>
		public static void Publish(IComponent shell, GlobalDataStore globalDataStore, ThemeManager themeManager, MessageBoard broadcastChannel)
		{
			MessagingHostFormatter formatter = new MessagingHostFormatter();
			lock (_lock)
			{
				if (!_channelRegistered)
				{
					_channelRegistered = true;
					// Named after its port: on Mono an unnamed IPC server channel takes the name
					// of the client channel ("unix"), and a name is registered once.
					string portName = formatter.Format(DataStoreUrlReader.PORT_NAME);
					try
					{
						ChannelServices.RegisterChannel(new IpcServerChannel(portName, portName), false);
					}
					catch (Exception e)
					{
						// Another process of this shell ID has the port: that one serves, this one
						// runs without serving.
						EventLogger.WriteMessage("ShellServer", e.GetBaseException().Message, MessageType.Error);
					}
				}
				if (_publishing)
					return;
				_publishing = true;
			}

			// The activator formats the URIs its clients ask for (and registers the client channel).
			AppShellClientActivator uris = new AppShellClientActivator(formatter);
			DesktopWindowManager windowManager = new DesktopWindowManager();
			RemotingServices.Marshal(globalDataStore, uris.GlobalDataStoreUri);
			RemotingServices.Marshal(themeManager, uris.ThemeManagerUri);
			RemotingServices.Marshal(broadcastChannel, uris.BroadcastChannelUri);
			RemotingServices.Marshal(windowManager, uris.DesktopWindowManagerUri);
			shell.Disposed += delegate
			{
				foreach (MarshalByRefObject published in new MarshalByRefObject[] { globalDataStore, themeManager, broadcastChannel, windowManager })
					RemotingServices.Disconnect(published);
				lock (_lock)
					_publishing = false;
			};
		}

		/// <summary>
		/// The main window's window manager; no member of it is called yet.
		/// </summary>
		private class DesktopWindowManager : MarshalByRefObject, IDesktopWindowManager
		{
			public override object InitializeLifetimeService()
			{
				return null;
			}
		}
	}
}
