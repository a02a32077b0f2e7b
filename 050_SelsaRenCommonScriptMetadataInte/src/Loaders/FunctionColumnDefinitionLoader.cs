/*
 * Builds a table column from a column definition in a function's table return type and adds it to
 * the store. LoadObject creates the column with an id from ParentTable, fills the name, data type
 * and constraints when the root is a FunctionComputedColumnDefinition, and stores it. Nullability,
 * identity and ROWGUIDCOL are set on the column directly. DEFAULT, PRIMARY/UNIQUE and CHECK
 * constraints go to the loaders the source returns for them, once each loader has the column and
 * the parent table's name, schema and id.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using GrammarParser = SelsaRen.Common.GrammarParser;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Helpers;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
	/// <summary>
	/// ParentTable, inherited from TableColumnLoader, must point at the owning table before
	/// LoadObject runs, because its Id, Name and SchemaName are read here.
	/// </summary>
	internal class FunctionColumnDefinitionLoader : TableColumnLoader
	{
		#region Constants

		/// <summary>
		/// These strings are matched against what GetTokenSymbolNames returns for a constraint; the
		/// switch treats NOTNULL as a NOT NULL constraint.
		/// </summary>
		private const string DEFAULT = "DEFAULT";
		private const string PRIMARY = "PRIMARY";
		private const string UNIQUE = "UNIQUE";
		private const string NOTNULL = "NOTNULL";
		private const string NULL = "NULL";
		private const string IDENTITY = "IDENTITY";
		private const string ROWGUIDCOL = "ROWGUIDCOL";

		#endregion

		#region Constructor
		public FunctionColumnDefinitionLoader(MetadataSource source)
			: base(source)
		{

		}

		#endregion

		#region Methods

		/// <summary>
		/// Builds object from parse tree
		/// </summary>
		/// <param name="root"></param>
		public override void LoadObject(NonterminalToken root)
		{
			// The table id and column id are set before parsing, so constraint loaders called
			// later already see them on the column.
			TableColumn column = new TableColumn(this.source.DataObjectsStore);
			column.InitializeColumnDefinition();
			column.TableId = ParentTable.Id;
			int next_id = TableColumnLoader.GetNextId(ParentTable);
			column.Id = next_id;
			// For any other root symbol the column is still stored, with only its defaults, table
			// id and id.
			if (root.Symbol.Index == SqlLanguage.FunctionComputedColumnDefinition)
				ParseComputedColumnDefinition(root, ref column);

			source.DataObjectsStore.AddDataObject(column);
		}

		/// <summary>
		/// Parse tree for the computed column
		/// </summary>
		/// <param name="root"></param>
		/// <param name="column"></param>
		private void ParseComputedColumnDefinition(GrammarParser.Tokens.NonterminalToken root, ref TableColumn column)
		{
			for (int i = 0; i < root.Tokens.Length; i++)
			{
				if (root.Tokens[i].Symbol.Index == SqlLanguage.OBJECT_NAME)
				{
					column.Name = ObjectName.GetObjectName(root.Tokens[i].AsNonterminal).Name;
				}
				else if (root.Tokens[i].Symbol.Index == SqlLanguage.DataType)
				{
					SqlDataType sqlDataType = SqlDataType.GetSqlDataType(root.Tokens[i], source);
					column.SqlDataType = sqlDataType;
				}
				else if (root.Tokens[i].Symbol.Index == SqlLanguage.FunctionColumnDefinitionSequenceOfConstraint)
				{
					var paramlist = new List<int>();
					paramlist.Add(SqlLanguage.FunctionColumnDefinitionConstraint);
					// Each FunctionColumnDefinitionConstraint under the sequence is parsed in
					// order against the same column, so a later NULL or NOT NULL overrides an
					// earlier one.
					var constraintsTokens = ParsedTreeHelper.FindTokens(root.Tokens[i].AsNonterminal, SqlLanguage.FunctionColumnDefinitionConstraint, null, paramlist);
					foreach (NonterminalToken constraintToken in constraintsTokens)
					{
						ParseConstraintForFunction(constraintToken, column);
					}
				}
			}
		}

        /// <summary>
        /// Parse constraint (DEFAULT, UNIQUE, PRIMARY KEY, NOT NULL, NULL, IDENTITY, ROWGUIDCOL)
        /// </summary>
        /// <param name="constraintToken"></param>
        /// <param name="column"></param>
        private void ParseConstraintForFunction(Token constraintToken, TableColumn column)
        {
            // Only these keyword symbols feed the string that the switch below matches on.
            int[] constrainKeyWords = new int[] {SqlLanguage.PRIMARY, 
                                                 SqlLanguage.NULL,
                                                 SqlLanguage.NOT,
                                                 SqlLanguage.IDENTITY, 
                                                 SqlLanguage.DEFAULT, 
                                                 SqlLanguage.ROWGUIDCOL, 
                                                 SqlLanguage.UNIQUE};

            string constraintword = ParsedTreeHelper.GetTokenSymbolNames(constraintToken, constrainKeyWords);
            ILoader ldr;
            switch (constraintword)
            {
                case DEFAULT:
                    // The loader's column and table details are set before LoadObject so it can
                    // read them. If the returned loader is not a ColumnConstraintLoader, the
                    // constraint is left unparsed.
                    this.source.GetLoaderForToken(SqlLanguage.DEFAULT, out ldr);
                    ColumnConstraintLoader defValue = ldr as ColumnConstraintLoader;
                    if (defValue != null)
                    {
                        defValue.Column = column;
                        defValue.TableName = ParentTable.Name;
                        defValue.SchemaName = ParentTable.SchemaName;
                        defValue.TableId = ParentTable.Id;
                        defValue.LoadObject(constraintToken.AsNonterminal);
                    }
                    break;
                case PRIMARY:
                case UNIQUE:
                    // UNIQUE also uses the loader returned for PRIMARY, so one loader handles both
                    // key kinds.
                    this.source.GetLoaderForToken(SqlLanguage.PRIMARY, out ldr);
                    ColumnConstraintLoader keyValue = ldr as ColumnConstraintLoader;
                    if (keyValue != null)
                    {
                        keyValue.Column = column;
                        keyValue.TableName = ParentTable.Name;
                        keyValue.SchemaName = ParentTable.SchemaName;
                        keyValue.TableId = ParentTable.Id;
                        keyValue.LoadObject(constraintToken.AsNonterminal);
                    }
                    break;
                case NOTNULL:
                    column.IsNullable = false;
                    break;
                case NULL:
                    column.IsNullable = true;
                    break;
                case IDENTITY:
                    {
                        column.IsIdentity = true;
                        // Seed and increment are read only when exactly two signed integers are
                        // present. IDENTITY(100, 5) gives seed 100 and increment 5, text that
                        // fails to parse leaves 0, and a bare IDENTITY only sets IsIdentity.
                        List<Token> identityIntegers = (constraintToken as NonterminalToken).FindTokensNonRecursive(SqlLanguage.SignedInteger);
                        if (identityIntegers.Count == 2)
                        {
                            decimal seed = 0, increment = 0;
                            decimal.TryParse(identityIntegers[0].Text, out seed);
                            column.IdentitySeed = seed;
                            decimal.TryParse(identityIntegers[1].Text, out increment);
                            column.IdentityIncrement = increment;

                            column.IsIdentity = true;
                            column.IsIdentityColumn = true;
                        }
                        break;
                    }
                case ROWGUIDCOL:
                    column.IsRowGuidCol = true;
                    break;
                default:
                    // A constraint with no matched keyword is classified by its first non-comment
                    // child. A CheckConstraint goes to the CHECK loader, or to the PRIMARY loader
                    // when no CheckConstraintLoader is returned. A CollationDefinition sets
                    // CollationName when a name is extracted.
                    if (constraintToken is NonterminalToken)
                    {
                        Token firstChild = ParsedTreeHelper.GetFirstChildSkipComments(constraintToken as NonterminalToken);
                        if (firstChild != null && firstChild.IsNonterminal)
                        {
                            if (firstChild.Symbol.Index == SqlLanguage.CheckConstraint)
                            {
                                NonterminalToken token = firstChild as NonterminalToken;
                                if (this.source.GetLoaderForToken(token, out ldr) && ldr is CheckConstraintLoader)
                                {
                                    ((CheckConstraintLoader)ldr).Column = column;
                                    ((CheckConstraintLoader)ldr).TableId = ParentTable.Id;
                                    ldr.LoadObject(token);
                                }
                                else
                                {
                                    this.source.GetLoaderForToken(SqlLanguage.PRIMARY, out ldr);
                                    ColumnConstraintLoader constraintLoader = ldr as ColumnConstraintLoader;
                                    if (constraintLoader != null)
                                    {
                                        constraintLoader.Column = column;
                                        constraintLoader.TableName = ParentTable.Name;
                                        constraintLoader.SchemaName = ParentTable.SchemaName;
                                        constraintLoader.TableId = ParentTable.Id;
                                        constraintLoader.LoadObject(constraintToken.AsNonterminal);
                                    }
                                }
                            }
                            else if (firstChild.Symbol.Index == SqlLanguage.CollationDefinition)
                            {
                                string collationName = TableSimpleColumnLoader.GetCollationName(firstChild as NonterminalToken);
                                if (collationName != null)
                                {
                                    column.CollationName = collationName;
                                }
                            }
                        }
                    }
                    break;
            }
        }

        #endregion
    }
}
