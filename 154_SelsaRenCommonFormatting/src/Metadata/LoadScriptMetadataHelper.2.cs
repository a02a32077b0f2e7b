/*
 * Reads parsed declaration statements and records on an IScriptObject what they declare: columns
 * of tables, views and types, parameters of procedures and functions, and a function's kind. Each
 * parser finds child tokens by SyntaxEnum symbol and passes names and type text to AddColumn,
 * AddParameter, SetFunctionType or SetSelectStatementData. Definitions with no name token are
 * skipped silently. GetTypeDefinition is the shared step that turns a type token into text, while
 * ProcessSelectStatement separately pulls the first table name out of a SELECT's FROM clause.
 */
using SelsaRen.Common.Formatting.Autocomplete.Constants;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Scripting;
using System.Linq;

namespace SelsaRen.Common.Formatting.Metadata
{
	internal static class LoadScriptMetadataHelper
	{
		internal static void ParseTableColumns(NonterminalToken statement, IScriptObject scriptObject)
		{
			// A filestream column definition returns early after adding a fixed set of seventeen
			// columns, so no other column definition in the statement is read.
			var filestreamColumnDefinition = statement.FindTokensNonRecursive((int)SyntaxEnum.PrimaryFilestreamColumnDefinition);
			if (filestreamColumnDefinition != null && filestreamColumnDefinition.Count > 0)
			{
				scriptObject.AddColumn("path_locator","hierarchyid");
				scriptObject.AddColumn("stream_id", "uniqueidentifier");
				scriptObject.AddColumn("file_stream", "varbinary(max)");
				scriptObject.AddColumn("file_type", "nvarchar(255)");
				scriptObject.AddColumn("Name", "nvarchar(255)");
				scriptObject.AddColumn("parent_path_locator", "hierarchyid");
				scriptObject.AddColumn("cached_file_size", "bigint");
				scriptObject.AddColumn("creation_time", "datetime2(4)");
				scriptObject.AddColumn("last_write_time", "datetime2(4)");
				scriptObject.AddColumn("last_access_time", "datetime2(4)");
				scriptObject.AddColumn("is_directory", "bit");
				scriptObject.AddColumn("is_offline", "bit");
				scriptObject.AddColumn("is_hidden", "bit");
				scriptObject.AddColumn("is_readonly", "bit");
				scriptObject.AddColumn("is_archive", "bit");
				scriptObject.AddColumn("is_system", "bit");
				scriptObject.AddColumn("is_temporary", "bit");
				return;
			}

			// Plain column definitions are gathered together with the add-column and alter-column
			// forms, and columns are added in the order the search returns them.
			var columnDefinitions = statement.FindTokens(new[] { (int)SyntaxEnum.TableColumnDefinition, (int)SyntaxEnum.AlterTableAddColumn, (int)SyntaxEnum.AlterTableAlterColumn }, new[] { (int)SyntaxEnum.ConstraintDefinition }, null);
			foreach (NonterminalToken definition in columnDefinitions)
			{
				Token identifierToken = null;
				Token typeDefinitionToken = null;
				// Nullability is searched recursively within the definition. It is passed for
				// every kind of definition, even one that ends up with no type.
				bool isNullable = (definition.AsNonterminal.FindToken((int)SyntaxEnum.Nullable) != null);
				switch (definition.Symbol.Index)
				{
					case (int)SyntaxEnum.TableColumnDefinition:
					case (int)SyntaxEnum.AlterTableAlterColumn:
						identifierToken = definition.FindTokenNonRecursive((int)SyntaxEnum.Identifier);
						typeDefinitionToken = definition.FindTokenNonRecursive((int)SyntaxEnum.TypeDefinition);
						break;
					case (int)SyntaxEnum.AlterTableAddColumn:
						{
							// An added column keeps its name inside a nested
							// PrimaryColumnDefinition. No type token is read in this case, so the
							// column is recorded with a null type.
							var columnDef = definition.AsNonterminal.FindTokenNonRecursive((int)SyntaxEnum.PrimaryColumnDefinition) as NonterminalToken;
							if (columnDef != null)
								identifierToken = columnDef.FindTokenNonRecursive((int)SyntaxEnum.Identifier);
						}
						break;
				}

				// A definition where no identifier was found adds nothing, for example an
				// add-column form without a PrimaryColumnDefinition.
				if (identifierToken != null)
				{
					scriptObject.AddColumn(ObjectName.GetObjectName(identifierToken).Name, (typeDefinitionToken != null) ? GetTypeDefinition(typeDefinitionToken) : null, isNullable);
				}
			}
		}

