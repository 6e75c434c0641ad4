using System;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.UI.Themes;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Handles a name typed in an EditNameForm: sender is the form; Cancel keeps it open.
	/// </summary>
	public delegate void ValidateNameHandler(object sender, CancelEventArgs e);

	/// <summary>
	/// The dialog where the user types the name of a group or task.
	/// </summary>
	public class EditNameForm : Form
	{
		private Label _promptLbl;
		private TextBox _nameTxt;
		private Button _okBtn;
		private Button _cancelBtn;
		private readonly string _defaultName;
		private readonly IAppShell _appshell;

		/// <summary>
		/// Raised on OK with the name typed.
		/// </summary>
		public event ValidateNameHandler ValidateName;

		public EditNameForm(string caption, string defaultName, int maxLength, IAppShell owner)
		{
			_defaultName = defaultName;
			_appshell = owner;
			InitializeComponent();
			Text = caption;
			_nameTxt.MaxLength = maxLength;
			_nameTxt.Text = defaultName;
		}

		/// <summary>
		/// The name the form opened with.
		/// </summary>
		public string DefaultName
		{
			get { return _defaultName; }
		}

		/// <summary>
		/// The name typed.
		/// </summary>
		public string NewName
		{
			get { return _nameTxt.Text.Trim(); }
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(EditNameForm));
			_promptLbl = new Label();
			_nameTxt = new TextBox();
			_okBtn = new Button();
			_cancelBtn = new Button();
			SuspendLayout();
			resources.ApplyResources(_promptLbl, "_promptLbl");
			resources.ApplyResources(_nameTxt, "_nameTxt");
			_nameTxt.TextChanged += delegate { _okBtn.Enabled = NewName.Length > 0; };
			resources.ApplyResources(_okBtn, "_okBtn");
			_okBtn.Click += new EventHandler(_okBtn_Click);
			_cancelBtn.DialogResult = DialogResult.Cancel;
			resources.ApplyResources(_cancelBtn, "_cancelBtn");
			AcceptButton = _okBtn;
			CancelButton = _cancelBtn;
			Controls.Add(_promptLbl);
			Controls.Add(_nameTxt);
			Controls.Add(_okBtn);
			Controls.Add(_cancelBtn);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			resources.ApplyResources(this, "$this");
			Load += new EventHandler(EditNameForm_Load);
			ResumeLayout(false);
			PerformLayout();
		}

		private void EditNameForm_Load(object sender, EventArgs e)
		{
			if (_appshell.Theme != null)
			{
				DialogTheme theme = new DialogTheme(_appshell.Theme);
				BackColor = theme.BackColor;
				ForeColor = theme.ForeColor;
			}
			_nameTxt.SelectAll();
		}

		/// <summary>
		/// Closes with OK unless a handler of ValidateName refuses the name.
		/// </summary>
		private void _okBtn_Click(object sender, EventArgs e)
		{
			CancelEventArgs args = new CancelEventArgs();
			if (ValidateName != null)
				ValidateName(this, args);
			if (!args.Cancel)
				DialogResult = DialogResult.OK;
		}
	}
}
