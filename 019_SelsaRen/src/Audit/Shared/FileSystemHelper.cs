/*
 * Converts a byte count to a whole number of binary units by dividing by 1024 raised to the unit's
 * power.
 */
using System;
using SelsaRen.Audit.Shared.Alerts;

namespace SelsaRen.Audit.Shared
{
  public class FileSystemHelper
  {
    public static long BytesToUnit(long sizeInBytes, DiskSpaceUnit unit)
    {
      double sizeOnDisk;
      switch (unit)
      {
        case DiskSpaceUnit.Kilobyte:
          sizeOnDisk = sizeInBytes / Math.Pow(1024, 1);
          break;
        case DiskSpaceUnit.Megabyte:
          sizeOnDisk = sizeInBytes / Math.Pow(1024, 2);
          break;
        case DiskSpaceUnit.Gigabyte:
          sizeOnDisk = sizeInBytes / Math.Pow(1024, 3);
          break;
        case DiskSpaceUnit.Terabyte:
          sizeOnDisk = sizeInBytes / Math.Pow(1024, 4);
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }
      // The cast truncates toward zero: 1,572,864 bytes as Megabyte is 1.5, returned as 1.
      return (long)sizeOnDisk;
    }
  }
}
