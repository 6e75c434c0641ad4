using System;
using Sage.UI.AppShell;
using Xunit;

namespace AppShell.Tests
{
	/// <summary>
	/// The program's main window, shared by the tests that run through it.
	/// </summary>
	public class ShellFixture : IDisposable
	{
		public readonly ShellForm Shell = new ShellForm();

		public ShellFixture()
		{
			Shell.Show();
			System.Windows.Forms.Application.DoEvents();
		}

		public void Dispose()
		{
			Shell.Dispose();
		}
	}

	[CollectionDefinition("Shell")]
	public class ShellCollection : ICollectionFixture<ShellFixture>
	{
	}
}
