/*
 * Compares a master and a target stored procedure and returns null when both are null, or when
 * system objects are ignored and either side is one. Otherwise it returns a ComparedObject tagged
 * as a stored procedure. With an Equal base result it checks by property name the SET options, CLR
 * binding names, dates, execution context, implementation type and flags. It appends extended
 * property and parameter results to options.Resultset unless those kinds are ignored, and then
 * checks the name, schema and the text body and header.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class StoredProcedureComparer : BaseComparer<StoredProcedure>
    {
        public override ComparedObject CompareObjects(StoredProcedure master, StoredProcedure target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            if (options.IgnoreSystemObjects)
            {
                // A system object on either side is enough to drop the pair: master system with
                // target null returns null, just as master non-system with target system does.
                if ((master != null && master.IsSystemObject) || (target != null && target.IsSystemObject))
                {
                    return null;
                }
            }

            var compObj = base.CompareObjects(master, target, options);
            compObj.Type = ObjectType.STOREDPROCEDURE;

            // Property and child checks run only when both sides are present.
            if (compObj.Result == ComparisonResult.Equal)
            {
                CompareProps<bool>("AnsiNullsStatus", compObj);
                CompareString("AssemblyName", compObj, options);
                CompareString("ClassName", compObj, options);
                CompareProps<System.DateTime>("CreateDate", compObj);
                CompareProps<System.DateTime>("DateLastModified", compObj);
                CompareString("ExecutionContextPrincipal", compObj, options);
                CompareProps<bool>("ForReplication", compObj);
                CompareProps<int>("ID", compObj);
                // The implementation type is compared as its enum value. The assembly, class and
                // method names above and below are compared as strings whatever that value is.
                CompareProps<ImplementationType>("ImplementationType", compObj);
                CompareProps<bool>("IsEncrypted", compObj);
                CompareProps<bool>("IsNativelyCompiled", compObj);
                CompareProps<bool>("IsSchemaBound", compObj);
                CompareProps<bool>("IsSchemaOwned", compObj);
                CompareProps<bool>("IsSystemObject", compObj);
                CompareString("MethodName", compObj, options);
                CompareString("Owner", compObj, options);
                CompareProps<bool>("QuotedIdentifierStatus", compObj);
                CompareProps<bool>("Recompile", compObj);
                CompareProps<bool>("Startup", compObj);

                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }

                if (!options.IgnoreObjectType[ObjectType.STOREDPROCEDUREPARAMETER])
                {
                    // Parameters are compared as a collection through the factory with the same
                    // options, so each parameter's own result is a separate Resultset entry.
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(StoredProcedureParameterCollection)).CompareObjects(master.Parameters, target.Parameters, options));
                }

                CompareString("Name", compObj, options);
                CompareString("Schema", compObj, options);
                // The definition text is compared after the child collections, through
                // CompareString with the options like the other string properties.
                CompareString("TextBody", compObj, options);
                CompareString("TextHeader", compObj, options);
                CompareProps<bool>("TextMode", compObj);
            }

            return compObj;
        }
    }
}
