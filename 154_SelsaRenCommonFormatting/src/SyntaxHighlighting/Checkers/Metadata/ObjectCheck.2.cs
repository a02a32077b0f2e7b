using System.Collections.Generic;
using System.Linq;

using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
    /// <summary>
    /// Checks the object referenced by the token
    /// </summary>
    internal class ObjectCheck : SelectColumnCheck
    {
        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="token">Token</param>
        /// <param name="baseLocation">Text location</param>
        /// <param name="dataSources">Data source list</param>
        internal ObjectCheck(Token token, Location baseLocation,
            IEnumerable<DataSource> dataSources)
            : base(token, baseLocation, dataSources)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Determines whether the object name is data types methods.
        /// </summary>
        /// <param name="objectName">Name of the object.</param>
        /// <param name="helper">The metadata helper.</param>
        /// <returns>True - is data type method; otherwise false.</returns>
        public static bool IsDataTypeMethod(ObjectName objectName, MetadataHelper helper)
        {
            // With both the name and schema empty there is nothing to match.
            if (string.IsNullOrEmpty(objectName.Name) && string.IsNullOrEmpty(objectName.SchemaName))
            {
                return false;
            }

            foreach (Dictionary<ServerVersion, List<string>> dictionary in DataTypesMethods.Methods.Values)
            {
                foreach (KeyValuePair<ServerVersion, List<string>> keyValue in dictionary)
                {
                    // BinarySearch needs each method list sorted in the order the helper compares
                    // by. An unsorted list gives false misses.
                    bool exist = keyValue.Value.BinarySearch(objectName.Name, helper) >= 0;
                    // A method counts only if the connected server version is at least the version
                    // it is listed under.
                    if (helper.ServerVersion >= keyValue.Key && exist)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Initial specific checks
        /// </summary>
        /// <param name="syntaxColumnParser">Column parser</param>
        protected override void InitialSpecificChecks(SyntaxColumnParser syntaxColumnParser)
        {
            // Assigned rather than subscribed, so it replaces any handler set on this parser
            // before.
            syntaxColumnParser.ProcessNonAllowedColumnEvent = NonAllowedColumn;
            syntaxColumnParser.OnObjectFoundEvent += CheckInvalidObject;
            syntaxColumnParser.CheckAliasNameEvent += CheckAlias;
        }

        /// <summary>
        /// Determines whether column contains special data type.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <returns>True - has special data type; otherwise false.</returns>
        private static bool IsSpecialDataType(ParsedColumn column)
        {
            string text = column.ColumnToken.AsNonterminal.FirstTokenNonComment.Text;
            string dataTypeName = string.Empty;
            // Index must be greater than zero. A leading "::" leaves no type name and is not
            // treated as special.
            int index = text.IndexOf("::", System.StringComparison.Ordinal);
            if (index > 0)
            {
                dataTypeName = text.Substring(0, index);
            }

            if (!string.IsNullOrEmpty(dataTypeName))
            {
                Dictionary<ServerVersion, List<string>> methodList;
                DataTypesMethods.Methods.TryGetValue(dataTypeName, out methodList);

                if (methodList != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks the alias for a qualified function name in the select target.
        /// </summary>
        /// <param name="alias">Alias token</param>
        private void CheckAlias(Token alias)
        {
            if (alias == null)
            {
                return;
            }

            if (alias.AsNonterminal == null)
            {
                return;
            }

            Token target = alias.AsNonterminal.FindParent((int)Tags.TARGETTEXT);
            if (target != null)
            {
                // A function name under TARGETTEXT that contains a dot after its first character
                // is reported as incorrect syntax at the dot. SCALAR subtrees are not searched.
                List<Token> functionNames = target.AsNonterminal.FindTokens(new[] { (int)Tags.FUNCNAME }, new[] { (int)Tags.SCALAR }, null);
                if (functionNames.Count > 0 && functionNames[0].Text.IndexOf(".", System.StringComparison.Ordinal) > 0)
                {
                    AddError(new SyntaxError(Resource.ERRORINCORRECTSYNTAX, ".", functionNames[0]));
                }
            }
        }

        /// <summary>
        /// NonAllowedColumn event
        /// </summary>
        /// <param name="column">Column.</param>
        private void NonAllowedColumn(ParsedColumn column)
        {
            //If parent name is empty skip the column.
            if (CheckIfParentNameIsEmpty(column))
            {
                // Columns without a parent name are skipped here.
                return;
            }

            //If we have error for this column we don't need to check it. 
            if (m_multiPartErrorNotColumnTokens.Contains(column.ColumnToken))
            {
                // Avoids a second error on a token already reported for a multi-part name.
                return;
            }

            // "expression" (case-sensitive) is skipped without an error.
            if (string.Equals(column.ColumnName, "expression", System.StringComparison.Ordinal))
            {
                return;
            }

            //Add error for invalid column name

            SyntaxError error = new SyntaxError(Resource.ERRORINVALIDCOLUMNAME, column.ColumnName, column.ColumnToken);
            AddError(error);
            // Records the token so later checks can skip it.
            AfterAddColumnError(column.ColumnToken);
        }

        /// <summary>
        /// Checks the invalid object.
        /// </summary>
        /// <param name="nameToken">Token</param>
        private void CheckInvalidObject(Token nameToken)
        {
            //Analysis the object only when nameToken is not in the COLREFEXTENDEDNPU.
            //For example:*include'TestQuery.sql'
            if(nameToken != null && nameToken.Parent != null &&
                ((Token)nameToken.Parent).Symbol.Index == (int)Tags.COLREFEXTENDEDNPU)
            {
                // Names inside COLREFEXTENDEDNPU, such as include directives, are not database
                // objects.
                return;
            }         

            if (MetadataHelper == null)
            {
                return;
            }

            //Get the parsed object name
            //Here we have to use TableName
            ObjectName objectName = ObjectName.GetObjectName(nameToken);

            if (objectName == null)
            {
                return;
            }

            ParsedColumn newCol = new ParsedColumn(nameToken, MetadataHelper);

            //Don't need verify utility type function, like coalesce, nullif
            if (RefactorHelper.IsInternalFunction(newCol.ColumnName))
            {
                // Internal functions such as COALESCE and NULLIF are never looked up.
                return;
            }

            //Objects like "datetime::now"
            if (IsSpecialDataType(newCol))
            {
                return;
            }

            //Find the object by the object name
            //Here we have to use TableName
            ObjectItem item = MetadataHelper.FindObject(objectName, SqlTypes.Object);

            //Don't need verify utility type function, like coalesce, nullif
            bool isUtilityFunction = !RefactorHelper.IsInternalFunction(objectName);
            // The names are reversed: each flag is true when the name is NOT an internal function
            // and NOT a data type method, in that order.
            bool isDataTypeMethod = !IsDataTypeMethod(objectName, MetadataHelper);
            //Add the error
            if (item == null && isUtilityFunction && isDataTypeMethod)
            {
                AddError(new SyntaxError(Resource.ERRORINVALIDOBJECTNAME,
                    objectName.ToString(),
                    nameToken));

                if (!string.IsNullOrEmpty(objectName.DatabaseName))
                {
                    // A qualified name that is missing may only mean its database is not loaded,
                    // so the database is reported too.
                    AddNotLoadedDatabase(objectName.DatabaseName);
                }
            }
        }
        #endregion
    }
}
