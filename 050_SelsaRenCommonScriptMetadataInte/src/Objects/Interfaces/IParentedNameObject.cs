namespace SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces
{
	/// <summary>
	/// Common interface for objects with ObjectName containing parent names
	/// </summary>
	internal interface IParentedNameObject
	{
		/// <summary>
		/// Gets/sets current object's parent name
		/// </summary>
		ObjectName ParentName { get; set; }
	}
}
