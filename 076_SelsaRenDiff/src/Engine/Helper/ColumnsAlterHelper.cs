/*
 * Builds T-SQL text for column changes on a destination table: adding, dropping, altering and
 * renaming columns, and adding or dropping ROWGUIDCOL. Most public builders follow the same
 * pattern. They write the formatter's ProcessSummary for the column, then an optional IF guard
 * from a CheckBefore* helper, then the statement, and then the formatter's Delimiter. The guards
 * appear only when the script type is not Sync and CheckForExistence is on, and they combine the
 * table's ExistsStatement with column probes from GetExistsStatement. SyncScriptAdd takes the
 * inline default constraint it scripts out of catTable.MatchedDefaults. SyncScriptAlterColumn uses
 * GetDefaultValue to fill existing NULLs before making a column NOT NULL.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SelsaRen.Diff.Engine.Helper
{
    /// <summary>
    /// Declared abstract and holding only static members, so it cannot be instantiated directly and
    /// acts as a container for the script builders.
    /// </summary>
    internal abstract class ColumnsAlterHelper
    {
        /// <summary>
        /// Returns an EXISTS(...) probe that is true when the column name is present on the
        /// destination table. It reads the legacy syscolumns view (keyed by id) below Sql2005
        /// compatibility and the sys.columns view (keyed by object_id) otherwise. SqlAzure is
        /// forced into the sys.columns branch wherever it falls in the enum ordering. Both names go
        /// through SqlQuoted and get an N prefix so they are Unicode literals.
        /// </summary>
        internal static string GetExistsStatement(SqlTable TableDestination, SqlColumn ColumnSource)
        {
            if ((TableDestination.Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005) && (TableDestination.Formater.Options.ScriptCompatibility != ScriptCompatibilityLevel.SqlAzure))
            {
                return String.Format(
                    CultureInfo.InvariantCulture,
                    "EXISTS(SELECT * FROM syscolumns WHERE [name]=N{0} AND [id]=OBJECT_ID(N{1}))",
                    ColumnSource.Formater.SqlQuoted(ColumnSource.Name),
                    TableDestination.Formater.SqlQuoted(TableDestination.QualifiedName)
                );
            }
            else
            {
                return String.Format(
                    CultureInfo.InvariantCulture,
                    "EXISTS(SELECT * FROM sys.columns WHERE [name]=N{0} AND [object_id]=OBJECT_ID(N{1}))",
                    ColumnSource.Formater.SqlQuoted(ColumnSource.Name),
                    TableDestination.Formater.SqlQuoted(TableDestination.QualifiedName)
                );
            }
        }

        /// <summary>
        /// Guard for adding a column: it runs the next statement only when the table exists and the
        /// column does not. It returns an empty string when scripting in Sync mode or when
        /// CheckForExistence is off, so callers can append it unconditionally. The trailing CRLF
        /// makes the following statement the body of the IF.
        /// </summary>
        internal static string CheckBeforeAddStatement(SqlTable TableDestination, SqlColumn ColumnSource)
        {
            IScriptFormatProvider sfp = TableDestination.Formater;

            if (sfp.Options.ScriptType != ObjectScriptType.Sync && sfp.Options.CheckForExistence)
            {
                return String.Format(
                    CultureInfo.InvariantCulture,
                    "IF ({0}) AND NOT ({1})\r\n",
                    TableDestination.ExistsStatement,
                    GetExistsStatement(TableDestination, ColumnSource)
                );
            }

            return "";
        }

        /// <summary>
        /// Guard for statements that change an existing column: both the table and the column must
        /// already exist. It is empty under the same conditions as the add guard.
        /// </summary>
        internal static string CheckBeforeAlterStatement(SqlTable TableDestination, SqlColumn ColumnSource)
        {
            IScriptFormatProvider sfp = TableDestination.Formater;

            if (sfp.Options.ScriptType != ObjectScriptType.Sync && sfp.Options.CheckForExistence)
            {
                return String.Format(
                    CultureInfo.InvariantCulture,
                    "IF ({0}) AND ({1})\r\n",
                    TableDestination.ExistsStatement,
                    GetExistsStatement(TableDestination, ColumnSource)
                );
            }

            return "";
        }

        /// <summary>
        /// Rename guard, with both probes run against the destination table. It requires the old
        /// column (ColumnDestination) to exist and the new name (ColumnSource) to be absent, so
        /// rerunning the script after a successful rename does nothing.
        /// </summary>
        internal static string CheckBeforeRenameStatement(SqlTable TableDestination, SqlColumn ColumnSource, SqlColumn ColumnDestination)
        {
            IScriptFormatProvider sfp = TableDestination.Formater;

            if (sfp.Options.ScriptType != ObjectScriptType.Sync && sfp.Options.CheckForExistence)
            {

                return String.Format(
                    CultureInfo.InvariantCulture,
                    "IF ({0}) AND ({1}) AND NOT ({2})\r\n",
                    TableDestination.ExistsStatement,
                    GetExistsStatement(TableDestination, ColumnDestination),
                    GetExistsStatement(TableDestination, ColumnSource)
                );
            }

            return "";
        }

        /// <summary>
        /// Produces one ALTER TABLE ... ADD statement for a source column missing from the
        /// destination. A computed column is written as its name followed by ComputedDefinition,
        /// with no type, nullability or default. Any other column gets type, collation, 2008
        /// attributes, NULL/NOT NULL, the default, ROWGUIDCOL and IDENTITY, in that order.
        /// </summary>
        public static string SyncScriptAdd(SqlTable TableDestination, SqlColumn ColumnSource, CatalogTable catTable)
        {
            StringBuilder s = new StringBuilder();

            s.Append(ColumnSource.Formater.ProcessSummary(ScriptActionType.Add, ColumnSource));

            s.Append(CheckBeforeAddStatement(TableDestination, ColumnSource));

            if (ColumnSource.IsComputed)
            {
                s.AppendFormat(
                    CultureInfo.InvariantCulture,
                    "ALTER TABLE {0}\r\n\tADD {1} ",
                    TableDestination.QualifiedName,
                    ColumnSource.QualifiedName
                );
                // ComputedDefinition appends straight into s; nothing else is added before the
                // delimiter.
                ColumnSource.ComputedDefinition(s);
            }
            else
            {
                s.AppendFormat(
                     CultureInfo.InvariantCulture,
                     "ALTER TABLE {0}",
                     TableDestination.QualifiedName
                 );

                // The default clause is decided before the ADD clause but must follow the
                // nullability keyword, so it is collected here and appended later.
                StringBuilder sb = new StringBuilder("");
                // A default is considered when existing rows would need a value for a NOT NULL,
                // non-identity column, or when a nullable column has a default constraint.
                // Identity columns that are NOT NULL skip this block because IDENTITY supplies
                // their values.
                if ((!ColumnSource.IsNullable && !ColumnSource.IsIdentity) ||
                    (ColumnSource.IsNullable && ColumnSource.DefaultConstraint != null))
                {
                    SqlDefaultConstraint dc = ColumnSource.DefaultConstraint;

                    // Because && binds tighter than ||, this branch is taken when the constraint
                    // has a non-blank body or when DefaultId is positive. Otherwise the else
                    // branch may synthesize a value.
                    if (dc != null && dc.Body.Trim().Length > 0 || ColumnSource.DefaultId > 0)
                    {
                        // Only a SqlDefaultConstraint is written inline here. If Default is any
                        // other kind, no default clause is produced by this method.
                        if (ColumnSource.Default is SqlDefaultConstraint)
                        {
                            SqlDefaultConstraint objDefaultColumn = ColumnSource.Default as SqlDefaultConstraint;
                            // As everywhere in this class, an Ignore* setting takes effect only
                            // while IgnoreOptions is false; IgnoreOptions re-enables everything.
                            if ((!ColumnSource.Formater.Options.IgnoreDefaults || ColumnSource.Formater.Options.IgnoreOptions))
                            {

                                if (objDefaultColumn.Body.Trim().Length > 0)
                                {
                                    sb.AppendFormat(
                                        CultureInfo.InvariantCulture,
                                        "\r\n\tCONSTRAINT [{0}] DEFAULT {1}",
                                        objDefaultColumn.Name,
                                        objDefaultColumn.Body
                                    );
                                    // WITH VALUES makes SQL Server fill the default into existing
                                    // rows of a nullable column. A NOT NULL column receives it
                                    // without this clause.
                                    if (ColumnSource.IsNullable)
                                    {
                                        sb.Append(" WITH VALUES");
                                    }
                                    // Removes the first MatchedDefaults entry whose source object
                                    // is this constraint, because the constraint is now created
                                    // inline with the column. The break also stops enumeration
                                    // immediately after the collection has been modified.
                                    foreach (string s1 in catTable.MatchedDefaults.Keys)
                                    {
                                        MatchedTablesSubobjects m = (MatchedTablesSubobjects)catTable.MatchedDefaults[s1];
                                        if (m.InSource && m.SubObjSource == objDefaultColumn)
                                        {
                                            catTable.MatchedDefaults.Remove(s1);
                                            break;
                                        }
                                    }
                                }


                            }
                        }
                    }
                    else
                    {

                        string defaultValue;
                        // A NOT NULL column without a usable default gets a generated DEFAULT only
                        // when the project treats data sources as not empty. If generation returns
                        // false, no default clause is written.
                        if (catTable.CurrentProject.Options.ProcessDatasourcesAsNotEmpty)
                        {
                            if (ColumnSource.GenerateMostComfortableDefaultValue(out defaultValue))
                            {
                                sb.AppendFormat(
                                    CultureInfo.InvariantCulture,
                                    "\r\n\tDEFAULT {0}",
                                    defaultValue
                                );
                            }
                        }


                    }
                }


                s.AppendFormat(
                  CultureInfo.InvariantCulture,
                  "\r\n\tADD {0} ",
                  ColumnSource.QualifiedName
                );

                // hasNextSegment becomes true once a user-defined type name has been written. That
                // suppresses TypeStatement, the general collation clause and the 2008 column
                // attributes below.
                bool hasNextSegment = false;
                if (!ColumnSource.Formater.Options.IgnoreUserDefinedDataTypes ||
                    ColumnSource.Formater.Options.IgnoreOptions)
                {
                    if (ColumnSource.HasUserType)
                    {
                        s.Append(ColumnSource.UserTypeName);

                        // For a sysname user type, the collation is written only when
                        // IncludeCollation is set. Other user types never get a COLLATE here.
                        if (ColumnSource.UserTypeName.ToLower() == "sysname" &&
                            ColumnSource.IncludeCollation)
                        {
                            s.AppendFormat(
                                CultureInfo.InvariantCulture,
                                " COLLATE {0}",
                                ColumnSource.Collation
                            );
                        }
                        hasNextSegment = true;
                    }
                }

                if (!hasNextSegment)
                {
                    s.Append(ColumnSource.TypeStatement);

                    if (!ColumnSource.Formater.Options.IgnoreCollations ||
                        ColumnSource.Formater.Options.IgnoreOptions)
                    {
                        // Unlike the ALTER COLUMN path, the add path writes COLLATE only at
                        // Sql2000 compatibility or higher.
                        if ((ColumnSource.Collation.Length > 0)
                            && (ColumnSource.Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2000))
                        {
                            s.AppendFormat(
                                CultureInfo.InvariantCulture,
                                " COLLATE {0}",
                                ColumnSource.Collation
                            );
                        }

                    }
                }

                // SPARSE, COLUMN_SET and FILESTREAM require Sql2008+ compatibility, a
                // Sql2008Column instance and a base (non-user) type. If several flags are set,
                // their keywords are written in this order.
                if (!hasNextSegment && TableDestination.Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2008)
                {
                    Sql2008Column cc = ColumnSource as Sql2008Column;
                    if (cc != null)
                    {
                        if (cc.IsSparse)
                        {
                            s.Append(" SPARSE");
                        }
                        if (cc.IsColumnSet)
                        {
                            s.Append(" COLUMN_SET FOR ALL_SPARSE_COLUMNS");
                        }
                        if (cc.IsFilestream)
                        {
                            s.Append(" FILESTREAM");
                        }
                    }
                }

                // Example: for NOT NULL column [c] of table [dbo].[T] with constraint DF_c whose
                // body is (0), the text so far is "ALTER TABLE [dbo].[T]\r\n\tADD [c] <type> NOT
                // NULL", and the buffered "\r\n\tCONSTRAINT [DF_c] DEFAULT (0)" follows next.
                s.AppendFormat(
                    CultureInfo.InvariantCulture,
                    " {0}",
                    ColumnSource.IsNullable ? "NULL" : "NOT NULL"
                );

                s.Append(sb.ToString());

                // ROWGUIDCOL and NOT FOR REPLICATION are left out when targeting SqlAzure.
                if (ColumnSource.IsRowGuidCol
                    && ColumnSource.Formater.Options.ScriptCompatibility != ScriptCompatibilityLevel.SqlAzure)
                {
                    s.Append("\r\n\tROWGUIDCOL");
                }

                if (ColumnSource.IsIdentity)
                {
                    // Seed and increment are formatted with the invariant culture, giving e.g.
                    // "IDENTITY(1, 1)".
                    s.AppendFormat(
                        CultureInfo.InvariantCulture,
                        "\r\n\tIDENTITY({0}, {1})",
                        ColumnSource.IdentSeed,
                        ColumnSource.IdentIncr
                    );

                    if (ColumnSource.IsIdentityNotForReplication && ColumnSource.Formater.Options.ScriptCompatibility != ScriptCompatibilityLevel.SqlAzure)
                    {
                        s.Append(" NOT FOR REPLICATION");
                    }
                }
            }

            // Both the computed and the regular branch end with the same delimiter.
            s.Append(ColumnSource.Formater.Delimiter);

            return s.ToString();
        }


        /// <summary>
        /// Returns an empty string unless the destination column currently carries ROWGUIDCOL. The
        /// guard and the ALTER COLUMN both use ColumnSource's name, so the source and destination
        /// columns are expected to share it.
        /// </summary>
        public static string SyncScriptDropRowguid(SqlTable TableDestination, SqlColumn ColumnSource, SqlColumn ColumnDestination)
        {
            StringBuilder sb = new StringBuilder("");
            if (ColumnDestination.IsRowGuidCol)
            {
                sb.Append(ColumnSource.Formater.ProcessSummary(ScriptActionType.ChangeRowGuid, ColumnSource));

                sb.Append(CheckBeforeAlterStatement(TableDestination, ColumnSource));

                sb.AppendFormat(
                    CultureInfo.InvariantCulture,
                    "ALTER TABLE {0}\r\n\tALTER COLUMN {1} {2} ROWGUIDCOL",
                    TableDestination.QualifiedName,
                    ColumnSource.QualifiedName,
                    "DROP"
                );

                sb.Append(ColumnSource.Formater.Delimiter);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Mirror of the drop builder: emits ADD ROWGUIDCOL only when the source column has the
        /// flag, otherwise returns an empty string.
        /// </summary>
        public static string SyncScriptCreateRowguid(SqlTable TableDestination, SqlColumn ColumnSource)
        {
            StringBuilder sb = new StringBuilder("");
            if (ColumnSource.IsRowGuidCol)
            {
                sb.Append(ColumnSource.Formater.ProcessSummary(ScriptActionType.ChangeRowGuid, ColumnSource));

                sb.Append(CheckBeforeAlterStatement(TableDestination, ColumnSource));

                sb.AppendFormat(
                    CultureInfo.InvariantCulture,
                    "ALTER TABLE {0}\r\n\tALTER COLUMN {1} {2} ROWGUIDCOL",
                    TableDestination.QualifiedName,
                    ColumnSource.QualifiedName,
                    "ADD"
                );

                sb.Append(ColumnSource.Formater.Delimiter);
            }
            return sb.ToString();
        }

        /// <summary>
        /// The existence guard here is the column's own CheckBeforeDropStatement rather than one of
        /// this class's helpers, so ScriptType and CheckForExistence are not consulted in this
        /// method.
        /// </summary>
        public static string SyncScriptDrop(SqlTable TableDestination, SqlColumn ColumnDestination)
        {
            StringBuilder s = new StringBuilder();

            s.Append(ColumnDestination.Formater.ProcessSummary(ScriptActionType.Drop, ColumnDestination));

            s.Append(ColumnDestination.CheckBeforeDropStatement);
            s.AppendFormat(
                CultureInfo.InvariantCulture,
                "ALTER TABLE {0} DROP COLUMN {1}{2}",
                TableDestination.QualifiedName,
                ColumnDestination.QualifiedName,
                ColumnDestination.Formater.Delimiter
            );

            return s.ToString();
        }

        /// <summary>
        /// Returns the text used to fill existing NULLs. It takes the body of an inline default
        /// constraint if one is allowed by options, otherwise the body of a bound default if
        /// allowed, otherwise a generated value. A null column yields null.
        /// </summary>
        public static string GetDefaultValue(SqlColumn Column)
        {
            string defValue = null;

            if (Column == null)
            {
                return null;
            }

            SqlDefaultConstraint dc = Column.DefaultConstraint;

            // This repeats the trigger condition from SyncScriptAdd but null-checks Body, Default,
            // Formater and Options first.
            if ((dc != null && dc.Body != null && dc.Body.Trim().Length > 0) || Column.DefaultId > 0)
            {
                if (
                    Column.Default != null &&
                    Column.Formater != null && Column.Formater.Options != null
                )
                {

                    if (Column.Default is SqlDefaultConstraint)
                    {
                        SqlDefaultConstraint objDefaultColumn = Column.Default as SqlDefaultConstraint;
                        if ((!Column.Formater.Options.IgnoreDefaults || Column.Formater.Options.IgnoreOptions))
                        {
                            if (objDefaultColumn.Body != null && objDefaultColumn.Body.Trim().Length > 0)
                            {
                                defValue = objDefaultColumn.Body;
                            }
                        }
                    }

                    // A bound default is governed by IgnoreBoundDefaults, separately from
                    // IgnoreDefaults. Its text sits one level deeper, in Body.Body.
                    if (Column.Default is SqlDefault)
                    {
                        SqlDefault objDefaultColumn = Column.Default as SqlDefault;
                        if ((!Column.Formater.Options.IgnoreBoundDefaults || Column.Formater.Options.IgnoreOptions))
                        {
                            if (objDefaultColumn.Body != null && objDefaultColumn.Body.Body != null && objDefaultColumn.Body.Body.Trim().Length > 0)
                            {
                                defValue = objDefaultColumn.Body.Body;
                            }
                        }
                    }
                }
            }

            // If no body qualified, the generated value is returned as it comes from the out
            // parameter, whatever GenerateMostComfortableDefaultValue reports.
            if (defValue == null)
            {
                Column.GenerateMostComfortableDefaultValue(out defValue);
            }
            return defValue;
        }

        /// <summary>
        /// Convenience overload that keeps the NULL backfill enabled.
        /// </summary>
        public static string SyncScriptAlterColumn(CatalogTable ct, SqlTable TableDestination, SqlColumn ColumnSource, SqlColumn ColumnDestination)
        {
            return SyncScriptAlterColumn(ct, TableDestination, ColumnSource, ColumnDestination, true);
        }

        /// <summary>
        /// Emits an ALTER COLUMN that sets the source column's type, collation, SPARSE flag and
        /// nullability. It writes no default, identity or ROWGUIDCOL clause. With updateNotNulls
        /// set, it may first emit an UPDATE so the column can become NOT NULL.
        /// </summary>
        public static string SyncScriptAlterColumn(CatalogTable ct, SqlTable TableDestination, SqlColumn ColumnSource, SqlColumn ColumnDestination, bool updateNotNulls)
        {
            StringBuilder s = new StringBuilder("");

            s.Append(ColumnSource.Formater.ProcessSummary(ScriptActionType.Alter, ColumnSource));

            // The backfill applies only when the column goes from nullable in the destination to
            // NOT NULL in the source. Without it, ALTER COLUMN ... NOT NULL fails on tables that
            // still contain NULLs.
            if (updateNotNulls && ColumnDestination != null && ColumnSource != null &&
                !ColumnSource.IsNullable && ColumnDestination.IsNullable)
            {
                // The UPDATE is left out when the column is one of the FK columns of any
                // source-side foreign key, with names compared by the project's case rule. When
                // IgnoreForeignKeys is on, this check is skipped and the UPDATE is always written.
                bool isColumnUsed = false;
                if (!ColumnSource.Formater.Options.IgnoreForeignKeys)
                {
                    foreach (MatchedTablesSubobjects objFKMatch in ct.MatchedForeignKeys.Values)
                    {
                        if (objFKMatch.InSource)
                        {
                            SqlForeignKey fk = objFKMatch.SubObjSource as SqlForeignKey;
                            if (fk != null)
                            {
                                foreach (IColumn column in fk.FKColumns)
                                {
                                    if (ct.CurrentProject.CaseOptedEqualNames(column.Name, ColumnSource.Name))
                                    {
                                        isColumnUsed = true;
                                        break;
                                    }
                                }
                                if (isColumnUsed)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }

                if (!isColumnUsed)
                {
                    // Example: UPDATE [dbo].[T] SET [c]=(0) WHERE [c] IS NULL. The UPDATE is
                    // written before the IF guard, so it is not covered by the existence check.
                    s.AppendFormat(
                        CultureInfo.InvariantCulture,
                        "UPDATE {0} SET {1}={2} WHERE {1} IS NULL",
                        TableDestination.QualifiedName,
                        ColumnSource.QualifiedName,
                        GetDefaultValue(ColumnSource)
                    );
                    s.Append(ColumnSource.Formater.Delimiter);
                }
            }

            s.Append(CheckBeforeAlterStatement(TableDestination, ColumnSource));

            s.AppendFormat(
                CultureInfo.InvariantCulture,
                "ALTER TABLE {0}\r\n\t ALTER COLUMN {1} ",
                TableDestination.QualifiedName,
                ColumnSource.QualifiedName
            );

            // Same type selection as in SyncScriptAdd: a user type replaces TypeStatement and the
            // general collation clause.
            bool hasNextSegment = false;
            if (!ColumnSource.Formater.Options.IgnoreUserDefinedDataTypes
                || ColumnSource.Formater.Options.IgnoreOptions)
            {
                if (ColumnSource.HasUserType)
                {
					s.Append(ColumnSource.UserTypeName);

					if (ColumnSource.UserTypeName.ToLower() == "sysname" &&
                        ColumnSource.IncludeCollation)
                    {
                        s.AppendFormat(
                            CultureInfo.InvariantCulture,
                            " COLLATE {0}",
                            ColumnSource.Collation
                        );
                    }

					hasNextSegment = true;
				}
            }

            if (!hasNextSegment)
            {
				s.Append(ColumnSource.TypeStatement);

				if (!ColumnSource.Formater.Options.IgnoreCollations
					|| ColumnSource.Formater.Options.IgnoreOptions)
				{
					// Here COLLATE is written for any non-empty collation, without the Sql2000
					// compatibility check used when adding.
					if (ColumnSource.Collation.Length > 0)
					{
						s.AppendFormat(
							CultureInfo.InvariantCulture,
							" COLLATE {0}",
							ColumnSource.Collation
						);
					}
				}
			}

		    // Only SPARSE is written on ALTER COLUMN. It does not depend on hasNextSegment, so a
		    // user-typed column can still get it.
		    if (TableDestination.Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2008)
		    {
			    Sql2008Column cc = ColumnSource as Sql2008Column;
			    if (cc != null && cc.IsSparse)
			    {
				    s.Append(" SPARSE");
			    }
		    }

			if (ColumnSource.IsNullable)
            {
                s.Append(" NULL");
            }
            else
            {
                s.Append(" NOT NULL");
            }

            s.Append(ColumnSource.Formater.Delimiter);

            return s.ToString();
        }

        /// <summary>
        /// sp_rename takes the old name as table.column (destination table plus destination column)
        /// and the new name as the bare source column name. Both are SQL-quoted with an N prefix.
        /// </summary>
        public static string SyncScriptRenameColumn(SqlTable TableDestination, SqlColumn ColumnSource, SqlColumn ColumnDestination)
        {
            StringBuilder s = new StringBuilder("");

            s.Append(ColumnSource.Formater.ProcessSummary(ScriptActionType.Rename, ColumnSource));

            s.Append(CheckBeforeRenameStatement(TableDestination, ColumnSource, ColumnDestination));

            s.AppendFormat(
                CultureInfo.InvariantCulture,
                "EXEC sp_rename N{0}, N{1}, 'COLUMN'{2}",
                ColumnSource.Formater.SqlQuoted(TableDestination.QualifiedName + "." + ColumnDestination.QualifiedName),
                ColumnSource.Formater.SqlQuoted(ColumnSource.Name),
                ColumnSource.Formater.Delimiter
            );

            return s.ToString();
        }

        /// <summary>
        /// Renames in two sp_rename steps through an intermediate name formed by prefixing "tmp_"
        /// to the source name. Example: destination [a] and source name b give [T].[a] to tmp_b,
        /// then [T].[tmp_b] to b. The guard only checks that the table and the old column exist.
        /// </summary>
        public static string SyncScriptRenameColumnTwice(SqlTable TableDestination, SqlColumn ColumnSource, SqlColumn ColumnDestination)
        {
            StringBuilder s = new StringBuilder("");
            IScriptFormatProvider sfp = TableDestination.Formater;

            s.Append(sfp.ProcessSummary(ScriptActionType.RenameTwice, ColumnSource));

            string cond = CheckBeforeAlterStatement(TableDestination, ColumnDestination);
            // When a guard is present, both renames go inside one BEGIN...END under the IF. They
            // are separated by Cr and indented with Tab, and a single Delimiter follows END, so
            // the IF covers both steps.
            if (cond.Length > 0)
            {
                s.AppendFormat(CultureInfo.InvariantCulture, "{0}BEGIN\r\n", cond);
                s.AppendFormat(
                    CultureInfo.InvariantCulture,
                    "{3}EXEC sp_rename N{0}, N{1}, 'COLUMN'{2}",
                    sfp.SqlQuoted(TableDestination.QualifiedName + "." + ColumnDestination.QualifiedName),
                    sfp.SqlQuoted("tmp_" + ColumnSource.Name),
                    sfp.Cr,
                    sfp.Tab
                );
                // The intermediate name is joined onto the table name, so it must be SquareQuoted,
                // while the target of each rename is passed as a bare quoted name.
                s.AppendFormat(
                    CultureInfo.InvariantCulture,
                    "{3}EXEC sp_rename N{0}, N{1}, 'COLUMN'{2}",
                    sfp.SqlQuoted(TableDestination.QualifiedName + "." + sfp.SquareQuoted("tmp_" + ColumnSource.Name)),
                    sfp.SqlQuoted(ColumnSource.Name),
                    sfp.Cr,
                    sfp.Tab
                );
                s.AppendFormat(
                    CultureInfo.InvariantCulture,
                    "END{0}",
                    TableDestination.Formater.Delimiter
                );
            }
            else
            {
                // With no guard, the two renames are written as independent statements, each
                // followed by the Delimiter.
                s.AppendFormat(
                    CultureInfo.InvariantCulture,
                    "EXEC sp_rename N{0}, N{1}, 'COLUMN'{2}",
                    sfp.SqlQuoted(TableDestination.QualifiedName + "." + ColumnDestination.QualifiedName),
                    sfp.SqlQuoted("tmp_" + ColumnSource.Name),
                    sfp.Delimiter
                );
                s.AppendFormat(
                    CultureInfo.InvariantCulture,
                    "EXEC sp_rename N{0}, N{1}, 'COLUMN'{2}",
                    sfp.SqlQuoted(TableDestination.QualifiedName + "." + sfp.SquareQuoted("tmp_" + ColumnSource.Name)),
                    sfp.SqlQuoted(ColumnSource.Name),
                    sfp.Delimiter
                );
            }

            return s.ToString();
        }
    }
}
