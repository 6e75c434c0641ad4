using System;

namespace Sage.Diagnostics
{
	/// <summary>
	/// Argument checks shared by the shell's classes.
	/// </summary>
	public static class ArgumentValidator
	{
		/// <summary>
		/// Throws ArgumentNullException when value is null.
		/// </summary>
		/// <param name="value">The argument to check.</param>
		/// <param name="paramName">The argument's name.</param>
		/// <param name="source">The class or component that checks it.</param>
		public static void ValidateNonNullReference(object value, string paramName, string source)
		{
			if (value == null)
				throw new ArgumentNullException(paramName, string.Format("{0}: {1} is null.", source, paramName));
		}

		/// <summary>
		/// Throws ArgumentNullException when value is null or empty.
		/// </summary>
		/// <param name="value">The argument to check.</param>
		/// <param name="paramName">The argument's name.</param>
		/// <param name="source">The class or component that checks it.</param>
		public static void ValidateNonEmptyString(string value, string paramName, string source)
		{
			ValidateNonNullReference(value, paramName, source);
			if (value.Length == 0)
				throw new ArgumentNullException(paramName, string.Format("{0}: {1} is empty.", source, paramName));
		}
	}
}
