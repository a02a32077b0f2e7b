/*
 * Eight-byte sequential struct whose first two bytes hold a page number.
 */
using System.Runtime.InteropServices;

namespace PageStorage.Backup
{
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct PageOffset
	{
		private short pageNo;
	}
}
