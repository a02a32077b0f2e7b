/*
 * Compares a master and a target user-defined function and returns a ComparedObject tagged
 * USERDEFINEDFUNCTION. It returns null when both are absent, or when IgnoreSystemObjects is set
 * and either side is a system object. After the base comparer reports Equal, properties are
 * checked by name and six child collections are compared in a fixed sequence: extended properties,
 * parameters, indexes, columns, order columns and checks. Each collection goes through a comparer
 * from ComparerFactory, and the DataType goes through a single-object comparer. Child results go
 * into options.Resultset, which accumulates across calls, while the named checks take the returned
 * result.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class UserDefinedFunctionComparer : BaseComparer<UserDefinedFunction>
    {
        #region Public methods

        public override ComparedObject CompareObjects(UserDefinedFunction master, UserDefinedFunction target, ComparisonOptions options)
        {
            if (master == null && target == null) return null;
            // One system object on either side is enough to drop the pair: with
            // master.IsSystemObject true and target null, the method still returns null. The null
            // tests stop this check from dereferencing an absent side.
            if (options.IgnoreSystemObjects && ((master != null && master.IsSystemObject) || (target != null && target.IsSystemObject))) return null;

            var result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.USERDEFINEDFUNCTION;

            if (result.Result == ComparisonResult.Equal)
            {
                CompareProps<bool>("AnsiNullsStatus", result);
                CompareString("AssemblyName", result, options);
                CompareString("ClassName", result, options);
                // DateTime, enum and bool values all go through the same generic CompareProps,
                // with the type argument chosen for each property.
                CompareProps<DateTime>("CreateDate", result);
                CompareProps<DateTime>("DateLastModified", result);
                CompareString("ExecutionContextPrincipal", result, options);
                CompareProps<UserDefinedFunctionType>("FunctionType", result);
                CompareProps<int>("ID", result);
                CompareProps<ImplementationType>("ImplementationType", result);
                CompareProps<bool>("IsDeterministic", result);
                CompareProps<bool>("IsEncrypted", result);
                CompareProps<bool>("IsNativelyCompiled", result);
                CompareProps<bool>("IsSchemaBound", result);
                CompareProps<bool>("IsSchemaOwned", result);
                CompareProps<bool>("IsSystemObject", result);
                CompareString("MethodName", result, options);
                CompareString("Owner", result, options);
                CompareProps<bool>("QuotedIdentifierStatus", result);
                CompareProps<bool>("ReturnsNullOnNullInput", result);
                CompareString("TableVariableName", result, options);

                // Each child block is skipped on its own when its ObjectType is flagged in
                // IgnoreObjectType, and the other blocks still run.
                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    // A collection comparer returns several entries, hence AddRange; the DataType
                    // comparer below returns one entry, hence Add.
                    options.Resultset.AddRange(
                        ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }
                if (!options.IgnoreObjectType[ObjectType.USERDEFINEDFUNCTIONPARAMETER])
                {
                    options.Resultset.AddRange(
                        ComparerFactory.GetObjectCollectionComparer(typeof(UserDefinedFunctionParameterCollection)).CompareObjects(master.Parameters, target.Parameters, options));
                }
                if (!options.IgnoreObjectType[ObjectType.INDEX])
                {
                    options.Resultset.AddRange(
                        ComparerFactory.GetObjectCollectionComparer(typeof(IndexCollection)).CompareObjects(master.Indexes, target.Indexes, options));
                }
                if (!options.IgnoreObjectType[ObjectType.COLUMN])
                {
                    options.Resultset.AddRange(
                        ComparerFactory.GetObjectCollectionComparer(typeof(ColumnCollection)).CompareObjects(master.Columns, target.Columns, options));
                }
                if (!options.IgnoreObjectType[ObjectType.ORDERCOLUMN])
                {
                    options.Resultset.AddRange(
                        ComparerFactory.GetObjectCollectionComparer(typeof(OrderColumnCollection)).CompareObjects(master.OrderColumns, target.OrderColumns, options));
                }
                if (!options.IgnoreObjectType[ObjectType.CHECK])
                {
                    options.Resultset.AddRange(
                        ComparerFactory.GetObjectCollectionComparer(typeof(CheckCollection)).CompareObjects(master.Checks, target.Checks, options));
                }

                // Name and Schema are compared after the child collections, and the text
                // properties after the data type, which is the order in which the named checks and
                // child entries are produced.
                CompareString("Name", result, options);
                CompareString("Schema", result, options);

                if (!options.IgnoreObjectType[ObjectType.DATATYPE])
                {
                    // Compares the DataType members of both functions through the comparer that
                    // ComparerFactory returns for DataType, and adds its single ComparedObject to
                    // the shared list.
                    options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(DataType)).CompareObjects(master.DataType, target.DataType, options));
                }
                
                // TextBody and TextHeader go through CompareString, so string handling that
                // depends on the options applies to the definition text as well.
                CompareString("TextBody", result, options);
                CompareString("TextHeader", result, options);
                CompareProps<bool>("TextMode", result);
            }
            
            return result;
        }

        #endregion
    }
}
