namespace SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces
{
	/// <summary>
	/// Common interface for subobjects with one parent id
	/// </summary>
	internal interface ISubObject
	{
		/// <summary>
		/// Parent's id
		/// </summary>
		int ParentId { get; }
	}
}
