using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sage.UI.WindowsAPI
{
	public delegate void WindowProcEventHandler(object sender, WindowProcEventArgs e);

	public delegate void WindowProcCancelEventHandler(object sender, WindowProcCancelEventArgs e);

	/// <summary>
	/// A window message after the window procedure handled it.
	/// </summary>
	public class WindowProcEventArgs : EventArgs
	{
		private readonly Message _message;

		public WindowProcEventArgs(Message message)
		{
			_message = message;
		}

		public Message Message
		{
			get { return _message; }
		}
	}

	/// <summary>
	/// A window message before the window procedure; Cancel keeps it from the window.
	/// </summary>
	public class WindowProcCancelEventArgs : CancelEventArgs
	{
		private readonly Message _message;

		public WindowProcCancelEventArgs(Message message)
		{
			_message = message;
		}

		public Message Message
		{
			get { return _message; }
		}
	}
}
