namespace SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces
{
	/// <summary>
	/// Common interface for check constraint objects
	/// </summary>
	internal interface ICheckConstraint
	{
		/// <summary>
		/// Indicates whether constraint is disabled
		/// </summary>
		bool IsDisabled { get; set; }

		/// <summary>
		/// Indicates whether constraint is not trusted
		/// </summary>
		bool IsNotTrusted { get; set; }
	}
}
