/*
 * Dialog that lets the user choose a task type, pick a task through that type's factory, name it
 * and add it to a group of the shell's task bar. On load it fills the group list from the task
 * bar, restores the last used group index from the shell's global data store, and builds the type
 * list from components listed in a category file, keeping those that implement
 * IUserSelectTaskFactory. A task passed to the constructor or picked through a factory becomes
 * _task, which SetSelectedTask copies into the name box and description. OK renames that reference
 * and adds it to the selected group.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.XPath;
using System.Windows.Forms;
using System.ComponentModel;
using Sage.Configuration;
using Sage.UI.Themes;
using Sage.UI.Controls;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Dialog that adds a task to a group of the task bar.
	/// </summary>
	public class AddTaskForm : System.Windows.Forms.Form {
		private readonly ITaskBar      _taskbar;
		private readonly IShellHost    _appshell;
		/// <summary>
		/// Reference that OK adds; stays null until a task is passed in or picked, and every
		/// OK-enabling check requires it.
		/// </summary>
		private ITaskReference		   _task;
		/// <summary>
		/// True while the name box holds text copied from _task rather than typed, so picking
		/// another task may replace that text.
		/// </summary>
		private bool				   _autoNamed;
		/// <summary>
		/// Type description compared with each factory's TaskTypeDescription on load to choose the
		/// initially selected type.
		/// </summary>
		private string				   _initialSelectedType = String.Empty;

		private System.Windows.Forms.Label _createInLbl;
		private System.Windows.Forms.Label _nameLbl;
		private System.Windows.Forms.TextBox _nameTxt;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button _okBtn;
		private System.Windows.Forms.Button _cancelBtn;
		private System.Windows.Forms.Label _DescriptionLbl;
		private System.Windows.Forms.ToolTip _formTips;
		private System.Windows.Forms.ImageList _iconList;
		private Sage.UI.Controls.ComboBoxEx 	_groupList;
		private System.Windows.Forms.Button 	_newGroupBtn;
		private Sage.UI.Help.HelpProvider _helpProvider;
		private System.Windows.Forms.Label _taskTypeLbl;
		private Sage.UI.Controls.ComboBoxEx _taskTypeList;
		private System.Windows.Forms.Button _selectTaskBtn;
		private System.Windows.Forms.Label _selectTaskLabel;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="appshell">Application Shell</param>
		///
		public AddTaskForm (IShellHost appshell) {
			// Validate Parameters
			this.ValidateAppShell(appshell);
			_appshell = appshell;
			this.ValidateTaskbar(appshell.TaskBar);
			_taskbar = appshell.TaskBar;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Wraps the underlying task in a new TaskReference so the dialog edits its own reference,
		/// not the caller's task.
		/// </summary>
		public AddTaskForm (IShellHost appshell, ITask taskToAdd, string initialSelectedType) : this(appshell){
            // make sure that the task is not a reference already
			ITask task = taskToAdd;
			// Unwraps chained references: a reference to a reference to task T ends at T, so the
			// new TaskReference never nests.
			while (task is ITaskReference) {
				task = ((ITaskReference)(task)).ReferencedTask;
			}

			_task = new TaskReference(task);
			_initialSelectedType = initialSelectedType;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ){
			if( disposing ){
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddTaskForm));
			this._createInLbl = new System.Windows.Forms.Label();
			this._nameLbl = new System.Windows.Forms.Label();
			this._nameTxt = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._DescriptionLbl = new System.Windows.Forms.Label();
			this._iconList = new System.Windows.Forms.ImageList(this.components);
			this._okBtn = new System.Windows.Forms.Button();
			this._cancelBtn = new System.Windows.Forms.Button();
			this._formTips = new System.Windows.Forms.ToolTip(this.components);
			this._groupList = new Sage.UI.Controls.ComboBoxEx();
			this._newGroupBtn = new System.Windows.Forms.Button();
			this._helpProvider = new Sage.UI.Help.HelpProvider(this.components);
			this._taskTypeLbl = new System.Windows.Forms.Label();
			this._taskTypeList = new Sage.UI.Controls.ComboBoxEx();
			this._selectTaskBtn = new System.Windows.Forms.Button();
			this._selectTaskLabel = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _createInLbl
			// 
			resources.ApplyResources(this._createInLbl, "_createInLbl");
			this._createInLbl.BackColor = System.Drawing.Color.Transparent;
			this._helpProvider.SetHelpFile(this._createInLbl, null);
			this._helpProvider.SetHelpPage(this._createInLbl, "AppShell_AddTo(TaskBarName)_AddToGroupList.htm");
			this._createInLbl.Name = "_createInLbl";
			// 
			// _nameLbl
			// 
			resources.ApplyResources(this._nameLbl, "_nameLbl");
			this._nameLbl.BackColor = System.Drawing.Color.Transparent;
			this._helpProvider.SetHelpFile(this._nameLbl, null);
			this._helpProvider.SetHelpPage(this._nameLbl, "AppShell_AddTo(TaskBarName)_NameOf(TaskTypeName)TextBox.htm");
			this._nameLbl.Name = "_nameLbl";
			// 
			// _nameTxt
			// 
			resources.ApplyResources(this._nameTxt, "_nameTxt");
			this._helpProvider.SetHelpFile(this._nameTxt, null);
			this._helpProvider.SetHelpPage(this._nameTxt, "AppShell_AddTo(TaskBarName)_NameOf(TaskTypeName)TextBox.htm");
			this._nameTxt.Name = "_nameTxt";
			this._nameTxt.TextChanged += new System.EventHandler(this._nameTxt_TextChanged);
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.BackColor = System.Drawing.Color.Transparent;
			this.groupBox1.Controls.Add(this._DescriptionLbl);
			this._helpProvider.SetHelpFile(this.groupBox1, null);
			this._helpProvider.SetHelpPage(this.groupBox1, "AppShell_AddTo(TaskBarName)_DescriptionGroupBox.htm");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// _DescriptionLbl
			// 
			resources.ApplyResources(this._DescriptionLbl, "_DescriptionLbl");
			this._helpProvider.SetHelpFile(this._DescriptionLbl, null);
			this._helpProvider.SetHelpPage(this._DescriptionLbl, "AppShell_AddTo(TaskBarName)_DescriptionGroupBox.htm");
			this._DescriptionLbl.Name = "_DescriptionLbl";
			// 
			// _iconList
			// 
			this._iconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_iconList.ImageStream")));
			this._iconList.TransparentColor = System.Drawing.Color.Transparent;
			this._iconList.Images.SetKeyName(0, "");
			this._iconList.Images.SetKeyName(1, "");
			this._iconList.Images.SetKeyName(2, "");
			this._iconList.Images.SetKeyName(3, "");
			// 
			// _okBtn
			// 
			resources.ApplyResources(this._okBtn, "_okBtn");
			this._okBtn.BackColor = System.Drawing.Color.Transparent;
			this._okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._helpProvider.SetHelpFile(this._okBtn, null);
			this._helpProvider.SetHelpPage(this._okBtn, "Common_OKButton.htm");
			this._okBtn.Name = "_okBtn";
			this._okBtn.UseVisualStyleBackColor = false;
			this._okBtn.Click += new System.EventHandler(this._okBtn_Click);
			// 
			// _cancelBtn
			// 
			resources.ApplyResources(this._cancelBtn, "_cancelBtn");
			this._cancelBtn.BackColor = System.Drawing.Color.Transparent;
			this._cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._helpProvider.SetHelpFile(this._cancelBtn, null);
			this._helpProvider.SetHelpPage(this._cancelBtn, "Common_CancelButton.htm");
			this._cancelBtn.Name = "_cancelBtn";
			this._cancelBtn.UseVisualStyleBackColor = false;
			// 
			// _groupList
			// 
			resources.ApplyResources(this._groupList, "_groupList");
			this._groupList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._groupList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._helpProvider.SetHelpFile(this._groupList, null);
			this._helpProvider.SetHelpPage(this._groupList, "AppShell_AddTo(TaskBarName)_AddToGroupList.htm");
			this._groupList.ImageList = this._iconList;
			this._groupList.Name = "_groupList";
			this._groupList.SelectedIndexChanged += new System.EventHandler(this._groupList_SelectedIndexChanged);
			// 
			// _newGroupBtn
			// 
			resources.ApplyResources(this._newGroupBtn, "_newGroupBtn");
			this._newGroupBtn.BackColor = System.Drawing.Color.Transparent;
			this._helpProvider.SetHelpFile(this._newGroupBtn, null);
			this._helpProvider.SetHelpPage(this._newGroupBtn, "AppShell_AddTo(TaskBarName)_NewGroupButton.htm");
			this._newGroupBtn.Name = "_newGroupBtn";
			this._newGroupBtn.UseVisualStyleBackColor = false;
			this._newGroupBtn.Click += new System.EventHandler(this._newGroupBtn_Click);
			// 
			// _helpProvider
			// 
			this._helpProvider.FormHelpFile = null;
			this._helpProvider.FormHelpTopicPage = null;
			this._helpProvider.Parent = null;
			// 
			// _taskTypeLbl
			// 
			this._taskTypeLbl.BackColor = System.Drawing.Color.Transparent;
			this._helpProvider.SetHelpFile(this._taskTypeLbl, null);
			this._helpProvider.SetHelpPage(this._taskTypeLbl, "AppShell_AddTo(TaskBarName)_TypeOf(TaskTypeName).htm");
			resources.ApplyResources(this._taskTypeLbl, "_taskTypeLbl");
			this._taskTypeLbl.Name = "_taskTypeLbl";
			// 
			// _taskTypeList
			// 
			resources.ApplyResources(this._taskTypeList, "_taskTypeList");
			this._taskTypeList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._taskTypeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._helpProvider.SetHelpFile(this._taskTypeList, null);
			this._helpProvider.SetHelpPage(this._taskTypeList, "AppShell_AddTo(TaskBarName)_TypeOf(TaskTypeName).htm");
			this._taskTypeList.ImageList = this._iconList;
			this._taskTypeList.Name = "_taskTypeList";
			this._taskTypeList.Sorted = true;
			// 
			// _selectTaskBtn
			// 
			this._selectTaskBtn.BackColor = System.Drawing.Color.Transparent;
			this._helpProvider.SetHelpFile(this._selectTaskBtn, null);
			this._helpProvider.SetHelpPage(this._selectTaskBtn, "AppShell_AddTo(TaskBarName)_SelectButton.htm");
			resources.ApplyResources(this._selectTaskBtn, "_selectTaskBtn");
			this._selectTaskBtn.Name = "_selectTaskBtn";
			this._selectTaskBtn.UseVisualStyleBackColor = false;
			this._selectTaskBtn.Click += new System.EventHandler(this._selectTaskBtn_Click);
			// 
			// _selectTaskLabel
			// 
			this._helpProvider.SetHelpFile(this._selectTaskLabel, null);
			this._helpProvider.SetHelpPage(this._selectTaskLabel, "AppShell_AddTo(TaskBarName)_SelectButton.htm");
			resources.ApplyResources(this._selectTaskLabel, "_selectTaskLabel");
			this._selectTaskLabel.Name = "_selectTaskLabel";
			// 
			// AddTaskForm
			// 
			this.AcceptButton = this._okBtn;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this._cancelBtn;
			this.Controls.Add(this._selectTaskLabel);
			this.Controls.Add(this._selectTaskBtn);
			this.Controls.Add(this._taskTypeList);
			this.Controls.Add(this._taskTypeLbl);
			this.Controls.Add(this._newGroupBtn);
			this.Controls.Add(this._groupList);
			this.Controls.Add(this._cancelBtn);
			this.Controls.Add(this._okBtn);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this._nameTxt);
			this.Controls.Add(this._nameLbl);
			this.Controls.Add(this._createInLbl);
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddTaskForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.AddTaskForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private void AddTaskForm_Load(object sender, System.EventArgs e) {
			// Apply Theme
			ApplyTheme();

			// Set the maximum characters that can be entered for the task name.
			_nameTxt.MaxLength = TaskBarConstants.MaxTaskNameSize;

			// Fill the Groups ComboBox with the group names in the TaskBar
			foreach (ITaskGroup taskGroup in _taskbar.TaskGroups) {
				_groupList.Items.Add(new ComboBoxExItem(taskGroup.Name, 0));
			}
			// The stored index is used only when it is above zero and below the current group
			// count; for example, a stored 3 with two groups falls back to 0. Setting
			// SelectedIndex fires _groupList_SelectedIndexChanged, which writes the index back to
			// the store.
			if (_groupList.Items.Count > 0) {
				bool selected = false;
				IGlobalDataStore store = _appshell.GlobalDataStore;
				if (store.Contains(this.LastSelectedGroupID())
					&& (int)(store.GetData(this.LastSelectedGroupID())) > 0
					&& (int)(store.GetData(this.LastSelectedGroupID())) < _groupList.Items.Count) {

					_groupList.SelectedIndex = (int)(store.GetData(this.LastSelectedGroupID()));
					selected = true;
				}
				if (selected == false) {
					_groupList.SelectedIndex = 0;
				}
			}

			// Find all the components that can create new Task Items
			string categoryFile = string.Format("{0}\\Categories",
				_appshell.ApplicationInfo.GetPropertyValue("BaseSharedConfigPath")
			);
			// The finder returns an XML string; each //Component node is handed to TypeFactory to
			// build one component.
			string types = Sage.ComponentServices.CategorizedComponentFinder.ComponentsInCategory("EVNONOR_TASK_CREATOR", categoryFile);
			XPathNavigator nav = new XPathDocument(new StringReader(types)).CreateNavigator();
			XPathNodeIterator nodes = nav.Select("//Component");
			ComboBoxExItem itemToSelect = null;
			while(nodes.MoveNext()) {
				try {
					// Any exception while creating or initializing a component skips just that
					// component, and the loop continues with the next node.
					object component = Sage.Activation.TypeFactory.CreateObject(nodes);
					if (component is IUserSelectTaskFactory) {
						IUserSelectTaskFactory taskFactory = (IUserSelectTaskFactory)component;
						taskFactory.Initialize(_appshell);
						// The factory's icon is appended, so Count - 1 is its image index; group
						// items all use image 0.
						_iconList.Images.Add(System.Drawing.Icon.FromHandle(taskFactory.TaskIcon));
						ComboBoxExItem item = new ComboBoxExItem(taskFactory.TaskTypeDescription, _iconList.Images.Count - 1);
						item.Tag = taskFactory;
						// The list is sorted, so a later Add can move this item; the item itself,
						// not its index now, is kept for selection.
						_taskTypeList.Items.Add(item);
						// The item is remembered rather than its index because the sorted list can
						// reorder it as more items are added.
						if (taskFactory.TaskTypeDescription == _initialSelectedType) {
	                        itemToSelect = item;
						}
					}
				} catch (Exception) {}
			}
			// With no factories the select button is disabled, since its handler reads the
			// selected item's Tag.
			if (_taskTypeList.Items.Count > 0) {
				_taskTypeList.SelectedIndex = itemToSelect != null ? _taskTypeList.Items.IndexOf(itemToSelect) : 0;
			} else {
				_selectTaskBtn.Enabled = false;
			}
			// Set the tool tip text and default values.
			_formTips.SetToolTip(_groupList, Strings.SelectGroupForTaskThe);

			// Fills the name and description when a task came through the constructor.
			SetSelectedTask();

			// If the form is resized, the horizontal size can not be less than the initial horizontal size.
			// Set the Maximum and Minimum values to the sizes on the Load event.
			System.Drawing.Size size = this.Size;
			// Width may grow up to 5000 while the height stays at the load height; the load size
			// is the minimum.
			this.MaximumSize = new System.Drawing.Size(5000, size.Height);
			this.MinimumSize = size;

			// This form might have been spawned for any taskbar
			this.Text = String.Format(Strings.AddToFormat, _appshell.ApplicationInfo.GetPropertyValue("TaskBarName"));
			StringBuilder taskType = new StringBuilder((string)_appshell.ApplicationInfo.GetPropertyValue("TaskTypeName"));
			// Lowercases the first letter so the name reads inside sentences, e.g. "Report"
			// becomes "report".
			taskType[0] = Char.ToLower(taskType[0]);
			_taskTypeLbl.Text = String.Format(Strings.SelectATypeOfFormat, taskType.ToString());
			_selectTaskLabel.Text = String.Format(Strings.SelectAFormat, taskType.ToString());
			groupBox1.Text = String.Format(Strings.DescriptionOfFormat, taskType.ToString());
			if (_task != null) {
				_DescriptionLbl.Text = _task.TypeDescription;
			} else {
				_DescriptionLbl.Text = String.Format(Strings.NoSelectedFormat, taskType.ToString());
			}
			_nameLbl.Text = String.Format(Strings.TypeANameForTheFormat, taskType.ToString());
			_createInLbl.Text = String.Format(Strings.SelectAGroupInWhichToPlaceFormat, taskType.ToString());

			// Set up context sensitive help for the form.
			_helpProvider.Parent = this;
				// Get the basic help file name
			string basicHelpFileName = (string)_appshell.ApplicationInfo.GetPropertyValue("HelpFile");
				// Get the qualified help file name.
			string qualifiedHelpFileName = Path.Combine(ConfigLocator.ResourceFolder, basicHelpFileName);
			// Help topics for each control are set in InitializeComponent; only the file path is
			// resolved here.
			_helpProvider.FormHelpFile = qualifiedHelpFileName;
		}

		/// <summary>
		/// Prefixing the shell ID keeps one last-group entry per shell, e.g. ID "Main" gives
		/// "MainLastAddToGroup".
		/// </summary>
		private string LastSelectedGroupID() {
			return String.Format("{0}LastAddToGroup", _appshell.ID);
		}

		#region Event Methods
		/// <summary>
		/// OK needs a name, a task and at least one group.
		/// </summary>
		private void _nameTxt_TextChanged(object sender, System.EventArgs e) {
			// Disable OK button is either Group is blank or the _task doesn't exist.
			_okBtn.Enabled = _nameTxt.Text.Length > 0 && _task != null && _groupList.Items.Count > 0;
			// Typing marks the name as the user's own, so a later task selection will not
			// overwrite it.
			_autoNamed = false;
		}

		/// <summary>
		/// Tag was set to the factory when the type list was filled on load.
		/// </summary>
		private void _selectTaskBtn_Click(object sender, System.EventArgs e) {
			// The Tag property should hold the IUserSelectTaskFactory interface of our object.
			this.SelectTask((IUserSelectTaskFactory)((ComboBoxExItem)_taskTypeList.SelectedItem).Tag);
		}

		private void SelectTask(IUserSelectTaskFactory taskCreator) {
			try {
				// A null result leaves the previous task in place; any exception from the factory
				// or the cast is swallowed and the dialog is unchanged.
				ITaskReference task = (ITaskReference)taskCreator.SelectTask(this.Handle);
				if (task != null) {
					_task = task;
					this.SetSelectedTask();
				}
			} catch (Exception) {}
		}

		private void SetSelectedTask() {
			try {
				if (_task != null) {
					// Replaces the name only when the box is empty or still holds an earlier
					// task's name.
					if (_nameTxt.Text.Length == 0 || _autoNamed) {
						_nameTxt.Text = _task.Name;
						// Set after assigning Text, because that assignment fires
						// _nameTxt_TextChanged, which clears the flag.
						_autoNamed = true;
					}
					_DescriptionLbl.Text = _task.TypeDescription;
					_okBtn.Enabled = _nameTxt.Text.Length > 0 && _task != null && _groupList.Items.Count > 0;
					_nameTxt.SelectAll();
					_nameTxt.Focus();
				}
			} catch (Exception) {}
		}


		// When the Default button ( Ok ) is clicked and a valid task has been chosen then add to
		// the selected taskGroup.
		private void _okBtn_Click(object sender, System.EventArgs e) {
			// The name is written to the reference only at OK; the group is identified by its
			// displayed name.
			_task.Name = _nameTxt.Text;
			_taskbar.AddTask(_groupList.SelectedItem.ToString(), _task);
		}

		private void _newGroupBtn_Click(object sender, System.EventArgs e) {
			// EditNameForm starts with the task bar's default group name and limits input to
			// MaxGroupNameSize.
			EditNameForm form = new EditNameForm(Strings.CreateNewGroup, _taskbar.DefaultGroupName(), TaskBarConstants.MaxGroupNameSize, _appshell);
			form.ValidateName += new ValidateNameHandler(this.OnValidateGroupName);
			if (form.ShowDialog(this) == DialogResult.OK) {
				// Rechecked after the dialog closes; an existing name adds nothing and leaves the
				// selection as it was.
				if (!_taskbar.ContainsGroup(form.NewName)) {
					_taskbar.AddGroup(form.NewName);
					// Selecting the new group also stores its index as the last used group.
					int index = _groupList.Items.Add(new ComboBoxExItem(form.NewName, 0));
					_groupList.SelectedIndex = index;
					// Disable OK button is either Group is blank or the _task doesn't exist.
					_okBtn.Enabled = _nameTxt.Text.Length > 0 && _task != null && _groupList.Items.Count > 0;
				}
			}
		}

		/// <summary>
		/// Rejects a name already used by a group by showing a message and setting Cancel on the
		/// arguments.
		/// </summary>
		private void OnValidateGroupName(object sender, CancelEventArgs arguments) {
			EditNameForm form = sender as EditNameForm;
			if (form != null) {
				if (_taskbar.ContainsGroup(form.NewName)) {
					MessageBox.Show(form, Strings.GroupNameAlreadyExists, Strings.CreateNewGroup, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					arguments.Cancel = true;
				}
			}
		}
		#endregion

		/// <summary>
		/// Validate the ITaskBar parameter is not null
		/// </summary>
		///
		private void ValidateTaskbar(ITaskBar taskbar) {
			if (taskbar == null) {
				string message = Strings.NullTaskbarInterfacePassedToAddTask;
				throw new ArgumentNullException("taskbar", message);
			}
		}

		/// <summary>
		/// Validate the IShellHost parameter is not null
		/// </summary>
		///
		private void ValidateAppShell(IShellHost appshell) {
			if (appshell == null) {
				string message = Strings.NullAppShellInterfacePassedToAddTask;
				throw new ArgumentNullException("appshell", message);
			}
		}

		private void ApplyTheme() {
			ITheme theme = _appshell.Theme;
			if (theme != null) {
				DialogTheme newTheme = new DialogTheme(theme);
				this.BackColor = newTheme.BackColor;
				this.ForeColor = newTheme.ForeColor;
				// The theme's button style name is parsed case-insensitively; a name that is not a
				// FlatStyle member makes Enum.Parse throw.
				FlatStyle fs = (FlatStyle) Enum.Parse(typeof(FlatStyle), newTheme.ButtonStyle, true);
				_okBtn.FlatStyle = fs;
				_cancelBtn.FlatStyle = fs;
				_selectTaskBtn.FlatStyle = fs;
				_newGroupBtn.FlatStyle = fs;
			}
		}

		/// <summary>
		/// Saves the selected index on every change, adding the key the first time and updating it
		/// afterwards, so the next dialog for this shell restores it.
		/// </summary>
		private void _groupList_SelectedIndexChanged(object sender, System.EventArgs e) {
			IGlobalDataStore store = _appshell.GlobalDataStore;
			if (store.Contains(this.LastSelectedGroupID())) {
				store.UpdateData(this.LastSelectedGroupID(), _groupList.SelectedIndex);
			} else {
				store.AddData(this.LastSelectedGroupID(), _groupList.SelectedIndex);
			}
		}
	}
}
