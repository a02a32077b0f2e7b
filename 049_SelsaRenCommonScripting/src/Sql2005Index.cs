/*
 * Models a SQL Server 2005 index, adding included columns, row and page lock options and
 * partitioning to the base SqlIndex. Included columns live in a collection keyed by
 * IncludedColumnId. While XML is read, that collection's OnAddToCollection2 event routes each item
 * through AddToIncludedColumns, which gives it this index's formatter before parsing it.
 * ScriptCreate and ScriptDrop write T-SQL to a StreamWriter under the formatter's options and
 * compatibility level. For levels below SQL 2005 they hand off to the base class, otherwise they
 * emit the 2005 syntax with INCLUDE, WITH options and a filegroup or partition target.
 */
using System;
using System.Text;
using System.Xml;
using System.IO;
using System.Globalization;


namespace SelsaRen.Common.Scripting
{
    /// <summary> Class with the SQL 2005 specific index property </summary>
    public class Sql2005Index : SqlIndex, ISql2005IndexedConstraint
    {

        #region Private members

        /// <summary>
        /// Both lock flags start true, so an index never told otherwise emits no ALLOW_*_LOCKS
        /// option in ScriptCreate.
        /// </summary>
        private bool allowRowLocks = true;
        private bool allowPageLocks = true;

        /// <summary>
        /// An empty partition column means the index is not partitioned, and FileGroupStatement
        /// then falls back to the base implementation.
        /// </summary>
        private string partitionColumn = string.Empty;
        private readonly ColumnsCollection includedColumns = new ColumnsCollection();

        #endregion

        #region Constructor

        /// <summary> Init the object </summary>
        public Sql2005Index()
        {
            // The handler is attached in the constructor so that every item the collection
            // announces through OnAddToCollection2 is built by AddToIncludedColumns.
            IncludedColumns.OnAddToCollection2 += AddToIncludedColumns;
        }
        #endregion

        #region Public Properties

        /// <summary> The portition column </summary>
        [XmlSerializable]
        public string PartitionColumn
        {
            get
            {
                return partitionColumn;
            }
            set
            {
                partitionColumn = value;
            }
        }

        /// <summary>
        /// The object's included columns names list
        /// </summary>
        [XmlSerializableMember("IncludedColumns")]
        public ColumnsCollection IncludedColumns
        {
            get
            {
                return includedColumns;
            }
        }

        /// <summary>
        /// The object's included columns names list
        /// </summary>
        public string IncludedColList
        {
            get
            {
                return includedColumns.NamesListWithBrackets;
            }
        }

        /// <summary>
        /// Add field add to collection
        /// </summary>
        /// <param name="column">SqlIndexColumn object to add</param>
        public void AddIncludedColumn(SqlIndexColumn column)
        {
            // Duplicates are judged by IncludedColumnId, not by name, so a second column with the
            // same id is silently ignored.
            if (!IncludedColumns.Contains(column.IncludedColumnId))
                IncludedColumns.Add(column.IncludedColumnId, column);
        }

        /// <summary>
        /// Remove field add to collection
        /// </summary>
        /// <param name="column">SqlIndexColumn object to remove</param>
        public void RemoveIncludedColumn(SqlIndexColumn column)
        {
            // Removal looks up by IncludedColumnId, the same key AddIncludedColumn uses.
            if (IncludedColumns.Contains(column.IncludedColumnId))
                IncludedColumns.Remove(column.IncludedColumnId);
        }
        /// <summary>
        /// Creation of Index column object
        /// </summary>
        /// <returns></returns>
        internal override SqlIndexColumn CreateIndexColumn()
        {
            return new Sql2005IndexColumn();
        }

        /// <summary>
        /// Add record to Reader
        /// </summary>
        /// <param name="objectToAdd">Object</param>
        /// <param name="xmlReader">XmlReader</param>
        /// <returns>Object to add</returns>
        public virtual object AddToIncludedColumns(object objectToAdd, XmlReader xmlReader)
        {
            // The incoming object is reused when it is already a Sql2005IndexColumn, otherwise a
            // fresh one is created.
            Sql2005IndexColumn column = objectToAdd as Sql2005IndexColumn ?? new Sql2005IndexColumn();

            // The formatter is assigned before FromXml so the column can format itself once it is
            // populated. The column is then added under its IncludedColumnId, which FromXml may
            // have set from the XML.
            column.Formater = Formater;
            column.FromXml(xmlReader);
            AddIncludedColumn(column);
            return column;
        }
        
