using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using Sage.Messaging;
using Sage.UI.AppShell;
using Xunit;

namespace AppShell.Tests
{
	/// <summary>
	/// Shares one ShellForm with the other Shell tests; Dispose removes what these tests add.
	/// </summary>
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
			// Runs backwards so RemoveAt does not shift items not yet checked; removes only
			// top-level items this class owns.
			for (int i = _menu.Count - 1; i >= 0; i--)
			{
				if (_menu.Item(i).OwnerID == OWNER)
					_menu.RemoveAt(i);
			}
		}

		private void Listen(string messageId)
		{
			MessageTargetDelegator target = new MessageTargetDelegator(messageId);
			// Keeps each attachment, which the tests expect to be the element that sent it.
			target.MessageRecieved += delegate(string message, object attachment) { _received.Add(attachment); };
			_shell.LocalMessageBoard.TargetCache.AddRunningTarget(messageId, target);
		}

		private IParentMenuItem AddTestMenu()
		{
			IParentMenuItem testMenu = _menu.CreateParentMenuItem("&Test", OWNER, "TEST_MENU");
			// Placed right after View.
			_menu.insertAt(testMenu, _menu.IndexOf("VIEW_MENU") + 1);
			return testMenu;
		}

		/// <summary>
		/// The texts shown on the bar or menu that holds the item, a separator as "|".
		/// </summary>
		private static string Shown(ToolStripItem item)
		{
			string shown = "";
			foreach (ToolStripItem entry in item.Owner.Items)
			{
				// Hidden items are skipped, so the string matches what the user sees.
				if (entry.Available)
					shown += entry is ToolStripSeparator ? "| " : entry.Text + " ";
			}
			return shown.Trim();
		}

		[Fact]
		public void ElementsInsertedBeforeOrAfterASeparatorShowAtTheIndexAsked()
		{
			// The separator lets the inserts below be checked next to it.
			_menu.Append(_menu.CreateSeparator(OWNER));
			IParentMenuItem testMenu = _menu.CreateParentMenuItem("&Test", OWNER, "TEST_MENU");
			_menu.Append(testMenu);
			// TEST_MENU's index puts Before in its place and pushes Test one to the right.
			_menu.insertAt(_menu.CreateParentMenuItem("&Before", OWNER, "TEST_BEFORE_MENU"), _menu.IndexOf("TEST_MENU"));
			_menu.insertAt(_menu.CreateParentMenuItem("&Last", OWNER, "TEST_LAST_MENU"), _menu.Count);
			int count = _menu.Count;
			// A duplicate ID throws and leaves Count unchanged.
			Assert.Throws<ArgumentException>(() => _menu.Append(_menu.CreateParentMenuItem("Again", OWNER, "TEST_MENU")));
			Assert.Equal(count, _menu.Count);
			Assert.EndsWith("| &Before &Test &Last", Shown(ScreenUser.Find(_shell, "Test")));

			testMenu.Append(_menu.CreateMenuItem("A", "TEST_RUN", OWNER, "TEST_A"));
			testMenu.Append(_menu.CreateSeparator(OWNER));
			testMenu.Append(_menu.CreateMenuItem("B", "TEST_RUN", OWNER, "TEST_B"));
			// On A | B, X at 0 gives X A | B, then Y at 3 lands after the separator: X A | Y B.
			testMenu.insertAt(_menu.CreateMenuItem("X", "TEST_RUN", OWNER, "TEST_X"), 0);
			testMenu.insertAt(_menu.CreateMenuItem("Y", "TEST_RUN", OWNER, "TEST_Y"), 3);
			// insertAt refuses a duplicate ID just like Append.
			Assert.Throws<ArgumentException>(() => testMenu.insertAt(_menu.CreateMenuItem("Dup", "TEST_RUN", OWNER, "TEST_A"), 1));
			// Five elements, the separator counted.
			Assert.Equal(5, testMenu.Count);
			Assert.Equal("X A | Y B", Shown(ScreenUser.Find(_shell, "Test", "A")));

			ShellToolBar toolBar = new ShellToolBar("Testing", "TEST_TOOLBAR", OWNER, _shell.BarManager, _shell);
			toolBar.Append(toolBar.CreateButton(-1, "Tool A", "TEST_RUN", OWNER, "TEST_TOOL_A"));
			toolBar.Append(toolBar.CreateSeparator(OWNER));
			toolBar.Append(toolBar.CreateButton(-1, "Tool B", "TEST_RUN", OWNER, "TEST_TOOL_B"));
			toolBar.Append(toolBar.CreateButton(-1, "Tool C", "TEST_RUN", OWNER, "TEST_TOOL_C"));
			// On A | B C, X at 2 gives A | X B C, then Y at 4 gives A | X B Y C.
			toolBar.insertAt(toolBar.CreateButton(-1, "Tool X", "TEST_RUN", OWNER, "TEST_TOOL_X"), 2);
			toolBar.insertAt(toolBar.CreateButton(-1, "Tool Y", "TEST_RUN", OWNER, "TEST_TOOL_Y"), 4);
			toolBar.Activate();
			toolBar.Visible = true;
			try
			{
				Assert.Equal("Tool A | Tool X Tool B Tool Y Tool C", Shown(ScreenUser.Find(_shell, "Tool A")));
			}
			finally
			{
				// In finally so the test toolbar never stays on the shared shell.
				toolBar.DeActivate();
			}
		}

		[Fact]
		public void ItemRemovedFromOneSubmenuShowsAndSendsItsMessageInAnother()
		{
			IParentMenuItem testMenu = AddTestMenu();
			IParentMenuItem other = _menu.CreateParentMenuItem("&Other", OWNER, "TEST_OTHER_MENU");
			testMenu.Append(other);
			IMenuItem move = _menu.CreateMenuItem("&Move", "TEST_RUN", OWNER, "TEST_MOVE_MENU");
			testMenu.Append(move);
			Listen("TEST_RUN");

			// Removed, then appended to another submenu; clicking it there must still send
			// TEST_RUN with the item as attachment.
			testMenu.RemoveAt(testMenu.IndexOf("TEST_MOVE_MENU"));
			other.Append(move);
			ScreenUser.Click(_shell, "Test", "Other", "Move");

			Assert.Equal(new object[] { move }, _received.ToArray());
		}

		[Fact]
		public void ListItemWithMarkupInCaptionAndTagSendsThemInItsMessage()
		{
			IParentMenuItem testMenu = AddTestMenu();
			IMenuListItem list = _menu.CreateMenuListItem("List", "TEST_EXPAND", "TEST_LIST", OWNER, "TEST_LIST_MENU");
			// Caption and extended data hold & and <, which must survive the message XML and read
			// back unchanged.
			list.AddListItem("&Notes <new>", false, "a&b<c");
			testMenu.Append(list);
			string sent = null;
			MessageTargetDelegator target = new MessageTargetDelegator("TEST_LIST");
			target.MessageRecieved += delegate(string message, object attachment) { sent = message; };
			_shell.LocalMessageBoard.TargetCache.AddRunningTarget("TEST_LIST", target);

			// The path is given without the & marker, as with Test for &Test.
			ScreenUser.Click(_shell, "Test", "Notes <new>");

			XmlDocument document = new XmlDocument();
			document.LoadXml(sent);
			XmlElement data = (XmlElement)document.DocumentElement.FirstChild;
			Assert.Equal("&Notes <new>", data.GetAttribute("Text"));
			Assert.Equal("a&b<c", data.GetAttribute("ExtendedData"));
		}

		[Fact]
		public void ElementsAreFoundByIdAnywhereAndIdsStayUniqueUntilRemoved()
		{
			IParentMenuItem testMenu = AddTestMenu();
			testMenu.Append(_menu.CreateMenuItem("A", "TEST_RUN", OWNER, "TEST_A"));
			testMenu.insertAt(_menu.CreateMenuItem("B", "TEST_RUN", OWNER, "TEST_B"), 0);

			// B inserted at 0 pushes A to 1.
			Assert.Equal(1, testMenu.IndexOf("TEST_A"));
			Assert.Same(testMenu.Item(0), _menu.GetMenuItem("TEST_B"));
			Assert.Throws<ArgumentException>(() => testMenu.Append(_menu.CreateMenuItem("A again", "TEST_RUN", OWNER, "TEST_A")));
			// After removal the ID is free again, and the new B is appended after A.
			testMenu.Remove("TEST_B");
			testMenu.Append(_menu.CreateMenuItem("B again", "TEST_RUN", OWNER, "TEST_B"));
			Assert.Equal(1, testMenu.IndexOf("TEST_B"));

			// Removing the parent also frees its children's IDs, so TEST_A is no longer found and
			// can be added again.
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
			// Three belongs to owner Other, so SetVisibleByOwner(OWNER, false) leaves it shown.
			toolBar.Append(toolBar.CreateButton(-1, "Three", "TEST_RUN", "Other", "TEST_THREE"));
			toolBar.insertAt(toolBar.CreateButton(-1, "Two", "TEST_RUN", OWNER, "TEST_TWO"), 1);
			toolBar.Activate();
			toolBar.Visible = true;
			Listen("TEST_RUN");
			try
			{
				Assert.Equal(1, toolBar.IndexOf("TEST_TWO"));
				ScreenUser.Click(_shell, "Two");
				// One click, one message.
				Assert.Single(_received);

				toolBar.SetVisibleByOwner(OWNER, false);
				Assert.Null(ScreenUser.Find(_shell, "One"));
				Assert.NotNull(ScreenUser.Find(_shell, "Three"));

				toolBar.Remove("TEST_THREE");
				Assert.Null(ScreenUser.Find(_shell, "Three"));
				// After Remove the ID is unknown, and IndexOf throws rather than returning -1.
				Assert.Throws<ArgumentException>(() => toolBar.IndexOf("TEST_THREE"));
			}
			finally
			{
				toolBar.DeActivate();
			}
		}
	}
}
