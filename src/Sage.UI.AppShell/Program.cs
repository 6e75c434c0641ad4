/*
 * Enables visual styles, then runs the shell's main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Starts the shell.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new ShellForm());
		}
	}
}
