/*
 * Builds a DefaultConstraint for a column default, from either the column_default rule or another
 * default-value form. GetDataObject creates the constraint, links it to the loader's current
 * TableId and Column, copies the parent table's schema and captures the default expression text.
 * LoadObject then gives it a generated system name and adds it to the store.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class DefaultConstraintLoader : ColumnConstraintLoader
    {
        public DefaultConstraintLoader(MetadataSource source) : base(source)
        {
        }

        /// <summary>
        /// Recognizes the specified root token.
        /// </summary>
        /// <param name="root">The root token.</param>
        public override void LoadObject(NonterminalToken root)
        {
            // The Id must already be set here, because the generated name combines the "DF"
            // prefix, the table, the column and obj.Id.
            DefaultConstraint obj = GetDataObject(root) as DefaultConstraint;

            // Set the constraint name
            obj.Name = GeneratingHelper.GenerateSystemName("DF", TableName, Column, obj.Id);
            obj.IsSystemNamed = true;

            Source.DataObjectsStore.AddDataObject(obj);
        }

        public override DataObject GetDataObject(NonterminalToken root)
        {
            var obj = new DefaultConstraint(Source.DataObjectsStore);
            obj.Id = GetNextId();
            obj.ParentTableId = TableId;
            SetParentalSchema(obj);

            // Column may be null, in which case ParentColumnId is left unset.
            if (Column != null)
            {
                obj.ParentColumnId = Column.Id;
            }

            // The expression is read from the def_value child for the column_default rule and from
            // the DEFAULT_VALUE_CLAUSE child otherwise. If several children match, the last one
            // wins; if none match, Definition stays unset.
            if (root.Symbol.Index == TSqlConstants.INDEXCONSTANT_NONTERMINAL_column_default)
            {
                for (int i = 0; i < root.Tokens.Length; i++)
                {
                    Token token = root.Tokens[i];
                    if (token.Symbol.Index == TSqlConstants.INDEXCONSTANT_NONTERMINAL_def_value)
                    {
                        obj.Definition = ParsedTreeHelper.GetTextForBodyObject(token);
                    }
                }
            }
            else
            {
                for (int i = 0; i < root.Tokens.Length; i++)
                {
                    Token token = root.Tokens[i];
                    if (token.Symbol.Index == TSqlConstants.INDEXCONSTANT_DEFAULT_VALUE_CLAUSE)
                    {
                        obj.Definition = ParsedTreeHelper.GetTextForBodyObject(token);
                    }
                }
            }

            return obj;
        }

        private void SetParentalSchema(DefaultConstraint defaultConstraint)
        {
            // The schema is copied only when the parent id resolves to a Table; a view or a
            // missing table leaves the constraint's schema unset.
            Table parentalTable = Source.DataObjectsStore.FindTableOrViewById(defaultConstraint.ParentTableId) as Table;
            if (parentalTable != null)
            {
                defaultConstraint.SchemaId = parentalTable.SchemaId;
                defaultConstraint.SchemaName = parentalTable.SchemaName;
            }
        }
    }
}
