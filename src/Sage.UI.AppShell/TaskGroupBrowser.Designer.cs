namespace Sage.UI.AppShell
{
	partial class TaskGroupBrowser
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button _cancelBtn;
		private System.Windows.Forms.Button _okBtn;
		private System.Windows.Forms.ListBox _folderList;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskGroupBrowser));
            this.label1 = new System.Windows.Forms.Label();
            this._cancelBtn = new System.Windows.Forms.Button();
            this._okBtn = new System.Windows.Forms.Button();
            this._folderList = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _cancelBtn
            // 
            this._cancelBtn.BackColor = System.Drawing.Color.Transparent;
            this._cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this._cancelBtn, "_cancelBtn");
            this._cancelBtn.Name = "_cancelBtn";
            this._cancelBtn.UseVisualStyleBackColor = false;
            // 
            // _okBtn
            // 
            this._okBtn.BackColor = System.Drawing.Color.Transparent;
            this._okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this._okBtn, "_okBtn");
            this._okBtn.Name = "_okBtn";
            this._okBtn.UseVisualStyleBackColor = false;
            this._okBtn.Click += new System.EventHandler(this._okBtn_Click);
            // 
            // _folderList
            // 
            resources.ApplyResources(this._folderList, "_folderList");
            this._folderList.Name = "_folderList";
            // 
            // TaskGroupBrowser
            // 
            this.AcceptButton = this._okBtn;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this._cancelBtn;
            this.Controls.Add(this._folderList);
            this.Controls.Add(this._okBtn);
            this.Controls.Add(this._cancelBtn);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TaskGroupBrowser";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.TaskGroupBrowser_Load);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
