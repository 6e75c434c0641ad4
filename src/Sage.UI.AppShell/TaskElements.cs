/*
 * Keeps tasks and folders in the order they are added and enumerates them in that order; Add
 * accepts duplicates and null.
 */
using System.Collections;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// A list of tasks and folders.
	/// </summary>
	public class TaskElements : ITaskElements
	{
		private readonly ArrayList _elements = new ArrayList();

		public void Add(ITaskElement element)
		{
			_elements.Add(element);
		}

		public int Count
		{
			get { return _elements.Count; }
		}

		/// <summary>
		/// Calling Add during an enumeration makes the enumerator throw on its next step.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return _elements.GetEnumerator();
		}
	}
}
