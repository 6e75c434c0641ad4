using System;
using System.Windows.Forms;
using Sage.Configuration;
using Sage.UI.Catalog;
using Sage.UI.Themes;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Lets the user select a task from the application's catalog.
	/// </summary>
	public class SelectTaskForm : Form
	{
		#region Data Members

		private IAppShell _appshell;

		/// <summary>
		/// Read through SelectedTask once ShowDialog returns OK; stays null until a task is chosen.
		/// </summary>
		private ITask _selectedTask;

		private System.Windows.Forms.Button _okBtn;
		private System.Windows.Forms.Button _cancelBtn;
		private Catalog _catalog;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		
        #endregion ( Data Members )

        #region Public Constructor

        /// <summary>
        /// Initializes a new instance of the SelectTaskForm class.
        /// </summary>
        /// <param name="appshell">IAppShell interface</param>
        public SelectTaskForm( IAppShell appshell )
		{
			InitializeComponent();

			_appshell = appshell;
		}

        #endregion ( Public Constructor )


        #region Protected Methods

        /// <summary>
        /// Disposes of unmanaged and managed resources associated with the form.
        /// </summary>
        /// <param name="disposing">true to dispose of both unmanaged and managed resource; false to dispose of just the unmanaged resources.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        } // Dispose(bool)

        #endregion ( Protected Methods )

        #region Public Properties

        /// <summary>
        /// Gets the task selected by the user.
        /// </summary>
        /// <value>Task selected by the user.</value>
        public ITask SelectedTask
        {
            get
            {
                return _selectedTask;
            } // get
        } // SelectedTask :  ITask

        #endregion ( Public Properties )

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectTaskForm));
			this._okBtn = new System.Windows.Forms.Button();
			this._cancelBtn = new System.Windows.Forms.Button();
			this._catalog = new Catalog();
			this.SuspendLayout();
			resources.ApplyResources(this._okBtn, "_okBtn");
			this._okBtn.BackColor = System.Drawing.Color.Transparent;
			this._okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._okBtn.Name = "_okBtn";
			this._okBtn.UseVisualStyleBackColor = false;
			resources.ApplyResources(this._cancelBtn, "_cancelBtn");
			this._cancelBtn.BackColor = System.Drawing.Color.Transparent;
			this._cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelBtn.Name = "_cancelBtn";
			this._cancelBtn.UseVisualStyleBackColor = false;
			resources.ApplyResources(this._catalog, "_catalog");
			this._catalog.DisplayName = "Catalog";
			this._catalog.ImageList = null;
			this._catalog.Name = "_catalog";
			resources.ApplyResources(this, "$this");
			this.CancelButton = this._cancelBtn;
			this.Controls.Add(this._catalog);
			this.Controls.Add(this._cancelBtn);
			this.Controls.Add(this._okBtn);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectTaskForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.SelectTaskForm_Load);
			this.ResumeLayout(false);
		} // InitializeComponent()

		#endregion

        #region Form Event Handlers

        /// <summary>
        /// Adjusts the layout of the form and initializes the Catalog.
        /// </summary>
        /// <param name="sender"> The SelectTaskForm object</param>
        /// <param name="arguments">An EventArgs object.</param>
        private void SelectTaskForm_Load(object sender,System.EventArgs arguments)
		{
			// Load needs a non-null shell from the constructor, because the theme, the catalog and
			// the title all read from it.
			ApplyTheme();

            //	Setup the Catalog.
            _catalog.Initialize(_appshell);
			// The shell must also implement IShellHost to supply the image list; the cast throws
			// InvalidCastException otherwise.
			_catalog.ImageList = ((IShellHost)_appshell).SmallAppImages;
			_catalog.UseAddTaskContextMenu = false;
			// Running a task in the catalog is treated as choosing it; see OnTaskSelected.
			_catalog.ExecuteTask += new Sage.UI.Catalog.ExecuteTaskHandler(OnTaskSelected);
			_catalog.SelectionChanged += new System.Windows.Forms.TreeViewEventHandler(OnTaskSelectionChanged);
			// The title comes from the SelectFromFormat string, with the CatalogName property as
			// argument {0}.
			Text = String.Format(Strings.SelectFromFormat, _appshell.ApplicationInfo.GetPropertyValue("CatalogName"));

		} // SelectTaskForm_Load(object,EventArgs)

        #endregion ( Form Event Handlers )


        #region Private Methods

        #region Control Layout Methods

        private void ApplyTheme()
        {
            ITheme theme = _appshell.Theme;

            if (theme != null)
            {
                DialogTheme dialogTheme = new DialogTheme(theme);

                BackColor = dialogTheme.BackColor;
                ForeColor = dialogTheme.ForeColor;
                // The parse ignores case. A ButtonStyle that is not a FlatStyle member throws
                // ArgumentException.
                System.Windows.Forms.FlatStyle style = (System.Windows.Forms.FlatStyle)System.Enum.Parse(
                        typeof(System.Windows.Forms.FlatStyle), dialogTheme.ButtonStyle, true);
                _okBtn.FlatStyle = style;
                _cancelBtn.FlatStyle = style;
            } // if
        } // ApplyTheme()

        #endregion ( Control Layout Methods )

        #endregion ( Private Methods )


        #region Public Event Handlers

        /// <summary>
        /// Handles the Catalog ExecuteTask event by passing the ITask in the
        /// sender parameter to the SelectedTask Property.
        /// </summary>
        /// <param name="sender">ITask being executed by the Catalog.</param>
        /// <param name="arguments">A CancelEventArgs object.</param>
        private void OnTaskSelected(object sender, System.ComponentModel.CancelEventArgs arguments)
		{
			// Cancelling stops the catalog from running the task, so the event only ends the
			// dialog. If sender is not an ITask, SelectedTask is null while the result is still
			// OK.
			arguments.Cancel = true;
			_selectedTask = sender as ITask;
			DialogResult = DialogResult.OK;
			Close();
		} // OnTaskSelected(object sender, CancelEventArgs arguments)

        /// <summary>
        /// Handles the Catalog SelectionChanged event by enabling/disabling
        /// the OK button if the selected node is null or contains an ITask
        /// object.  The Enabled state of the OK button will be set to false if the selected
        /// node is null or does not contain an ITask object.  If the selected node contains
        /// an object that implements the ITask interface the Enabled state of the OK button
        /// will be set to True and the ITask in the node will be set to the _selectedTask member.
        /// </summary>
        /// <param name="sender">The Catalog object.</param>
        /// <param name="arguments">A TreeViewEventArgs object.</param>
        private void OnTaskSelectionChanged(object sender, System.Windows.Forms.TreeViewEventArgs arguments)
		{
			// OK is enabled only for a node whose Tag is an ITask. A null node leaves it disabled.
			_okBtn.Enabled = ( arguments.Node != null && arguments.Node.Tag is ITask );
			if ( _okBtn.Enabled )
			{
				// The Tag is already known to be an ITask here, so the as-cast cannot yield null.
				_selectedTask = arguments.Node.Tag as ITask;
			}
		} // OnTaskSelectionChanged(object sender, TreeViewEventArgs arguments)

        #endregion ( Public Event Handlers )

	} // SelectTaskForm
} // Sage.UI.AppShell
