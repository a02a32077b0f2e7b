/*
 * Compares two extended stored procedures, skipping the pair entirely when system objects are to
 * be ignored and either side is one. Otherwise the base comparer decides first. On Equal, the
 * dates, DLL location, identifier, ownership, schema and name are checked on result, and the
 * extended properties go to their collection comparer, whose findings are appended to
 * options.Resultset.
 */
using System;

using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class ExtendedStoredProcedureComparer : BaseComparer<ExtendedStoredProcedure>
    {
        public override ComparedObject CompareObjects(ExtendedStoredProcedure master, ExtendedStoredProcedure target, ComparisonOptions options)
        {
            if(master == null && target == null)
                return null;
            
            // The test applies to either side. A user procedure in master paired with a system one
            // in target also returns null, so that difference is never reported.
            if (options.IgnoreSystemObjects)
            {
                if ((master != null && master.IsSystemObject) || (target != null && target.IsSystemObject))
                    return null;
            }

            ComparedObject result = base.CompareObjects(master, target,options);
            result.Type = ObjectType.EXTENDEDSTOREDPROCEDURE;

            if (result.Result == ComparisonResult.Equal)
            {
                CompareProps<DateTime>("CreateDate", result);
                CompareProps<DateTime>("DateLastModified", result);
                CompareString("DllLocation", result, options);
                CompareProps<int>("ID", result);
                CompareProps<bool>("IsSchemaOwned", result);
                CompareProps<bool>("IsSystemObject", result);
                CompareString("Owner", result, options);

                // Skipping this kind in options.IgnoreObjectType drops only the extended-property
                // comparison; the schema and name checks that follow still run.
                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(ComparerFactory.
                        GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).
                        CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }
                CompareString("Schema", result, options);
                CompareString("Name", result, options);
            }

            return result;
        }
    }
}
