/*
 * Declares opaque value types for native interop: each struct exposes no members and holds one
 * private short, while its layout attribute fixes the size at 8 bytes.
 */
namespace NativePages
{
	/// <summary>
	/// Size = 8 makes the struct 8 bytes, although the short field needs only 2.
	/// </summary>
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
	[global::System.Runtime.CompilerServices.NativeCppClass]
	internal struct PageOffset
	{
		private short value;
	}
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
	[global::System.Runtime.CompilerServices.NativeCppClass]
	internal struct PageSlot
	{
		private short value;
	}
}
namespace NativePagesSecondary
{
	/// <summary>
	/// These repeat the NativePages names, but they are distinct types that cannot stand in for one
	/// another.
	/// </summary>
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
	[global::System.Runtime.CompilerServices.NativeCppClass]
	internal struct PageOffset
	{
		private short value;
	}
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
	[global::System.Runtime.CompilerServices.NativeCppClass]
	internal struct PageSlot
	{
		private short value;
	}
}
