/*
 * A fixed dialog whose URL property reads and writes its text box; OK and Cancel close it with
 * those dialog results, and layout and text come from its resources.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Sage.UI.Themes;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// The dialog where the user types a web address.
	/// </summary>
	public class AddWebLinkForm : Form
	{
		private Label _urlLbl;
		private TextBox _urlTxt;
		private Button _okBtn;
		private Button _cancelBtn;
		private readonly IAppShell _appshell;

		public AddWebLinkForm(IAppShell appshell)
		{
			_appshell = appshell;
			InitializeComponent();
		}

		/// <summary>
		/// The web address.
		/// </summary>
		public string URL
		{
			get { return _urlTxt.Text; }
			set { _urlTxt.Text = value; }
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(AddWebLinkForm));
			_urlLbl = new Label();
			_urlTxt = new TextBox();
			_okBtn = new Button();
			_cancelBtn = new Button();
			SuspendLayout();
			resources.ApplyResources(_urlLbl, "_urlLbl");
			resources.ApplyResources(_urlTxt, "_urlTxt");
			_okBtn.DialogResult = DialogResult.OK;
			resources.ApplyResources(_okBtn, "_okBtn");
			_cancelBtn.DialogResult = DialogResult.Cancel;
			resources.ApplyResources(_cancelBtn, "_cancelBtn");
			AcceptButton = _okBtn;
			CancelButton = _cancelBtn;
			Controls.Add(_urlLbl);
			Controls.Add(_urlTxt);
			Controls.Add(_okBtn);
			Controls.Add(_cancelBtn);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			resources.ApplyResources(this, "$this");
			Load += new System.EventHandler(AddWebLinkForm_Load);
			ResumeLayout(false);
			PerformLayout();
		}

		private void AddWebLinkForm_Load(object sender, System.EventArgs e)
		{
			// Without a theme in the settings the dialog keeps its default colours.
			if (_appshell.Theme != null)
			{
				DialogTheme theme = new DialogTheme(_appshell.Theme);
				BackColor = theme.BackColor;
				ForeColor = theme.ForeColor;
			}
		}
	}
}
