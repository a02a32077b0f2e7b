/*
 * Compares two StoredProcedure objects, returning null for two nulls and otherwise the base result
 * tagged STOREDPROCEDURE. If the base result is Equal it compares dates, implementation type,
 * system flag, schema, header and body text, text mode, execution mode and name. It then compares
 * the Parameters collections, whose results are appended to options.Resultset.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class StoreProcedureComparer : BaseComparer<StoredProcedure>
    {
        public override ComparedObject CompareObjects(StoredProcedure master, StoredProcedure target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject comparedObject = base.CompareObjects(master, target, options);
            comparedObject.Type = ObjectType.STOREDPROCEDURE;

            if (comparedObject.Result == ComparisonResult.Equal)
            {
                CompareProps<DateTime>("CreateDate", comparedObject);
                CompareProps<DateTime>("DateLastModified", comparedObject);
                // ImplementationType is passed to CompareProps with no type argument, unlike the
                // other typed checks here.
                CompareProps("ImplementationType", comparedObject);
                CompareProps<bool>("IsSystemObject", comparedObject);
                CompareString("Schema", comparedObject, options);
                CompareString("TextBody", comparedObject, options);
                CompareString("TextHeader", comparedObject, options);
                CompareProps<bool>("TextMode", comparedObject);
                // TransactionExectionMode is compared with object as the type argument.
                CompareProps<object>("TransactionExectionMode", comparedObject);
                CompareString("Name", comparedObject, options);

                if (!options.IgnoreObjectType[ObjectType.PARAMETER])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ParameterCollection)).CompareObjects(master.Parameters, target.Parameters, options));
                }


            }
            return comparedObject;
        }


    }
}
