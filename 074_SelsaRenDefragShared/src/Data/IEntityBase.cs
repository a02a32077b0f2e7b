namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Basic entity interface that each entity must implement
	/// </summary>
	public interface IEntityBase
	{
		/// <summary>
		/// Integer key that AttachById and RemoveById rely on.
		/// </summary>
		int Id { get; set; }
	}
}
