namespace SelsaRen.Common.Formatting.CRUD
{
	using System;
	using System.Collections.Generic;
	using System.Text;
	using System.Text.RegularExpressions;
	using SelsaRen.Common.Scripting;
	using SelsaRen.Common.Formatting.Autocomplete;
	using SelsaRen.Common.Formatting.Properties;
	using Microsoft.Data.SqlClient;

	/// <summary>
	///     Represents a CrudGenerator class.
	/// </summary>
	public sealed class CrudGenerator
	{
		private const string COLUMN_LIST_INSERT_VARIABLE = "%ColumnListInsert%";
		private const string COLUMN_LIST_VARIABLE = "%ColumnList%";
		private const string INPUT_PARAMETER_VARIABLE = "%InputParameter%";
		private const string INPUT_PARAMETERS_VARIABLE = "%InputParameters%";
		private const string INSERT_COLUMN_VALUES_VARIABLE = "%InsertColumnValues%";
		private const string PREFIX_VARIABLE = "%Prefix%";
		private const string PROCEDURE_NAME_VARIABLE = "%ProcedureName%";
		private const string PROCEDURE_NAME_VARIABLE_SQUARE = "[%ProcedureName%]";
		private const string PROCEDURE_TYPE_VARIABLE = "%ProcedureType%";
		private const string RETURN_STATEMENT_VARIABLE = "%ReturnStatement%";
		private const string SCHEMA_AND_TABLE_NAME = "[%SchemaName%].%TableName%";
		private const string SCHEMA_AND_TABLE_NAME_VARIABLE_SQUARE = "[%SchemaName%].[%TableName%]";
		private const string SCHEMA_VARIABLE = "%SchemaName%";
		private const string SCHEMA_VARIABLE_SQUARE = "[%SchemaName%]";
		private const string SUFIX_VARIABLE = "%Suffix%";
		private const string TABLE_VARIABLE = "%TableName%";
		private const string UPDATE_COLUMN_LIST_VARIABLE = "%UpdateColumnList%";
		private const string USERNAME_VARIABLE = "%Username%";
		private const string WHERE_CLAUSE_VARIABLE = "%WhereClause%";

		// CRUD generation data
		private List<CRUDData> m_crudData;
		private Scripting m_scripter;

		/// <summary>
		///     Initializes a new instance of the <see cref="CrudGenerator" /> class.
		/// </summary>
		/// <param name="options">The options.</param>
		public CrudGenerator(AutocompleteOptions options)
		{
			this.Options = options;
		}

		/// <summary>
		///     Gets or sets the tables for which the procedures could not have been generated
		///     because they don't have the primary keys
		/// </summary>
		public static string GetNonPrimaryKeyTables { get; set; }

		/// <summary>
		///     Gets or sets the options used for CRUD procedure generation.
		/// </summary>
		public AutocompleteOptions Options { get; set; }

		/// <summary>
		///     Generates CRUD procedures for specified table or entire database.
		/// </summary>
		/// <param name="connectionString">Current SQL Server connection string.</param>
		/// <param name="tableName">Optional name of the table. If not specified, digs through entire database.</param>
		/// <param name="isDatabase">Optional value indicating if is entire database selected.</param>
		/// <returns>Generated CRUD procedures.</returns>
		public string GenerateCRUD(string connectionString, string tableName, bool isDatabase)
		{
			this.InitMetadata(connectionString);
			this.GenerateCRUDData(tableName, isDatabase);

			return this.GenerateCRUDProcedures();
		}

