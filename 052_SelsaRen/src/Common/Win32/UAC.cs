using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace SelsaRen.Common.Win32
{
	/// <summary>
	/// Helpers that tell whether the current user lacks admin rights and return the Windows shield
	/// stock icon for elevation prompts.
	/// </summary>
	public class UAC
	{
		/// <summary>
		/// Matches the fixed szPath buffer of the native struct; changing it alters the marshalled
		/// size.
		/// </summary>
		private const int MAX_PATH = 260;

		/// <summary>
		/// The enumeration below represents icons id used in UAC
		/// </summary>
		private enum SHSTOCKICONID : uint
		{
			SIID_DOCNOASSOC = 0,
			SIID_DOCASSOC = 1,
			SIID_APPLICATION = 2,
			SIID_FOLDER = 3,
			SIID_FOLDEROPEN = 4,
			SIID_DRIVE525 = 5,
			SIID_DRIVE35 = 6,
			SIID_DRIVEREMOVE = 7,
			SIID_DRIVEFIXED = 8,
			SIID_DRIVENET = 9,
			SIID_DRIVENETDISABLED = 10,
			SIID_DRIVECD = 11,
			SIID_DRIVERAM = 12,
			SIID_WORLD = 13,
			SIID_SERVER = 15,
			SIID_PRINTER = 16,
			SIID_MYNETWORK = 17,
			SIID_FIND = 22,
			SIID_HELP = 23,
			SIID_SHARE = 28,
			SIID_LINK = 29,
			SIID_SLOWFILE = 30,
			SIID_RECYCLER = 31,
			SIID_RECYCLERFULL = 32,
			SIID_MEDIACDAUDIO = 40,
			SIID_LOCK = 47,
			SIID_AUTOLIST = 49,
			SIID_PRINTERNET = 50,
			SIID_SERVERSHARE = 51,
			SIID_PRINTERFAX = 52,
			SIID_PRINTERFAXNET = 53,
			SIID_PRINTERFILE = 54,
			SIID_STACK = 55,
			SIID_MEDIASVCD = 56,
			SIID_STUFFEDFOLDER = 57,
			SIID_DRIVEUNKNOWN = 58,
			SIID_DRIVEDVD = 59,
			SIID_MEDIADVD = 60,
			SIID_MEDIADVDRAM = 61,
			SIID_MEDIADVDRW = 62,
			SIID_MEDIADVDR = 63,
			SIID_MEDIADVDROM = 64,
			SIID_MEDIACDAUDIOPLUS = 65,
			SIID_MEDIACDRW = 66,
			SIID_MEDIACDR = 67,
			SIID_MEDIACDBURN = 68,
			SIID_MEDIABLANKCD = 69,
			SIID_MEDIACDROM = 70,
			SIID_AUDIOFILES = 71,
			SIID_IMAGEFILES = 72,
			SIID_VIDEOFILES = 73,
			SIID_MIXEDFILES = 74,
			SIID_FOLDERBACK = 75,
			SIID_FOLDERFRONT = 76,
			SIID_SHIELD = 77,
			SIID_WARNING = 78,
			SIID_INFO = 79,
			SIID_ERROR = 80,
			SIID_KEY = 81,
			SIID_SOFTWARE = 82,
			SIID_RENAME = 83,
			SIID_DELETE = 84,
			SIID_MEDIAAUDIODVD = 85,
			SIID_MEDIAMOVIEDVD = 86,
			SIID_MEDIAENHANCEDCD = 87,
			SIID_MEDIAENHANCEDDVD = 88,
			SIID_MEDIAHDDVD = 89,
			SIID_MEDIABLURAY = 90,
			SIID_MEDIAVCD = 91,
			SIID_MEDIADVDPLUSR = 92,
			SIID_MEDIADVDPLUSRW = 93,
			SIID_DESKTOPPC = 94,
			SIID_MOBILEPC = 95,
			SIID_USERS = 96,
			SIID_MEDIASMARTMEDIA = 97,
			SIID_MEDIACOMPACTFLASH = 98,
			SIID_DEVICECELLPHONE = 99,
			SIID_DEVICECAMERA = 100,
			SIID_DEVICEVIDEOCAMERA = 101,
			SIID_DEVICEAUDIOPLAYER = 102,
			SIID_NETWORKCONNECT = 103,
			SIID_INTERNET = 104,
			SIID_ZIPFILE = 105,
			SIID_SETTINGS = 106,
			SIID_DRIVEHDDVD = 132,
			SIID_DRIVEBD = 133,
			SIID_MEDIAHDDVDROM = 134,
			SIID_MEDIAHDDVDR = 135,
			SIID_MEDIAHDDVDRAM = 136,
			SIID_MEDIABDROM = 137,
			SIID_MEDIABDR = 138,
			SIID_MEDIABDRE = 139,
			SIID_CLUSTEREDDRIVE = 140,
			SIID_MAX_ICONS = 174
		}

		/// <summary>
		/// The enumeration below represents all possible flag values in SHGetStockIconInfo function
		/// </summary>
		[Flags]
		private enum SHGSI : uint
		{
			SHGSI_ICONLOCATION = 0,
			SHGSI_ICON = 0x000000100,
			SHGSI_SYSICONINDEX = 0x000004000,
			SHGSI_LINKOVERLAY = 0x000008000,
			SHGSI_SELECTED = 0x000010000,
			SHGSI_LARGEICON = 0x000000000,
			SHGSI_SMALLICON = 0x000000001,
			SHGSI_SHELLICONSIZE = 0x000000004
		}

		/// <summary>
		/// Contains information about a system-defined stock icon.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct SHSTOCKICONINFO
		{
			public uint cbSize;
			public IntPtr hIcon;
			public Int32 iSysIconIndex;
			public Int32 iIcon;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
			public string szPath;
		}

		/// <summary>
		/// The SHGetStockIconInfo function returns information about system-defined stock icons.
		/// Windows Vista and later.
		/// </summary>
		/// <param name="siid"></param>
		/// <param name="uFlags"></param>
		/// <param name="psii"></param>
		/// <returns></returns>
		[DllImport("Shell32.dll")]
		private static extern Int32 SHGetStockIconInfo(
			SHSTOCKICONID siid,
			SHGSI uFlags,
			ref SHSTOCKICONINFO psii);

		/// <summary>
		/// Checks if the current execution context has elevated privileges
		/// </summary>
		/// <returns>True if elevated privileges are needed in the current system</returns>
		public static bool UACShieldNeeded()
		{
			//Return false if OS before Vista as UAC was introduced in Windows Vista and Windows Server 2008
			if (Environment.OSVersion.Version.Major < 6)
			{
				return false;
			}

			WindowsIdentity id = WindowsIdentity.GetCurrent();
			var principal = new WindowsPrincipal(id);

			// Non-admins need the shield; an admin whose token is filtered by UAC may still test
			// as not in the role.
			return !principal.IsInRole(WindowsBuiltInRole.Administrator);
		}

		/// <summary>
		/// Gets the small shield icon from the SHGetStockIconInfo method
		/// </summary>
		/// <returns>Icon representing UAC shield; null if extraction of stock icon fails</returns>
		public static Icon GetShieldIcon()
		{
			try
			{
				SHSTOCKICONINFO info = new SHSTOCKICONINFO
				{
					cbSize = (uint)Marshal.SizeOf(typeof(SHSTOCKICONINFO))
				};
				
				// The HRESULT is ignored; on failure hIcon stays zero and Icon.FromHandle throws,
				// which returns null below.
				SHGetStockIconInfo(SHSTOCKICONID.SIID_SHIELD, SHGSI.SHGSI_ICON | SHGSI.SHGSI_SMALLICON, ref info);

				// The icon wraps the native handle, which the caller does not own through this
				// Icon object.
				return Icon.FromHandle(info.hIcon);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Gets the large shield icon from the SHGetStockIconInfo method
		/// </summary>
		/// <returns>Icon representing UAC shield; null if extraction of stock icon fails</returns>
		public static Icon GetShieldLargeIcon()
		{
			try
			{
				SHSTOCKICONINFO info = new SHSTOCKICONINFO
				{
					cbSize = (uint)Marshal.SizeOf(typeof(SHSTOCKICONINFO))
				};

				SHGetStockIconInfo(SHSTOCKICONID.SIID_SHIELD, SHGSI.SHGSI_ICON, ref info);

				return Icon.FromHandle(info.hIcon);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Gets the small shield icon if UAC is enabled
		/// </summary>
		/// <returns>Icon representing UAC shield; null if UAC is turned off/not supported or extraction of stock icon fails</returns>
		public static Icon GetShieldIconWithUACCheck()
		{
			if (UACShieldNeeded() == false)
			{
				return null;
			}

			return GetShieldIcon();
		}

		/// <summary>
		/// Gets the large shield icon if UAC is enabled
		/// </summary>
		/// <returns>Icon representing UAC shield; null if UAC is turned off/not supported or extraction of stock icon fails</returns>
		public static Icon GetShieldLargeIconWithUACCheck()
		{
			if (UACShieldNeeded() == false)
			{
				return null;
			}

			return GetShieldLargeIcon();
		}
	}
}
