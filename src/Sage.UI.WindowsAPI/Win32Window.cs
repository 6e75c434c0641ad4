using System;
using System.Windows.Forms;

namespace Sage.UI.WindowsAPI
{
	/// <summary>
	/// Wraps a window handle as an IWin32Window, e.g. to own a dialog.
	/// </summary>
	public class Win32Window : IWin32Window
	{
		private readonly IntPtr _handle;

		public Win32Window(IntPtr handle)
		{
			_handle = handle;
		}

		public Win32Window(int handle) : this(new IntPtr(handle))
		{
		}

		public IntPtr Handle
		{
			get { return _handle; }
		}
	}
}