        /// <summary>
        /// Determines if allow row locks
        /// </summary>
        [XmlSerializable]
        public bool AllowRowLocks
        {
            get
            {
                return allowRowLocks;
            }
            set
            {
                allowRowLocks = value;
            }
        }

        /// <summary>
        /// Determines if allow page Locks
        /// </summary>
        [XmlSerializable]
        public bool AllowPageLocks
        {
            get
            {
                return allowPageLocks;
            }
            set
            {
                allowPageLocks = value;
            }
        }

        #endregion
        #region Public properties

        /// <summary>
        /// Gets the fce file group statement for this type
        /// </summary>
        public override string FileGroupStatement
        {
            get
            {
                // A non-empty PartitionColumn selects partition syntax. Azure V11 gets no ON
                // clause at all. SQL Server below 2005, or a missing FileGroupName, gets
                // "[PRIMARY]". Otherwise the result is "[scheme] ([column])", with FileGroupName
                // used as the partition scheme name.
                if (PartitionColumn.Length > 0)
                {
                    if (IsScriptForAzureV11)
                        return string.Empty;

                    if ((IsScriptForSQLServer && (int)Formater.Options.ScriptCompatibility < (int)ScriptCompatibilityLevel.Sql2005) || string.IsNullOrEmpty(FileGroupName))
                        return "[PRIMARY]";
                    return string.Format(CultureInfo.InvariantCulture, "{0} ({1})", Formater.SquareQuoted(FileGroupName), Formater.SquareQuoted(PartitionColumn));
                }
                else
                    return base.FileGroupStatement;
            }
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Scripting the index
        /// </summary>
        /// <param name="script">Streamwriter</param>
        /// <returns>Operation status</returns>
        public override bool ScriptCreate(StreamWriter script)
        {
            // IgnoreOptions overrides every Ignore* flag in this method. Returning true on a skip
            // reports success without writing anything.
            if (Formater.Options.IgnoreIndexes && !Formater.Options.IgnoreOptions)
                return true;

            // A compatibility level this index can't be scripted for is skipped silently, with
            // true returned.
            if (!IsCompatible(Formater.Options.ScriptCompatibility))
                return true;

            // If the compatibility is less or eqal to sql 2000, use the overriden method
            if (Math.Abs((int)Formater.Options.ScriptCompatibility) < (int)ScriptCompatibilityLevel.Sql2005)
                return base.ScriptCreate(script);


            // The summary header is written before any statement text, including the ANSI_PADDING
            // line for views.
            script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));

            string indexName = QualifiedName;

            // In Show mode with IgnoreIndexesName set, a generated name replaces QualifiedName.
            // For columns A, B and C the name is "idx_A_" followed by SimpleHashOf("BC"), where
            // the first column's name is used as-is and the remaining names are concatenated
            // unseparated.
            if(Formater.Options.IgnoreIndexesName && Formater.Options.ScriptType == ObjectScriptType.Show && !Formater.Options.IgnoreOptions)
            {
                StringBuilder sb = new StringBuilder();
                string firstColumnName = string.Empty;
                for (int i = 0; i < Columns.Count; i++)
                {
                    SqlIndexColumn column = Columns[i] as SqlIndexColumn;
                    if (column != null)
                    {
                        if (i != 0)
                        {
                            sb.Append(column.Name);
                        }
                        else
                        {
                            firstColumnName = column.Name;
                        }
                    }
                }

                indexName = string.Format(CultureInfo.InvariantCulture, "idx_{0}_{1}", firstColumnName, Formater.SimpleHashOf(sb.ToString()));
            }

            // An index on a view gets SET ANSI_PADDING ON first, unless the blank delimiter is
            // used or ANSI padding is ignored.
            if(!Formater.Options.UseBlankDelimiter && 
                Parent.ObjectClass == SqlObjClass.View && !Formater.Options.IgnoreAnsiPadding)

                script.Write("SET ANSI_PADDING ON{0}", Formater.Go);

            // The existence check is written before CREATE so that it can guard the statement that
            // follows.
            ScriptCheckBeforeCreate(script);

            script.Write("CREATE ");
            if (IsUnique)
                script.Write("UNIQUE ");
            if (IsClustered)
                script.Write("CLUSTERED ");
            else
                script.Write("NONCLUSTERED ");

