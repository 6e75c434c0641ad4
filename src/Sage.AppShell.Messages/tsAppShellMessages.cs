namespace Sage.AppShell.Messages
{
	/// <summary>
	/// The IDs of the messages the shell sends to its parts.
	/// </summary>
	public static class tsAppShellMessages
	{
		public const string LOAD_CATALOG = "LOAD_CATALOG";
		public const string RELOAD_CATALOG = "RELOAD_CATALOG";
		public const string NO_PERSISTED_SHELL_DOCK_STATE_FOUND = "NO_PERSISTED_SHELL_DOCK_STATE_FOUND";
		public const string REFRESH_TASK_TEXT = "REFRESH_TASK_TEXT";
	}
}
