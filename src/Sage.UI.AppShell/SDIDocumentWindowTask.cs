using System.Xml;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// A task that opens a document, a web page or a file, in a single-document window of the shell.
	/// </summary>
	public class SDIDocumentWindowTask : BaseTask, IDocumentBasedTask
	{
		protected string _document;
		private DocumentWindow _window;

		public SDIDocumentWindowTask()
		{
		}

		/// <summary>
		/// The address or path of the document.
		/// </summary>
		public string Document
		{
			get { return _document; }
		}

		/// <summary>
		/// Initializes the task to open the document.
		/// </summary>
		public void Initialize(IAppShell appshell, string document)
		{
			_document = document;
			Initialize(appshell);
		}

		/// <summary>
		/// Opens the document in its window, or brings the window forward when it is open.
		/// </summary>
		public override void Execute()
		{
			if (_window == null || _window.IsDisposed)
			{
				_window = new DocumentWindow(_document);
				_window.Text = ShortName;
				_window.Show(_appshell);
			}
			else
				_window.Activate();
		}

		/// <summary>
		/// The TaskInfo attribute that holds the document.
		/// </summary>
		protected virtual string DocumentAttributeName
		{
			get { return "Document"; }
		}

		protected override string GetTypeDescription()
		{
			return _document;
		}

		protected override void InitializeTask()
		{
			ShortName = System.IO.Path.GetFileNameWithoutExtension(_document);
			LongName = System.IO.Path.GetFileName(_document);
		}

		protected override void ReadTaskInfo(XmlElement taskInfo)
		{
			_document = GetAttribute(taskInfo, DocumentAttributeName, _document);
		}

		protected override void WriteTaskInfo(XmlElement taskInfo)
		{
			SetAttribute(taskInfo, DocumentAttributeName, _document);
		}
	}
}
