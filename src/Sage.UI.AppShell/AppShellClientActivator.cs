using System;
using Sage.Messaging;
using Sage.Remoting;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Provides convenient ways to get the application's remoted objects
	/// </summary>
	public class AppShellClientActivator
	{
		#region private members

		/// <summary>
		/// Each URI holds a {0} placeholder that the formatter fills in, so every application
		/// instance gets its own remoted endpoints.
		/// </summary>
		private static readonly string APPLICATION_WINDOW_MANAGER_URI = "EVNONOR_APPLICATION{0}_WINDOW_LAUNCHER.REM";
		private static readonly string APPLICATION_BROADCAST_CHANNEL_URI = "EVNONOR_APPLICATION{0}_BROADCAST_CHANNEL.REM";
		private static readonly string APPLICATION_GLOBAL_DATA_STORE_URI = "EVNONOR_APPLICATION{0}_GLOBAL_DATA_STORE.REM";
		private static readonly string APPLICATION_THEME_MANAGER_URI = "EVNONOR_APPLICATION{0}_THEME_MANAGER.REM";

		/// <summary>
		/// Turns a URI template into the URL handed to Activator.GetObject; built from the same
		/// formatter as the ...Uri properties.
		/// </summary>
		private IUrlReader _urlReader;
		private IFormatter _formatter;

		#endregion

		#region constructors

		/// <summary>
		/// Default constructor. Uses a default formatter instance.
		/// </summary>
		public AppShellClientActivator()
		{
			_formatter = new MessagingHostFormatter();
			_urlReader = new DataStoreUrlReader(_formatter);
			// The pipe channel is registered before any remote object is requested, so the
			// properties below can reach the server.
			ChannelRegistrar.RegisterPipe();
		}

		/// <summary>
		/// Constructor. Accepts a formatter instance.
		/// </summary>
		/// <param name="formatter">A formatter to convert application generated URIs to remoting URIs</param>
		public AppShellClientActivator(IFormatter formatter)
		{
			// The formatter is stored as given; a null formatter only fails later, when a URI is
			// formatted or read.
			_formatter = formatter;
			_urlReader = new DataStoreUrlReader(_formatter);
			ChannelRegistrar.RegisterPipe();
		}

		#endregion

		#region public properties

		/// <summary>
		/// The desktop window manager instance
		/// </summary>
		public IDesktopWindowManager DesktopWindowManager
		{
			// Each read returns a fresh transparent proxy; no server call happens until a member
			// of the proxy is used.
			get { return (IDesktopWindowManager)Activator.GetObject(typeof(IDesktopWindowManager), _urlReader.GetUrl(APPLICATION_WINDOW_MANAGER_URI)); }
		}

		/// <summary>
		/// The window manager this client activator is using
		/// </summary>
		public string DesktopWindowManagerUri
		{
			// This is the formatted URI, not the URL read through the URL reader, so the two may
			// differ.
			get { return _formatter.Format(APPLICATION_WINDOW_MANAGER_URI); }
		}

		/// <summary>
		/// The global data store for this application
		/// </summary>
		public IGlobalDataStore GlobalDataStore
		{
			get { return (IGlobalDataStore)Activator.GetObject(typeof(IGlobalDataStore), _urlReader.GetUrl(APPLICATION_GLOBAL_DATA_STORE_URI)); }
		}

		/// <summary>
		/// The global data store this client activator is using
		/// </summary>
		public string GlobalDataStoreUri
		{
			get { return _formatter.Format(APPLICATION_GLOBAL_DATA_STORE_URI); }
		}

		/// <summary>
		/// The theme manager for this application
		/// </summary>
		public IThemeManager ThemeManager
		{
			get { return (IThemeManager)Activator.GetObject(typeof(IThemeManager), _urlReader.GetUrl(APPLICATION_THEME_MANAGER_URI)); }
		}

		/// <summary>
		/// The theme manager this client activator is using
		/// </summary>
		public string ThemeManagerUri
		{
			get { return _formatter.Format(APPLICATION_THEME_MANAGER_URI); }
		}

		/// <summary>
		/// The broadcast channel for this application
		/// </summary>
		public IMessageBoard BroadcastChannel
		{
			get { return (IMessageBoard)Activator.GetObject(typeof(IMessageBoard), _urlReader.GetUrl(APPLICATION_BROADCAST_CHANNEL_URI)); }
		}

		/// <summary>
		/// The broadcast channel this client activator is using
		/// </summary>
		public string BroadcastChannelUri
		{
			get { return _formatter.Format(APPLICATION_BROADCAST_CHANNEL_URI); }
		}

		#endregion

	}
}
