// Stand-in for a web browser view: Mono's WebBrowser has no engine here, so this window shows the
// document's address and, for a local file, its text.
using System.IO;
using System.Windows.Forms;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// The window a document task opens its document in.
	/// </summary>
	internal class DocumentWindow : Form
	{
		public DocumentWindow(string document)
		{
			TextBox address = new TextBox();
			address.ReadOnly = true;
			address.Dock = DockStyle.Top;
			address.Text = document;

			TextBox content = new TextBox();
			content.Multiline = true;
			content.ReadOnly = true;
			content.ScrollBars = ScrollBars.Both;
			content.Dock = DockStyle.Fill;
			if (File.Exists(document))
				content.Text = File.ReadAllText(document);

			Controls.Add(content);
			Controls.Add(address);
			Size = new System.Drawing.Size(640, 480);
		}
	}
}
