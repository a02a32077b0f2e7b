/*
 * Reads a parsed CREATE FUNCTION, PROCEDURE, TABLE, TYPE or VIEW statement tree and fills an
 * IScriptObject with its columns, parameters, function kind or select-statement data, and pulls
 * the first object name out of a SELECT. Each Parse method locates nodes by GrammarRuleIndex
 * values and hands what it finds to the object's AddColumn, AddParameter, SetFunctionType or
 * SetSelectStatementData. A view without an explicit column list stores select data for later
 * column loading instead of adding columns directly.
 */
namespace SelsaRen.Common.Formatting.Metadata
{
	using System.Collections.Generic;
	using SelsaRen.Common.GrammarParser.Grammars;
	using SelsaRen.Common.GrammarParser.Semantics;
	using SelsaRen.Common.GrammarParser.SyntaxTree;
	using SelsaRen.Common.GrammarParser.Tokens;
	using SelsaRen.Common.Scripting;
	using SelsaRen.Common.Formatting.Helpers;
	using SelsaRen.Common.Formatting.Refactoring.Enums;
	using SelsaRen.Common.Formatting.Refactoring.Helpers;
	using SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns;
	using SelsaRen.Common.Formatting.Autocomplete.Types;
	using FormattingResource = SelsaRen.Common.Formatting.Properties.AutocompleteResource;
	using System.Linq;
	using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;
using ObjectName = SelsaRen.Common.Formatting.Autocomplete.Types.ObjectName;

	/// <summary>
	/// Holds no state; each method works only on the statement tree and the script object passed
	/// in.
	/// </summary>
	internal static class LoadScriptMetadataHelper
	{
		/// <summary>
		/// Get type definition from column type token
		/// </summary>
		/// <param name="columnType">Column type nonterminal</param>
		/// <returns>Text of the type token</returns>
		internal static string GetTypeDefinition(Token columnType)
		{
			// Returns the type exactly as the token's text spells it, with no normalisation, so
			// stored types keep the script's own spelling.
			return columnType.Text;
		}

		/// <summary>
		/// Process create function statement
		/// </summary>
		/// <param name="statement">Scripting engines sql nonterminal object</param>
		/// <param name="scriptObject">Object loaded from script metadata</param>
		internal static void ParseFunctionDeclaration(NonterminalToken statement, IScriptObject scriptObject)
		{
			// When no scalar_function node is found, neither a function type nor any columns are
			// set here, but parameters are still read further down.
			NonterminalToken scalarFunctionNode = statement.FindTokenNonRecursive((int)GrammarRuleIndex.scalar_function) as NonterminalToken;

			if (scalarFunctionNode != null)
			{
				//Check for scalar function return
				Token returnTypeNode = scalarFunctionNode.FindTokenNonRecursive((int)GrammarRuleIndex.scalar_function_return);
				// With a return node the function is treated as scalar and its column definitions
				// are read; without one it becomes table-valued and this method adds no columns
				// for it.
				if (returnTypeNode != null)
				{
					//Set scalar type
					scriptObject.SetFunctionType(SqlObjClassEx.ScalarFunction);

					foreach (NonterminalToken column in scalarFunctionNode.FindTokens(new int[] { (int)GrammarRuleIndex.column_def, (int)GrammarRuleIndex.column_def_tbl }, new int[] { (int)GrammarRuleIndex.data_type_opt, (int)GrammarRuleIndex.data_type }))
					{
						Token columnName = null;
						Token columnType = null;
						// A column_def supplies both name and type, while a column_def_tbl
						// supplies only a name, so that column is added with a null type.
						switch ((GrammarRuleIndex)column.Symbol.Index)
						{
							case GrammarRuleIndex.column_def:
								columnName = column.FindTokenNonRecursive((int)GrammarRuleIndex.id_simple);
								columnType = column.FindTokenNonRecursive((int)GrammarRuleIndex.type_def);
								break;

							case GrammarRuleIndex.column_def_tbl:
								columnName = column.FindTokenNonRecursive((int)GrammarRuleIndex.id_simple);
								break;
						}

						if (columnName != null)
						{
							// Only the Name part of the parsed object name is kept as the column
							// name.
							scriptObject.AddColumn(ObjectName.GetObjectName(columnName).Name, columnType != null ? GetTypeDefinition(columnType) : null);
						}
					}
				}
				else
				{
					//Set function type
					scriptObject.SetFunctionType(SqlObjClassEx.TableValuedFunction);
				}
			}

			// Parameters are collected for every function kind, independent of the scalar or
			// table-valued branch above.
			List<Token> parameterListNodes = statement.FindTokens(new int[] { (int)GrammarRuleIndex.opt_routine_param_list_1p },
				new int[] { (int)GrammarRuleIndex.opt_routine_param_list_1p });

			foreach (NonterminalToken node in parameterListNodes)
			{
				// The cast gives null when the object is not a CreateObjectAction, and the ?. call
				// below then skips the parameter count update.
				CreateObjectAction createObjectAction = scriptObject as CreateObjectAction;

				// Names and types are gathered as two separate lists and paired by position: the
				// i-th routine_param goes with the i-th type_def.
				var parameterNames = node.FindTokens((int)GrammarRuleIndex.routine_param);
				var parameterTypes = node.FindTokens((int)GrammarRuleIndex.type_def);
						
				for (int i = 0; i < parameterNames.Count; i++)
				{
					if (parameterNames[i] != null && parameterTypes[i] != null)
					{
						scriptObject.AddParameter(parameterNames[i].Text, GetTypeDefinition(parameterTypes[i]));
						// The count is rewritten after each added parameter, so it ends as the
						// position of the last added one plus one; three valid parameters leave it
						// at 3.
						createObjectAction?.SetParameterCount(i + 1);
					}
				}
			}
		}

