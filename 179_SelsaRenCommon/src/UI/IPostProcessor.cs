namespace SelsaRen.Common.UI
{
	/// <summary>
	/// Represents a post-processing action.
	/// </summary>
	public interface IPostProcessor : System.IDisposable
	{
		/// <summary>
		/// Performs the post-processing operation.
		/// </summary>
		void Run();

		/// <summary>
		/// Gets value indicating whether the post-processing operation is useless and should be removed.
		/// </summary>
		bool IsDeleted { get; }
	}
}
