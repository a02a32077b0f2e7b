/*
 * Compares a filegroup on two servers and tags the result FILEGROUP. It applies no system-object
 * filter, so null comes back only when both sides are missing. Its own properties, and its data
 * files when DATAFILE is not ignored, are compared only after the base comparison reports Equal.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Shared;
using SelsaRen.Common.ServerLoader;
namespace SelsaRen.Common.ServerComparer
{
    public class FileGroupComparer : BaseComparer<FileGroup>
    {
        public override ComparedObject CompareObjects(FileGroup master, FileGroup target, ComparisonOptions options)
        {
            if (master == null && target == null) return null;
            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.FILEGROUP;
            if (result.Result == ComparisonResult.Equal)

            {
                CompareProps<FileGroupType>("FileGroupType", result);
                CompareProps<int>("ID", result);
                CompareProps<bool>("IsDefault", result);
                CompareProps<bool>("IsFileStream", result);
                CompareProps<bool>("ReadOnly", result);
                CompareProps<double>("Size", result);
                // The collection comparer returns a sequence of results, so they are merged into
                // options.Resultset with AddRange rather than attached to this filegroup's result.
                if (!options.IgnoreObjectType[ObjectType.DATAFILE]) // Datafiles couldn't be compared from a serevr object comparer, need to be compared separately
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(DataFileCollection)).CompareObjects(master.Files, target.Files, options));
                CompareString("Name", result, options);
            }
            return result;
        }
    }
}
