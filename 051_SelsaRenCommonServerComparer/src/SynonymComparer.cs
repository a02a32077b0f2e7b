/*
 * Compares two synonyms into a ComparedObject tagged SYNONYM, returning null when both are null.
 * After an Equal base outcome it checks the base-object fields, dates, ownership and naming on the
 * result. Unless extended properties are excluded in options, it then appends their comparisons to
 * the shared options.Resultset rather than to this result.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class SynonymComparer : BaseComparer<Synonym>
    {
        public override ComparedObject CompareObjects(Synonym master, Synonym target, ComparisonOptions options)
        {
            if (master == null && target == null)
                return null;

            // The return value is written to right away, so the base must yield an object whenever
            // one synonym is given.
            var result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.SYNONYM;

            if (result.Result == ComparisonResult.Equal)
            {
                CompareString("BaseDatabase", result, options);
                CompareString("BaseObject", result, options);
                CompareString("BaseSchema", result, options);
                CompareString("BaseServer", result, options);
                CompareProps<SynonymBaseType>("BaseType", result);
                CompareProps<DateTime>("CreateDate", result);
                CompareProps<DateTime>("DateLastModified", result);
                CompareProps<int>("ID", result);
                CompareProps<bool>("IsSchemaOwned", result);
                CompareString("Owner", result, options);
                CompareString("Name", result, options);
                CompareString("Schema", result, options);

                // IgnoreObjectType is looked up per ObjectType; a true entry skips only this child
                // kind and leaves the synonym's own property checks in place.
                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    // This dereferences both master and target, so it relies on an Equal result
                    // here having both sides present.
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }
            }

            return result;
        }
    }
}
