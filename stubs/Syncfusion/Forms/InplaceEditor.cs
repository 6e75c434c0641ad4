// Internal helper of the Syncfusion stand-ins (not a Syncfusion type): the in-place text editor used by
// GroupBar and GroupView renames. It also makes the namespace Syncfusion.Windows.Forms exist.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms
{
	internal static class InplaceEditor
	{
		/// <summary>Edits <paramref name="text"/> in a text box over <paramref name="bounds"/> of
		/// <paramref name="host"/>: Enter or leaving the box commits, Escape cancels.</summary>
		internal static void Begin(Control host, Rectangle bounds, string text, Action<string> commit)
		{
			TextBox box = new TextBox();
			box.Text = text;
			box.BorderStyle = BorderStyle.FixedSingle;
			box.Bounds = new Rectangle(bounds.X, bounds.Y + Math.Max((bounds.Height - box.PreferredHeight) / 2, 0), bounds.Width, box.PreferredHeight);
			bool done = false;
			Action<bool> end = delegate(bool accept)
			{
				if (done)
					return;
				done = true;
				string value = box.Text;
				MethodInvoker remove = delegate { host.Controls.Remove(box); box.Dispose(); };
				if (host.IsHandleCreated)
					host.BeginInvoke(remove);
				else
					remove();
				if (accept)
					commit(value);
			};
			box.KeyDown += delegate(object sender, KeyEventArgs e)
			{
				if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
				{
					e.Handled = e.SuppressKeyPress = true;
					end(e.KeyCode == Keys.Enter);
					host.Focus();
				}
			};
			box.LostFocus += delegate { end(true); };
			host.Controls.Add(box);
			box.BringToFront();
			box.Focus();
			box.SelectAll();
		}
	}
}
