/*
 * Defines unsigned bit flags that combine with bitwise OR into one mask.
 */
using System;
using System.Windows.Forms;
using System.Security.Permissions;

namespace SelsaRen.Complete.Msvs.LocalMouseHook
{
	#region Mouse hook delegates imports and structures

	[System.Flags]
	[System.CLSCompliant(false)]
	public enum TmeFlags : uint
	{
		TME_HOVER = 0x00000001,
		TME_LEAVE = 0x00000002,
		TME_NONCLIENT = 0x00000010,
		TME_QUERY = 0x40000000,
		/// <summary>
		/// Sets the top bit, which needs the uint base.
		/// </summary>
		TME_CANCEL = 0x80000000,
	}

	#endregion //Mouse hook delegates imports and structures
}
