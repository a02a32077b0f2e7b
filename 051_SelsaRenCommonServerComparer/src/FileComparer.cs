/*
 * Compares a master and a target File. Two null inputs give null. Otherwise the base comparison
 * produces the ComparedObject, its Type is set to FILE, and only an Equal base result leads on to
 * the per-property checks. No child collections are compared here, and nothing is appended to
 * options.Resultset in this method.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class FileComparer : BaseComparer<File>
	{
		public override ComparedObject CompareObjects (File master, File target, ComparisonOptions options)
		{
			if (master == null && target == null) {
				return null;
			}

			ComparedObject comparedObject = base.CompareObjects (master, target, options);
			comparedObject.Type = ObjectType.FILE;

			// Each property is named by a string literal, which the compiler does not check
			// against File. The type argument is chosen per property, for example VolumeFreeSpace
			// as long, AvailableFreeSpace as int and Size as double.
			if (comparedObject.Result == ComparisonResult.Equal) {
				CompareProps<DateTime> ("DateCreated", comparedObject);
				CompareProps<DateTime> ("DateLastModified", comparedObject);
				CompareProps<DateTime> ("FileAccessedDate", comparedObject);
				CompareProps<double> ("Size", comparedObject);
				CompareProps<double> ("UsedSpace", comparedObject);
				CompareProps<bool> ("IsReadOnly", comparedObject);
				CompareProps<long> ("VolumeFreeSpace", comparedObject);
				CompareProps<int> ("ID", comparedObject);
				CompareString ("FileName", comparedObject, options);
				CompareProps<bool> ("IsSparse", comparedObject);
				CompareProps<bool> ("IsOffline", comparedObject);
				CompareProps<int> ("AvailableFreeSpace", comparedObject);
				CompareProps<int> ("DefaultSize", comparedObject);
				CompareProps<int> ("DefaultFileGroupSize", comparedObject);
				CompareProps<int> ("DefaultFileGrowth", comparedObject);
				CompareProps<int> ("DefaultLogSize", comparedObject);
				CompareProps<int> ("NumberOfLogFiles", comparedObject);
				CompareProps<int> ("DefaultLogFileGrowth", comparedObject);
				CompareString ("DefaultLog", comparedObject, options);
				CompareString ("DefaultFile", comparedObject, options);
				CompareProps<int> ("SqlServerPathLength", comparedObject);
				CompareProps<int> ("OperatingSystemPathLength", comparedObject);
			}
			return comparedObject;
		}
	}
}
