/*
 * Holds the fixed set of SQL object type entries, keyed by their scope value, and fills it once at
 * construction. Initialize clears the collection and adds one of two hierarchies chosen by the
 * running application: a statement tree rooted at Server for Enforce, or a Rulebase, Server,
 * Database chain for Manage. Each entry except a root is given an earlier entry as its second
 * constructor argument, so entries must be created top down. GetByID finds entries by numeric ID
 * instead of by key, and Save copies each entry's ID and name into the ObjectType table of the
 * rulebase data set.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.Engine.Model
{
    /// <summary>
    /// Collection of standard SQL object types identified by SelsaRen Enforce
    /// </summary>
    public class SqlObjectTypes : KeyedCollection<SqlObjectTypeScope, SqlObjectType>
    {
        #region Constant

        /// <summary>
        /// Category for common statements like 
        /// Insert Statement, Update Statement,...
        /// </summary>
        public const String CatCommonStatement = "Common statement";
        /// <summary>
        /// Category name used for the container that groups the cursor, delete, insert, merge,
        /// select and update entries.
        /// </summary>
        public const String CatDataManagement = "Data management";
        /// <summary>
        /// Category for execution statements like Execute,...
        /// </summary>
        public const String CatExec = "Execute";
        /// <summary>
        /// Category for object specification statements like
        /// Create Procedure,...
        /// </summary>
        public const String CatObjects = "Objects";
        /// <summary>
        /// Category for other statements
        /// like declare variable, set,...
        /// </summary>
        public const String CatOther = "Other";
        /// <summary>
        /// Rulebase category in metadata
        /// </summary>
        private const String CatRulebase = "Rulebase";

        #endregion

        #region Ctor

        /// <summary>
        /// Constructor
        /// </summary>
        internal SqlObjectTypes()
        {
            // Runs in the constructor, so callers receive a collection that is already populated,
            // or empty when neither application branch in Initialize matches.
            Initialize();
        }

        #endregion

        #region Function

        /// <summary>
        /// Gets the object where its ID equals value of parameter
        /// </summary>
        /// <param name="anID">ID value</param>
        /// <returns>Returns object type with ID equals anID value</returns>
        public SqlObjectType GetByID(int anID)
        {
            // Linear scan over all entries, because the collection is keyed by scope rather than
            // by ID. It returns the first entry whose ID matches, or null when none does, such as
            // for an ID that no entry was created with.
            SqlObjectType result = null;
            foreach (SqlObjectType item in this)
            {
                if (item.ID == anID)
                {
                    result = item;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// A key object identified by the specified object.
        /// </summary>
        /// <param name="item">The object for which to return the key.</param>
        /// <returns>The key of the element</returns>
        protected override SqlObjectTypeScope GetKeyForItem(SqlObjectType item)
        {
            // The scope value is the lookup key, so adding two entries with the same scope makes
            // KeyedCollection throw ArgumentException. Each scope name appears once per branch of
            // Initialize.
            return item.ObjectTypeValue;
        }

        /// <summary>
        /// Saves metadata of standard SQL object types identified by SelsaRen Enforce
        /// </summary>
        /// <param name="dataSet">Storage output object to save metadata to</param>
        internal void Save(DsRulebase dataSet)
        {
            // Upserts one ObjectType row per entry, matched on objtype_id. A found row has its ID
            // and name overwritten in place; otherwise a new row is filled and then attached.
            // Table rows with no matching entry are left untouched.
            foreach (SqlObjectType item in this)
            {
                DsRulebase.ObjectTypeRow row = dataSet.ObjectType.FindByobjtype_id(item.ID);
                if (null == row)
                    row = dataSet.ObjectType.NewObjectTypeRow();

                row.objtype_id = item.ID;
                row.objtype_name = item.Name;
                // A row from NewObjectTypeRow stays Detached until it is added, so only newly
                // created rows are added here. A found row already belongs to the table, and
                // adding it again would throw.
                if (row.RowState == DataRowState.Detached)
                    dataSet.ObjectType.AddObjectTypeRow(row);
            }
        }

        #endregion

        #region Virtual

        /// <summary>
        /// Prepares collection of standard SQL object inetifield by SelsaRen Enforce
        /// </summary>
        private void Initialize()
        {
            // Clearing first means a repeated call rebuilds the set instead of failing on
            // duplicate keys in Add.
            Clear();
            // The branch is chosen by the application value the controller reports. Any other
            // value leaves the collection empty.
            if (Controller.EngineApplication.SelsaRenEnforce == Controller.Instance.Application)
            {
                // Root of the Enforce tree. It has a null second argument, and the Rulebase
                // category serves as both its name and its last argument.
                SqlObjectType server = new SqlObjectType(SqlObjectTypeScope.Server, null, CatRulebase,
                                                         Png16.SERVER,
                                                         CatRulebase);
                Add(server);

                // Second-level containers under server. These, and the third-level dataManagement,
                // execs and other, must be constructed before the leaf entries that receive them.
                SqlObjectType commonStatement = new SqlObjectType(SqlObjectTypeScope.CommonStatement, server,
                                                                  CatCommonStatement, Png16.FOLDER_CLOSE, CatCommonStatement);
                Add(commonStatement);
                SqlObjectType objects = new SqlObjectType(SqlObjectTypeScope.Objects, server, CatObjects,
                                                          Png16.FOLDER_CLOSE, CatObjects);
                Add(objects);



                SqlObjectType dataManagement = new SqlObjectType(SqlObjectTypeScope.DataManagement, commonStatement, CatDataManagement,
                                                                 Png16.FOLDER_CLOSE, CatDataManagement);
                Add(dataManagement);
                SqlObjectType execs = new SqlObjectType(SqlObjectTypeScope.Execute, commonStatement, CatExec,
                                                        Png16.FOLDER_CLOSE, CatExec);
                Add(execs);
                SqlObjectType other = new SqlObjectType(SqlObjectTypeScope.Other, commonStatement, CatOther,
                                                        Png16.FOLDER_CLOSE, CatOther);
                Add(other);

                // Leaf statement types grouped under the data management container. For example,
                // this[SqlObjectTypeScope.InsertStatement] returns the entry named Insert.
                Add(new SqlObjectType(SqlObjectTypeScope.CursorDeclare,
                                                              dataManagement, "Cursor",
                                                              Png16.SCRIPT_CURSOR_STATEMENT,
                                                              "Cursor statement"));
                Add(new SqlObjectType(SqlObjectTypeScope.DeleteStatement,
                                      dataManagement, "Delete", Png16.SCRIPT_DELETE_STATEMENT,
                                      "Delete statement"));
                Add(new SqlObjectType(SqlObjectTypeScope.InsertStatement,
                                      dataManagement, "Insert", Png16.SCRIPT_INSERT_STATEMENT,
                                      "Insert statement"));
                Add(new SqlObjectType(SqlObjectTypeScope.MergeStatement,
                                      dataManagement, "Merge", Png16.SCRIPT_MERGE_STATEMENT,
                                      "Merge statement"));
                Add(new SqlObjectType(SqlObjectTypeScope.SelectStatement,
                                      dataManagement, "Select", Png16.SCRIPT_STATEMENT,
                                      "Select statement"));
                Add(new SqlObjectType(SqlObjectTypeScope.UpdateStatement,
                                      dataManagement, "Update", Png16.SCRIPT_UPDATE_STATEMENT,
                                      "Update statement"));


                Add(new SqlObjectType(SqlObjectTypeScope.DynamicSQL, execs,
                                      "Dynamic SQL", Png16.SCRIPT,
                                      "Dynamic SQL"));
                Add(new SqlObjectType(SqlObjectTypeScope.CallProc, execs,
                                      "Execute procedure", Png16.SCRIPT,
                                      "Execute procedure"));



                // Leaves under other, which include script errors, batches and whole SQL scripts
                // as well as variable and transaction statements.
                Add(new SqlObjectType(SqlObjectTypeScope.AssignVarExpr, other,
                                      "Assign to variable", Png16.ASSING_SCRIPT,
                                      "Assign to variable"));
                Add(new SqlObjectType(SqlObjectTypeScope.BeginTransaction, other,
                                      "Begin transaction", Png16.SCRIPT_STATEMENT,
                                      "Begin transaction statement"));
                Add(new SqlObjectType(SqlObjectTypeScope.Declaration, other,
                                      "Declaration", Png16.SCRIPT,
                                      "Declaration"));
                Add(new SqlObjectType(SqlObjectTypeScope.ScriptError, other,
                                      "Error in script", Png16.SCRIPT_ERROR_STATEMENT,
                                      "Error in script"));
                Add(new SqlObjectType(SqlObjectTypeScope.SetStatement, other,
                                      "SET", Png16.SCRIPT,
                                      "SET statement"));
                Add(new SqlObjectType(SqlObjectTypeScope.Batch, other,
                                      "SQL batch", Png16.BATCH,
                                      "Batch"));
                Add(new SqlObjectType(SqlObjectTypeScope.SqlScript, other,
                                      "SQL code", Png16.SCRIPT,
                                      "SQL script"));
                Add(new SqlObjectType(SqlObjectTypeScope.TryCatch, other,
                                      "Try catch", Png16.SCRIPT_STATEMENT,
                                      "Try catch statement"));


                // Object definition types grouped under objects. DeclareTable also sits here and
                // uses the same table image as CreateTable.
                Add(new SqlObjectType(SqlObjectTypeScope.CreateFunction, objects, "Function",
                                      Png16.OBJECT_FUNCTION, "Create/Alter function statement"));
                Add(new SqlObjectType(SqlObjectTypeScope.CreateIndex, objects, "Index", Png16.INDEX,
                                      "Create index statement"));
                Add(new SqlObjectType(SqlObjectTypeScope.CreateProcedure, objects, "Procedure", Png16.OBJECT_PROCEDURE,
                                      "Create/Alter procedure statement"));
                Add(new SqlObjectType(SqlObjectTypeScope.CreateTable, objects, "Table", Png16.OBJECT_TABLE,
                                      "Create/Alter table statement"));
                Add(new SqlObjectType(SqlObjectTypeScope.DeclareTable, objects, "Table declare", Png16.OBJECT_TABLE,
                                      "Declare table statement"));
                Add(new SqlObjectType(SqlObjectTypeScope.CreateTrigger, objects, "Trigger", Png16.OBJECT_TRIGGER,
                                      "Create/Alter trigger statement"));
                Add(new SqlObjectType(SqlObjectTypeScope.CreateType, objects,
                                      "Type", Png16.OBJECT_DATATYPE, "Create type statement"));
                Add(new SqlObjectType(SqlObjectTypeScope.CreateView, objects, "View", Png16.OBJECT_VIEW,
                                      "Create/Alter view statement"));
                // Multi hangs directly off server, and it is the only call here that passes a
                // sixth argument, the Other category.
                Add(new SqlObjectType(SqlObjectTypeScope.Multi, server, "Multitype",
                                      Png16.SCRIPT, "Multitype", CatOther));
            }
            else if (Controller.Instance.Application == Controller.EngineApplication.SelsaRenManage)
            {
                // Manage builds a three-entry chain: Rulebase, then Server, then Database. Server
                // reuses the same scope key as in the Enforce branch but is named Server, and only
                // one branch runs per call.
                SqlObjectType rulebase = new SqlObjectType(SqlObjectTypeScope.Rulebase, null, CatRulebase,
                                                         Png16.SERVER,
                                                         CatRulebase);
                Add(rulebase);

                SqlObjectType server = new SqlObjectType(SqlObjectTypeScope.Server, rulebase, "Server",
                                                         Png16.SERVER,
                                                         "Server");
                Add(server);

                SqlObjectType database = new SqlObjectType(SqlObjectTypeScope.Database, server, "Database",
                                                         Png16.DATABASE,
                                                         "Database");
                Add(database);
            }
        }
        #endregion
    }
}
