using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete;
using SelsaRen.Common.Formatting.CRUD.Exceptions;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared;
using System.Data.SqlClient;
using System.Text;
using SelsaRen.Common.Formatting.Properties;
using System.Text.RegularExpressions;

namespace SelsaRen.Common.Formatting.CRUD
{
    /// <summary>
    /// Represents the CRUD generator.
    /// </summary>
    public sealed class CrudGenerator
    {
        #region Fields

        ///<summary>
        /// prefix placeholder
        ///</summary>
        private const string PREFIX_VARIABLE = "%Prefix%";

        ///<summary>
        /// suffix placeholder
        ///</summary>
        private const string SUFIX_VARIABLE = "%Suffix%";

        ///<summary>
        /// schema name placeholder
        ///</summary>
        private const string SCHEMA_VARIABLE = "%SchemaName%";

        ///<summary>
        /// table name placeholder
        ///</summary>
        private const string TABLE_VARIABLE = "%TableName%";

        ///<summary>
        /// return statement placeholder
        ///</summary>
        private const string RETURN_STATEMENT_VARIABLE = "%ReturnStatement%";

        ///<summary>
        /// input parameter placeholder
        ///</summary>
        private const string INPUT_PARAMETER_VARIABLE = "%InputParameter%";

        ///<summary>
        /// input parameters placeholder
        ///</summary>
        private const string INPUT_PARAMETERS_VARIABLE = "%InputParameters%";

        ///<summary>
        /// column list placeholder
        ///</summary>
        private const string COLUMN_LIST_VARIABLE = "%ColumnList%";

        /// <summary>
        /// column list placeholder
        /// </summary>
        private const string COLUMN_LIST_INSERT_VARIABLE = "%ColumnListInsert%";

        ///<summary>
        /// update column list placeholder
        ///</summary>
        private const string UPDATE_COLUMN_LIST_VARIABLE = "%UpdateColumnList%";

        ///<summary>
        /// insert column values placeholder
        ///</summary>
        private const string INSERT_COLUMN_VALUES_VARIABLE = "%InsertColumnValues%";

        ///<summary>
        /// where clause placeholder
        ///</summary>
        private const string WHERE_CLAUSE_VARIABLE = "%WhereClause%";

        ///<summary>
        /// procedure type placeholder
        ///</summary>
        private const string PROCEDURE_TYPE_VARIABLE = "%ProcedureType%";

        /// <summary>
        /// procedure name placeholder
        /// </summary>
        private const string PROCEDURE_NAME_VARIABLE = "%ProcedureName%";

        ///<summary>
        /// Username placeholder
        ///</summary>
        private const string USERNAME_VARIABLE = "%Username%";

        //template variables
        private const string SCHEMA_AND_TABLE_NAME = "[%SchemaName%].%TableName%";
        /// <summary>
        /// These bracketed forms are swapped into the template before real values go in, so the
        /// values themselves are never bracketed twice.
        /// </summary>
        private const string SCHEMA_VARIABLE_SQUARE = "[%SchemaName%]";
        private const string PROCEDURE_NAME_VARIABLE_SQUARE = "[%ProcedureName%]";
        private const string SCHEMA_AND_TABLE_NAME_VARIABLE_SQUARE = "[%SchemaName%].[%TableName%]";

        ///<summary>
        /// Instance of the scripter used for creating the crud procedures.
        ///</summary>
        private Scripting.Scripting m_scripter;

        /// <summary>
        /// Collection of the information about the crud procedures to be generated.
        /// </summary>
        private List<CRUDData> m_crudData;

        #endregion Fields
        public CrudGenerator(AutocompleteOptions options)
        {
            Options = options;
        }

        #region Properties

        ///<summary>
        ///Options used when generation crud procedures.
        ///</summary>
        public AutocompleteOptions Options { get; set;}

        ///<summary>
        /// If there is any, get all non Primary Key tables from table.
        ///</summary>
        public static string GetNonPrimaryKeyTables { get; set; }

        #endregion Properties
        #region Private methods

