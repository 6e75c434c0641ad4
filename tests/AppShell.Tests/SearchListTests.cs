/*
 * Drives a SearchList on its own, outside the shell. The constructor takes its first child control
 * as the inner ListView, and the tests fill the list either with index topics or with a full-text
 * DataTable. They raise the ListView's protected OnItemActivate and OnColumnClick by reflection in
 * place of a user's click. The checks cover the rows shown, the broaden row that follows index
 * results, column sorting, and the events, URL and title a click yields.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JallaNor.UserAssistanceUI;
using JallaNor.UserAssistanceUI.UIComponents;
using Xunit;

namespace AppShell.Tests
{
	public class SearchListTests : IDisposable
	{
		private readonly SearchList _search = new SearchList();
		private readonly ListView _list;

		public SearchListTests()
		{
			_list = (ListView)_search.Controls[0];
			// Mono's ListView keeps a selection only once its handle exists.
			_search.CreateControl();
		}

		public void Dispose()
		{
			_search.Dispose();
		}

		private string[] Row(int index)
		{
			ListViewItem item = _list.Items[index];
			string[] texts = new string[item.SubItems.Count];
			for (int i = 0; i < texts.Length; i++)
				texts[i] = item.SubItems[i].Text;
			return texts;
		}

		// A one-click activation, as the ListView raises it.
		private void Activate(int index)
		{
			_list.Items[index].Selected = true;
			// The item is selected before the activation is raised, so the activation has a
			// selection to act on.
			typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_list, new object[] { EventArgs.Empty });
		}

		private void ClickColumn(int column)
		{
			typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_list, new object[] { new ColumnClickEventArgs(column) });
		}

		private void ShowIndexTopics()
		{
			_search.Items = new System.Collections.ArrayList {
				new IndexTopic("Install", "help://install", @"C:\Help\setup.chm"),
				new IndexTopic("Print", "help://print", "docs/print.htm") };
			// With true the topics are listed followed by the broaden row; with false only the
			// broaden row is left.
			_search.PopulateWithValues(true);
		}

		private static DataTable Hits()
		{
			DataTable hits = new DataTable();
			hits.Columns.Add("Title");
			hits.Columns.Add("Location");
			hits.Columns.Add("URL");
			hits.Columns.Add("Rating", typeof(double));
			// The rows are out of order on every column, so each sort shows.
			hits.Rows.Add("Backup", "b/zeta.htm", "help://backup", 0.5);
			hits.Rows.Add("Archive", "a/alpha.htm", "help://archive", 0.2);
			hits.Rows.Add("Close", "c/mid.htm", "help://close", 0.9);
			return hits;
		}

		[Fact]
		public void IndexSearchListsTopicsAndTheBroadenRow()
		{
			ShowIndexTopics();
			Assert.Equal(new[] { "Install", "setup.chm" }, Row(0));
			Assert.Equal(new[] { "Print", "print.htm" }, Row(1));
			Assert.Equal("Click to broaden search results", _list.Items[2].Text);

			_search.PopulateWithValues(false);
			Assert.Equal("Click to broaden search results", Assert.Single(_list.Items.Cast<ListViewItem>()).Text);
		}

		[Fact]
		public void FullTextResultsShowTitleLocationRatingAndSortByEachColumn()
		{
			Assert.True(_search.SetResults(Hits()));
			Assert.Equal(new[] { "Title", "Location", "Rating" }, new[] { _list.Columns[0].Text, _list.Columns[1].Text, _list.Columns[2].Text });
			Assert.Equal(new[] { "Backup", "zeta.htm", "0.5" }, Row(0));

			// Column 0 sorts titles Z to A. Column 1 sorts by the full Location (a/, b/, c/), not
			// by the file name shown, which would put Close before Backup. Column 2 puts the
			// highest rating first.
			ClickColumn(0);
			Assert.Equal(new[] { "Close", "Backup", "Archive" }, new[] { Row(0)[0], Row(1)[0], Row(2)[0] });
			ClickColumn(1);
			Assert.Equal(new[] { "Archive", "Backup", "Close" }, new[] { Row(0)[0], Row(1)[0], Row(2)[0] });
			ClickColumn(2);
			Assert.Equal(new[] { "Close", "Backup", "Archive" }, new[] { Row(0)[0], Row(1)[0], Row(2)[0] });
		}

		[Fact]
		public void ClickOnATopicRaisesTheEventWithItsUrl()
		{
			ShowIndexTopics();
			string url = null;
			_search.SearchListClickedEvent += delegate { url = _search.SelectedUrl; };
			Activate(1);
			Assert.Equal("help://print", url);
			Assert.Equal("Print", _search.SelectedTitle);
		}

		[Fact]
		public void BroadenRowTurnsToFullTextWhereAClickSelectsTheHit()
		{
			ShowIndexTopics();
			int broadened = 0;
			_search.SearchListClickedEvent += delegate { broadened++; };
			Activate(2);
			Assert.True(_search.FullTextFlg);

			// A full-text search that finds nothing leaves the broaden row, which searches again.
			Assert.False(_search.SetResults(Hits().Clone()));
			Activate(2);
			// One count for the first broaden click and one for the click after the empty search.
			Assert.Equal(2, broadened);

			_search.SetResults(Hits());
			HitEventArgs hit = null;
			_search.HitSelected += (sender, e) => hit = e;
			Activate(1);
			// Results keep table order until a column is clicked, so row 1 is Archive, and
			// HitSelected carries its URL.
			Assert.Equal("help://archive", hit.URL);
		}
	}
}