		internal static void ParseViewDeclaration(NonterminalToken statement, IScriptObject scriptObject)
		{
			// An explicit column list takes precedence. Its identifiers become the columns, each
			// with a null type, and the SELECT is not analysed.
			var columnDefinitions = statement.FindTokenNonRecursive((int)SyntaxEnum.ColumnDefinitions) as NonterminalToken;
			var available = true;
			if (columnDefinitions != null)
			{
				foreach (NonterminalToken columnIdentifier in columnDefinitions.FindTokens(new[] { (int)SyntaxEnum.Identifier }, new[] { (int)SyntaxEnum.SchemaQualifiedName }, null))
				{
					scriptObject.AddColumn(ObjectName.GetObjectName(columnIdentifier).Name, null);
					// This is cleared only once an identifier has been added, so an empty column
					// list still falls through to the SELECT.
					available = false;
				}
			}
			if (available)
			{
				var statementToken = statement.FindTokenNonRecursive((int)SyntaxEnum.SelectStatement, (int)SyntaxEnum.SelectHelper) as NonterminalToken;
				// A clone of the found select token, not the tree node itself, goes to column
				// generation. When no select token exists, null is passed on.
				if (statementToken != null)
					statementToken = statementToken.Clone() as NonterminalToken;

				scriptObject.SetSelectStatementData(LoadColumnsHelper.GenerateSelectStatementData(statementToken));
			}
		}

		internal static string GetTypeDefinition(Token columnType)
		{
			// The type is the token's Text as is, and every parser here uses this one step for
			// type strings.
			return columnType.Text;
		}

		internal static void ParseProcedureDeclaration(NonterminalToken statement, IScriptObject scriptObject)
		{
			// A parameter is recorded only when both its variable and its type token are present,
			// and the variable token's raw text becomes the name.
			var parameters = statement.FindTokens(new[] { (int)SyntaxEnum.ParamDef }, new[] { (int)SyntaxEnum.ParamDefList, (int)SyntaxEnum.ParamDefParen }, null);
			foreach (NonterminalToken param in parameters)
			{
				Token variableName = param.FindTokenNonRecursive((int)SyntaxEnum.LocalVariable);
				var type = param.FindTokenNonRecursive((int)SyntaxEnum.TypeDefinition) as NonterminalToken;
				if (variableName != null && type != null)
				{
					scriptObject.AddParameter(variableName.Text, GetTypeDefinition(type));
				}
			}
		}

