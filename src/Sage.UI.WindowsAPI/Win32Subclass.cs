/*
 * Hooks an existing native window so each of its messages raises a cancelable pre-event, then gets
 * default processing, then raises a post-event.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;



namespace Sage.UI.WindowsAPI
{
	[ComVisible(false)]
	public class Win32Subclass : System.Windows.Forms.NativeWindow
	{
		private Win32Window _window;

		public event WindowProcCancelEventHandler PreHandleMessage;
		public event WindowProcEventHandler PostHandleMessage;


		#region Constructors...
			private Win32Subclass()
			{
			}
			public Win32Subclass(IntPtr handle)
			{
				_window = new Win32Window(handle);
				// Attaching the handle routes this window's messages through WndProc below.
				this.AssignHandle(handle);
			}
		#endregion

		#region Properties...

        public Win32Window Win32Window
        {
            get { return _window; }
        }

		#endregion

		#region Win32 Wrapper Region
		protected override void WndProc(ref Message msg)
		{
			// When a pre-handler sets Cancel, the message skips both default processing and the
			// post event.
			if (this.OnPreWndProc(ref msg))
			{
				base.WndProc(ref msg);
				this.OnPostWndProc(ref msg);
			}
		}
		#endregion

		#region Virtual methods...
		protected virtual bool OnPreWndProc(ref Message msg)
		{
			// Stays true when nobody subscribes, so messages then flow through unchanged.
			bool canProcess = true;

			if (this.PreHandleMessage != null)
			{
                WindowProcCancelEventArgs args = new WindowProcCancelEventArgs(msg);
				PreHandleMessage(this,args);
				canProcess = !args.Cancel;
			}

			return canProcess;
		}

		protected virtual void OnPostWndProc(ref Message msg)
		{
			if (this.PostHandleMessage != null)
			{
				// Raised only after base processing, so handlers see the message once default
				// handling is done.
				PostHandleMessage(this,new WindowProcEventArgs(msg));
			}
		}
		#endregion
	}
}
