namespace Sage.Diagnostics
{
	/// <summary>
	/// The kind of a log message.
	/// </summary>
	public enum MessageType
	{
		Error,
		Warning
	}
}
