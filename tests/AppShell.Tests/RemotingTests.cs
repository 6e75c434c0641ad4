/*
 * Reaches the shared shell's global data store and theme manager as another process would, through
 * the activator's proxies. It checks that each is a transparent proxy and that a value written
 * through the proxy is seen by the shell's own store. It also checks that a missing key throws and
 * that the Default theme is listed and its Dialog info read.
 */
using System;
using System.Runtime.Remoting;
using Sage.UI.AppShell;
using Xunit;

namespace AppShell.Tests
{
	/// <summary>
	/// The shell's objects as another process reaches them: through AppShellClientActivator's
	/// proxies over the shell's IPC channel.
	/// </summary>
	[Collection("Shell")]
	public class RemotingTests
	{
		private readonly ShellForm _shell;
		private readonly AppShellClientActivator _activator = new AppShellClientActivator();

		public RemotingTests(ShellFixture fixture)
		{
			_shell = fixture.Shell;
		}

		[Fact]
		public void ShellsStoreIsWrittenAndReadThroughTheProxy()
		{
			IGlobalDataStore store = _activator.GlobalDataStore;
			Assert.True(RemotingServices.IsTransparentProxy(store));
			string key = "RemotingTestsGroup";
			store.AddData(key, 1);
			store.UpdateData(key, 2);
			Assert.Equal(2, (int)store.GetData(key));
			// Reading from the shell's own store proves the proxy wrote to the live object, not to
			// a copy.
			Assert.Equal(2, (int)_shell.GlobalDataStore.GetData(key));
			Assert.Throws<ArgumentException>(() => store.GetData("Missing"));
		}

		[Fact]
		public void ShellsThemesAreListedAndReadThroughTheProxy()
		{
			IThemeManager themes = _activator.ThemeManager;
			Assert.True(RemotingServices.IsTransparentProxy(themes));
			Assert.Contains("<Theme Name=\"Default\" />", themes.GetThemeList());
			Assert.StartsWith("<Dialog", themes.GetTheme("Default").GetInfo("Dialog"));
		}
	}
}
