/*
 * Builds check-constraint objects from parsed CHECK clauses and stores them in the metadata
 * source's object store. LoadObject asks GetDataObject for a new constraint, gives it a generated
 * system name when the script left it unnamed, and adds it to the store. GetDataObject takes the
 * definition text from the search_condition child and reads the NOT FOR REPLICATION flag. The
 * abstract base holds the owning table id, column, table name and schema name, which a caller sets
 * before loading; the constraint's parent ids come from that state.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class CheckConstraintLoader : ColumnConstraintLoader
    {
        public CheckConstraintLoader(MetadataSource source)
        : base(source)
        {
        }

        /// <summary>
        /// Load CheckConstraint
        /// </summary>
        public override void LoadObject(NonterminalToken root)
        {
            // GetDataObject always returns a CheckConstraint from this class, so the cast holds
            // here.
            CheckConstraint checkConstraint = GetDataObject(root) as CheckConstraint;
            // A null Name means the clause had no CONSTRAINT name; the generated name combines the
            // "CK" prefix, the table name, the current column and the new id, and IsSystemNamed
            // records that it was generated.
            if (checkConstraint.Name == null)
            {
                // generate system name
                checkConstraint.Name = GeneratingHelper.GenerateSystemName("CK", TableName, Column, checkConstraint.Id);
                checkConstraint.IsSystemNamed = true;
            }

            Source.DataObjectsStore.AddDataObject(checkConstraint);
        }

        public override DataObject GetDataObject(NonterminalToken root)
        {
            // Id comes from GetNextId, so each call uses up one id even if the object is never
            // stored.
            CheckConstraint checkConstraint = new CheckConstraint(Source.DataObjectsStore);
            checkConstraint.Id = GetNextId();
            checkConstraint.ParentTableId = TableId;
            // ParentColumnId is left unset for table-level constraints, which have no Column.
            if (Column != null)
            {
                checkConstraint.ParentColumnId = Column.Id;
            }

            foreach (Token token in root.Tokens)
            {
                switch (token.Symbol.Index)
                {
                    case(int) Nonterminals.search_condition:
                        // For ALTER TABLE ... ADD CONSTRAINT, the definition is the text of the
                        // innermost inserted condition wrapped in a new pair of parentheses; for
                        // the other clause forms, it is the full text with garbage of the token
                        // the helper returns.
                        if (root.Symbol.Index == (int) Nonterminals.alter_table_add_constraint_clause)
                        {
                            checkConstraint.Definition = string.Format(CultureInfo.InvariantCulture, "({0})", ExtractInsertedText(token));
                        }
                        else
                        {
                            NonterminalToken search_conditionWithoutParenthesis = ParsedTreeHelper.GetSearchConditionWithoutParenthesis(token.AsNonterminal);
                            checkConstraint.Definition = search_conditionWithoutParenthesis.TextWithGarbage;
                        }
                        break;

                    case (int) Nonterminals.column_not_for_replication:
                        // The option nonterminal is present even when empty, so the flag is set
                        // only when it has child tokens.
                        if (token.AsNonterminal.Tokens.Length > 0)
                        {
                            checkConstraint.IsNotForReplication = true;
                        }
                        break;
                }
            }
            return checkConstraint;
        }

        /// <summary>
        /// Walks down while FindInsertedCondition finds a nested condition and returns the text of
        /// the deepest one reached; if the first token has none, its own text is returned.
        /// </summary>
        private static string ExtractInsertedText(Token token)
        {
            Token insertedCondition = FindInsertedCondition(token);
            if (insertedCondition != null)
            {
                return ExtractInsertedText(insertedCondition);
            }

            return token.TextWithGarbage;
        }

        /// <summary>
        /// Returns null unless the token is a search_condition holding exactly one logical
        /// operator; with zero or two or more operators, no single inner condition is chosen.
        /// </summary>
        private static Token FindInsertedCondition(Token token)
        {
            if (token == null || token.Symbol.Index != (int) Nonterminals.search_condition)
            {
                return null;
            }

            List<Token> logicalOperators = token.AsNonterminal.FindTokens(new[]{(int) Nonterminals.logical_operator, (int) Terminals.not}, null, new[]{(int) Nonterminals.logical_operator});
            if (logicalOperators.Count != 1)
            {
                return null;
            }

            return logicalOperators[0].AsNonterminal.FindTokenNonRecursive(new[] { (int) Nonterminals.search_condition });
        }
    }

    /// <summary>
    /// Shared state for constraint loaders that work on one table or column at a time. The
    /// properties are plain holders, except Column, which also sets TableId.
    /// </summary>
    internal abstract class ColumnConstraintLoader : ObjectLoader, ILoaderEx
    {
        /// <summary>
        /// Both names start as empty strings rather than null, so name generation never gets null
        /// from them before a caller sets them.
        /// </summary>
        private string tableName = String.Empty;
        private string schemaName = string.Empty;

        private int table_id;
        private TableColumn column;

        protected ColumnConstraintLoader(MetadataSource source) : base(source)
        {
        }

        /// <summary>
        /// Lets a caller build the constraint object without adding it to the store, as LoadObject
        /// in the derived class does.
        /// </summary>
        public abstract DataObject GetDataObject(NonterminalToken root);

        public int TableId
        {
            get
            {
                return table_id;
            }
            set
            {
                table_id = value;
            }
        }

        public TableColumn Column
        {
            get
            {
                return column;
            }
            set
            {
                column = value;
                // Setting Column overwrites TableId with the column's table id, so a TableId set
                // earlier is lost; setting null leaves TableId unchanged.
                if (column != null)
                {
                    table_id = column.TableId;
                }
            }
        }

        public string TableName
        {
            get
            {
                return tableName;
            }
            set
            {
                tableName = value;
            }
        }

        internal string SchemaName
        {
            get
            {
                return schemaName;
            }
            set
            {
                schemaName = value;
            }
        }
    }
}
