/*
 * Builds PartitionFunction objects from CREATE PARTITION FUNCTION statements and changes their
 * boundary ranges for ALTER with SPLIT or MERGE. Creation walks the statement's direct children to
 * fill in the name, side, data type, collation and boundary values, then adds the object to the
 * store. If any boundary value cannot be read, the whole create is abandoned and an error is
 * logged. Alteration finds the stored function by name, reads one boundary value, converts it with
 * the function's native type and inserts or removes it through SplitArray or MergeArray.
 * GetExpressionValue reduces a boundary expression to a string and accepts only literals, signed
 * literals and conversion wrappers that cover the whole expression.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class PartitionFunctionLoader : ObjectLoader
    {
        public PartitionFunctionLoader(MetadataSource metadataSource) : base(metadataSource) { }

        /// <summary>
        /// Roots of any other statement are ignored.
        /// </summary>
        public override void LoadObject(NonterminalToken root)
        {
            if (root.Symbol.Index == GrammarIndexes.create_partition_function_statement)
            {
                CreateObject(root);
            }
            if (root.Symbol.Index == GrammarIndexes.alter_partition_function_statement)
            {
                AlterObject(root);
            }
        }

        private void AlterObject(NonterminalToken root)
        {
            PartitionFunction pFunction = null;

            // Only the first database_object_name child is used. The loop breaks after it whether
            // or not the function was found, and logs an error when it was not.
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                if (root.Tokens[i].Symbol.Index == GrammarIndexes.database_object_name)
                {
                    ObjectName objName = ObjectName.GetObjectName(root.Tokens[i]);
                    
                    pFunction = Source.DataObjectsStore.FindObject(SqlTypes.PartitionFunction, objName.Name) as PartitionFunction;

                    if (pFunction != null)
                    {
                        break;
                    }
                    else
                    {
                        Source.DataObjectsStore.SaveError(string.Format("Alter operation was ignored for object ({0}) {1}",
                                                                        SqlTypes.PartitionFunction, objName.Name));
                        break;
                    }
                }
            }
            // The operation starts as a split. A MERGE token anywhere in the statement turns it
            // into a merge.
            var isSplit = true;
            if(pFunction == null)
                return;
            
            var merge = ParsedTreeHelper.FindToken(root,GrammarIndexes.MERGE,false);
            if(merge != null)
            {
                isSplit = false;
            }
            
            var range = ParsedTreeHelper.FindToken(root, GrammarIndexes.boundary_value, false) as NonterminalToken;
            if (range != null)
            {
                // ResolveLinks and CastTypes run before SystemTypeName is read, so the native type
                // comes from the function's state after those calls.
                pFunction.ResolveLinks();
                pFunction.CastTypes();

                var valueType = PartitionFunction.GetNativeType(pFunction.SystemTypeName);
                var value = GetExpressionValue(range);
                if (value == null)
                {
                    Source.DataObjectsStore.SaveError(string.Format("Alter operation was ignored for object ({0}) {1}", SqlTypes.PartitionFunction, pFunction.Name));
                    return;
                }

                // The string value is converted with the function's native type before it is
                // compared against the stored ranges.
                var valueToAdd = PartitionFunction.ConvertToType(valueType, value);

                pFunction.Ranges = isSplit ? SplitArray(pFunction.Ranges, valueToAdd) : MergeArray(pFunction.Ranges, valueToAdd);
            }
            else
            {
                // With no boundary_value in the statement, the function stays unchanged and only
                // the error is logged.
                Source.DataObjectsStore.SaveError(string.Format("Alter operation was ignored for object ({0}) {1}", SqlTypes.PartitionFunction, pFunction.Name));
            }
        }

        private void CreateObject(NonterminalToken root)
        {
            PartitionFunction pFunction = new PartitionFunction(Source.DataObjectsStore);
            pFunction.Id = GetNextId();

            // Only the statement's direct children are inspected. Without a RIGHT token,
            // BoundaryValueOnRight keeps whatever value the constructor gave it.
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                if (root.Tokens[i].Symbol.Index == GrammarIndexes.database_object_name)
                {
                    ObjectName name = ObjectName.GetObjectName(root.Tokens[i]);

                    // If the name cannot be read, the create ends without adding anything and
                    // without logging an error.
                    if (name == null)
                        return;

                    pFunction.Name = name.Name;
                }
                if (root.Tokens[i].Symbol.Index == GrammarIndexes.RIGHT)
                {
                    pFunction.BoundaryValueOnRight = true;
                }

                if (root.Tokens[i].Symbol.Index == GrammarIndexes.sql_data_type)
                {
                    pFunction.SqlDataType = SqlDataType.GetSqlDataType(root.Tokens[i], Source);
                }
                if (root.Tokens[i].Symbol.Index == GrammarIndexes.collation_clause)
                {
                    string collationName = TableSimpleColumnLoader.GetCollationName(root.Tokens[i].AsNonterminal);
                    if (collationName != null)
                    {
                        pFunction.CollationName = collationName;
                    }
                }
                if (root.Tokens[i].Symbol.Index == GrammarIndexes.boundary_values_list)
                {
                    int[] excludeToken = { GrammarIndexes.boundary_values_list};
                    // Collects the list's boundary_value nodes, passing boundary_values_list as
                    // the index to exclude.
                    List<Token> boundaryValues = ParsedTreeHelper.FindTokens(root.Tokens[i].AsNonterminal, GrammarIndexes.boundary_value, excludeToken, null);

                    int j = 0;
                    object[] values = new object[boundaryValues.Count];

                    foreach (NonterminalToken nToken in boundaryValues)
                    {
                        values[j++] = GetExpressionValue(nToken);

                        // Example: in VALUES (1, 1 + 1) the second value reads as null, so the
                        // error is saved and no function is added.
                        if (values[j - 1] == null)
                        {
                            Source.DataObjectsStore.SaveError(string.Format("Create operation ignored for {0} ‘{1}’.",
                                SqlTypes.PartitionFunction, pFunction.Name));
                            return;
                        }
                    }

                    pFunction.Ranges = values;
                }

            }

            Source.DataObjectsStore.AddDataObject(pFunction);
        }

        /// <summary>
        /// Returns the value as text, or null when the expression is not one of the accepted
        /// shapes. Example: 'abc' gives abc without quotes, and -5 gives -5 by joining the sign and
        /// the number. 1 + 1 gives null, because its first and last tokens differ and the first is
        /// not a sign.
        /// </summary>
        private static string GetExpressionValue(NonterminalToken rangeToken)
        {
            TerminalToken leftMost = rangeToken.LeftmostTerminalNonComment;
            TerminalToken rightMost = rangeToken.RightmostTerminalNonComment;

            if (leftMost == null || rightMost == null)
                return null;

            NonterminalToken bracketedExpression = null;

            switch (leftMost.Symbol.Index)
            {
                case GrammarIndexes.CAST:
                    bracketedExpression = rangeToken.FindToken(GrammarIndexes.cast_function) as NonterminalToken;
                    break;
                case GrammarIndexes.CONVERT:
                    bracketedExpression = rangeToken.FindToken(GrammarIndexes.convert_function) as NonterminalToken;
                    break;
                case GrammarIndexes.PARSE:
                case GrammarIndexes.TRY_PARSE:
                    bracketedExpression = rangeToken.FindToken(GrammarIndexes.parse_function) as NonterminalToken;
                    break;
                case GrammarIndexes.TRY_CONVERT:
                    bracketedExpression = rangeToken.FindToken(GrammarIndexes.try_convert_function) as NonterminalToken;
                    break;
            }
            // A conversion wrapper counts only when it spans the entire boundary value, so CAST(5
            // AS int) + 1 returns null because the rightmost tokens differ. Otherwise the inner
            // boundary_value is read recursively, removing one level of nested wrappers per call.
            if (bracketedExpression != null)
            {
                if (leftMost != bracketedExpression.LeftmostTerminalNonComment || rightMost != bracketedExpression.RightmostTerminalNonComment)
                {
                    return null;
                }
                NonterminalToken nToken = bracketedExpression.FindTokenNonRecursive(GrammarIndexes.boundary_value) as NonterminalToken;
                if (nToken == null)
                    return null;
                return GetExpressionValue(nToken);
            }
            if (leftMost == rightMost)
            {
                if (leftMost.Symbol.Index != GrammarIndexes.QUOTE_STRING)
                {
                    return leftMost.Text;
                }
                return StringHelper.ExtractQuoteString(leftMost.Text);
            }
            if (leftMost.Symbol.Index == GrammarIndexes.MINUS || leftMost.Symbol.Index == GrammarIndexes.PLUS)
            {
                if (leftMost.NextTerminalNonComment == rightMost)
                {
                    return leftMost.Text + rightMost.Text;
                }
            }

            return null;
        }

        /// <summary>
        /// Removes every element that equals mergeValue under CaseInsensitiveComparer. Example:
        /// [10, 20, 30] merged at 20 gives [10, 30]. Merged at 25, the third kept element has no
        /// slot left, so the original array is returned unchanged. An empty array gives an empty
        /// array.
        /// </summary>
        private static object[] MergeArray(object[] array, object mergeValue)
        {

            if(array.Length == 0)
                return new object[0];

            var arrayToAdd = new object[array.Length-1];
            
            var j = 0;
            var comparer = CaseInsensitiveComparer.Default;

            foreach (object t in array)
            {
                if (comparer.Compare(t, mergeValue) != 0)
                {
                    if (j + 1 > arrayToAdd.Length)
                        return array;

                    arrayToAdd[j++] = t;
                }
            }

            return arrayToAdd;
        }

        /// <summary>
        /// Inserts splitValue before the first element that compares greater than or equal to it
        /// and moves the rest one slot right. Example: [10, 20, 30] split at 25 gives [10, 20, 25,
        /// 30]. Split at 40, no element is greater, so the value goes into the last slot. Split at
        /// 20, the new value lands before the existing 20 and both are kept.
        /// </summary>
        private static object[] SplitArray(object[] array, object splitValue)
        {
            var arrayToAdd = new object[array.Length + 1];
            var comparer = CaseInsensitiveComparer.Default;
            var isAdded = false;
            for (int i = 0; i < array.Length; i++)
            {
                if (comparer.Compare(array[i], splitValue) < 0)
                {
                    arrayToAdd[i] = array[i];
                }
                if (comparer.Compare(array[i], splitValue) >= 0)
                {
                    if (!isAdded)
                    {
                        arrayToAdd[i] = splitValue;
                        isAdded = true;
                    }
                    arrayToAdd[i + 1] = array[i];
                }
            }

            if (!isAdded)
            {
                arrayToAdd[array.Length] = splitValue;
            }

            return arrayToAdd;
        }
    }
}
