/*
 * Formats and parses byte counts and reads free disk space. BytesToString scales by powers of
 * 1000, while StringToBytes and BytesToUnit use powers of 1024. StrFormatByteSize hands formatting
 * to the Windows Shlwapi function of the same name.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

using SelsaRen.Comply.Shared.Alerts;

namespace SelsaRen.Comply.Shared
{
    public class FileSystemHelper
    {
        [DllImport("Shlwapi.dll", CharSet = CharSet.Auto)]
        public static extern long StrFormatByteSize(
            long fileSize,
            [MarshalAs(UnmanagedType.LPTStr)] StringBuilder buffer,
            int bufferSize);

        public static string BytesToString(long byteCount)
        {
            string[] suf = { "B", "KB", "MB", "GB", "TB", "PB", "EB" }; //Longs run out around EB
            if (byteCount == 0)
            {
                return "0" + suf[0];
            }
            long bytes = Math.Abs(byteCount);
            // The base-1000 logarithm picks the suffix. 1,500,000 gives log 2.06 and floor 2, so
            // it prints as 1.5 with "MB"; 512 gives place 0 and "512B". The sign is applied after
            // scaling, so -2048 prints as "-2KB".
            int place = Convert.ToInt32(Math.Floor(Math.Log(bytes, 1000)));
            double scaled = Math.Round(bytes / Math.Pow(1000, place), 1);
            return (Math.Sign(byteCount) * scaled) + suf[place];
        }

        public static string StrFormatByteSize(long filesize)
        {
            // The buffer's capacity of 11 characters is passed as its length, so the result is
            // whatever the native call writes within that space.
            var sb = new StringBuilder(11);            
            StrFormatByteSize(filesize, sb, sb.Capacity);

            return sb.ToString();
        }

        public static long GetFreeSpace(string driveLetter)
        {
            var drive = new DriveInfo(driveLetter);
            // AvailableFreeSpace is the space available to the current user, which can be less
            // than the drive's total free space when quotas apply.
            return drive.AvailableFreeSpace;
        }

        public static long StringToBytes(string sizeAsString)
        {
            try
            {
                var value = sizeAsString.Trim();                
                string[] sufixes = { "B", "KB", "MB", "GB", "TB", "PB", "EB" };                
                long bytes = -1;

                // Suffixes are tried from the largest unit down, so "KB" wins over the plain "B"
                // it also ends with. Example: "1.5 KB" splits to "1.5", which is parsed with the
                // current culture and multiplied by 1024 to give 1536. Suffix matching is
                // case-sensitive.
                for (var i = sufixes.Length - 1; i >= 0; i--)
                {
                    if (value.EndsWith(sufixes[i]))
                    {
                        var ci = System.Threading.Thread.CurrentThread.CurrentCulture;

                        var valueWithoutSuffix = value.
                            Split(new[] { sufixes[i] }, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
                        bytes = (long)(Convert.ToDouble(valueWithoutSuffix, ci.NumberFormat) * 
                            Math.Pow(1024, i));
                        break;
                    }
                }

                // Stays -1 when no suffix matches; any exception, such as null input or an
                // unparsable number, also yields -1.
                return bytes;                
            }
            catch
            {
                return -1;
            }
        }

        public static long BytesToUnit(long sizeInBytes, DiskSpaceUnit unit)
        {
            double diskSpaceUnit;

            switch (unit)
            {
                case DiskSpaceUnit.Kilobyte:
                    diskSpaceUnit = sizeInBytes/Math.Pow(1024, 1);
                    break;
                case DiskSpaceUnit.Megabyte:
                    diskSpaceUnit = sizeInBytes/Math.Pow(1024, 2);
                    break;
                case DiskSpaceUnit.Gigabyte:
                    diskSpaceUnit = sizeInBytes/Math.Pow(1024, 3);
                    break;
                case DiskSpaceUnit.Terabyte:
                    diskSpaceUnit = sizeInBytes/Math.Pow(1024, 4);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The cast truncates: 1,572,864 bytes in megabytes is 1.5 and returns 1. Any unit
            // other than these four throws.
            return (long) diskSpaceUnit;
        }        
    }
}
