namespace Sage.UI.AppShell
{
	partial class TaskDisabledDlg
	{
		private System.Windows.Forms.ListBox _reasonList;
		private System.Windows.Forms.Button _okBtn;
		private System.Windows.Forms.Label _detailsLbl;
		private System.Windows.Forms.CheckBox _removeTaskChkBox;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskDisabledDlg));
            this._reasonList = new System.Windows.Forms.ListBox();
            this._okBtn = new System.Windows.Forms.Button();
            this._detailsLbl = new System.Windows.Forms.Label();
            this._removeTaskChkBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // _reasonList
            // 
            resources.ApplyResources(this._reasonList, "_reasonList");
            this._reasonList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._reasonList.Name = "_reasonList";
            this._reasonList.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this._reasonList.Sorted = true;
            // 
            // _okBtn
            // 
            resources.ApplyResources(this._okBtn, "_okBtn");
            this._okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okBtn.Name = "_okBtn";
            // 
            // _detailsLbl
            // 
            resources.ApplyResources(this._detailsLbl, "_detailsLbl");
            this._detailsLbl.Name = "_detailsLbl";
            // 
            // _removeTaskChkBox
            // 
            resources.ApplyResources(this._removeTaskChkBox, "_removeTaskChkBox");
            this._removeTaskChkBox.Name = "_removeTaskChkBox";
            this._removeTaskChkBox.CheckedChanged += new System.EventHandler(this._removeTaskChkBox_CheckedChanged);
            // 
            // TaskDisabledDlg
            // 
            this.AcceptButton = this._okBtn;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this._removeTaskChkBox);
            this.Controls.Add(this._detailsLbl);
            this.Controls.Add(this._okBtn);
            this.Controls.Add(this._reasonList);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TaskDisabledDlg";
            this.Load += new System.EventHandler(TaskDisabledDlg_Load);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
