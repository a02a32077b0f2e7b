/*
 * Eight-byte sequential struct; the short page offset number fills two bytes, the rest is padding.
 */
using System.Runtime.InteropServices;

namespace PageStorage
{
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct PageSlot
	{
		private short pageOffsetNo;
	}
}