		/// <summary>
		///     Generates CRUD procedure for selected table.
		/// </summary>
		/// <param name="procedureType">Type of the procedure to generate.</param>
		/// <param name="data">The crud generator data.</param>
		/// <returns>Generated CRUD procedure.</returns>
		public string GenerateCrudProcedure(ProcedureType procedureType, CRUDData data)
		{
			string procedureToGenerate = this.GetTemplate(procedureType);
			// A null or empty template produces no procedure; GenerateCRUDProcedures then appends
			// an empty line.
			if (string.IsNullOrEmpty(procedureToGenerate))
			{
				return procedureToGenerate;
			}

			var returnResult = procedureToGenerate;
			if ((procedureType == ProcedureType.Insert && this.Options.InsertReturnResult) || (procedureType == ProcedureType.Update && this.Options.UpdateReturnResult))
			{
				returnResult = returnResult.Replace(RETURN_STATEMENT_VARIABLE, CrudTemplates.RETURN_STATEMENT);
			}
			else
			{
				returnResult = returnResult.Replace(RETURN_STATEMENT_VARIABLE, string.Empty);
			}

			if (this.SquareBracketsEnabled(procedureType))
			{
				// Wraps the placeholders in brackets before the values are substituted, so the
				// order matters: after substitution the placeholder text is gone.
				returnResult = returnResult.Replace(SCHEMA_VARIABLE, SCHEMA_VARIABLE_SQUARE);
				returnResult = returnResult.Replace(PROCEDURE_NAME_VARIABLE, PROCEDURE_NAME_VARIABLE_SQUARE);
				returnResult = returnResult.Replace(SCHEMA_AND_TABLE_NAME, SCHEMA_AND_TABLE_NAME_VARIABLE_SQUARE);
			}

			returnResult = returnResult.Replace(PROCEDURE_NAME_VARIABLE, this.GenerateProcedureName(procedureType, data.TableName));
			returnResult = returnResult.Replace(TABLE_VARIABLE, data.TableName);
			returnResult = returnResult.Replace(SUFIX_VARIABLE, this.GetPostfix(procedureType));
			returnResult = returnResult.Replace(SCHEMA_VARIABLE, data.SchemaName);
			returnResult = returnResult.Replace(INPUT_PARAMETER_VARIABLE, data.InputParameter);

			returnResult = returnResult.Replace(COLUMN_LIST_VARIABLE, this.AddSquareBrackets(procedureType, data.ColumnList));
			returnResult = returnResult.Replace(COLUMN_LIST_INSERT_VARIABLE, this.AddSquareBrackets(procedureType, data.ColumnListInsert));

			if (this.SquareBracketsEnabled(procedureType))
			{
				// Brackets the update list by pattern: each " =" gets a closing bracket, each ", "
				// gets an opening one, and the leading bracket is added below. For "a = @a, b =
				// @b" this gives "[a] = @a, [b] = @b". It depends on the exact spacing built in
				// GenerateCRUDTableData.
				string updateColumn = Regex.Replace(Regex.Replace(data.UpdateColumnList, " =", "] =").Trim(), ", ", ", [");

				returnResult = returnResult.Replace(UPDATE_COLUMN_LIST_VARIABLE, "[" + updateColumn);
				returnResult = returnResult.Replace(INSERT_COLUMN_VALUES_VARIABLE, data.InsertColumnList);
			}
			else
			{
				returnResult = returnResult.Replace(UPDATE_COLUMN_LIST_VARIABLE, data.UpdateColumnList);
				returnResult = returnResult.Replace(INSERT_COLUMN_VALUES_VARIABLE, data.InsertColumnList);
			}

			string patternCloseBracket = @"\((?!\))";
			string replacementCloseBracket = "([";
			Regex rgxCloseBracket = new Regex(patternCloseBracket);

			if (procedureType == ProcedureType.Insert)
			{
				returnResult = returnResult.Replace(INPUT_PARAMETERS_VARIABLE, data.InsertInputParameters);

				if (this.SquareBracketsEnabled(procedureType))
				{
					string replaceInsertWhereClause = Regex.Replace(data.InsertWhereClause, " =", "] =");
					// Each "(" that opens a condition becomes "([" so that "(Id] = @Id)" turns into "([Id] =
					// @Id)"; the empty parentheses of SCOPE_IDENTITY() stay as they are.
					string result = rgxCloseBracket.Replace(replaceInsertWhereClause, replacementCloseBracket);
					returnResult = returnResult.Replace(WHERE_CLAUSE_VARIABLE, result);
				}
				else
				{
					returnResult = returnResult.Replace(WHERE_CLAUSE_VARIABLE, data.InsertWhereClause);
				}
			}
			else
			{
				returnResult = returnResult.Replace(INPUT_PARAMETERS_VARIABLE, data.UpdateInputParameters);

				if (this.SquareBracketsEnabled(procedureType))
				{
					string replaceWhereUpdate = Regex.Replace(data.WhereClause, " =", "] =");
					string result = rgxCloseBracket.Replace(replaceWhereUpdate, replacementCloseBracket);
					returnResult = returnResult.Replace(WHERE_CLAUSE_VARIABLE, result);
				}
				else
				{
					returnResult = returnResult.Replace(WHERE_CLAUSE_VARIABLE, data.WhereClause);
				}
			}

			switch (procedureType)
			{
				case ProcedureType.Select:
					returnResult = returnResult.Replace(PROCEDURE_TYPE_VARIABLE, "Select");
					break;
				case ProcedureType.Insert:
					returnResult = returnResult.Replace(PROCEDURE_TYPE_VARIABLE, "Insert");
					break;
				case ProcedureType.Update:
					returnResult = returnResult.Replace(PROCEDURE_TYPE_VARIABLE, "Update");
					break;
				case ProcedureType.Delete:
					returnResult = returnResult.Replace(PROCEDURE_TYPE_VARIABLE, "Delete");
					break;
				default:
					returnResult = returnResult.Replace(PROCEDURE_TYPE_VARIABLE, "Select");
					break;
			}

			// The template can record the Windows user who generated the script.
			returnResult = returnResult.Replace(USERNAME_VARIABLE, Environment.UserName);

			return returnResult;
		}

