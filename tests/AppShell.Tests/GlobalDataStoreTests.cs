using System;
using Sage.UI.AppShell;
using Xunit;

namespace AppShell.Tests
{
	public class GlobalDataStoreTests
	{
		private readonly IGlobalDataStore _store = new GlobalDataStore();

		[Fact]
		public void KeysMustBeNewToAddAndKnownOtherwise()
		{
			// AddData needs a new key; UpdateData, GetData and RemoveData need a known one; all
			// throw ArgumentException otherwise.
			_store.AddData("Key", "value");
			Assert.Throws<ArgumentException>(() => _store.AddData("Key", "other"));
			Assert.Throws<ArgumentException>(() => _store.UpdateData("Missing", "value"));
			Assert.Throws<ArgumentException>(() => _store.GetData("Missing"));
			Assert.Throws<ArgumentException>(() => _store.RemoveData("Missing"));
			Assert.Equal("value", _store.GetData("Key"));
			_store.RemoveData("Key");
			Assert.False(_store.Contains("Key"));
		}
	}
}