		/// <summary>
		/// Process create procedure statement
		/// </summary>
		/// <param name="statement">Scripting engines sql nonterminal object</param>
		/// <param name="scriptObject">Object loaded from script metadata</param>
		internal static void ParseProcedureDeclaration(NonterminalToken statement, IScriptObject scriptObject)
		{
			// Each proc_param node is expected to carry its own variable and type, so pairing here
			// is per node rather than by list position.
			List<Token> parameterNodes = statement.FindTokens(
				new int[] { (int)GrammarRuleIndex.proc_param },
				new int[] { (int)GrammarRuleIndex.opt_proc_param, (int)GrammarRuleIndex.opt_proc_param_list });

			foreach (NonterminalToken node in parameterNodes)
			{
				Token variable = node.FindTokenNonRecursive((int)GrammarRuleIndex.routine_param);
				NonterminalToken type = node.FindTokenNonRecursive((int)GrammarRuleIndex.type_def) as NonterminalToken;
				// A parameter with a missing name or a non-nonterminal type node is skipped
				// without error.
				if (variable != null && type != null)
				{
					scriptObject.AddParameter(variable.Text, GetTypeDefinition(type));
				}
			}
		}

		/// <summary>
		/// Process create table statement
		/// </summary>
		/// <param name="statement">Scripting engines sql nonterminal object</param>
		/// <param name="scriptObject">Object loaded from script metadata</param>
		internal static void ParseTableColumns(NonterminalToken statement, IScriptObject scriptObject)
		{
			// A FileTable has a fixed schema, so these 17 columns are added in this order and any
			// columns declared in the statement are not read at all.
			List<Token> filetable = statement.FindTokensNonRecursive((int)GrammarRuleIndex.filetable_with);
			if (filetable != null && filetable.Count > 0)
			{
				scriptObject.AddColumn("path_locator", "hierarchyid");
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

			// Three column shapes are collected: plain and derived definitions carrying a name and
			// type, and table items whose name sits inside a nested column_def_tbl.
			List<Token> columnNodes = statement.FindTokens(
				new int[] { (int)GrammarRuleIndex.column_def_table, (int)GrammarRuleIndex.column_def_tbl_item, (int)GrammarRuleIndex.column_deriv_def },
				new int[] { (int)GrammarRuleIndex.simple_id });

			foreach (NonterminalToken node in columnNodes)
			{
				Token columnName = null;
				Token columnType = null;
				// Identity is true when an opt_identity node is found anywhere under this column
				// node, whatever the column shape.
				bool isIdentity = node.AsNonterminal.FindToken((int)GrammarRuleIndex.opt_identity) != null;

				switch ((GrammarRuleIndex)node.Symbol.Index)
				{
					case GrammarRuleIndex.column_def_table:
					case GrammarRuleIndex.column_deriv_def:

						columnName = node.FindTokenNonRecursive((int)GrammarRuleIndex.id_simple);
						columnType = node.FindTokenNonRecursive((int)GrammarRuleIndex.type_def);

						break;

					// Table items yield only a name; if the nested column_def_tbl is missing, the
					// column is skipped.
					case GrammarRuleIndex.column_def_tbl_item:
						NonterminalToken columnDefNode = node.AsNonterminal.FindTokenNonRecursive((int)GrammarRuleIndex.column_def_tbl) as NonterminalToken;
						if (columnDefNode != null)
						{
							columnName = columnDefNode.FindTokenNonRecursive((int)GrammarRuleIndex.id_simple);
						}
						break;
				}

				if (columnName != null)
				{
					// Primary key and row guid flags are always passed as false here; only
					// identity comes from the script.
					scriptObject.AddColumn(ObjectName.GetObjectName(columnName).Name, columnType != null ? GetTypeDefinition(columnType) : null, isIdentity, false, false);
				}
			}
		}

		/// <summary>
		/// Process create type statement
		/// </summary>
		/// <param name="statement">Scripting engines sql nonterminal object</param>
		/// <param name="scriptObject">Object loaded from script metadata</param>
		internal static void ParseTypeDeclaration(NonterminalToken statement, IScriptObject scriptObject)
		{
			List<Token> columnNodes = statement.FindTokens(new int[] { (int)GrammarRuleIndex.column_def, (int)GrammarRuleIndex.column_def_tbl }, new int[] { (int)GrammarRuleIndex.data_type, (int)GrammarRuleIndex.data_type_opt });
	
			foreach (NonterminalToken node in columnNodes)
			{
				Token columnNameNode = node.FindTokenNonRecursive( (int)GrammarRuleIndex.id_simple );
				// The type is used only when the type_def node is a nonterminal; otherwise the
				// column gets the COLUMN_UNKNOWN_TYPE resource text.
				Token columnTypeNode = node.FindTokenNonRecursive( (int)GrammarRuleIndex.type_def ) as NonterminalToken;

				if (columnNameNode != null)
				{
					// Unlike the table and function parsers, the name is taken as raw token text
					// rather than through ObjectName.GetObjectName.
					scriptObject.AddColumn(columnNameNode.Text, columnTypeNode != null ? GetTypeDefinition(columnTypeNode) : FormattingResource.COLUMN_UNKNOWN_TYPE);              
				}
			}
		}

		/// <summary>
		/// Process create view statement
		/// </summary>
		/// <param name="statement">Scripting engines sql nonterminal object</param>
		/// <param name="scriptObject">Object loaded from script metadata</param>
		internal static void ParseViewDeclaration(NonterminalToken statement, IScriptObject scriptObject)
		{
			NonterminalToken columnListNode = statement.FindTokenNonRecursive( (int)GrammarRuleIndex.opt_column_name_list ) as NonterminalToken;
			// Stays true unless at least one name from an explicit column list was added, in which
			// case the query is not analysed.
			bool needLoadColumns = true;

			if (columnListNode != null)
			{
				List<Token> columnNodes = columnListNode.FindTokens( new int[] { (int)GrammarRuleIndex.id_simple }, new int[] { (int)GrammarRuleIndex.id_list } );
				foreach(NonterminalToken node in columnNodes)
				{
					scriptObject.AddColumn(ObjectName.GetObjectName(node).Name, null);
					needLoadColumns = false;
				}
			}

			if (needLoadColumns)
			{
				// Either a query_expression or a values_body node is accepted as the view's body;
				// if neither is found, null is passed on to GenerateSelectStatementData.
				NonterminalToken queryExpressionNode = statement.FindTokenNonRecursive( (int)GrammarRuleIndex.query_expression, (int)GrammarRuleIndex.values_body ) as NonterminalToken;
				if (queryExpressionNode != null)
				{
					// The node is cloned so the select data is built from a copy instead of from
					// the statement tree's own node.
					queryExpressionNode = queryExpressionNode.Clone() as NonterminalToken;
				}

				// When the object is a BaseScriptObject, this also sets NeedReloadColumns so
				// columns are derived later from this data.
				scriptObject.SetSelectStatementData(LoadColumnsHelper.GenerateSelectStatementData(queryExpressionNode));                
			}
		}

		/// <summary>
		/// Gets the name of processed SELECT object from nonterminal SELECT statement
		/// </summary>
		/// <param name="statement">Scripting engines sql nonterminal object</param>
		/// <returns>First object name from select statement</returns>
		internal static ObjectName ProcessSelectStatement(NonterminalToken statement)
		{
			NonterminalToken queryNode = null;
			// A values_body node wraps the query, so its query_expression is searched for first;
			// any other node is treated as the query itself.
			if (statement.Symbol.Index == (int)GrammarRuleIndex.values_body)
			{
				 queryNode = statement.FindToken(new int[] { (int)GrammarRuleIndex.query_expression }, new int[] { (int)GrammarRuleIndex.table_value_constructor }) as NonterminalToken;
			}
			else
			{
				queryNode = statement;
			}

			// The first simple_table under the query is taken, then its first id_simple; if either
			// step finds nothing, null is returned.
			NonterminalToken selectExpressionNode = queryNode?.FindToken(new int[] { (int)GrammarRuleIndex.simple_table }, new int[] { (int)GrammarRuleIndex.query_specification }) as NonterminalToken;

			NonterminalToken objectNode = selectExpressionNode?.FindToken(new int[] { (int)GrammarRuleIndex.id_simple }, new int[] { (int)GrammarRuleIndex.path_name_string }) as NonterminalToken;

			if (objectNode != null)
			{
				return ObjectName.GetObjectName(objectNode);
			}

			return null;
		}
	}
}
