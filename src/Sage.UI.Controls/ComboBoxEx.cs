using System.Drawing;
using System.Windows.Forms;

namespace Sage.UI.Controls
{
	/// <summary>
	/// A combo box whose items show an icon from its image list before their text.
	/// </summary>
	public class ComboBoxEx : ComboBox
	{
		private ImageList _imageList;

		public ComboBoxEx()
		{
			DrawMode = DrawMode.OwnerDrawFixed;
		}

		public ImageList ImageList
		{
			get { return _imageList; }
			set { _imageList = value; }
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			if (e.Index >= 0)
			{
				ComboBoxExItem item = Items[e.Index] as ComboBoxExItem;
				int left = e.Bounds.Left;
				if (item != null && _imageList != null && item.ImageIndex >= 0 && item.ImageIndex < _imageList.Images.Count)
				{
					_imageList.Draw(e.Graphics, left, e.Bounds.Top, item.ImageIndex);
					left += _imageList.ImageSize.Width + 2;
				}
				TextRenderer.DrawText(e.Graphics, Items[e.Index].ToString(), e.Font,
					new Rectangle(left, e.Bounds.Top, e.Bounds.Right - left, e.Bounds.Height), e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
			}
			e.DrawFocusRectangle();
		}
	}

	/// <summary>
	/// An item of a ComboBoxEx: a text and the index of its icon.
	/// </summary>
	public class ComboBoxExItem
	{
		private readonly string _text;
		private readonly int _imageIndex;
		private object _tag;

		public ComboBoxExItem(string text, int imageIndex)
		{
			_text = text;
			_imageIndex = imageIndex;
		}

		public int ImageIndex
		{
			get { return _imageIndex; }
		}

		public object Tag
		{
			get { return _tag; }
			set { _tag = value; }
		}

		public override string ToString()
		{
			return _text;
		}
	}
}
