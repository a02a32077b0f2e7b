/*
 * Compares two LogFile objects. Two nulls give null. Otherwise the base comparison result is
 * tagged LOGFILE and, only if it is Equal, seventeen properties are compared: I/O counters, file
 * name, growth settings, flags, sizes, free space and name. Nothing is appended to
 * options.Resultset in this method.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class LogFileComparer : BaseComparer<LogFile>
    {
        public override ComparedObject CompareObjects(LogFile master, LogFile target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject comparedObject = base.CompareObjects(master, target, options);
            comparedObject.Type = ObjectType.LOGFILE;

            if (comparedObject.Result == ComparisonResult.Equal)
            {
                CompareProps<long>("BytesReadFromDisk", comparedObject);
                CompareProps<long>("BytesWrittenToDisk", comparedObject);
                CompareString("FileName", comparedObject, options);
                // Growth and GrowthType are compared as two separate properties, a double and a
                // FileGrowthType value.
                CompareProps<double>("Growth", comparedObject);
                CompareProps<FileGrowthType>("GrowthType", comparedObject);
                CompareProps<int>("ID", comparedObject);
                CompareProps<bool>("IsOffline", comparedObject);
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