        ///<summary>
        /// Initialize the metadata.
        ///</summary>
        ///<param name="connectionString">the SQL connection string</param>
        private void InitMetadata(string connectionString)
        {
            try
            {
                // Each run builds new table metadata, so nothing from an earlier connection
                // carries over.
                if (m_scripter != null)
                {
                    m_scripter = null;
                }
                m_scripter = new Scripting.Scripting();

                // Only table metadata is loaded; all other object kinds are turned off first.
                m_scripter.FormatProvider.Options.Load.UncheckAll();
                m_scripter.FormatProvider.Options.LoadTables = true;

                SqlConnection sqlConnection = new SqlConnection(connectionString);

                m_scripter.Init(sqlConnection);
                m_scripter.Reload();
            }
            catch(Exception ex)
            {
                // After a failure the scripter is null and the error goes on to the caller, since
                // the later table loop depends on a scripter being there.
                FormattingLogger.Instance.Exception(ex);
                if (m_scripter != null)
                {
                    m_scripter.Free();
                }
                m_scripter = null;
                GC.Collect();
                throw;
            }
        }

        /// <summary>
        /// Populate information about the crud for TC user objects or for the entire database.
        /// </summary>
        /// <param name="tableName">Table name for which to generate the crud procedures.</param>
        /// <param name="isDatabase">True if we should generate crud procedures for the entire database, else false</param>
        private void GenerateCRUDData(string tableName, bool isDatabase)
        {
            // The list is rebuilt on each call, so the output holds only tables from this run.
            m_crudData = new List<CRUDData>();
            foreach (SqlTable table in m_scripter.Tables)
            {
                if (!isDatabase)
                {
                    // The table name is matched without regard to case, and the loop ends at the
                    // first match, whether or not it has a key.
                    if (string.Compare(tableName, table.Name, true) != 0)
                    {
                        continue;
                    }
                    if (table.HasPrimaryKey)
                    {
                        GenerateCRUDTableData(table);
                    }
                    else
                    {
                        // This property is static and is only appended to, so table names from
                        // every earlier call stay in it.
                        GetNonPrimaryKeyTables += table;
                    }
                    return;
                }
                else
                {
                    if (table.HasPrimaryKey)
                    {
                        GenerateCRUDTableData(table);
                    }
                    else
                    {
                        GetNonPrimaryKeyTables += table + ", ";
                    }
                }
            }
        }

