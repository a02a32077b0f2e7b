/*
 * Builds PartitionFunction objects from CREATE PARTITION FUNCTION and applies SPLIT or MERGE from
 * ALTER PARTITION FUNCTION to the boundary list of a stored function. Creation reads the name,
 * RANGE side, data type, collation and the boundary values, which GetExpressionValue reduces to
 * literal strings; any value it cannot reduce cancels the whole object. Alteration finds the
 * function by name, converts the single new value to the function's native type and inserts it
 * with SplitArray or removes it with MergeArray. Both helpers return new arrays, leaving the
 * previous array as it was.
 */
using System.Collections;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Properties;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class PartitionFunctionLoader : ObjectLoader
    {
        public PartitionFunctionLoader(MetadataSource metadataSource)
            : base(metadataSource)
        {
        }

        #region ObjectLoader Members

        public override void LoadObject(NonterminalToken root)
        {
            // The two symbol checks are independent, but a root can match at most one of them;
            // other symbols do nothing.
            if (root.Symbol.Index == (int)SymbolConstants.CREATEPARTITIONFUNCTION)
            {
                CreateObject(root);
            }

            if (root.Symbol.Index == (int)SymbolConstants.ALTERPARTITIONFUNCTION)
                AlterObject(root);

        }
        #endregion

        /// <summary>
        /// Inserts splitValue before the first element comparing greater than or equal to it,
        /// keeping ascending order: [10, 20, 30] split by 25 copies 10 and 20 into result[0] and
        /// result[1], puts 25 in result[2] and 30 in result[3], giving [10, 20, 25, 30].
        /// </summary>
        private static object[] SplitArray(object[] array, object splitValue)
        {
            object[] result = new object[array.Length + 1];
            // CaseInsensitiveComparer compares strings ignoring case and other values through
            // their IComparable implementation, so boundary values must be mutually comparable.
            CaseInsensitiveComparer comparer = CaseInsensitiveComparer.Default;
            bool inserted = false;

            for (int index = 0; index < array.Length; index++)
            {
                if (comparer.Compare(array[index], splitValue) < 0)
                    result[index] = array[index];
                if (comparer.Compare(array[index], splitValue) >= 0)
                {
                    if (!inserted)
                    {
                        result[index] = splitValue;
                        inserted = true;
                    }
                    result[index + 1] = array[index];
                }
            }

            // When every element is smaller, the value is appended at the end, for example [10,
            // 20] split by 30 gives [10, 20, 30].
            if (!inserted)
                result[array.Length] = splitValue;

            return result;
        }

        /// <summary>
        /// Removes mergeValue from the boundary list: [10, 20, 30] merged with 20 gives [10, 30].
        /// </summary>
        private static object[] MergeArray(object[] array, object mergeValue)
        {
            if (array.Length != 0)
            {
                object[] sourceResult = new object[array.Length - 1];
                int index = 0;

                CaseInsensitiveComparer comparer = CaseInsensitiveComparer.Default;

                foreach (object arrayItem in array)
                {
                    if (comparer.Compare(arrayItem, mergeValue) != 0)
                    {
                        // When no element equals mergeValue the third kept element would overflow
                        // the shorter array, so the original array is returned unchanged, for
                        // example [10, 20, 30] merged with 25.
                        if (index + 1 > sourceResult.Length)
                            return array;
                        sourceResult[index++] = arrayItem;
                    }
                }

                return sourceResult;
            }
            else
                return new object[0];
        }

        /// <summary>
        /// Reduces a value expression to one literal string, or returns null when the expression is
        /// anything more complex than a literal, a sign and number, or a wrapped sub-expression.
        /// </summary>
        private static string GetExpressionValue(NonterminalToken rangeToken)
        {
            TerminalToken beginToken = rangeToken.LeftmostTerminalNonComment;
            TerminalToken endToken = rangeToken.RightmostTerminalNonComment;

            if ((beginToken == null) || (endToken == null))
                return null;

            NonterminalToken token = null;
            // A leading @, :, +, - or CAST marks a wrapper construct; its subtree is fetched so it
            // can be unwrapped below.
            switch (beginToken.Symbol.Index)
            {
                case (int)SymbolConstants.AT:
                    token = rangeToken.FindToken((int)SymbolConstants.AT_ID_OR_USERDEFTYPE) as NonterminalToken;
                    break;
                case (int)SymbolConstants.COLON:
                    token = rangeToken.FindToken((int)SymbolConstants.LABELREFERENCE) as NonterminalToken;
                    break;
                case (int)SymbolConstants.ADD:
                case (int)SymbolConstants.SUBTRACT:
                    token = rangeToken.FindToken((int)SymbolConstants.SIGN) as NonterminalToken;
                    break;
                case (int)SymbolConstants.CAST:
                    token = rangeToken.FindToken((int)SymbolConstants.CASTOP) as NonterminalToken;
                    break;
            }

            if (token != null)
            {
                // A wrapper is accepted only when its subtree spans the whole expression exactly;
                // anything extra around it makes the value unusable.
                if ((beginToken != token.LeftmostTerminalNonComment) ||
                    (endToken != token.RightmostTerminalNonComment))
                    return null;
                else
                {
                    NonterminalToken valueSubTree = token.FindTokenNonRecursive((int)SymbolConstants.VALUEEXPR) as NonterminalToken;
                    if (valueSubTree != null)
                        return GetExpressionValue(valueSubTree);
                    else
                        return null;
                }
            }

            if (beginToken == endToken)
            {
                // A single string literal is passed through ExtractQuoteString; any other single
                // token is returned as written.
                if (beginToken.Symbol.Index == (int)SymbolConstants.CHAR_STRING)
                    return StringHelper.ExtractQuoteString(beginToken.Text);
                else
                    return beginToken.Text;
            }

            // Two-token values are accepted only when a MINUS or DOT is directly followed by the
            // last token, so "-5" returns "-5".
            if (((beginToken.Symbol.Index == (int)SymbolConstants.MINUS) ||
                (beginToken.Symbol.Index == (int)SymbolConstants.DOT)) &&
                (beginToken.NextTerminalNonComment == endToken))
                return beginToken.Text + endToken.Text;
            return null;
        }

        private void CreateObject(NonterminalToken root)
        {
            PartitionFunction obj = new PartitionFunction(Source.DataObjectsStore);

            #region Object Id
            // The id comes from the base loader's GetNextId.
            obj.Id = GetNextId();
            #endregion

            #region Object Name

            for (int i = 0; i < root.Tokens.Length; i++)
            {
                // Object Name
                if (root.Tokens[i].Symbol.Index == (int)SymbolConstants.OBJECT_NAME)
                {
                    ObjectName ObjectName = ObjectName.GetObjectName(root.Tokens[i]);
                    // A name that cannot be read aborts creation, and nothing is stored.
                    if (ObjectName != null)
                    {
                        obj.Name = ObjectName.Name;
                    }
                    else
                        return;
                }
            }
            #endregion
            #region Object Options

            for (int i = 0; i < root.Tokens.Length; i++)
            {
                // boundary value is on rigth side
                if (root.Tokens[i].Symbol.Index == (int)SymbolConstants.RIGHT)
                    obj.BoundaryValueOnRight = true;

                // get sql data type
                if (root.Tokens[i].Symbol.Index == (int)SymbolConstants.FULLDATATYPE)
                    obj.SqlDataType = SqlDataType.GetSqlDataType(root.Tokens[i], Source);

                // get collation name
                if (root.Tokens[i].Symbol.Index == (int)SymbolConstants.COLLATE)
                {
                    string CollationName = TableSimpleColumnLoader.GetCollationName(root.Tokens[i].AsNonterminal);
                    if (CollationName != null)
                    {
                        obj.CollationName = CollationName;
                    }
                }

                // loop for value's list
                if (root.Tokens[i].Symbol.Index == (int)SymbolConstants.VALUESLIST)
                {
                    // Nested VALUESLIST nodes are passed as symbols to ignore while collecting
                    // VALUEEXPR tokens.
                    int[] ignoreSymbol = new int[] {(int)SymbolConstants.VALUESLIST};

                    System.Collections.Generic.List<Token> tokenList =
                        ParsedTreeHelper.FindTokens(root.Tokens[i].AsNonterminal, (int)SymbolConstants.VALUEEXPR, ignoreSymbol, null);

                    int count = 0;
                    object[] ranges = new object[tokenList.Count];

                    foreach (NonterminalToken valueExpression in tokenList)
                    {
                        // Each boundary is stored as the string GetExpressionValue returned, in
                        // the order written.
                        ranges[count++] = GetExpressionValue(valueExpression);

                        // wrong expression
                        if (ranges[count - 1] == null)
                        {
                            // One unreadable boundary rejects the whole partition function: an
                            // error is saved and the object is never added to the store.
                            Source.DataObjectsStore.SaveError(Resources.IgnoreCreateObject,
                              SqlTypes.PartitionFunction, obj.Name);
                            return;
                        }
                    }

                    obj.Ranges = ranges;
                }
            }

            #endregion

            Source.DataObjectsStore.AddDataObject(obj);
        }

        private void AlterObject(NonterminalToken root)
        {
            PartitionFunction obj = null;

            // Only the first OBJECT_NAME is used; the loop stops after it whether or not a stored
            // function matched, recording an error on a miss.
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                // Object Name
                if (root.Tokens[i].Symbol.Index == (int)SymbolConstants.OBJECT_NAME)
                {
                    ObjectName objectName = ObjectName.GetObjectName(root.Tokens[i]);

                    obj = Source.DataObjectsStore.FindObject(SqlTypes.PartitionFunction, objectName.Name) as PartitionFunction;

                    if (obj != null)
                        break;
                    else
                    {
                        Source.DataObjectsStore.SaveError(Resources.IgnoreAlterObject, SqlTypes.PartitionFunction, objectName.Name);
                        break;
                    }
                }
            }

            // SPLIT is assumed unless a MERGE token appears anywhere in the statement.
            bool split = true;

            if (obj != null)
            {
                // If the partition function will be modified, it has to exist
                if (ParsedTreeHelper.FindToken(root, (int)SymbolConstants.MERGE, false) != null)
                    split = false;

                // defining function
                NonterminalToken definitionToken = ParsedTreeHelper.FindToken(root, (int)SymbolConstants.VALUEEXPR, false) as NonterminalToken;

                if (definitionToken != null)
                {
                    // links to system type
                    obj.ResolveLinks();
                    // Links and types are resolved before the native type is taken from
                    // SystemTypeName, which the conversion of the new boundary relies on.
                    obj.CastTypes();

                    // determine native data type of system data type
                    PartitionFunction.ValueType nativeType = PartitionFunction.GetNativeType(obj.SystemTypeName);

                    // read range value
                    string stringValue = GetExpressionValue(definitionToken);

                    // error processing and output
                    if (stringValue == null)
                    {
                        // An unreadable boundary value saves an error and leaves the ranges
                        // untouched.
                        Source.DataObjectsStore.SaveError(Resources.IgnoreAlterObject,
                            SqlTypes.PartitionFunction, obj.Name);

                        return;
                    }

                    // The new value is converted to the function's native type before it is
                    // compared with the existing boundaries.
                    object value = PartitionFunction.ConvertToType(nativeType, stringValue);

                    // run specified modification
                    obj.Ranges = split ? SplitArray(obj.Ranges, value) : MergeArray(obj.Ranges, value);
                }
                else
                {
                    // A SPLIT or MERGE without a boundary value expression is recorded as an
                    // ignored ALTER.
                    Source.DataObjectsStore.SaveError(Resources.IgnoreAlterObject, 
                        SqlTypes.PartitionFunction, obj.Name);
                }
            }
        }
    }
}