		/// <summary>
		///     Adds square brackets to columns.
		/// </summary>
		/// <param name="procedureType">Type of the procedure.</param>
		/// <param name="objects">The objects.</param>
		/// <returns></returns>
		private string AddSquareBrackets(ProcedureType procedureType, string objects)
		{
			// Returns null rather than an empty string, so the placeholder is removed from the
			// template.
			if (string.IsNullOrEmpty(objects))
			{
				return null;
			}

			try
			{
				string result = string.Empty;

				string[] cols = objects.Split(',');
				for (int index = 0; index < cols.Length; index++)
				{
					// Splits on bare commas and trims each part; a column name containing a comma
					// would be split apart.
					cols[index] = cols[index].Replace(cols[index], "[" + cols[index].Trim() + "]");
				}

				result = string.Join(", ", cols);

				switch (procedureType)
				{
					case ProcedureType.Select:
						return (this.Options.IncludeSelectProcedureSquareBrackets) ? result : objects;

					case ProcedureType.Insert:
						return (this.Options.IncludeInsertProcedureSquareBrackets) ? result : objects;

					case ProcedureType.Update:
						return (this.Options.IncludeUpdateProcedureSquareBrackets) ? result : objects;

					case ProcedureType.Delete:
						return (this.Options.IncludeDeleteProcedureSquareBrackets) ? result : objects;

					default:
						return objects;
				}
			}
			catch (Exception ex)
			{
				FormattingLogger.Instance.Exception(ex);
				return objects;
			}
		}

