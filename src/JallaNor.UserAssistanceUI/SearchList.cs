using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using JallaNor.UserAssistanceUI.UIComponents;
using JallaNor.Core;

namespace JallaNor.UserAssistanceUI
{   
    public class SearchList : UserControl, IView
    {
        #region Events

        /// <summary>Represents the method that will handle the SearchList Clicked event.</summary>
        public delegate void SearchListViewEventHandler(object sender, EventArgs e);

        /// <summary>This event occurs when an SearchList is clicked.</summary>
        public event SearchListViewEventHandler SearchListClickedEvent;

        /// <summary>This event occurs when a Full-Text search needs to be performed.</summary>
        public event FTSearchEventHandler FTSearch;

        private bool ascSort;

        /// <summary>This event occurs when a search result is selected.</summary>
        public event HitSelectedEventHandler HitSelected;

        #endregion

        #region Methods

        // saves last selected url
        private string _url = string.Empty;

        // saves last selected title
        private string _title = string.Empty;

        /// <summary>Constructor, initializes the SearchList control.</summary>
        public SearchList()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // In a ListView, HotTracking also turns on single-click activation and hover
            // selection, so ItemActivate fires on a single click.
            searchLst.HotTracking = true;
        }

        public void PopulateWithValues(bool bIndex)
        {
            // With a null list, an index search leaves the current rows untouched.
            if (_items != null)
            {
                if (bIndex)
                {
                    searchLst.Items.Clear();

                    // Every element must be an IndexTopic, or the foreach cast throws.
                    foreach (IndexTopic oITopic in _items)
                    {
                        ListViewItem lsItem = new ListViewItem(oITopic.Title);
                        lsItem.Tag = oITopic;
                        lsItem.ForeColor = Color.Blue;
                        lsItem.ImageIndex = 0;
                        lsItem.SubItems.Add(oITopic.AppFileName);
                        searchLst.Items.Add(lsItem);
                    }
                    //Add the Click to broaden the search result setect for indexed items
                    ListViewItem broadenLsItem = new ListViewItem();
                    broadenLsItem.Text = Strings.ClickToBroadenSearchResults;
                    // The Tag stays the fixed English phrase so the activation handlers can match
                    // it whatever the displayed text is.
                    broadenLsItem.Tag = "Click to broaden search results";
                    broadenLsItem.ForeColor = Color.Blue;//Select the color as Blue by default.
                    searchLst.Items.Add(broadenLsItem);
                }
            }
            //Add the Click to broaden the search result item when there is no index search
            if (!bIndex)
            {
                // Without an index search the list holds only the broaden row.
                searchLst.Items.Clear();
                ListViewItem fullListItem = new ListViewItem();
                fullListItem.Text = Strings.ClickToBroadenSearchResults;
                fullListItem.Tag = "Click to broaden search results";
                fullListItem.ForeColor = Color.Blue; //Select the color as Blue by default.
                searchLst.Items.Add(fullListItem);
            }
        }
        // Items property, stores the list of IndexTopics shown by an index search.
        public System.Collections.ArrayList Items
        {
            get { return _items; }
            set { _items = value; }
        }

        /// <summary>
        /// Clears the selected items in the searchlist
        /// </summary>
        public void ClearItems()
        {
            searchLst.Items.Clear();
        }
        
        /// <summary>Stores the last URL that user has selected from the SearchListView, so later on
        /// listener reads this property to know what to push in he three panes.</summary>
        public string SelectedUrl
        {
            get { return _url; }
        }
        /// <summary>Stores the last title that user has selected from the SearchListView</summary>
        public string SelectedTitle
        {
            get { return _title; }
        }

        [CLSCompliant(false)]
        public System.Collections.ArrayList _items = null;
        #endregion

        #region IView Interface Implementation

