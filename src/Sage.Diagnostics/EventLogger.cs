using System;

namespace Sage.Diagnostics
{
	/// <summary>
	/// Writes the program's log: one line per message on standard error.
	/// </summary>
	public static class EventLogger
	{
		/// <summary>
		/// Writes a message to the log.
		/// </summary>
		/// <param name="source">The class or component that reports.</param>
		/// <param name="message">The text.</param>
		/// <param name="type">How serious it is.</param>
		public static void WriteMessage(string source, string message, MessageType type)
		{
			Console.Error.WriteLine("{0:s} {1} {2}: {3}", DateTime.Now, type, source, message);
		}
	}
}