		internal static void ParseFunctionDeclaration(NonterminalToken statement, IScriptObject scriptObject)
		{
			var returnsToken = statement.FindTokenNonRecursive((int)SyntaxEnum.ReturnsTypeItem) as NonterminalToken;
			if (returnsToken != null)
			{
				// A RETURNS clause containing TABLE marks an inline table-valued function, and its
				// column definitions become result columns. Any other RETURNS clause marks a
				// scalar function. With no RETURNS clause, the function type is left unset.
				if (returnsToken.FindTokenNonRecursive((int)SyntaxEnum.Table) != null)
				{
					scriptObject.SetFunctionType(SqlObjClassEx.SqlInlineTableValuedUserFunction);
					foreach (NonterminalToken param in returnsToken.FindTokens(new[] { (int)SyntaxEnum.ColumnDefinition, (int)SyntaxEnum.PrimaryColumnDefinition }, new[] { (int)SyntaxEnum.ColumnConstraintDefinition, (int)SyntaxEnum.TableConstraintDefinition }, null))
					{
						Token identifierToken = null;
						Token typeDefinitionToken = null;

						switch (param.Symbol.Index)
						{
							case (int)SyntaxEnum.ColumnDefinition:
								identifierToken = param.FindTokenNonRecursive((int)SyntaxEnum.Identifier);
								typeDefinitionToken = param.FindTokenNonRecursive((int)SyntaxEnum.TypeDefinition);
								break;
							// This form gives a name but no type, so the column is added with a
							// null type.
							case (int)SyntaxEnum.PrimaryColumnDefinition:
								identifierToken = param.FindTokenNonRecursive((int)SyntaxEnum.Identifier);
								break;
						}
						if (identifierToken != null)
						{
							scriptObject.AddColumn(ObjectName.GetObjectName(identifierToken).Name, (typeDefinitionToken != null) ? GetTypeDefinition(typeDefinitionToken) : null);
						}
					}
				}
				else
				{
					scriptObject.SetFunctionType(SqlObjClassEx.SqlScalarFunction);
				}
			}

			var parameters = statement.FindTokens(new[] { (int)SyntaxEnum.FunctionParamDefList }, new[] { (int)SyntaxEnum.FunctionParamDefList }, null);
			foreach (NonterminalToken paramToken in parameters)
			{
				CreateObjectAction functionDeclAction = scriptObject as CreateObjectAction;
				// Variables and types are paired by position: the i-th LocalVariable goes with the
				// i-th TypeDefinition.
				var variables = paramToken.FindTokens((int)SyntaxEnum.LocalVariable);
				var types = paramToken.FindTokens((int)SyntaxEnum.TypeDefinition);
				for (int i = 0; i < variables.Count; i++)
				{
					var variable = variables[i];
					var type = types[i];
					if (variable != null && type != null)
					{
						scriptObject.AddParameter(variables[i].Text, GetTypeDefinition(types[i]));
						if (functionDeclAction != null)
						{
							// The count is raised after each added parameter, so three parameters
							// give calls with 1, 2 and 3 and end at 3.
							functionDeclAction.SetParameterCount(i + 1);
						}
					}
				}
			}
		}

		/// <summary>
		/// Unwraps a SelectHelper first, then returns the name of the first identifier under the
		/// FROM clause. It returns null when there is no select statement, no FROM clause or no
		/// identifier.
		/// </summary>
		internal static ObjectName ProcessSelectStatement(NonterminalToken statement)
		{
			NonterminalToken selectStatement;
			if (statement.Symbol.Index == (int)SyntaxEnum.SelectHelper)
			{
				selectStatement = statement.FindToken(new[] { (int)SyntaxEnum.SelectStatement }, new[] { (int)SyntaxEnum.SelectStatementBrackets }, null) as NonterminalToken;
			}
			else
			{
				selectStatement = statement;
			}
			if (selectStatement == null)
			{
				return null;
			}
			NonterminalToken fromPart = selectStatement.FindToken(new[] { (int)SyntaxEnum.FromClause },
				new[] { (int)SyntaxEnum.TableSources }, null) as NonterminalToken;
			if (fromPart != null)
			{
				NonterminalToken expression = fromPart.FindToken(new[] { (int)SyntaxEnum.Identifier },
					new[] { (int)SyntaxEnum.TableOrViewName }, null) as NonterminalToken;
				if (expression != null)
				{
					return ObjectName.GetObjectName(expression);
				}
			}
			return null;
		}

		internal static void ParseTypeDeclaration(NonterminalToken statement, IScriptObject scriptObject)
		{
			var parameters = statement.FindTokens(new[] { (int)SyntaxEnum.ColumnDefinition, (int)SyntaxEnum.PrimaryColumnDefinition }, new[] { (int)SyntaxEnum.TableConstraintDefinition, (int)SyntaxEnum.ColumnConstraintDefinition }, null);
			foreach (NonterminalToken paramToken in parameters)
			{
				var variableName = paramToken.FindTokenNonRecursive((int)SyntaxEnum.Identifier);
				var type = paramToken.FindTokenNonRecursive((int)SyntaxEnum.TypeDefinition) as NonterminalToken;
				if (variableName != null)
				{
					// The name is the identifier's raw Text, not run through ObjectName. A missing
					// type is stored as the resource's unknown-type text instead of null.
					scriptObject.AddColumn(variableName.Text, type != null ? GetTypeDefinition(type) : AutocompleteResource.COLUMN_UNKNOWN_TYPE);
				}
			}
		}
	}
}
