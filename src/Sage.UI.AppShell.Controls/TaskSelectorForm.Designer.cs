namespace Sage.UI.AppShell.Controls
{
	partial class TaskSelectorForm
	{
		private System.Windows.Forms.Button _okBtn;
		private System.Windows.Forms.Button _cancelBtn;
		private System.Windows.Forms.Button _clearBtn;
		private System.Windows.Forms.TreeView _taskTree;
		private System.Windows.Forms.GroupBox _selectedGroup;
		private System.Windows.Forms.Label _availableLbl;
		private System.Windows.Forms.Label _taskNameLbl;
		private System.Windows.Forms.Label _taskInfoLbl;
		private Sage.UI.Help.HelpProvider _helpProvider;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskSelectorForm));
            this._okBtn = new System.Windows.Forms.Button();
            this._cancelBtn = new System.Windows.Forms.Button();
            this._clearBtn = new System.Windows.Forms.Button();
            this._taskTree = new System.Windows.Forms.TreeView();
            this._selectedGroup = new System.Windows.Forms.GroupBox();
            this._taskInfoLbl = new System.Windows.Forms.Label();
            this._taskNameLbl = new System.Windows.Forms.Label();
            this._availableLbl = new System.Windows.Forms.Label();
            this._helpProvider = new Sage.UI.Help.HelpProvider(this.components);
            this._selectedGroup.SuspendLayout();
            this.SuspendLayout();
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
            // _clearBtn
            // 
            resources.ApplyResources(this._clearBtn, "_clearBtn");
            this._clearBtn.BackColor = System.Drawing.Color.Transparent;
            this._helpProvider.SetHelpFile(this._clearBtn, null);
            this._helpProvider.SetHelpPage(this._clearBtn, "AppShell_SelectStartupTask_ClearTaskButton.htm");
            this._clearBtn.Name = "_clearBtn";
            this._clearBtn.UseVisualStyleBackColor = false;
            this._clearBtn.Click += new System.EventHandler(this._clearBtn_Click);
            // 
            // _taskTree
            // 
            resources.ApplyResources(this._taskTree, "_taskTree");
            this._taskTree.FullRowSelect = true;
            this._helpProvider.SetHelpFile(this._taskTree, null);
            this._helpProvider.SetHelpPage(this._taskTree, "Select_Startup_Task_AvailableTasks.htm");
            this._taskTree.HideSelection = false;
            this._taskTree.Name = "_taskTree";
            this._taskTree.ShowLines = false;
            this._taskTree.ShowPlusMinus = false;
            this._taskTree.ShowRootLines = false;
            this._taskTree.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this._taskTree_BeforeExpand);
            this._taskTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._taskTree_AfterSelect);
            this._taskTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this._taskTree_MouseDown);
            // 
            // _selectedGroup
            // 
            resources.ApplyResources(this._selectedGroup, "_selectedGroup");
            this._selectedGroup.BackColor = System.Drawing.Color.Transparent;
            this._selectedGroup.Controls.Add(this._taskInfoLbl);
            this._selectedGroup.Controls.Add(this._taskNameLbl);
            this._helpProvider.SetHelpFile(this._selectedGroup, null);
            this._helpProvider.SetHelpPage(this._selectedGroup, "AppShell_SelectStartupTask_SelectedTaskGroupBox.htm");
            this._selectedGroup.Name = "_selectedGroup";
            this._selectedGroup.TabStop = false;
            // 
            // _taskInfoLbl
            // 
            this._helpProvider.SetHelpFile(this._taskInfoLbl, null);
            this._helpProvider.SetHelpPage(this._taskInfoLbl, "AppShell_SelectStartupTask_SelectedTaskGroupBox.htm");
            resources.ApplyResources(this._taskInfoLbl, "_taskInfoLbl");
            this._taskInfoLbl.Name = "_taskInfoLbl";
            // 
            // _taskNameLbl
            // 
            this._helpProvider.SetHelpFile(this._taskNameLbl, null);
            this._helpProvider.SetHelpPage(this._taskNameLbl, "AppShell_SelectStartupTask_SelectedTaskGroupBox.htm");
            resources.ApplyResources(this._taskNameLbl, "_taskNameLbl");
            this._taskNameLbl.Name = "_taskNameLbl";
            // 
            // _availableLbl
            // 
            this._availableLbl.BackColor = System.Drawing.Color.Transparent;
            this._helpProvider.SetHelpFile(this._availableLbl, null);
            this._helpProvider.SetHelpPage(this._availableLbl, "Select_Startup_Task_AvailableTasks.htm");
            resources.ApplyResources(this._availableLbl, "_availableLbl");
            this._availableLbl.Name = "_availableLbl";
            // 
            // _helpProvider
            // 
            this._helpProvider.FormHelpFile = null;
            this._helpProvider.FormHelpTopicPage = null;
            this._helpProvider.Parent = null;
            // 
            // TaskSelectorForm
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this._cancelBtn;
            this.Controls.Add(this._availableLbl);
            this.Controls.Add(this._selectedGroup);
            this.Controls.Add(this._taskTree);
            this.Controls.Add(this._clearBtn);
            this.Controls.Add(this._cancelBtn);
            this.Controls.Add(this._okBtn);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TaskSelectorForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.TaskSelectorForm_Load);
            this._selectedGroup.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
