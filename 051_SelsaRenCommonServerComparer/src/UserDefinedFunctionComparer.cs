/*
 * Compares two UserDefinedFunction objects. Both null gives null. Otherwise the base result is
 * tagged USERDEFINEDFUNCTION and, only when it is Equal, a long run of properties is compared.
 * These cover dates, execution principal, Guid, ID, implementation type, many flags, last
 * execution time, owner, schema, header and body text, transaction mode, function type and name.
 * The Parameters collections are compared last, with their results appended to options.Resultset.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class UserDefinedFunctionComparer : BaseComparer<UserDefinedFunction>
    {
        public override ComparedObject CompareObjects(UserDefinedFunction master, UserDefinedFunction target, ComparisonOptions options)
        {
            if(master == null && target == null)
            {
                return null;
            }

            ComparedObject comparedObject = base.CompareObjects(master, target, options);
            comparedObject.Type = ObjectType.USERDEFINEDFUNCTION;

            if(comparedObject.Result == ComparisonResult.Equal)
            {
                CompareProps<DateTime>("CreateDate", comparedObject);
                CompareProps<DateTime>("DateLastModified", comparedObject);
                CompareString("ExecutionContextPrincipal", comparedObject, options);
                CompareProps<Guid>("Guid", comparedObject);
                CompareProps<int>("ID", comparedObject);
                // ImplementationType uses the CompareProps overload without a type argument; the
                // flag checks that follow all use bool.
                CompareProps("ImplementationType", comparedObject);
                CompareProps<bool>("IsDeterministic", comparedObject);
                CompareProps<bool>("IsFederatedDistribution", comparedObject);
                CompareProps<bool>("IsForReplication", comparedObject);
                CompareProps<bool>("IsInternal", comparedObject);
                CompareProps<bool>("IsSchemaBound", comparedObject);
                CompareProps<bool>("IsSchemaOwned", comparedObject);
                CompareProps<bool>("IsSystemObject", comparedObject);
                CompareProps<bool>("IsTableFunction", comparedObject);
                // LastExecutionTime is compared in the same run as the definition properties, with
                // DateTime as the type argument.
                CompareProps<DateTime>("LastExecutionTime", comparedObject);
                CompareProps<bool>("NativeCompilation", comparedObject);
                CompareString("Owner", comparedObject, options);
                CompareString("Schema", comparedObject, options);
                CompareString("TextBody", comparedObject, options);
                CompareString("TextHeader", comparedObject, options);
                CompareProps<bool>("TextMode", comparedObject);
                CompareProps<object>("TransactionExectionMode", comparedObject);
                CompareProps<UserDefinedFunctionType>("UserDefinedFunctionType", comparedObject);
                CompareString("Name", comparedObject, options);

                // The parameters are compared only inside the Equal branch and when PARAMETER is
                // not ignored.
                if (!options.IgnoreObjectType[ObjectType.PARAMETER])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ParameterCollection)).CompareObjects(master.Parameters, target.Parameters, options));
                }
            }
            return comparedObject;
        }


    }
}
