/*
 * Supplies fixed maximum lengths for task bar group names (50) and task names (75).
 */
namespace Sage.UI.AppShell 
{
	public class TaskBarConstants
	{
        /// <summary>
        /// Private, so the limits are reached only through the static properties.
        /// </summary>
        private TaskBarConstants()
        {
        }

        public static int MaxGroupNameSize
        {
            get { return 50; }
        }

        public static int MaxTaskNameSize
        {
            get { return 75; }
        }
	}
}
