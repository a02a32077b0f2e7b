/*
 * Compares two Filegroup objects and tags the result with ObjectType.FILEGROUP. For an Equal base
 * result it checks nine typed properties and the name, and then the Files collections. Filegroup
 * is a distinct type name from FileGroup, though both comparers report the same ObjectType.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class FilegroupComparer : BaseComparer<Filegroup>
    {
        public override ComparedObject CompareObjects(Filegroup master, Filegroup target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            // Both inputs being null was handled above, so here at least one side exists. The base
            // call decides whether the pair counts as Equal.
            ComparedObject comparedObject = base.CompareObjects(master, target, options);
            comparedObject.Type = ObjectType.FILEGROUP;

            if (comparedObject.Result == ComparisonResult.Equal)
            {
                CompareProps<long>("BytesReadFromDisk", comparedObject);
                CompareProps<long>("BytesWrittenToDisk", comparedObject);
                CompareProps<int>("ID", comparedObject);
                CompareProps<bool>("IsDefault", comparedObject);
                CompareProps<bool>("IsReadOnly", comparedObject);
                CompareProps<long>("NumberOfDiskReads", comparedObject);
                CompareProps<long>("NumberOfDiskWrites", comparedObject);
                CompareProps<double>("Size", comparedObject);
                CompareProps<double>("UsedSpace", comparedObject);
                CompareString("Name", comparedObject, options);

                if (!options.IgnoreObjectType[ObjectType.FILE])
                {
                    // The collection results go straight into options.Resultset, which the
                    // comparers in this chain share through the options object.
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(FileCollection)).CompareObjects(master.Files, target.Files, options));
                }


            }
            return comparedObject;
        }


    }
}
