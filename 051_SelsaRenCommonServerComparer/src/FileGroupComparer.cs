/*
 * Compares two FileGroup objects. When the base comparison finds them Equal, it checks their own
 * properties and then hands their Files collections to the collection comparer that
 * ComparerFactory returns for FileCollection. The file results are appended to the shared
 * options.Resultset rather than to the returned object, so a caller reading only the return value
 * sees the filegroup alone.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
	public class FileGroupComparer : BaseComparer<FileGroup>
	{
		public override ComparedObject CompareObjects (FileGroup master, FileGroup target, ComparisonOptions options)
		{
			if (master == null && target == null)
			{
				return null;
			}

			ComparedObject comparedObject = base.CompareObjects (master, target, options);
			comparedObject.Type = ObjectType.FILEGROUP;

			if (comparedObject.Result == ComparisonResult.Equal) {
				CompareProps<long> ("BytesReadFromDisk", comparedObject);
				CompareProps<long> ("BytesWrittenToDisk", comparedObject);
				CompareProps<int> ("ID", comparedObject);
				CompareProps<bool> ("IsDefault", comparedObject);
				CompareProps<bool> ("IsReadOnly", comparedObject);
				CompareProps<long> ("NumberOfDiskReads", comparedObject);
				CompareProps<long> ("NumberOfDiskWrites", comparedObject);
				CompareProps<double> ("Size", comparedObject);
				CompareProps<double> ("UsedSpace", comparedObject);
				CompareString ("Name", comparedObject, options);

				// File comparison is skipped when FILE is set in IgnoreObjectType. It also runs
				// only inside the Equal branch, so filegroups whose base result is not Equal do
				// not have their files compared here.
				if (!options.IgnoreObjectType [ObjectType.FILE]) {
					options.Resultset.AddRange (ComparerFactory.GetObjectCollectionComparer (typeof(FileCollection)).CompareObjects (master.Files, target.Files, options));
				}
			}
			return comparedObject;
		}
	}
}
