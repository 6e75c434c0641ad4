using System;
using System.IO;
using System.Xml;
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

		/// <summary>
		/// Runs the check in a domain of its own whose settings have one value changed, so that a
		/// shell made there starts as the program does from those settings.
		/// </summary>
		public static void RunWithSetting(string key, string value, CrossAppDomainDelegate check)
		{
			XmlDocument config = new XmlDocument();
			config.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
			((XmlElement)config.SelectSingleNode("//appSettings/add[@key='" + key + "']")).SetAttribute("value", value);
			AppDomainSetup setup = new AppDomainSetup();
			setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
			setup.ConfigurationFile = Path.GetTempFileName();
			config.Save(setup.ConfigurationFile);
			AppDomain domain = AppDomain.CreateDomain(key + value, null, setup);
			domain.SetData("Check", check);
			try
			{
				domain.DoCallBack(RunCheck);
			}
			finally
			{
				AppDomain.Unload(domain);
				File.Delete(setup.ConfigurationFile);
			}
		}

		/// <summary>
		/// The check in its domain; a failure comes back as text, as xunit's exceptions cannot
		/// cross domains.
		/// </summary>
		private static void RunCheck()
		{
			try
			{
				((CrossAppDomainDelegate)AppDomain.CurrentDomain.GetData("Check"))();
			}
			catch (Exception e)
			{
				throw new InvalidOperationException(e.ToString());
			}
		}
	}

	[CollectionDefinition("Shell")]
	public class ShellCollection : ICollectionFixture<ShellFixture>
	{
	}
}
