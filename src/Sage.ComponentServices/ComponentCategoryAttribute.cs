using System;
using System.Collections.Specialized;
using System.Runtime.InteropServices;

namespace Sage.ComponentServices
{
	/// <summary>
	/// Assign a component a category that the activator service can use to identify
	/// what components to create in a given category.
	/// </summary>
    [AttributeUsageAttribute(AttributeTargets.Class)]
    [ComVisible( false )]  
    public sealed class ComponentCategoryAttribute : System.Attribute
	{
		#region Fields
		/// <summary>
		/// Holds names in constructor order; duplicates and null entries are kept as given.
		/// </summary>
		private readonly StringCollection _catNames = new StringCollection();
        #endregion

        #region Methods

        /// <summary>
        /// Contruct a ComponentCatetoryAttribute providing multiple category names.
        /// </summary>
        /// <param name="categoryNames">One or more category names that the component is affliated with. </param>
		public ComponentCategoryAttribute(params string[] categoryNames) 
        {
			// A call with no arguments leaves the collection empty, so Contains returns false for
			// every name.
			foreach(string cat in categoryNames) {
				// Passing an explicit null array instead of names would make this loop throw.
				_catNames.Add(cat);
			}
		}

        /// <summary>
        /// Determines if the component contains the category provided.
        /// </summary>
        /// <param name="categoryName">The category name to check for.</param>
        /// <returns>True if the component has one of its categories equal to the one provided.</returns>
		public bool Contains (string categoryName) 
        {
			// The match is ordinal and case-sensitive; "WebService" does not match "webservice".
			bool contains = false;
			// The scan is linear, which is enough for the few names an attribute usually carries.
			foreach(String catName in _catNames)
                if(catName == categoryName)
                {
                    // One match is enough, so the loop stops at the first equal name.
                    contains = true; 
                    // Leaving the loop early does not change the result, only the work done.
                    break;
                }
			// Null matches only when the constructor was given a null entry.
			return(contains);
		}
        #endregion
	}
}