        /// <summary>
        /// Fill the crud data element for the specific table.
        /// </summary>
        /// <param name="table">Table for which to generate the crud procedures.</param>
        private void GenerateCRUDTableData(SqlTable table)
        {
            CRUDData crudTableData = new CRUDData();
            crudTableData.SchemaName = table.Owner;
            crudTableData.TableName = table.Name;

            StringBuilder columnList = new StringBuilder();
            StringBuilder prepareCheckAdd = new StringBuilder();

            StringBuilder preparePropertyList = new StringBuilder();
            StringBuilder preparePropertyAssignment = new StringBuilder();
            StringBuilder colList = new StringBuilder();
            StringBuilder columnListForTest = new StringBuilder();
            int columnCounter = 0;
            bool allColumns = false;
            // Every key column is kept; a key of several columns gives one condition for each.
            List<SqlColumn> primaryKeyColumns = new List<SqlColumn>();
            List<SqlColumn> columnItems = new List<SqlColumn>();
            //sort primary keys and other columns
            foreach (SqlColumn column in table.Columns)
            {
                if (column.InPrimaryKey)
                {
                    primaryKeyColumns.Add(column);
                    continue;
                }
                columnItems.Add(column);                    
            }

            List<string> inputParameters = new List<string>();
            List<string> whereClauses = new List<string>();
            List<string> insertWhereClauses = new List<string>();
            foreach (SqlColumn primaryKeyColumn in primaryKeyColumns)
            {
                string keyParameter = RemoveSpacesFromUpdateAndInsertParameters(primaryKeyColumn.Name);
                inputParameters.Add(string.Format("{0} {1}", primaryKeyColumn.Name, primaryKeyColumn.TypeStatement));
                // A space in a column name becomes an underscore in the parameter name, but the
                // column keeps its written name; "Order Id" gives "(Order Id = @Order_Id)".
                string whereClause = string.Format("({0} = @{1})", primaryKeyColumn.Name, keyParameter);
                if (Options.SelectReturnResult)
                {
                    // With a null parameter this where clause matches every row, so one select
                    // procedure can return a single row or all of them.
                    whereClause = string.Format("({0} = @{1} OR @{1} IS NULL)", primaryKeyColumn.Name, keyParameter);
                }
                whereClauses.Add(whereClause);
                // The insert procedure reads an identity key back with SCOPE_IDENTITY(), and any
                // other key by its parameter.
                insertWhereClauses.Add(primaryKeyColumn.IsIdentity
                    ? string.Format("({0} = SCOPE_IDENTITY())", primaryKeyColumn.Name)
                    : string.Format("({0} = @{1})", primaryKeyColumn.Name, keyParameter));
                columnList.Append((columnList.Length > 0 ? ", " : string.Empty) + primaryKeyColumn.Name);
                preparePropertyList.Append(string.Format("@{0} {1},{2}", keyParameter, primaryKeyColumn.TypeStatement, "\r\n\t\t"));
                
                // An identity key cannot be assigned, so it is kept out of the update's SET list.
                if (!primaryKeyColumn.IsIdentity)
                {
                    preparePropertyAssignment.Append(
                        string.Format("{0}{1} = @{2},", preparePropertyAssignment.Length > 0 ? " " : string.Empty, primaryKeyColumn.Name, keyParameter));
                }
            }

            crudTableData.InputParameter = string.Join(",\r\n\t\t@", inputParameters);
            crudTableData.WhereClause = string.Join(" AND ", whereClauses);
            crudTableData.InsertWhereClause = string.Join(" AND ", insertWhereClauses);

            //crud data for other columns (without primary keys)
            foreach (SqlColumn column in columnItems)
            {
                columnCounter++;
                // The last non-key column gets no trailing comma and no line break, so every list
                // ends cleanly.
                if (columnCounter == columnItems.Count)
                {
                    allColumns = true;
                }

                // The column list always starts with the key, so every other column is put after a
                // separator; with no key it starts with ", ".
                columnList.Append(", ");
                columnList.Append(column.Name);

                if (colList.Length > 0)
                {
                    colList.Append(", ");
                }
                colList.Append(column.Name);

                if (allColumns)
                {
                    prepareCheckAdd.Append(
                        string.Format("@{0} {1}", RemoveSpacesFromUpdateAndInsertParameters(column.Name), column.TypeStatement));
                    columnListForTest.AppendLine(string.Format("@{0}", RemoveSpacesFromUpdateAndInsertParameters(column.Name)));

                    preparePropertyAssignment.Append(
                        string.Format(" {0} = @{1}", column.Name, RemoveSpacesFromUpdateAndInsertParameters(column.Name)));
                }
                else
                {
                    prepareCheckAdd.Append(
                        string.Format("@{0} {1},{2}", RemoveSpacesFromUpdateAndInsertParameters(column.Name), column.TypeStatement, "\r\n\t\t"));
                    columnListForTest.Append(string.Format("@{0},{1}", RemoveSpacesFromUpdateAndInsertParameters(column.Name), "\r\n\t\t"));

                    preparePropertyAssignment.Append(
                        string.Format(" {0} = @{1},", column.Name, RemoveSpacesFromUpdateAndInsertParameters(column.Name)));
                }
            }
            
            // The update parameters are the key parameter followed by every insert parameter; for
            // key Id int and column Name nvarchar(50) that is "@Id int," then "@Name
            // nvarchar(50)".
            preparePropertyList.Append(prepareCheckAdd);

            // A key that is not an identity must be given on insert; the keys are put in front in
            // reverse so that they keep their order.
            for (int i = primaryKeyColumns.Count - 1; i >= 0; i--)
            {
                SqlColumn primaryKeyColumn = primaryKeyColumns[i];
                if (primaryKeyColumn.IsIdentity)
                {
                    continue;
                }
                string keyParameter = RemoveSpacesFromUpdateAndInsertParameters(primaryKeyColumn.Name);
                string separator = colList.Length > 0 ? ",\r\n\t\t" : string.Empty;
                colList.Insert(0, primaryKeyColumn.Name + (colList.Length > 0 ? ", " : string.Empty));
                prepareCheckAdd.Insert(0, string.Format("@{0} {1}{2}", keyParameter, primaryKeyColumn.TypeStatement, separator));
                columnListForTest.Insert(0, string.Format("@{0}{1}", keyParameter, separator));
            }

            crudTableData.ColumnList = columnList.ToString();
            crudTableData.ColumnListInsert = colList.ToString();
            crudTableData.UpdateInputParameters = preparePropertyList.ToString();
            crudTableData.InsertInputParameters = prepareCheckAdd.ToString();
            crudTableData.InsertColumnList = columnListForTest.ToString();
            crudTableData.UpdateColumnList = preparePropertyAssignment.ToString();
            m_crudData.Add(crudTableData);
        }