		/// <summary>
		///     Generates CRUD data for specified table or entire database.
		/// </summary>
		/// <param name="tableName">Optional name of the table. If not specified, digs through entire database.</param>
		/// <param name="isDatabase">Optional value indicating if is entire database selected.</param>
		private void GenerateCRUDData(string tableName, bool isDatabase)
		{
			m_crudData = new List<CRUDData>();
			foreach (SqlTable table in this.m_scripter.Tables)
			{
				if (!isDatabase)
				{
					// Matches the table name case-insensitively, and the loop stops at the first
					// match.
					if (string.Compare(tableName, table.Name, true) == 0)
					{
						if (table.HasPrimaryKey)
						{
							this.GenerateCRUDTableData(table);
						}
						else
						{
							// The single-table and whole-database paths append to the static list
							// with different separators, and it is never reset here, so names
							// build up across calls.
							CrudGenerator.GetNonPrimaryKeyTables += ($"{table}");
						}

						// Only one
						break;
					}
				}
				else if (table.HasPrimaryKey)
				{
					this.GenerateCRUDTableData(table);
				}
				else
				{
					CrudGenerator.GetNonPrimaryKeyTables += ($"{table}, ");
				}
			}
		}

		/// <summary>
		///     Generates CRUD procedures based on collected CRUD data.
		/// </summary>
		/// <returns>All generated CRUD procedures.</returns>
		private string GenerateCRUDProcedures()
		{
			StringBuilder result = new StringBuilder();
			foreach (CRUDData data in m_crudData)
			{
				if (this.Options.IncludeSelectProcedure)
				{
					result.AppendLine(this.GenerateCrudProcedure(ProcedureType.Select, data));
				}

				if (this.Options.IncludeInsertProcedure)
				{
					result.AppendLine(this.GenerateCrudProcedure(ProcedureType.Insert, data));
				}

				if (this.Options.IncludeUpdateProcedure)
				{
					result.AppendLine(this.GenerateCrudProcedure(ProcedureType.Update, data));
				}

				if (this.Options.IncludeDeleteProcedure)
				{
					result.AppendLine(this.GenerateCrudProcedure(ProcedureType.Delete, data));
				}
			}

			return result.ToString();
		}

