namespace Sage.Messaging
{
	/// <summary>
	/// Turns the URI templates of an application's remoted objects into that instance's URIs.
	/// </summary>
	public interface IFormatter
	{
		/// <summary>
		/// The template with its {0} filled in.
		/// </summary>
		string Format(string uriTemplate);
	}
}