        /// <summary>
        /// ControlId of the unique panel
        /// <para>Values: 0 - Main Panel, LibraryCatalog 1 - ToC Panel, 2 - List of Topics, 3 - Tabs, 4 - Topcis, 5 - ViewLiner, 6 - ColorMap, 7 - Layout</para>
        /// </summary>
        public int ControlId
        {
            // 2 is the "List of Topics" panel; setters on these members ignore the value.
            get { return 2; }
            set { return; }
        }
        /// <summary>Name of the View, its the same as the Model name for that view.</summary>
        public string ViewName
        {
            get { return "searchList"; }
            set { return; }
        }

        /// <summary>Initial orientation of the view.</summary>
        public bool Orientation
        {
            get { return true; }
            set { return; }
        }
        /// <summary>Visible for the view, only really used on OrientationMenu.</summary>
        bool IView.Visible
        {
            get { return true; }
            set { return; }
        }

        #endregion
        public bool FullTextFlg = false;
        private void OnSearchListColumnClick(object sender, ColumnClickEventArgs e)
        {
            string sortString = "Title " + (ascSort ? "ASC" : "DESC");
            // Column 0 and any unlisted column fall back to sorting by Title.
            if (e.Column == 1)
            {
                sortString = "Location " + (ascSort ? "ASC" : "DESC");
            }
            if (e.Column == 2)
            {
                sortString = "Rating " + (ascSort  ? "ASC" : "DESC");
            }
            // One flag is shared by all columns and flips after each click. The first click sorts
            // descending (flag starts false), the next ascending, even when the column changes.
            ascSort = !ascSort;

            if (_hits != null)
            {
                // SetResults reads rows through DefaultView, so the new sort order is what gets
                // redrawn.
                _hits.DefaultView.Sort = sortString;
                SetResults(_hits);
            }
        }

        /// <summary>Raises the FTSearch event.</summary>
        /// <param name="e">Search to be executed.</param>
        protected virtual void OnFTSearch(SearchEventArgs e)
        {
            if (FTSearch != null) FTSearch(this, e);
        }          

        /// <summary>Handles the HitSelected event.</summary>
        /// <param name="e">Hit selected.</param>
        protected virtual void OnHitSelected(HitEventArgs e)
        {
            HitSelected?.Invoke(this, e);
        }          

        private void OnDoubleClick(object sender, EventArgs e)
        {
            // With nothing selected, or with one-click activation, where OnItemActivate has
            // already handled the click, double-clicking does nothing.
            if (searchLst.SelectedItems.Count == 0 || searchLst.Activation == ItemActivation.OneClick)
            {
                return;
            }
            if (FullTextFlg && searchLst.SelectedItems[0].Tag is HitEventArgs)
            {
                OnHitSelected((HitEventArgs)searchLst.SelectedItems[0].Tag);
                return;
            }
            // The broaden row is recognised by its fixed Tag, not by its Text, which may be
            // localised. Any other Tag on this path must be an IndexTopic, or the cast below
            // throws.
            if (searchLst.SelectedItems[0].Tag.Equals("Click to broaden search results"))
            {
                // From now on both handlers raise HitSelected for the full-text hit rows that
                // the listener puts in the list.
                FullTextFlg = true;
                SearchListClickedEvent?.Invoke(sender, e);
                return;
            }
   
            if (searchLst.SelectedItems.Count > 0)
            {
                // Stored before the event is raised because the listener reads SelectedUrl and
                // SelectedTitle in its handler.
                _url = ((IndexTopic)searchLst.SelectedItems[0].Tag).URL;
                _title = ((IndexTopic)searchLst.SelectedItems[0].Tag).Title;

                //SendSearchListViewEvent
                SearchListClickedEvent?.Invoke(sender, e);  
            }          
        }