		/// <summary>
		///     Generates CRUD data for a specified table.
		/// </summary>
		/// <param name="table">The table.</param>
		private void GenerateCRUDTableData(SqlTable table)
		{
			CRUDData crudData = new CRUDData();

			crudData.SchemaName = table.Owner;
			crudData.TableName = table.Name;

			StringBuilder columnList = new StringBuilder();
			StringBuilder corProcInputList = new StringBuilder();
			StringBuilder corCmdInputList = new StringBuilder();
			StringBuilder insertColumnValues = new StringBuilder();
			StringBuilder updateList = new StringBuilder();
			StringBuilder columnListInsert = new StringBuilder();

			int iteration = 0;
			bool isLast = false;

			List<SqlColumn> primaryKeys = new List<SqlColumn>();
			List<SqlColumn> nonPrimaryKeys = new List<SqlColumn>();
			foreach (SqlColumn column in table.Columns)
			{
				// Key columns and data columns are collected separately.
				if (column.InPrimaryKey)
				{
					primaryKeys.Add(column);
				}
				else
				{
					nonPrimaryKeys.Add(column);
				}
			}

			List<string> inputParameters = new List<string>();
			List<string> whereClauses = new List<string>();
			List<string> insertWhereClauses = new List<string>();
			StringBuilder insertKeyInputList = new StringBuilder();
			foreach (SqlColumn primaryKey in primaryKeys)
			{
				string keyParameter = RemoveSpacesFromUpdateAndInsertParameters(primaryKey.Name);
				inputParameters.Add($"{primaryKey.Name} {primaryKey.TypeStatement}");
				string keyWhereClause = $"({primaryKey.Name} = @{keyParameter})";
				if (this.Options.SelectReturnResult)
				{
					// With this option a null parameter selects every row.
					keyWhereClause = $"({primaryKey.Name} = @{keyParameter} OR @{keyParameter} IS NULL)";
				}

				whereClauses.Add(keyWhereClause);

				if (columnList.Length > 0)
				{
					columnList.Append(", ");
				}

				columnList.Append(primaryKey.Name);
				corProcInputList.Append($"@{keyParameter} {primaryKey.TypeStatement},{"\r\n\t\t"}");
				// An identity key cannot be assigned, so it is left out of the update and insert
				// lists and read back through SCOPE_IDENTITY(); other keys use their parameters.
				if (primaryKey.IsIdentity == false)
				{
					if (updateList.Length > 0)
					{
						updateList.Append(" ");
					}

					updateList.Append($"{primaryKey.Name} = @{keyParameter},");
					if (columnListInsert.Length > 0)
					{
						columnListInsert.Append(", ");
					}

					columnListInsert.Append(primaryKey.Name);
					insertColumnValues.Append($"@{keyParameter},{"\r\n\t\t"}");
					insertKeyInputList.Append($"@{keyParameter} {primaryKey.TypeStatement},{"\r\n\t\t"}");
					insertWhereClauses.Add($"({primaryKey.Name} = @{keyParameter})");
				}
				else
				{
					insertWhereClauses.Add($"({primaryKey.Name} = SCOPE_IDENTITY())");
				}
			}

			crudData.InputParameter = string.Join(",\r\n\t\t@", inputParameters);
			crudData.WhereClause = string.Join(" AND ", whereClauses);
			crudData.InsertWhereClause = string.Join(" AND ", insertWhereClauses);

			foreach (SqlColumn column in nonPrimaryKeys)
			{
				iteration++;

				// The last column gets no trailing comma, so the generated lists stay valid SQL.
				if (iteration == nonPrimaryKeys.Count)
				{
					isLast = true;
				}

				// The column list starts with the key, so each non-key column is preceded by a
				// comma; without a key the list starts with ", ".
				columnList.Append(", ");
				columnList.Append(column.Name);
				if (columnListInsert.Length > 0)
				{
					columnListInsert.Append(", ");
				}

				columnListInsert.Append(column.Name);
				if (isLast)
				{
					corCmdInputList.Append($"@{RemoveSpacesFromUpdateAndInsertParameters(column.Name)} {column.TypeStatement}");
					insertColumnValues.AppendLine($"@{RemoveSpacesFromUpdateAndInsertParameters(column.Name)}");
					updateList.Append($" {column.Name} = @{RemoveSpacesFromUpdateAndInsertParameters(column.Name)}");
				}
				else
				{
					corCmdInputList.Append($"@{RemoveSpacesFromUpdateAndInsertParameters(column.Name)} {column.TypeStatement},{"\r\n\t\t"}");
					insertColumnValues.Append($"@{RemoveSpacesFromUpdateAndInsertParameters(column.Name)},{"\r\n\t\t"}");
					updateList.Append($" {column.Name} = @{RemoveSpacesFromUpdateAndInsertParameters(column.Name)},");
				}
			}

			// Compose return list
			corProcInputList.Append(corCmdInputList);

			crudData.ColumnList = columnList.ToString();
			crudData.ColumnListInsert = columnListInsert.ToString();
			crudData.UpdateInputParameters = corProcInputList.ToString();
			crudData.InsertInputParameters = insertKeyInputList.ToString() + corCmdInputList.ToString();
			crudData.InsertColumnList = insertColumnValues.ToString();
			crudData.UpdateColumnList = updateList.ToString();

			m_crudData.Add(crudData);
		}

		/// <summary>
		///     Generates default CRUD procedure name.
		/// </summary>
		/// <param name="type">Type of the procedure.</param>
		/// <param name="tableName">Name of the table.</param>
		/// <returns>Generated default CRUD procedure name.</returns>
		private string GenerateProcedureName(ProcedureType type, string tableName)
		{
			return $"{GetPrefix(type)}{tableName}{GetPostfix(type)}";
		}

