using System;

namespace SelsaRen.Common.SourceControl.Helpers.Types
{
	#region Enums

	/// <summary>
	/// Path normalization type
	/// </summary>
	[Flags]
	public enum PathNormalizeType
	{
		/// <summary>
		/// Local path delimiter
		/// </summary>
		LocalDelimiter = 1,

		/// <summary>
		/// Local path delimiter without duplicates
		/// </summary>
		LocalDelimiterClean = 512,

		/// <summary>
		/// Remote path delimiter
		/// </summary>
		RemoteDelimiter = 2,

		/// <summary>
		/// Double path local delimiter
		/// </summary>
		DoubleLocalDelimiter = 4,

		/// <summary>
		/// Double path remote delimiter
		/// </summary>
		DoubleRemoteDelimiter = 8,

		/// <summary>
		/// Path should be in lower case
		/// </summary>
		LowerCase = 16,

		/// <summary>
		/// Path should be in upper case
		/// </summary>
		UpperCase = 32,

		/// <summary>
		/// Left trim path
		/// </summary>
		LeftTrim = 64,

		/// <summary>
		/// Right trim path
		/// </summary>
		RightTrim = 128,

		/// <summary>
		/// Left and right trim path
		/// </summary>
		AllTrim = 256,
	}

	#endregion
}