        DataTable _hits = null;
        public bool SetResults(DataTable hits)
        {   
            bool foundSearch = false;
            _hits = hits;
            // On a null or empty result the list is left as it was and false is returned. The
            // table is still kept, and a later column click re-sorts it.
            if (_hits != null && _hits.DefaultView.Count > 0)
            {
                searchLst.Items.Clear();

                for (int i = 0; i < _hits.DefaultView.Count; i++)
                {
                    // The table must have Title, Location, URL and Rating columns.
                    ListViewItem lsItem = new ListViewItem(_hits.DefaultView[i].Row["Title"].ToString());
                    lsItem.ForeColor = Color.Blue;
                    // Only the file name of the location is shown; the full location travels in
                    // the Tag.
                    string AppFile = IndexTopic.GetAppFileName(_hits.DefaultView[i].Row["Location"].ToString());
                    lsItem.SubItems.Add(AppFile);
                    lsItem.SubItems.Add(_hits.DefaultView[i].Row["Rating"].ToString());
                    // Rating must hold a boxed double; unboxing DBNull or any other numeric type
                    // throws.
                    lsItem.Tag = new HitEventArgs(_hits.DefaultView[i].Row["Title"].ToString(), _hits.DefaultView[i].Row["URL"].ToString(), _hits.DefaultView[i].Row["Location"].ToString(), (double)(_hits.DefaultView[i].Row["Rating"]));
                    lsItem.ImageIndex = 0;
                    searchLst.Items.Add(lsItem);
                }
                foundSearch= true;
            }
            else
                foundSearch= false;
            return foundSearch;
        }
        private void OnItemActivate(object sender, EventArgs e)
        {
            // The wait cursor is restored on each return path below.
            Cursor.Current = Cursors.WaitCursor;
            // In full-text mode a hit row raises HitSelected; rows left from the index search,
            // such as the broaden row after a full-text search that found nothing, go on below.
            if (FullTextFlg && searchLst.SelectedItems[0].Tag is HitEventArgs)
            {
                OnHitSelected((HitEventArgs)searchLst.SelectedItems[0].Tag);
                Cursor.Current = Cursors.Default;
                return;
            }
            if (searchLst.SelectedItems[0].Tag.Equals("Click to broaden search results"))
            {
                FullTextFlg = true;
                SearchListClickedEvent?.Invoke(sender, e);
                Cursor.Current = Cursors.Default;
                return;
            }
   
            if (searchLst.SelectedItems.Count > 0)
            {
                _url = ((IndexTopic)searchLst.SelectedItems[0].Tag).URL;
                _title = ((IndexTopic)searchLst.SelectedItems[0].Tag).Title;

                //SendSearchListViewEvent
                SearchListClickedEvent?.Invoke(sender, e);  
            }          
            Cursor.Current = Cursors.Default;
        }

        private void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            // Marks Enter as handled so no further key processing occurs for it.
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
            }
        }

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private IContainer components = null;
        private ListView searchLst;
        private ColumnHeader Title;
        private ColumnHeader location;
        private ColumnHeader rating;

        private void InitializeComponent()
        {
            this.searchLst = new ListView();
            this.Title = new ColumnHeader();
            this.location = new ColumnHeader();
            this.rating = new ColumnHeader();
            this.SuspendLayout();
            // 
            // searchLst
            // 
            this.searchLst.BackColor = Color.White;
            this.searchLst.Columns.AddRange(new ColumnHeader[] {
            this.Title,
            this.location,
            this.rating});
            this.searchLst.Dock = DockStyle.Fill;
            this.searchLst.Location = new Point(0, 0);
            this.searchLst.Name = "searchLst";
            this.searchLst.Size = new Size(150, 150);
            this.searchLst.TabIndex = 0;
            this.searchLst.UseCompatibleStateImageBehavior = false;
            this.searchLst.View = View.Details;
            this.searchLst.ItemActivate += new EventHandler(this.OnItemActivate);
            this.searchLst.DoubleClick += new EventHandler(this.OnDoubleClick);
            this.searchLst.ColumnClick += new ColumnClickEventHandler(this.OnSearchListColumnClick);
            // 
            // Title
            // 
            this.Title.Text = Strings.Title;
            this.Title.Width = 250;
            // 
            // location
            // 
            this.location.Text = Strings.Location;
            this.location.Width = 160;
            // 
            // rating
            // 
            this.rating.Text = Strings.Rating;
            // 
            // SearchList
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.searchLst);
            this.Name = "SearchList";
            this.KeyPress += new KeyPressEventHandler(this.OnKeyPress);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
