// Stand-in for the COM component-category registry, which does not exist here: it lists no COM components.
namespace Sage.ComponentServices
{
	/// <summary>
	/// Lists the COM components of a category. There is no COM registry here, so it lists none.
	/// </summary>
	public static class ComCategoryLister
	{
		public static string ComponentsInCategory(string categoryName)
		{
			return "<Components/>";
		}
	}
}
