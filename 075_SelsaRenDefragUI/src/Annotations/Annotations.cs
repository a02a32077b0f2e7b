using System;

namespace SelsaRen.Defrag.UI.Annotations
{
	/// <summary>
	/// CollectionAccessTypeAttribute
	/// </summary>
	[Flags]
	public enum CollectionAccessType
	{
		/// <summary>
		/// None
		/// </summary>
		None = 0,
		/// <summary>
		/// Read
		/// </summary>
		Read = 0x1,
		/// <summary>
		/// Modify existing content
		/// </summary>
		ModifyExistingContent = 0x2,
		/// <summary>
		/// Updated content
		/// </summary>
		UpdatedContent = 0x6
	}

	/// <summary>
	/// Indicates the conditions for ImplicitUseAttribute
	/// </summary>
	[Flags]
	public enum ImplicitUseKindFlags
	{
		/// <summary>
		/// Specifies the default value.
		/// </summary>
		Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

		/// <summary>
		/// Indicates implicit access.
		/// </summary>
		Access = 0x1,

		/// <summary>
		/// Indicates implicit assignment or no assignment at all.
		/// </summary>
		Assign = 0x2,

		/// <summary>
		/// Indicates implicit instantiation with a fixed constructor signature.
		/// </summary>
		InstantiatedWithFixedConstructorSignature = 0x4,

		/// <summary>
		/// Indicates implicit instantiation with no fixed constructor signature.
		/// </summary>
		InstantiatedNoFixedConstructorSignature = 0x8
	}

	/// <summary>
	/// Default equals Itself, and WithMembers combines both bits to give three.
	/// </summary>
	[Flags]
	public enum ImplicitUseTargetFlags
	{
		/// <summary>
		/// Itself
		/// </summary>
		Default = Itself,

		/// <summary>
		/// Itself
		/// </summary>
		Itself = 0x1,

		/// <summary>
		/// Members
		/// </summary>
		Members = 0x2,

		/// <summary>
		/// Itself and members
		/// </summary>
		WithMembers = Itself | Members
	}
}