        private string RemoveSpacesFromUpdateAndInsertParameters(string columnName)
        {
            if (columnName.Contains(" "))
            {
                columnName = columnName.Replace(" ", "_");
            }
            return columnName;
        }

        #endregion Private methods

        #region Public methods

        ///<summary>
        /// Generate the crud procedures for particular table or for the entire database.
        ///</summary>
        ///<param name="connectionString">the SQL connection string</param>
        ///<param name="tableName">table name</param>
        ///<param name="isDatabase">if this is database, the value is true, false otherwise</param>
        public string GenerateCRUD(string connectionString, string tableName, bool isDatabase)
        {
            InitMetadata(connectionString);
            GenerateCRUDData(tableName, isDatabase);
            return GenerateCRUDProcedures();
        }

        ///<summary>
        /// Generate the crud procedures for particular crud data element.
        ///</summary>
        ///<returns> returns a collection of crud procedures</returns>
        private string GenerateCRUDProcedures()
        {
            StringBuilder generatedCrud = new StringBuilder();
            foreach (CRUDData data in m_crudData)
            {
                if (Options.IncludeSelectProcedure)
                {
                    generatedCrud.AppendLine(GenerateCrudProcedure(ProcedureType.Select, data));
                }

                if (Options.IncludeInsertProcedure)
                {
                    generatedCrud.AppendLine(GenerateCrudProcedure(ProcedureType.Insert, data));
                }

                if (Options.IncludeUpdateProcedure)
                {
                    generatedCrud.AppendLine(GenerateCrudProcedure(ProcedureType.Update, data));
                }

                if (Options.IncludeDeleteProcedure)
                {
                    generatedCrud.AppendLine(GenerateCrudProcedure(ProcedureType.Delete, data));
                }
            }
            return generatedCrud.ToString();
        }

        /// <summary>
        /// The list is split on commas and each trimmed part is bracketed; "Id, Name" becomes
        /// "[Id], [Name]". A name holding a comma is split in two.
        /// </summary>
        private string AddSquareBrackets(ProcedureType procedureType, string objects)
        {
            // Null is returned for an empty list, so the placeholder is taken out of the template.
            if (string.IsNullOrEmpty(objects))
            {
                return null;
            }
            try
            {
                string strWithSquareBrackets = string.Empty;

                string[] strToSpiltObjects = objects.Split(',');

                for (int i = 0; i < strToSpiltObjects.Length; i++)
                {
                    strToSpiltObjects[i] = strToSpiltObjects[i].Replace(strToSpiltObjects[i], "[" + strToSpiltObjects[i].Trim() + "]");
                }
                strWithSquareBrackets = string.Join(", ", strToSpiltObjects);

                switch (procedureType)
                {
                    case ProcedureType.Select:
                        return Options.IncludeSelectProcedureSquareBrackets ? strWithSquareBrackets : objects;
                    case ProcedureType.Insert:
                        return Options.IncludeInsertProcedureSquareBrackets ? strWithSquareBrackets : objects;
                    case ProcedureType.Update:
                        return Options.IncludeUpdateProcedureSquareBrackets ? strWithSquareBrackets : objects;
                    case ProcedureType.Delete:
                        return Options.IncludeDeleteProcedureSquareBrackets ? strWithSquareBrackets : objects;
                    default:
                        return objects;
                }      
            }
            catch(Exception ex)
            {
                FormattingLogger.Instance.Exception(ex);
                return objects;
            }
        }

        /// <summary>
        /// True only when the square bracket option for this exact procedure type is on.
        /// </summary>
        private bool SquareBracketsEnabled(ProcedureType procedureType)
        {
            if (Options.IncludeSelectProcedureSquareBrackets && procedureType == ProcedureType.Select || 
                Options.IncludeUpdateProcedureSquareBrackets && procedureType == ProcedureType.Update ||
                Options.IncludeInsertProcedureSquareBrackets && procedureType == ProcedureType.Insert ||
                Options.IncludeDeleteProcedureSquareBrackets && procedureType == ProcedureType.Delete)
            {
                return true;
            }
            return false;
        }

