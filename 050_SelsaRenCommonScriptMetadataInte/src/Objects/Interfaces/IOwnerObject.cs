namespace SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces
{
	/// <summary>
	/// Common interface for owneable objects
	/// </summary>
	internal interface IOwnerObject
	{
		/// <summary>
		/// Gets/sets object owner name
		/// </summary>
		string PrincipalName { get; set; }

		/// <summary>
		/// Gets/sets object owner identificator
		/// </summary>
		int PrincipalId { get; set; }
	}
}