		/// <summary>
		///     Gets the postfix.
		/// </summary>
		/// <param name="type">Type of the procedure.</param>
		/// <returns>Postfix for specified procedure type.</returns>
		private string GetPostfix(ProcedureType type)
		{
			switch (type)
			{
				case ProcedureType.Select:
					return this.Options.SelectPostfix;

				case ProcedureType.Insert:
					return this.Options.InsertPostfix;

				case ProcedureType.Update:
					return this.Options.UpdatePostfix;

				case ProcedureType.Delete:
					return this.Options.DeletePostfix;

				default:
					return "Unknown type";
			}
		}

		/// <summary>
		///     Gets the prefix.
		/// </summary>
		/// <param name="type">Type of the procedure.</param>
		/// <returns>Prefix for specified procedure type.</returns>
		private string GetPrefix(ProcedureType type)
		{
			switch (type)
			{
				case ProcedureType.Select:
					return this.Options.SelectPrefix;

				case ProcedureType.Insert:
					return this.Options.InsertPrefix;

				case ProcedureType.Update:
					return this.Options.UpdatePrefix;

				case ProcedureType.Delete:
					return this.Options.DeletePrefix;

				default:
					return "Unknown type";
			}
		}

		private string GetTemplate(ProcedureType type)
		{
			switch (type)
			{
				case ProcedureType.Select:
					return this.Options.SelectTemplate;

				case ProcedureType.Insert:
					return this.Options.InsertTemplate;

				case ProcedureType.Update:
					return this.Options.UpdateTemplate;

				case ProcedureType.Delete:
					return this.Options.DeleteTemplate;

				default:
					// An unknown type returns this text as the template, so the output is still
					// produced with this text in place of a template.
					return "Unknown type";
			}
		}

		/// <summary>
		///     Initializes the metadata.
		/// </summary>
		/// <param name="connectionString">The connection string.</param>
		private void InitMetadata(string connectionString)
		{
			try
			{
				if (this.m_scripter != null)
				{
					this.m_scripter = null;
				}

				this.m_scripter = new Scripting();
				// Clears all load options and then loads only the tables, which is all the
				// generator needs.
				this.m_scripter.FormatProvider.Options.Load.UncheckAll();
				this.m_scripter.FormatProvider.Options.LoadTables = true;

				var connection = new System.Data.SqlClient.SqlConnection(connectionString);
				this.m_scripter.Init(connection);
				this.m_scripter.Reload();
			}
			catch (Exception ex)
			{
				FormattingLogger.Instance.Exception(ex);
				// If construction threw, m_scripter may still be null here.
				this.m_scripter?.Free();
				this.m_scripter = null;

				GC.Collect();
				throw;
			}
		}

		/// <summary>
		///     Replaces column names whitespace with underscores, and thus removes whitespaces
		/// </summary>
		/// <param name="columnName"> Column name</param>
		/// <returns>Column name without whitespaces</returns>
		private string RemoveSpacesFromUpdateAndInsertParameters(string columnName)
		{
			// Parameter names cannot contain spaces, so spaces are replaced with underscores;
			// "Order Id" becomes "@Order_Id". Column names in the column lists keep their spaces.
			if (columnName.Contains(" "))
			{
				columnName = columnName.Replace(" ", "_");
			}
			return columnName;
		}

		/// <summary>
		///     Square brackets enabled.
		/// </summary>
		/// <param name="procedureType">Type of the procedure.</param>
		/// <returns>True if is CRUD procedure type square brackets are enabled.</returns>
		private bool SquareBracketsEnabled(ProcedureType procedureType)
		{
			if ((this.Options.IncludeSelectProcedureSquareBrackets && procedureType == ProcedureType.Select) ||
				(this.Options.IncludeUpdateProcedureSquareBrackets && procedureType == ProcedureType.Update) ||
				(this.Options.IncludeInsertProcedureSquareBrackets && procedureType == ProcedureType.Insert) ||
				(this.Options.IncludeDeleteProcedureSquareBrackets && procedureType == ProcedureType.Delete))
			{
				return true;
			}

			return false;
		}
	}
}