        ///<summary>
        /// Generate select, insert, update or delete crud procedure.
        ///</summary>
        ///<param name="procedureType">type of the crud procedure which will be generated</param>
        ///<param name="data">crud data collection element</param>
        public string GenerateCrudProcedure(ProcedureType procedureType, CRUDData data)
        {
            // Template for the stored procedure.
            string procTemplate = GetTemplate(procedureType);

            // An empty template means this procedure is not produced, and an empty string is
            // returned.
            if (string.IsNullOrEmpty(procTemplate))
                return procTemplate;

            string generatedCrud = procTemplate;

            // Return IDENTITY_Column in select statement if Column is primary key and identity.
            if (procedureType == ProcedureType.Insert && Options.InsertReturnResult ||
                procedureType == ProcedureType.Update && Options.UpdateReturnResult)
            {
                generatedCrud = generatedCrud.Replace(RETURN_STATEMENT_VARIABLE, CrudTemplates.RETURN_STATEMENT);
            }
            else
            {
                generatedCrud = generatedCrud.Replace(RETURN_STATEMENT_VARIABLE, string.Empty);
            }

            // These swaps must come before the name values go in, since they match the placeholder
            // text and would not find it afterwards.
            if (SquareBracketsEnabled(procedureType))
            {
                //Generate crud procedure using square brackets instead of normal text
                generatedCrud = generatedCrud.Replace(SCHEMA_VARIABLE, SCHEMA_VARIABLE_SQUARE);
                generatedCrud = generatedCrud.Replace(PROCEDURE_NAME_VARIABLE, PROCEDURE_NAME_VARIABLE_SQUARE);
                generatedCrud = generatedCrud.Replace(SCHEMA_AND_TABLE_NAME, SCHEMA_AND_TABLE_NAME_VARIABLE_SQUARE);
            }
            
            // The procedure name placeholder holds the prefix; the table name and suffix follow it
            // in the template.
            generatedCrud = generatedCrud.Replace(PROCEDURE_NAME_VARIABLE, GetPrefix(procedureType));
            generatedCrud = generatedCrud.Replace(TABLE_VARIABLE, data.TableName);
            generatedCrud = generatedCrud.Replace(SUFIX_VARIABLE, GetPostfix(procedureType));
            generatedCrud = generatedCrud.Replace(SCHEMA_VARIABLE, data.SchemaName);
            generatedCrud = generatedCrud.Replace(INPUT_PARAMETER_VARIABLE, data.InputParameter);
            generatedCrud = generatedCrud.Replace(COLUMN_LIST_VARIABLE, AddSquareBrackets(procedureType, data.ColumnList));
            generatedCrud = generatedCrud.Replace(COLUMN_LIST_INSERT_VARIABLE, AddSquareBrackets(procedureType, data.ColumnListInsert));            

            if (SquareBracketsEnabled(procedureType))
            {
                // Brackets are added by text: " =" becomes "] =" and each ", " becomes ", [", then
                // one "[" goes in front; "Id = @Id, Name = @Name" gives "[Id] = @Id, [Name] =
                // @Name".
                string updateColumnTemp = Regex.Replace(Regex.Replace(data.UpdateColumnList, " =", "] =").Trim(), ", ", ", [");

                generatedCrud = generatedCrud.Replace(UPDATE_COLUMN_LIST_VARIABLE, "[" + updateColumnTemp);
                generatedCrud = generatedCrud.Replace(INSERT_COLUMN_VALUES_VARIABLE, data.InsertColumnList);
            }
            else
            {
                generatedCrud = generatedCrud.Replace(UPDATE_COLUMN_LIST_VARIABLE, data.UpdateColumnList);
                generatedCrud = generatedCrud.Replace(INSERT_COLUMN_VALUES_VARIABLE, data.InsertColumnList);
            }

            // Each opening bracket of a condition is changed, so "(Id] = @Id)" becomes "([Id] = @Id)";
            // the empty brackets of SCOPE_IDENTITY() stay as they are.
            string pattern = @"\((?!\))";
            string replacement = "([";
            Regex standardRegexReplacement = new Regex(pattern);

            // Insert takes the non-key parameters, plus a key that is not an identity, and reads its
            // row back by its insert where clause; the other three take the key and its filter.
            if (procedureType == ProcedureType.Insert)
            {
                generatedCrud = generatedCrud.Replace(INPUT_PARAMETERS_VARIABLE, data.InsertInputParameters);
                if (SquareBracketsEnabled(procedureType))
                {
                    
                    string insertWhereClauseTemp = Regex.Replace(data.InsertWhereClause, " =", "] =");

                    string sqrtBrInsertWhereClauseTemp = standardRegexReplacement.Replace(insertWhereClauseTemp, replacement);

                    generatedCrud = generatedCrud.Replace(WHERE_CLAUSE_VARIABLE, sqrtBrInsertWhereClauseTemp);
                }
                else
                {
                    generatedCrud = generatedCrud.Replace(WHERE_CLAUSE_VARIABLE, data.InsertWhereClause);
                }
            }
            else
            {
                generatedCrud = generatedCrud.Replace(INPUT_PARAMETERS_VARIABLE, data.UpdateInputParameters);
                if (SquareBracketsEnabled(procedureType))
                {
                    string whereClauseTemp = Regex.Replace(data.WhereClause, " =", "] =");

                    string sqrtBrWhereClauseTemp = standardRegexReplacement.Replace(whereClauseTemp, replacement);

                    generatedCrud = generatedCrud.Replace(WHERE_CLAUSE_VARIABLE, sqrtBrWhereClauseTemp);
                }
                else
                {
                    generatedCrud = generatedCrud.Replace(WHERE_CLAUSE_VARIABLE, data.WhereClause);
                }
            }
            switch (procedureType)
            {
                case ProcedureType.Select:
                    generatedCrud = generatedCrud.Replace(PROCEDURE_TYPE_VARIABLE, "Select");
                    break;
                case ProcedureType.Insert:
                    generatedCrud = generatedCrud.Replace(PROCEDURE_TYPE_VARIABLE, "Insert");
                    break;
                case ProcedureType.Update:
                    generatedCrud = generatedCrud.Replace(PROCEDURE_TYPE_VARIABLE, "Update");
                    break;
                case ProcedureType.Delete:
                    generatedCrud = generatedCrud.Replace(PROCEDURE_TYPE_VARIABLE, "Delete");
                    break;
                default:
                    generatedCrud = generatedCrud.Replace(PROCEDURE_TYPE_VARIABLE, "Select");
                    break;
            }
            
            //username
            generatedCrud = generatedCrud.Replace(USERNAME_VARIABLE, Environment.UserName);

            return generatedCrud;            
        }