            // ColList holds the key columns, and included columns follow in their own INCLUDE
            // clause only when there are any.
            script.Write("INDEX {0}{1}{2}ON {3} ({4})", indexName, Formater.Cr, Formater.Tab, Parent.QualifiedName, ColList);

            if (IncludedColumns.Count > 0)
                script.Write("{0}{1}INCLUDE ({2})", Formater.Cr, Formater.Tab, IncludedColList);

            StringBuilder opts = new StringBuilder();

            // Each option is appended with a leading ", ". Defaults are left out: PAD_INDEX,
            // IGNORE_DUP_KEY and STATISTICS_NORECOMPUTE appear only when on, and the lock options
            // only when off.
            if (!Formater.Options.IgnoreSecondaryAttributes || Formater.Options.IgnoreOptions)
            {
                if (IsPadIndex)
                    opts.Append(", PAD_INDEX = ON");
            }

            if (!Formater.Options.IgnoreFillfactor || Formater.Options.IgnoreOptions)
            {
                // A FillFactor of 0 means no explicit fill factor is written. Azure V11 never gets
                // FILLFACTOR.
                if (0 != FillFactor && !IsScriptForAzureV11)
                    opts.AppendFormat(", FILLFACTOR = {0}", FillFactor);
            }

            if (!Formater.Options.IgnoreSecondaryAttributes || Formater.Options.IgnoreOptions)
            {
                if (IgnoreDupKeys)
                    opts.Append(", IGNORE_DUP_KEY = ON");

                if (NoRecompute)
                    opts.Append(", STATISTICS_NORECOMPUTE = ON");
            }

            if (!Formater.Options.IgnoreIndexLock || Formater.Options.IgnoreOptions)
            {
                if (!AllowRowLocks)
                    opts.Append(", ALLOW_ROW_LOCKS = OFF");
                if (!AllowPageLocks)
                    opts.Append(", ALLOW_PAGE_LOCKS = OFF");
            }
            if (opts.Length > 0)
            {
                // Removing the first character drops the comma of the first option. For example,
                // ", FILLFACTOR = 80, ALLOW_ROW_LOCKS = OFF" becomes " FILLFACTOR = 80,
                // ALLOW_ROW_LOCKS = OFF".
                opts.Remove(0, 1);
                script.Write(string.Format(CultureInfo.InvariantCulture, "\r\n{0}WITH ({1})", Formater.Tab, opts));
            }

            // The ON clause is written only when FileGroupName is non-empty. Its text comes from
            // FileGroupStatement, so a partitioned index gets scheme-and-column syntax here.
            if (!Formater.Options.IgnoreFileGroups || Formater.Options.IgnoreOptions)
            {
                if (!string.IsNullOrEmpty(FileGroupName))
                    script.Write(string.Format(CultureInfo.InvariantCulture, "\r\n{0}ON {1}", Formater.Tab, FileGroupStatement));
            }

            // The statement delimiter closes CREATE INDEX before any extended properties are
            // scripted as separate statements.
            script.Write(Formater.Delimiter);


            if (ExProperties.Count > 0)
                ExProperties.ScriptCreate(script);

            script.Flush();
            return true;
        }

        /// <summary>
        /// Scripting the index
        /// </summary>
        /// <param name="script">Streamwriter</param>
        /// <returns>Operation status</returns>
        public override bool ScriptDrop(StreamWriter script)
        {
            // The same IgnoreIndexes and IgnoreOptions rule as ScriptCreate applies. Unlike
            // ScriptCreate, this method makes no IsCompatible check.
            if (Formater.Options.IgnoreIndexes && !Formater.Options.IgnoreOptions)
                return true;

            // If the compatibility is less or eqal to sql 2000, use the overriden method
            if ((int)Formater.Options.ScriptCompatibility < (int)ScriptCompatibilityLevel.Sql2005 && IsScriptForSQLServer)
                return base.ScriptDrop(script);

            // Order matters: summary first, then the existence check, then DROP INDEX, then the
            // delimiter.
            script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));

            ScriptCheckBeforeDrop(script);

            // Arguments are swapped in the format string, so the output reads "DROP INDEX <index>
            // ON <parent>".
            script.Write("DROP INDEX {1} ON {0}", Parent.QualifiedName, QualifiedName);
            script.Write(Formater.Delimiter);
            script.Flush();
            return true;
        }
        /// <summary>
        /// An empty string means this index class contributes no data compression option.
        /// </summary>
        internal override string DataCompressionOption()
        {
            return string.Empty;
        }
        #endregion
    }
}
