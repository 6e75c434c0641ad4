// Stand-in for Syncfusion's BarItems: a small working replacement on System.Windows.Forms, written from this repo's callers.
using System;
using System.Collections;

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
	/// <summary>Ordered list of bar items (order = display order). Changes made through it, also through
	/// the ArrayList base, update the bar or menu that owns it.</summary>
	public class BarItems : ArrayList
	{
		private readonly Action _changed;

		internal BarItems(Action changed)
		{
			_changed = changed;
		}

		/// <summary>The item at <paramref name="index"/>.</summary>
		public new BarItem this[int index]
		{
			get { return (BarItem)base[index]; }
			set
			{
				base[index] = value;
				Changed();
			}
		}

		/// <summary>Appends an item.</summary>
		public override int Add(object value)
		{
			int index = base.Add(value);
			Changed();
			return index;
		}

		/// <summary>Inserts an item.</summary>
		public override void Insert(int index, object value)
		{
			base.Insert(index, value);
			Changed();
		}

		/// <summary>Removes an item; an item not in the list (or null) is ignored.</summary>
		public override void Remove(object obj)
		{
			int index = IndexOf(obj);
			if (index >= 0)
				RemoveAt(index);
		}

		/// <summary>Removes the item at <paramref name="index"/>.</summary>
		public override void RemoveAt(int index)
		{
			base.RemoveAt(index);
			Changed();
		}

		/// <summary>Removes all items.</summary>
		public override void Clear()
		{
			base.Clear();
			Changed();
		}

		void Changed()
		{
			if (_changed != null)
				_changed();
		}
	}
}
