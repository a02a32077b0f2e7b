namespace SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces
{
	/// <summary>
	/// Common interface for subobjects with two parent ids
	/// </summary>
	internal interface ISub2Object
	{
		/// <summary>
		/// First parent id
		/// </summary>
		int ParentId1 { get; }

		/// <summary>
		/// Second parent id
		/// </summary>
		int ParentId2 { get; }
	}
}
