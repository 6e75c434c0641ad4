namespace Sage.Remoting
{
	/// <summary>
	/// Gives the URL at which a remoted object is reached.
	/// </summary>
	public interface IUrlReader
	{
		/// <summary>
		/// The URL of the object published under the formatted template.
		/// </summary>
		string GetUrl(string uriTemplate);
	}
}
