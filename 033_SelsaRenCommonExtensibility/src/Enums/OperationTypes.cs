namespace SelsaRen.Common.Extensibility.Enums
{
	/// <summary>
	/// Operation codes for OS related functions
	/// </summary>
	internal enum OperationTypes : uint
	{
		/// <summary>
		/// None operation - not implemented
		/// </summary>
		None = 0,
		/// <summary>
		/// ADD new option for OS related function
		/// </summary>
		Add = 1,
		/// <summary>
		/// REMOVE existing option for OS related function
		/// </summary>
		Remove = 2
	}
}
