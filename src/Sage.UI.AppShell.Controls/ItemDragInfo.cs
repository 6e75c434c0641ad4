using System.Drawing;
using System.Windows.Forms;

namespace Sage.UI.AppShell.Controls
{
	/// <summary>
	/// The drag state of an XP group: where the press was and where the drop line goes.
	/// </summary>
	public class ItemDragInfo
	{
		private Point _origin;
		private Point _dragLinePosition;
		private bool _drawDragLine;

		public Point Origin
		{
			get { return _origin; }
			set { _origin = value; }
		}

		public Point DragLinePosition
		{
			get { return _dragLinePosition; }
			set { _dragLinePosition = value; }
		}

		public bool DrawDragLine
		{
			get { return _drawDragLine; }
			set { _drawDragLine = value; }
		}
	}

	/// <summary>
	/// The data of an item dragged out of an XP group: itself and the item.
	/// </summary>
	public class ItemDragContainer : DataObject
	{
		public ItemDragContainer(XPTaskBarBoxEx sourceBox, XPTaskBarItemEx item)
		{
			SetData(typeof(ItemDragContainer), this);
			SetData(typeof(XPTaskBarItemEx), item);
		}
	}
}
