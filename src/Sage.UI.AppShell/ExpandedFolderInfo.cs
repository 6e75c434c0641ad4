using System.Collections;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Which children of a catalog folder are expanded and selected, kept while it is rebuilt.
	/// </summary>
	internal class ExpandedFolderInfo
	{
		private readonly string _name;
		private string _selectedChildNode;
		private readonly ArrayList _children = new ArrayList();

		public ExpandedFolderInfo(string name)
		{
			_name = name;
		}

		public string Name
		{
			get { return _name; }
		}

		public string SelectedChildNode
		{
			get { return _selectedChildNode; }
			set { _selectedChildNode = value; }
		}

		/// <summary>
		/// The expanded children, as ExpandedFolderInfo.
		/// </summary>
		public IList Children
		{
			get { return _children; }
		}
	}
}
