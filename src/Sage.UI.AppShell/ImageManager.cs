using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Keeps the shell's icons by name in its small and large image lists, at the same index.
	/// </summary>
	internal class ImageManager : IImageManager
	{
		private readonly ImageList _smallImages;
		private readonly ImageList _largeImages;

		public ImageManager(ImageList smallImages, ImageList largeImages)
		{
			_smallImages = smallImages;
			_largeImages = largeImages;
		}

		public int IndexOfIcon(string name)
		{
			return _smallImages.Images.IndexOfKey(name);
		}

		public int AddIconToImageList(string name, IntPtr hIcon)
		{
			int index = IndexOfIcon(name);
			if (index < 0)
			{
				Icon icon = Icon.FromHandle(hIcon);
				_smallImages.Images.Add(name, icon);
				_largeImages.Images.Add(name, icon);
				index = _smallImages.Images.Count - 1;
			}
			return index;
		}
	}
}