        /// <summary>
        /// Joins prefix, table name and postfix; "usp_" plus "Orders" plus "_Sel" gives
        /// "usp_Orders_Sel".
        /// </summary>
        private string GenerateProcedureName(ProcedureType type, string tableName)
        {
            return string.Format("{0}{1}{2}",GetPrefix(type), tableName, GetPostfix(type));
        }

        ///<summary>
        /// Returns prefix accordingly to the specific procedure type.
        ///</summary>
        ///<param name="type">crud procedure type</param>
        private string GetPrefix(ProcedureType type)
        {
            switch (type)
            {
                case ProcedureType.Select:
                    return Options.SelectPrefix;
                case ProcedureType.Insert:
                    return Options.InsertPrefix;
                case ProcedureType.Update:
                    return Options.UpdatePrefix;
                case ProcedureType.Delete:
                    return Options.DeletePrefix;
                default:
                    return "Unknown type";
            }
        }

        ///<summary>
        /// Returns postfix accordingly to the specific procedure type.
        ///</summary>
        ///<param name="type">crud procedure type</param>
        private string GetPostfix(ProcedureType type)
        {
            switch (type)
            {
                case ProcedureType.Select:
                    return Options.SelectPostfix;
                case ProcedureType.Insert:
                    return Options.InsertPostfix;
                case ProcedureType.Update:
                    return Options.UpdatePostfix;
                case ProcedureType.Delete:
                    return Options.DeletePostfix;
                default:
                    return "Unknown type";
            }
        }

        ///<summary>
        /// Returns template accordingly to the specific procedure type.
        ///</summary>
        ///<param name="type">crud procedure type</param>
        private string GetTemplate(ProcedureType type)
        {
            switch (type)
            {
                case ProcedureType.Select:
                    return Options.SelectTemplate;
                case ProcedureType.Insert:
                    return Options.InsertTemplate;
                case ProcedureType.Update:
                    return Options.UpdateTemplate;
                case ProcedureType.Delete:
                    return Options.DeleteTemplate;
                default:
                    // An unknown type gives this text back as the template, and it is filled in as
                    // a template would be.
                    return "Unknown type";
            }
        }
        #endregion Public methods
    }
}
