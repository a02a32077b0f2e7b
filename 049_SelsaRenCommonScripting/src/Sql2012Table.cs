using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Represesnts the sql2012 specific table
    /// </summary>
    public class Sql2012Table : Sql2008Table, ISql2012SchemaScopedObject
    {
        /// <summary>
        /// Check constraints whose body begins with one of these comments are treated as generated
        /// for a FileTable, and IsNonSystemCheck keeps them out of the script.
        /// </summary>
        private static readonly string[] s_checkConstraintComments = 
        { 
            "/*IsFilenameValid*/",
            "/*CheckValidAttributes*/",
            "/*ParentsAreDirectories*/",
            "/*LockAllDescendants*/"
        };

        private bool m_isFiletable;
        private string m_filetableDirectory;
        private string m_filetableCollation;
        private bool m_isFiletableEnabled;
        #region ISql2012Table members

        /// <summary>
        /// Indicates whether this table is a FileTable
        /// </summary>
        [XmlSerializableAttribute()]
        public bool IsFileTable
        {
            get { return m_isFiletable; }
            set { m_isFiletable = value; }
        }

        /// <summary>
        /// Root Windows path for the FileTable
        /// </summary>
        [XmlSerializableAttribute()]
        public string FiletableDirectory
        {
            get { return m_filetableDirectory; }
            set { m_filetableDirectory = value; }
        }

        /// <summary>
        /// Specifies the collation that will be used to compare filenames
        /// </summary>
        [XmlSerializableAttribute()]
        public string FiletableCollation
        {
            get { return m_filetableCollation; }
            set { m_filetableCollation = value; }
        }

        /// <summary>
        /// Indicates whether FileTable is enabled
        /// </summary>
        [XmlSerializableAttribute()]
        public bool IsFiletableEnabled
        {
            get { return m_isFiletableEnabled; }
            set { m_isFiletableEnabled = value; }
        }

        /// <summary>
        /// Name of the primary key constraint
        /// </summary>
        public string PrimaryKeyName
        {
            get { return PrimaryKey == null ? String.Empty : PrimaryKey.QualifiedName; }
        }

        /// <summary>
        /// Name of the unique constraint on Stream_Id column
        /// </summary>
        public string StreamIdUniqueConstraintName
        {
            get
            {
                // The column list must match exactly, including brackets, spacing and case,
                // because the comparison below is ordinal.
                SqlUnique unique = FindFirstCreatedUniqueByColumns(Uniques, "[stream_id]");

                return (unique != null) ? unique.QualifiedName : String.Empty;
            }
        }

        /// <summary>
        /// Name of the unique constraint on Parent_Path_Locator and name columns
        /// </summary>
        public string FullPathUniqueConstraintName
        {
            get
            {
                SqlUnique unique =
                    FindFirstCreatedUniqueByColumns(Uniques, "[parent_path_locator], [name]");

                return (unique != null) ? unique.QualifiedName : String.Empty;
            }
        }

        #endregion

        #region System Table methods    

        /// <summary>
        /// modified ScriptCreate
        /// </summary>
        /// <param name="script"></param>
        public override bool ScriptCreate(StreamWriter script)
        {
            // FileTable options are written after the base CREATE because DISABLE
            // FILETABLE_NAMESPACE needs the table to exist already.
            bool ret = base.ScriptCreate(script);
            ScriptFileTableOptions(script);

            return ret;
        }

        /// <summary>
        /// modified ScriptCreate
        /// </summary>
        /// <param name="script"></param>
        /// <param name="foreignKeyPart"></param>
        public override bool ScriptCreate(StreamWriter script, out string foreignKeyPart)
        {
            bool ret = base.ScriptCreate(script, out foreignKeyPart);
            ScriptFileTableOptions(script);

            return ret;
        }

        /// <summary>
        /// modified ScriptCreate
        /// </summary>
        /// <param name="script"></param>
        /// <param name="foreignKeyPart"></param>
        /// <param name="constraintsPart"></param>
        public override bool ScriptCreate(StreamWriter script, out string foreignKeyPart, out string constraintsPart)
        {
            bool ret = base.ScriptCreate(script, out foreignKeyPart, out constraintsPart);
            ScriptFileTableOptions(script);

            return ret;
        }

        /// <summary>
        /// modified ScriptTableBody
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public override string ScriptTableBody(string tableName)
        {
            // The && binds before the ||, so a FileTable keeps the plain base body only when
            // compatibility lies strictly between -120 and 110.
            if (!m_isFiletable || (int) Formater.Options.ScriptCompatibility < 110 && (int) Formater.Options.ScriptCompatibility > -120)
                return base.ScriptTableBody(tableName);

            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("CREATE TABLE {0} AS FILETABLE", QualifiedName);

            // Filegroup clauses are skipped when filegroups are ignored, unless options as a whole
            // are ignored.
            if (!Formater.Options.IgnoreFileGroups || Formater.Options.IgnoreOptions)
            {
                if (!String.IsNullOrEmpty(FileGroupName))
                {
                    builder.AppendFormat(" ON {0}", FileGroupStatement);
                }

                if (!String.IsNullOrEmpty(FileStreamGroupName))
                {
                    builder.AppendFormat(" FILESTREAM_ON {0}", Formater.SquareQuoted(FileStreamGroupName));
                }
            }

            // The WITH block is written only when both the directory and the collation are set. If
            // either one is missing, no FileTable options are produced at all.
            if (!String.IsNullOrEmpty(m_filetableDirectory) && !String.IsNullOrEmpty(m_filetableCollation))
            {
                builder.AppendFormat("{2}WITH{2}({2}FILETABLE_DIRECTORY = '{0}',{2}FILETABLE_COLLATE_FILENAME = {1}",
                    m_filetableDirectory.Replace("'", "''"), m_filetableCollation, Formater.Cr);

                /// work-around for existing FileTable properties for names of primary key, stream_id and fullpath unique constraints.
                /// we need to try to generate this property in more safe way, so in case if createScript is opened in other version of our apps
                /// or SQL Server can recognise it. either if it's created by sql server those properties are necessary
                if (formater.Options.IgnoreOptions || !formater.Options.IgnoreConstraintNames)
                {
                    if (!String.IsNullOrEmpty(PrimaryKeyName))
                    {
                        builder.AppendFormat(",{1}FILETABLE_PRIMARY_KEY_CONSTRAINT_NAME = {0}", PrimaryKeyName,
                                             formater.Cr);
                    }

                    if (!String.IsNullOrEmpty(StreamIdUniqueConstraintName))
                    {
                        builder.AppendFormat(",{1}FILETABLE_STREAMID_UNIQUE_CONSTRAINT_NAME = {0}",
                                             StreamIdUniqueConstraintName, formater.Cr);
                    }

                    if (!String.IsNullOrEmpty(FullPathUniqueConstraintName))
                    {
                        builder.AppendFormat(",{1}FILETABLE_FULLPATH_UNIQUE_CONSTRAINT_NAME = {0}", FullPathUniqueConstraintName,
                                             formater.Cr);
                    }
                }

                builder.Append(formater.Cr);
                builder.Append(")");
            }

            // This condition is always true, because the builder already holds the CREATE TABLE
            // text.
            if (builder.Length > 0)
                builder.AppendFormat(Formater.Delimiter);

            return builder.ToString();
        }

        /// <summary>
        /// modified ScriptCreatePrimaryKey
        /// </summary>
        /// <param name="script"></param>
        public override void ScriptCreatePrimaryKey(StreamWriter script)
        {
            //if it's true then the table is scripted as file table

            if (!ScriptAsFileTable())
                base.ScriptCreatePrimaryKey(script);
        }

        /// <summary>
        /// modified ScriptCreateDefaults
        /// </summary>
        /// <param name="script"></param>
        public override void ScriptCreateDefaults(StreamWriter script)
        {
            //if it's true then the table is scripted as file table

            if (!ScriptAsFileTable())
                base.ScriptCreateDefaults(script);
        }

        /// <summary>
        /// modified ScriptCreateForeignKeys
        /// </summary>
        /// <param name="script"></param>
        public override void ScriptCreateForeignKeys(StreamWriter script)
        {
            //if it's true then the table is scripted as file table
            if (!ScriptAsFileTable())
            {
                base.ScriptCreateForeignKeys(script);
            }
            else
                ForeignKeys.ScriptCreate(script, IsNonSystemForeignKey);
        }

        /// <summary>
        /// modified ScriptCreateReferences
        /// </summary>
        /// <param name="script"></param>
        public override void ScriptCreateReferences(StreamWriter script)
        {
            //if it's true then the table is scripted as file table
            if (!ScriptAsFileTable())
            {
                base.ScriptCreateReferences(script);
            }
            else
                References.ScriptCreate(script, IsNonSystemForeignKey);
        }

        /// <summary>
        /// modified ScriptCreateUniques
        /// </summary>
        /// <param name="script"></param>
        public override void ScriptCreateUniques(StreamWriter script)
        {
            //if it's true then the table is scripted as file table
            if (!ScriptAsFileTable())
            {
                base.ScriptCreateUniques(script);
            }
            else
                Uniques.ScriptCreate(script, IsNonSystemUniques);
        }

        /// <summary>
        /// modified ScriptCreateChecks
        /// </summary>
        /// <param name="script"></param>
        public override void ScriptCreateChecks(StreamWriter script)
        {
            //if it's true then the table is scripted as file table
            if (!ScriptAsFileTable())
            {
                base.ScriptCreateChecks(script);
            }
            else
                Checks.ScriptCreate(script, IsNonSystemCheck);
        }

        /// <summary>
        /// Overrided CreateCdcInformation
        /// </summary>
        /// <returns></returns>
        internal override Sql2008CDCInformation CreateCdcInformation()
        {
            return new Sql2012CdcInformation();
        }

        /// <summary>
        /// Overrided CreateColumn
        /// </summary>
        /// <returns></returns>
        internal override SqlColumn CreateColumn()
        {
            return new Sql2012Column();
        }

        /// <summary>
        /// Overrided CreateIndex
        /// </summary>
        /// <returns></returns>
        internal override SqlIndex CreateIndex()
        {
            return new Sql2012Index();
        }

        /// <summary>
        /// Overrided CreateUnique
        /// </summary>
        /// <returns></returns>
        internal override SqlUnique CreateUnique()
        {
            return new Sql2012Unique();
        }

        /// <summary>
        /// Overrided CreatePrimaryKey
        /// </summary>
        /// <returns></returns>
        internal override SqlPrimaryKey CreatePrimaryKey()
        {
            return new Sql2012PrimaryKey();
        }

        /// <summary>
        /// Overrided CreateXmlIndex
        /// </summary>
        /// <returns></returns>
        internal override Sql2005XmlIndex CreateXmlIndex()
        {
            return new Sql2012XmlIndex();
        }

        /// <summary>
        /// Overrided CreateStatistics
        /// </summary>
        /// <returns></returns>
        internal override SqlStatistics CreateStatistics()
        {
            return new Sql2012Statistics();
        }
        /// <summary>
        /// Overrided CreatePartition
        /// </summary>
        /// <returns></returns>
        internal override Sql2008Partition CreatePartition()
        {
            return new Sql2012Partition();
        }

        /// <summary>
        /// Find first-created unique constraint by column
        /// </summary>
        /// <param name="uniques">Uniques to search in</param>
        /// <param name="colList">Columns list</param>
        /// <returns>Unque if found, or null</returns>
        private static SqlUnique FindFirstCreatedUniqueByColumns(SubObjectsCollection uniques, string colList)
        {
            SqlUnique firstUnique = null;

            foreach (SqlUnique unique in uniques)
            {
                if (string.Equals(unique.ColList, colList, StringComparison.Ordinal))
                {
                    // If several constraints have the same columns, the one with the lowest Id is
                    // picked, taken here as the first one created.
                    if (firstUnique == null || unique.Id < firstUnique.Id)
                    {
                        firstUnique = unique;
                    }
                }
            }

            return firstUnique;
        }

        /// <summary>
        /// Determines whether the checkconstraint is standard (so not the one in FileTable, that is filename validation, and similar)
        /// </summary>
        /// <param name="scriptableObject">Scriptable object</param>
        /// <returns>True if it's non-system constraint, false otherwise</returns>
        private static bool IsNonSystemCheck(IScriptableObject scriptableObject)
        {
            SqlCheckConstraint checkConstraint = scriptableObject as SqlCheckConstraint;

            // A constraint with an empty body, or an object that is not a check constraint,
            // returns false and so is never scripted.
            if (checkConstraint == null || String.IsNullOrEmpty(checkConstraint.Body))
                return false;

            foreach (string s_checkConstraintComment in s_checkConstraintComments)
            {
                if (checkConstraint.Body.StartsWith(s_checkConstraintComment))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether the unique constraint is custom (so not the one in FileTable, for fullpath and streamid)
        /// </summary>
        /// <param name="scriptableObject"></param>
        /// <returns></returns>
        private static bool IsNonSystemUniques(IScriptableObject scriptableObject)
        {
            SqlUnique unique = scriptableObject as SqlUnique;

            if (unique == null)
                return false;

            // Both comparisons are ordinal, so any difference in brackets or spacing makes the
            // unique count as a custom one.
            if (String.Equals(unique.Columns.ColList, "[stream_id]", StringComparison.Ordinal) ||
                String.Equals(unique.Columns.ColList, "[parent_path_locator], [name]", StringComparison.Ordinal))
                return false;

            return true;
        }

        /// <summary>
        /// Determines whether the foreign key is custom (so not the one in FileTable, of type hierarchy, parent_path_locator vs path_locator)
        /// </summary>
        /// <param name="scriptableObject"></param>
        /// <returns></returns>
        private bool IsNonSystemForeignKey(IScriptableObject scriptableObject)
        {
            string referencedColumns = null;
            string foreignKeys = null;

            SqlForeignKey key = scriptableObject as SqlForeignKey;

            // Only self-referencing keys are examined. Any other key leaves both lists null, and
            // the method returns true.
            if (key != null && key.RefTable == this && key.FKTable == this)
            {
                referencedColumns = key.RefColumns.ColList;
                foreignKeys = key.FKColumns.ColList;
            }

            SqlReference reference = scriptableObject as SqlReference;

            if (reference != null && reference.RefTable == this && reference.FKTable == this)
            {
                referencedColumns = reference.RefColumns.ColList;
                foreignKeys = reference.FKColumns.ColList;
            }

            // A self-reference from parent_path_locator to path_locator is the FileTable hierarchy
            // link, so it is treated as system-generated.
            if (String.Equals(foreignKeys, "[parent_path_locator]", StringComparison.Ordinal) &&
                String.Equals(referencedColumns, "[path_locator]", StringComparison.Ordinal))
                return false;

            return true;
        }

        /// <summary>
        /// Determines whether table should be scripted as file table
        /// </summary>
        /// <returns></returns>
        private bool ScriptAsFileTable()
        {
            //if it's true then the table is scripted as file table
            return m_isFiletable && !((int)Formater.Options.ScriptCompatibility < 110);
        }

        /// <summary>
        /// Additional filetable statements; DISABLE FILETABLE_NAMESPACE
        /// </summary>
        /// <param name="script"></param>
        private void ScriptFileTableOptions(StreamWriter script)
        {
            if (ScriptAsFileTable())
            {
                // A FileTable is created with its namespace enabled, so a table that was disabled
                // needs this extra ALTER statement.
                if (!m_isFiletableEnabled)
                {
                    script.Write("ALTER TABLE {0}{1}DISABLE FILETABLE_NAMESPACE", QualifiedName, Formater.Cr);
                    script.Write(Formater.Delimiter);
                }
            }
        }

        #endregion
    }
}
