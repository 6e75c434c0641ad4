using System;
using Sage.UI.AppShell;
using Xunit;

namespace AppShell.Tests
{
	public class GlobalDataStoreTests
	{
		private readonly IGlobalDataStore _store = new GlobalDataStore();

		[Fact]
		public void DataIsAddedUpdatedReadAndRemoved()
		{
			_store.AddData("Shell1LastAddToGroup", 2);
			Assert.True(_store.Contains("Shell1LastAddToGroup"));
			_store.UpdateData("Shell1LastAddToGroup", 3);
			Assert.Equal(3, (int)_store.GetData("Shell1LastAddToGroup"));
			_store.RemoveData("Shell1LastAddToGroup");
			Assert.False(_store.Contains("Shell1LastAddToGroup"));
		}

		[Fact]
		public void KeysMustBeNewToAddAndKnownOtherwise()
		{
			_store.AddData("Key", "value");
			Assert.Throws<ArgumentException>(() => _store.AddData("Key", "other"));
			Assert.Throws<ArgumentException>(() => _store.UpdateData("Missing", "value"));
			Assert.Throws<ArgumentException>(() => _store.GetData("Missing"));
			Assert.Throws<ArgumentException>(() => _store.RemoveData("Missing"));
			Assert.Equal("value", _store.GetData("Key"));
		}

		[Fact]
		public void EmptyKeysAndNullDataAreRefused()
		{
			Assert.Throws<ArgumentException>(() => _store.AddData("", "value"));
			Assert.Throws<ArgumentNullException>(() => _store.AddData(null, "value"));
			Assert.Throws<ArgumentNullException>(() => _store.AddData("Key", null));
			Assert.False(_store.Contains("Key"));
		}
	}
}
