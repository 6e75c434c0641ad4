/*
 * Attaches Win32Subclass to a shown form's handle and checks that each WM_PAINT raises
 * PreHandleMessage and then PostHandleMessage. Setting Cancel in the pre handler suppresses the
 * post event.
 */
using System.Windows.Forms;
using Sage.UI.WindowsAPI;
using Xunit;

namespace AppShell.Tests
{
	public class Win32SubclassTests
	{
		private const int WM_PAINT = 0x000F;

		[Fact]
		public void MessagesToTheFormPassThroughThePreAndPostEvents()
		{
			using (Form form = new Form())
			{
				form.Show();
				Application.DoEvents();
				Win32Subclass subclass = new Win32Subclass(form.Handle);
				int pre = 0, post = 0;
				bool cancel = false;
				subclass.PreHandleMessage += (sender, e) => { if (e.Message.Msg == WM_PAINT) { pre++; e.Cancel = cancel; } };
				subclass.PostHandleMessage += (sender, e) => { if (e.Message.Msg == WM_PAINT) post++; };

				form.Invalidate();
				// Invalidate followed by Update sends one synchronous WM_PAINT, so the counts are
				// exact.
				form.Update();
				Assert.Equal(1, pre);
				Assert.Equal(1, post);
				Assert.Equal(form.Handle, subclass.Win32Window.Handle);

				cancel = true;
				form.Invalidate();
				form.Update();
				// With Cancel set, pre still counts to 2 while post stays at 1.
				Assert.Equal(2, pre);
				Assert.Equal(1, post);
				subclass.ReleaseHandle();
			}
		}
	}
}
