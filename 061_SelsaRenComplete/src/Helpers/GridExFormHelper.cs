/*
 * Supplies the parts an autocomplete hint grid needs: a map from hint type to small icon, a
 * ranking of hint types for each parser context, and the schema of the DataTable that holds hint
 * rows. ImageIndexByType builds its dictionary on the first read and returns that same instance on
 * every later read. GetHintTypeSortIndex keeps no state: a given context and hint type always give
 * the same number, and -1 for any pair the context does not rank. CreateDataTable builds a new,
 * empty table with eleven columns in a fixed order on every call. None of the three needs to be
 * called before the others.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

using SelsaRen.Common.Formatting.Autocomplete;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using ParserContextAnalyzer = SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer;

namespace SelsaRen.Complete.Helpers
{
    using SelsaRen.Common.UI;

    /// <summary>
    /// Static helper with no instances; its only shared state is the cached icon dictionary.
    /// </summary>
    internal static class GridExFormHelper
    {
        /// <summary>
        /// Stays null until ImageIndexByType is first read, then holds the dictionary shared by all
        /// callers.
        /// </summary>
        private static Dictionary<HintType, System.Drawing.Image> s_imageIndexByType;

        /// <summary>Gives a dictionary of icons and corresponding hint type</summary>
        /// <returns>Dictionary of HintType and Image</returns>
        public static Dictionary<HintType, System.Drawing.Image> ImageIndexByType
        { 
            get
            {
                // Lazy build: only the first read fills the dictionary, and every later read
                // returns the same object, so a change made by one caller is seen by all.
                if (s_imageIndexByType == null)
                {
                    // The field is assigned before the Add calls. Dictionary.Add throws on a
                    // duplicate key, so a HintType repeated below would throw on the first read
                    // and leave the field holding a partly filled dictionary that later reads
                    // would return.
                    s_imageIndexByType = new Dictionary<HintType, System.Drawing.Image>();
                    // ExtendedProcedure gets the TsqlFunction icon, the same one ScalarFunction
                    // gets below, so the image alone does not tell these two apart.
                    s_imageIndexByType.Add(HintType.ExtendedProcedure, Icons.TsqlFunction.Small());
                    s_imageIndexByType.Add(HintType.Cursor, Icons.TsqlCursor.Small());
                    s_imageIndexByType.Add(HintType.CheckConstraint, Icons.TsqlCheckConstraint.Small());
                    s_imageIndexByType.Add(HintType.DefaultConstraint, Icons.TsqlDefaultConstraint.Small());
                    s_imageIndexByType.Add(HintType.PartitionScheme, Icons.TsqlPartitionScheme.Small());
                    s_imageIndexByType.Add(HintType.LocalAlias, Icons.TsqlAlias.Small());
                    s_imageIndexByType.Add(HintType.Filegroup, Icons.TsqlFileGroup.Small());
                    s_imageIndexByType.Add(HintType.File, Icons.TsqlFile.Small());
                    // The two-argument Small calls pass an overlay and a dock position.
                    // ExternalTable and SystemTable both get the table icon with Gear at TopLeft,
                    // so they look alike in the grid.
                    s_imageIndexByType.Add(HintType.ExternalTable, Icons.TsqlTable.Small(Overlays.Gear, OverlayDock.TopLeft));
                    s_imageIndexByType.Add(HintType.SystemTable, Icons.TsqlTable.Small(Overlays.Gear, OverlayDock.TopLeft));
                    s_imageIndexByType.Add(HintType.Schema, Icons.TsqlSchema.Small());
                    s_imageIndexByType.Add(HintType.DataType, Icons.TsqlDataType.Small());
                    // NumberedProcedure is the only entry that uses the Number overlay, docked
                    // BottomRight.
                    s_imageIndexByType.Add(HintType.NumberedProcedure, Icons.TsqlNumberedProcedure.Small(Overlays.Number, OverlayDock.BottomRight));
                    s_imageIndexByType.Add(HintType.FulltextCatalog, Icons.TsqlFullTextCatalog.Small());
                    // Login and User (below) both map to TsqlUser.
                    s_imageIndexByType.Add(HintType.Login, Icons.TsqlUser.Small());
                    s_imageIndexByType.Add(HintType.Certificate, Icons.TsqlCertificate.Small());
                    s_imageIndexByType.Add(HintType.PartitionFunction, Icons.TsqlPartitionFunction.Small());
                    s_imageIndexByType.Add(HintType.Sequence, Icons.TsqlSequence.Small());
                    // TableVariable and TemporaryTable (below) both get the table icon with the
                    // Temporary overlay at BottomRight.
                    s_imageIndexByType.Add(HintType.TableVariable, Icons.TsqlTable.Small(Overlays.Temporary, OverlayDock.BottomRight));
                    s_imageIndexByType.Add(HintType.Assembly, Icons.TsqlAssembly.Small());
                    // CommonTableExpression gets the plain table icon, the same one Table gets.
                    s_imageIndexByType.Add(HintType.CommonTableExpression, Icons.TsqlTable.Small());
                    // ColumnAlias shares TsqlAlias with LocalAlias.
                    s_imageIndexByType.Add(HintType.ColumnAlias, Icons.TsqlAlias.Small());
                    s_imageIndexByType.Add(HintType.Keyword, Icons.TsqlKeyword.Small());
                    s_imageIndexByType.Add(HintType.Trigger, Icons.TsqlTrigger.Small());
                    s_imageIndexByType.Add(HintType.TemporaryTable, Icons.TsqlTable.Small(Overlays.Temporary, OverlayDock.BottomRight));
                    // XmlIndex reuses the XML schema collection icon and adds the Key overlay,
                    // which separates it from XmlSchemaCollection further down.
                    s_imageIndexByType.Add(HintType.XmlIndex, Icons.TsqlXmlSchemaCollection.Small(Overlays.Key, OverlayDock.BottomRight));
                    // ForeignKey and PrimaryKey both get the plain TsqlKey icon.
                    s_imageIndexByType.Add(HintType.ForeignKey, Icons.TsqlKey.Small());
                    s_imageIndexByType.Add(HintType.Statistics, Icons.TsqlStatistic.Small());
                    s_imageIndexByType.Add(HintType.PrimaryKey, Icons.TsqlKey.Small());
                    s_imageIndexByType.Add(HintType.Role, Icons.TsqlDatabaseRole.Small());
                    s_imageIndexByType.Add(HintType.ApplicationRole, Icons.TsqlApplicationRole.Small());
                    s_imageIndexByType.Add(HintType.Variable, Icons.TsqlVariable.Small());
                    s_imageIndexByType.Add(HintType.JoinCondition, Icons.TsqlJoin.Small());
                    s_imageIndexByType.Add(HintType.Credential, Icons.TsqlCredential.Small());
                    s_imageIndexByType.Add(HintType.Endpoint, Icons.TsqlEndpoint.Small());
                    s_imageIndexByType.Add(HintType.LinkedServer, Icons.TsqlLinkedServer.Small());
                    s_imageIndexByType.Add(HintType.ClrProcedure, Icons.TsqlClrProcedure.Small());
                    s_imageIndexByType.Add(HintType.ScalarFunction, Icons.TsqlFunction.Small());
                    s_imageIndexByType.Add(HintType.Column, Icons.TsqlColumn.Small());
                    s_imageIndexByType.Add(HintType.Queue, Icons.TsqlQueue.Small());
                    s_imageIndexByType.Add(HintType.Parameter, Icons.TsqlParameter.Small());
                    s_imageIndexByType.Add(HintType.User, Icons.TsqlUser.Small());
                    s_imageIndexByType.Add(HintType.AssemblyClass, Icons.TsqlAssemblyClass.Small());
                    s_imageIndexByType.Add(HintType.UserDefinedTableType, Icons.TsqlTableType.Small());
                    s_imageIndexByType.Add(HintType.SystemProcedure, Icons.TsqlSystemProcedure.Small());
                    s_imageIndexByType.Add(HintType.Snippet, Icons.Snippet.Small());
                    s_imageIndexByType.Add(HintType.Table, Icons.TsqlTable.Small());
                    s_imageIndexByType.Add(HintType.TableValuedFunction, Icons.TsqlTableValuedFunction.Small());
                    s_imageIndexByType.Add(HintType.Index, Icons.TsqlIndex.Small());
                    s_imageIndexByType.Add(HintType.Procedure, Icons.TsqlProcedure.Small());
                    s_imageIndexByType.Add(HintType.XmlSchemaCollection, Icons.TsqlXmlSchemaCollection.Small());
                    s_imageIndexByType.Add(HintType.Database, Icons.Database.Small());
                    s_imageIndexByType.Add(HintType.View, Icons.TsqlView.Small());
                    s_imageIndexByType.Add(HintType.ServerRole, Icons.TsqlServerRole.Small());
                    s_imageIndexByType.Add(HintType.Synonym, Icons.TsqlSynonym.Small());
                }
                // A HintType with no Add line above has no entry. The indexer would throw
                // KeyNotFoundException for it, while TryGetValue returns false.
                return s_imageIndexByType;
            }
        }

        /// <summary>Gets the sort index based on the grouping setting in the control</summary>
        /// <param name="activeContext">The active parser context of the query</param>
        /// <param name="hintType">The type of the object</param>
        /// <returns>Int32</returns>
        public static int GetHintTypeSortIndex(ParserContextAnalyzer.ParserContext activeContext, HintType hintType)
        {   
            // The outer switch picks a ranking for the context and the inner switch maps the hint
            // type to its number. Several kinds can share a number, so their order among
            // themselves has to come from somewhere else. For example, in FromDataSource,
            // LocalAlias gives 0, Table 1 and Column -1.
            switch (activeContext)
            {
                // ALTER TABLE ranks only keywords (1) and columns (2); nothing here gets 0.
                case ParserContextAnalyzer.ParserContext.AlterTable:
                    switch (hintType)
                    {
                        case HintType.Keyword: return 1;
                        case HintType.Column: return 2;
                        default: return -1;
                    }

                // The numeric order is DataType 0, Column 1, Keyword 2, which is not the order the
                // cases are written in.
                case ParserContextAnalyzer.ParserContext.CreateTable:
                    switch (hintType)
                    {
                        case HintType.Column: return 1;
                        case HintType.Keyword: return 2;
                        case HintType.DataType: return 0;
                        default: return -1;
                    }

                // FROM and DELETE FROM share one ranking. Both function kinds share 4, and Column,
                // Schema and temporary tables fall to -1.
                case ParserContextAnalyzer.ParserContext.FromDataSource:
                case ParserContextAnalyzer.ParserContext.DeleteFromDataSource:
                    switch (hintType)
                    {
                        case HintType.Table: return 1;
                        case HintType.View: return 2; 
                        case HintType.Keyword: return 3; 
                        case HintType.ScalarFunction:
                        case HintType.TableValuedFunction: return 4; 
                        case HintType.LocalAlias: return 0; 
                        default: return -1;
                    }

                // These five contexts share one ranking, with Variable, Cursor and Parameter tied
                // at 1 ahead of Procedure, Column and Keyword.
                case ParserContextAnalyzer.ParserContext.SetVariable:
                case ParserContextAnalyzer.ParserContext.Fetch:
                case ParserContextAnalyzer.ParserContext.Open:
                case ParserContextAnalyzer.ParserContext.PrintExpression:
                case ParserContextAnalyzer.ParserContext.ReturnExpression:
                    switch (hintType)
                    {
                        case HintType.Variable:
                        case HintType.Cursor:
                        case HintType.Parameter: return 1;
                        case HintType.Procedure: return 2;
                        case HintType.Column: return 3;
                        case HintType.Keyword: return 4;
                        default: return -1;
                    }
                    
                // Only JoinCondition hints are ranked here; every other kind, columns included,
                // gives -1.
                case ParserContextAnalyzer.ParserContext.JoinCondition:
                case ParserContextAnalyzer.ParserContext.MergeSearchCondition:
                    switch (hintType)
                    {
                        case HintType.JoinCondition: return 1;
                        default: return -1;
                    }

                // In DECLARE only Variable hints are ranked.
                case ParserContextAnalyzer.ParserContext.Declare:
                    switch (hintType)
                    {
                        case HintType.Variable: return 1;
                        default: return -1;
                    }

                // The assembly comes first, then its class, then keywords.
                case ParserContextAnalyzer.ParserContext.ExternalName:
                    switch (hintType)
                    {
                        case HintType.Assembly: return 1;
                        case HintType.AssemblyClass: return 2;
                        case HintType.Keyword: return 3;
                        default: return -1;
                    }

                // DROP, GRANT, DENY and REVOKE share a ranking in which Sequence, Synonym and
                // Queue tie at 1. Table, View and Procedure are not listed, so they give -1.
                case ParserContextAnalyzer.ParserContext.DropObjectList:
                case ParserContextAnalyzer.ParserContext.GrantOnObject:
                case ParserContextAnalyzer.ParserContext.DenyOnObject:
                case ParserContextAnalyzer.ParserContext.RevokeOn:
                    switch (hintType)
                    {
                        case HintType.Sequence:
                        case HintType.Synonym:
                        case HintType.Queue: return 1;
                        case HintType.Schema: return 2;
                        case HintType.Keyword: return 3;
                        default: return -1;
                    }

                // All six procedure-like kinds, Synonym included, tie at 1 ahead of Column and
                // Keyword.
                case ParserContextAnalyzer.ParserContext.ExecuteModuleName:
                    switch (hintType)
                    {
                        case HintType.Procedure:
                        case HintType.SystemProcedure:
                        case HintType.ExtendedProcedure:
                        case HintType.Synonym:
                        case HintType.ClrProcedure:
                        case HintType.NumberedProcedure: return 1;
                        case HintType.Column: return 2;
                        case HintType.Keyword: return 3;
                        default: return -1;
                    }

                // Only variables (1) and columns (2) rank inside an EXECUTE parameter list.
                case ParserContextAnalyzer.ParserContext.ExecuteParametersList:
                    switch (hintType)
                    {
                        case HintType.Variable: return 1;
                        case HintType.Column: return 2;
                        default: return -1;
                    }

                // WHERE and HAVING rank JoinCondition and Parameter together at 1. Column comes
                // after them, and Schema after that.
                case ParserContextAnalyzer.ParserContext.WhereCondition:
                case ParserContextAnalyzer.ParserContext.HavingCondition:
                    switch (hintType)
                    {
                        case HintType.JoinCondition:
                        case HintType.Parameter: return 1;
                        case HintType.Column: return 2;
                        case HintType.Schema: return 3;
                        default: return -1;
                    }

                // In the select list, scalar and table-valued functions tie at 0. Table and View
                // are not ranked, so they give -1 here.
                case ParserContextAnalyzer.ParserContext.SelectList:
                    switch (hintType)
                    { 
                        case HintType.ScalarFunction:
                        case HintType.TableValuedFunction: return 0; 
                        case HintType.Variable: return 1; 
                        case HintType.Database: return 2; 
                        case HintType.Column: return 3; 
                        case HintType.Schema: return 4; 
                        default: return -1;
                    }

                // With no parser context, only keywords are ranked, at 0.
                case ParserContextAnalyzer.ParserContext.None:
                    switch (hintType)
                    {
                        case HintType.Keyword: return 0;
                        default: return -1;
                    }

                // Any context not listed above, including any added to the enum later, uses this
                // general ranking. For example, TemporaryTable gives 3 and Table gives 5, while
                // Keyword is absent and gives -1.
                default:
                    switch (hintType)
                    {
                        case HintType.CommonTableExpression: return 0; 
                        case HintType.ColumnAlias: return 1; 
                        case HintType.LocalAlias: return 2; 
                        case HintType.TemporaryTable: return 3; 
                        case HintType.TableVariable: return 4; 
                        case HintType.Table: return 5; 
                        case HintType.View: return 6; 
                        case HintType.ScalarFunction:
                        case HintType.TableValuedFunction: return 7; 
                        case HintType.DataType: return 8; 
                        case HintType.Column: return 9; 
                        default: return -1;
                    }
            }
        }

        /// <summary>Creates a table for storing hints, used as a data source</summary>
        /// <param name="name">The name of the table</param>
        /// <returns>System.Data.DataTable</returns>
        internal static DataTable CreateDataTable(string name)
        {
            // Setting Locale to the invariant culture makes the table's string comparisons,
            // sorting and filtering independent of the user's culture settings.
            DataTable table = new DataTable(name) {Locale = CultureInfo.InvariantCulture};
            // One variable is reused for every column. Columns are appended in the order written,
            // so their ordinals run 0 to 10 in that order.
            DataColumn column;

            // Image holds an Int32, not an Image object. As a ReadOnly column, its value is set
            // while the row is still detached, because changing it afterwards throws.
            column = new DataColumn();
            column.DataType = typeof(System.Int32);
            column.ColumnName = "Image";
            column.Caption = "Image";
            column.ReadOnly = true;
            column.Unique = false;
            table.Columns.Add(column);

            // CheckBox is the editable flag column; ReadOnly is false so it can change after the
            // row is added.
            column = new DataColumn();
            column.DataType = typeof(System.Boolean);
            column.ColumnName = "CheckBox";
            column.AutoIncrement = false;
            column.Caption = "CheckBox";
            column.ReadOnly = false;
            column.Unique = false;
            table.Columns.Add(column);

            // ShowCheckBox has the caption "CheckBox", the same as the column before it, so
            // anything that displays captions labels both alike. Lookups by ColumnName still
            // differ, and a duplicate ColumnName would make Columns.Add throw.
            column = new DataColumn();
            column.DataType = typeof(System.Boolean);
            column.ColumnName = "ShowCheckBox";
            column.AutoIncrement = false;
            column.Caption = "CheckBox";
            column.ReadOnly = false;
            column.Unique = false;
            table.Columns.Add(column);

            // DisplayName and Description are read-only strings, fixed once the row is in the
            // table.
            column = new DataColumn();
            column.DataType = typeof(System.String);
            column.ColumnName = "DisplayName";
            column.Caption = "DisplayName";
            column.ReadOnly = true;
            column.Unique = false;
            table.Columns.Add(column);

            column = new DataColumn();
            column.DataType = typeof(System.String);
            column.ColumnName = "Description";
            column.Caption = "Description";
            column.ReadOnly = true;
            column.Unique = false;
            table.Columns.Add(column);

            // HintType is stored as its string form, not as the HintType enum.
            column = new DataColumn();
            column.DataType = typeof(System.String);
            column.ColumnName = "HintType";
            column.Caption = "HintType";
            column.ReadOnly = true;
            column.Unique = false;
            table.Columns.Add(column);

            // Type is typed to DisplayHintType, so any value stored in it must be of that type.
            column = new DataColumn();
            column.DataType = typeof(DisplayHintType);
            column.ColumnName = "Type";
            column.Caption = "Type";
            column.ReadOnly = true;
            column.Unique = false;
            table.Columns.Add(column);

            // Id and ParentId are editable Int32 columns with Unique false, so repeated values are
            // allowed. Nothing in this table ties a ParentId to an existing Id.
            column = new DataColumn();
            column.DataType = typeof(System.Int32);
            column.ColumnName = "Id";
            column.AutoIncrement = false;
            column.Caption = "Id";
            column.ReadOnly = false;
            column.Unique = false;
            table.Columns.Add(column);

            column = new DataColumn();
            column.DataType = typeof(System.Int32);
            column.ColumnName = "ParentId";
            column.AutoIncrement = false;
            column.Caption = "ParentId";
            column.ReadOnly = false;
            column.Unique = false;
            table.Columns.Add(column);

            column = new DataColumn();
            // HintObject is typed to the HintComparableItem type reached through
            // AutoCompleteGridExForm and stays editable.
            column.DataType = typeof(AutoCompleteGridExForm.HintComparableItem);
            column.ColumnName = "HintObject";
            column.AutoIncrement = false;
            column.Caption = "HintObject";
            column.ReadOnly = false;
            column.Unique = false;
            table.Columns.Add(column);

            column = new DataColumn();
            // HintPriorityObject is typed to HintSortPriorityItem, also reached through
            // AutoCompleteGridExForm, and stays editable.
            column.DataType = typeof(AutoCompleteGridExForm.HintSortPriorityItem);
            column.ColumnName = "HintPriorityObject";
            column.AutoIncrement = false;
            column.Caption = "HintPriorityObject";
            column.ReadOnly = false;
            column.Unique = false;
            table.Columns.Add(column);

            // The table has no rows, no primary key and no constraints, and each call returns a
            // separate instance.
            return table;
        }
    }
}
