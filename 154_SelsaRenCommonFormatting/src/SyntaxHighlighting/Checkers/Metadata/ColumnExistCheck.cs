/*
 * Verifies that the listed columns exist on a named table or view, which is looked up through the
 * metadata helper. If that object is not found, no error is raised, and the result is successful
 * either way. Column names are matched with the helper's string comparison, and only the first
 * missing column is reported.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
    using System.Collections.Generic;
    using System.Linq;
    using Common.Refactoring.Enums;
    using GrammarParser.Tokens;
    using Properties;
    using Refactoring.Helpers;
    using Refactoring.Types;

    class ColumnExistCheck : TokenCheck
    {
        private readonly List<Token> m_columnsTokens;
        private readonly ObjectName m_parentName;

        public ColumnExistCheck(Token token, Location baseLocation, ObjectName parentName, List<Token> columnsTokens)
            : base(token, baseLocation)
        {
            m_parentName = parentName;
            m_columnsTokens = columnsTokens;
        }

        internal override CheckResult Check(MetadataHelper metadataHelper)
        {
            ObjectItem table = metadataHelper.FindObject(m_parentName, SqlTypes.Table | SqlTypes.View);

            if (table != null)
            {
                foreach (var columnToken in m_columnsTokens)
                {
                    var columnName = ObjectName.GetObjectName(columnToken);

                    if (!ContainsColumn(table, columnName.Name, metadataHelper))
                    {
                        AddError(new SyntaxError(Resource.ERROR_COLUMN_DOESNT_EXIST, columnName.Name, columnToken));

                        // Stops after the first missing column, so one run adds at most one error.
                        break;
                    }
                }
            }

            return CheckResult.CreateSucceededResult();
        }

        /// <summary>
        /// Matching goes through the helper's EqualsString, so whatever case rules it applies also
        /// apply here.
        /// </summary>
        private static bool ContainsColumn(ObjectItem objectItem, string columnName, MetadataHelper metadataHelper)
        {
            return objectItem.Columns.Any(column => metadataHelper.EqualsString(column.Name, columnName));
        }
    }
}
