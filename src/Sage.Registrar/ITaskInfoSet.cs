namespace Sage.Registrar
{
	/// <summary>
	/// A registered task provider, as read from the registration file.
	/// </summary>
	public interface ITaskInfoSetReadable
	{
		/// <summary>
		/// The provider's name: the caption of its folder in the catalog.
		/// </summary>
		string Key { get; }

		/// <summary>
		/// The provider's task file or folder, to resolve with PathRegistrar.ResolveUrl.
		/// </summary>
		string Path { get; }
	}

	/// <summary>
	/// A registered task provider.
	/// </summary>
	public interface ITaskInfoSet : ITaskInfoSetReadable
	{
	}
}
