using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sage.UI.Help
{
	/// <summary>
	/// Context help for a form: F1 opens the help page of the focused control, or the form's own
	/// page, in the help file.
	/// </summary>
	public class HelpProvider : Component
	{
		private readonly Hashtable _helpFiles = new Hashtable();
		private readonly Hashtable _helpPages = new Hashtable();
		private string _formHelpFile;
		private string _formHelpTopicPage;
		private Form _parent;

		public HelpProvider(IContainer container)
		{
			container.Add(this);
		}

		/// <summary>
		/// The control's own help file; null for the form's.
		/// </summary>
		public void SetHelpFile(Control control, string helpFile)
		{
			_helpFiles[control] = helpFile;
		}

		public void SetHelpPage(Control control, string topic)
		{
			_helpPages[control] = topic;
		}

		public string FormHelpFile
		{
			set { _formHelpFile = value; }
		}

		public string FormHelpTopicPage
		{
			set { _formHelpTopicPage = value; }
		}

		/// <summary>
		/// The form whose F1 this provider answers.
		/// </summary>
		public Form Parent
		{
			set
			{
				if (_parent != null)
				{
					_parent.HelpRequested -= OnHelpRequested;
				}
				_parent = value;
				if (_parent != null)
				{
					_parent.HelpRequested += OnHelpRequested;
				}
			}
		}

		private void OnHelpRequested(object sender, HelpEventArgs e)
		{
			Control control = _parent.ActiveControl;
			while (control is ContainerControl && ((ContainerControl)control).ActiveControl != null)
				control = ((ContainerControl)control).ActiveControl;
			string page = control != null && _helpPages.Contains(control) ? (string)_helpPages[control] : _formHelpTopicPage;
			string file = control != null && _helpFiles[control] != null ? (string)_helpFiles[control] : _formHelpFile;
			if (file != null)
			{
				System.Windows.Forms.Help.ShowHelp(_parent, file, HelpNavigator.Topic, page);
				e.Handled = true;
			}
		}
	}
}
