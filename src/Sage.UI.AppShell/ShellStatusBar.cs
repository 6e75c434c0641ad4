using System.Windows.Forms;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// The shell's status bar: a text and a progress bar shown while something loads.
	/// </summary>
	internal class ShellStatusBar : StatusStrip, IStatusBar
	{
		private readonly ToolStripStatusLabel _label = new ToolStripStatusLabel();
		private readonly ToolStripProgressBar _progress = new ToolStripProgressBar();

		public ShellStatusBar()
		{
			_label.Spring = true;
			// A line of text high, text or none: Mono sizes an empty label to nothing.
			_label.AutoSize = false;
			_label.Height = _label.Font.Height;
			_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			_progress.Visible = false;
			Items.Add(_label);
			Items.Add(_progress);
		}

		/// <summary>
		/// The status text; setting it ends a progress display.
		/// </summary>
		string IStatusBar.Text
		{
			get { return _label.Text; }
			set
			{
				_label.Text = value;
				_progress.Visible = false;
			}
		}

		public void ShowProgress(string text, int min, int max, int value, int step)
		{
			_label.Text = text;
			_progress.Minimum = min;
			_progress.Maximum = max;
			_progress.Value = value;
			_progress.Step = step;
			_progress.Visible = true;
		}

		public void IncrementProgress()
		{
			_progress.PerformStep();
		}
	}
}
