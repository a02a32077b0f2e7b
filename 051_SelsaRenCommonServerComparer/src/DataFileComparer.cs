/*
 * Compares one master data file with one target data file and produces a single entry tagged as
 * DATAFILE. The entry comes from the base comparer. Only when that entry reports Equal are the
 * file's size, growth, I/O counters, flags and names checked one by one against the same entry.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
  public class DataFileComparer : BaseComparer<DataFile>
  {
    public override ComparedObject CompareObjects(DataFile master, DataFile target, ComparisonOptions options)
    {
      // With both sides null there is nothing to compare, so no entry is produced; if only one
      // side is null, the pair still goes to the base comparer.
      if (master == null && target == null)
        return null;
      ComparedObject comparedObject = base.CompareObjects(master, target, options);
      comparedObject.Type = ObjectType.DATAFILE;
      if (comparedObject.Result == ComparisonResult.Equal)
      {
        // Properties are named by string literals, so the compiler does not check them against
        // DataFile's members or their actual types.
        CompareProps<double>("AvailableSpace", comparedObject);
        CompareProps<long>("BytesReadFromDisk", comparedObject);
        CompareProps<long>("BytesWrittenToDisk", comparedObject);
        CompareString("FileName", comparedObject, options);
        CompareProps<double>("Growth", comparedObject);
        CompareProps<FileGrowthType>("GrowthType", comparedObject);
        CompareProps<int>("ID", comparedObject);
        CompareProps<bool>("IsOffline", comparedObject);
        CompareProps<bool>("IsPrimaryFile", comparedObject);
        CompareProps<bool>("IsReadOnly", comparedObject);
        CompareProps<bool>("IsReadOnlyMedia", comparedObject);
        CompareProps<bool>("IsSparse", comparedObject);
        CompareProps<double>("MaxSize", comparedObject);
        CompareProps<long>("NumberOfDiskReads", comparedObject);
        CompareProps<long>("NumberOfDiskWrites", comparedObject);
        CompareProps<double>("Size", comparedObject);
        CompareProps<double>("UsedSpace", comparedObject);
        CompareProps<long>("VolumeFreeSpace", comparedObject);
        CompareString("Name", comparedObject, options);
      }
      return comparedObject;
    }
  }
}
