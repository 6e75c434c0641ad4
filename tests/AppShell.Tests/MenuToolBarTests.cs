using System;
using System.Collections;
using Sage.Messaging;
using Sage.UI.AppShell;
using Xunit;

namespace AppShell.Tests
{
	[Collection("Shell")]
	public class MenuToolBarTests : IDisposable
	{
		private const string OWNER = "Tests";
		private readonly ShellForm _shell;
		private readonly IMainMenu _menu;
		private readonly ArrayList _received = new ArrayList();

		public MenuToolBarTests(ShellFixture fixture)
		{
			_shell = fixture.Shell;
			_menu = _shell.MainMenu;
		}

		public void Dispose()
		{
			if (_menu.Contains("TEST_MENU"))
				_menu.Remove("TEST_MENU");
		}

		private void Listen(string messageId)
		{
			MessageTargetDelegator target = new MessageTargetDelegator(messageId);
			target.MessageRecieved += delegate(string message, object attachment) { _received.Add(attachment); };
			_shell.LocalMessageBoard.TargetCache.AddRunningTarget(messageId, target);
		}

		private IParentMenuItem AddTestMenu()
		{
			IParentMenuItem testMenu = _menu.CreateParentMenuItem("&Test", OWNER, "TEST_MENU");
			_menu.insertAt(testMenu, _menu.IndexOf("VIEW_MENU") + 1);
			return testMenu;
		}

		[Fact]
		public void ElementsAreFoundByIdAnywhereAndIdsStayUniqueUntilRemoved()
		{
			IParentMenuItem testMenu = AddTestMenu();
			testMenu.Append(_menu.CreateMenuItem("A", "TEST_RUN", OWNER, "TEST_A"));
			testMenu.insertAt(_menu.CreateMenuItem("B", "TEST_RUN", OWNER, "TEST_B"), 0);

			Assert.Equal(1, testMenu.IndexOf("TEST_A"));
			Assert.Same(testMenu.Item(0), _menu.GetMenuItem("TEST_B"));
			Assert.Throws<ArgumentException>(() => testMenu.Append(_menu.CreateMenuItem("A again", "TEST_RUN", OWNER, "TEST_A")));
			testMenu.Remove("TEST_B");
			testMenu.Append(_menu.CreateMenuItem("B again", "TEST_RUN", OWNER, "TEST_B"));
			Assert.Equal(1, testMenu.IndexOf("TEST_B"));

			_menu.Remove("TEST_MENU");
			Assert.Throws<ArgumentException>(() => _menu.GetMenuItem("TEST_A"));
			AddTestMenu().Append(_menu.CreateMenuItem("A", "TEST_RUN", OWNER, "TEST_A"));
			Assert.NotNull(ScreenUser.Find(_shell, "Test", "A"));
		}

		[Fact]
		public void ToolBarButtonsSendTheirMessageAndFollowTheirPlaceAndOwner()
		{
			ShellToolBar toolBar = new ShellToolBar("Testing", "TEST_TOOLBAR", OWNER, _shell.BarManager, _shell);
			toolBar.Append(toolBar.CreateButton(-1, "One", "TEST_RUN", OWNER, "TEST_ONE"));
			toolBar.Append(toolBar.CreateButton(-1, "Three", "TEST_RUN", "Other", "TEST_THREE"));
			toolBar.insertAt(toolBar.CreateButton(-1, "Two", "TEST_RUN", OWNER, "TEST_TWO"), 1);
			toolBar.Activate();
			toolBar.Visible = true;
			Listen("TEST_RUN");
			try
			{
				Assert.Equal(1, toolBar.IndexOf("TEST_TWO"));
				ScreenUser.Click(_shell, "Two");
				Assert.Single(_received);

				toolBar.SetVisibleByOwner(OWNER, false);
				Assert.Null(ScreenUser.Find(_shell, "One"));
				Assert.NotNull(ScreenUser.Find(_shell, "Three"));

				toolBar.Remove("TEST_THREE");
				Assert.Null(ScreenUser.Find(_shell, "Three"));
				Assert.Throws<ArgumentException>(() => toolBar.IndexOf("TEST_THREE"));
			}
			finally
			{
				toolBar.DeActivate();
			}
		}
	}
}
