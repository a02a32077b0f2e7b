/*
 * Writes the script for a primary-key constraint, either as a standalone ALTER TABLE ... ADD
 * statement or as a clause inside a CREATE TABLE column list. The forColumnList flag decides
 * whether the header, delimiter and extended properties are written, and it adds one extra indent
 * level to the clause lines. Formater.Options decide whether the constraint name, WITH NOCHECK,
 * fill factor and filegroup appear, and IgnoreOptions overrides the ignore flags. Memory-optimized
 * parents receive no WITH options and no ON filegroup clause.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Represents single key
    /// </summary>	
    public class SqlPrimaryKey : SqlIndexedConstraint
    {
        #region constructor / destructor

        /// <summary>
        /// Create an instance of &quot;Key&quot; class.
        /// </summary>
        public SqlPrimaryKey()
        {
        }

        #endregion

        #region Attributes

        /// <summary>
        /// SQL scripter class name.
        /// </summary>
        public const string CLASS_NAME = "Primary Key";

        /// <summary>
        /// Object class name. Class name which methods use to scripting definition.
        /// </summary>
        public override string ObjectClassName
        {
            get { return CLASS_NAME; }
        }

        #endregion

        #region methods

        /// <summary>
        /// Script create key
        /// </summary>
        /// <param name="script">stream writer for script</param>
        /// <param name="forColumnList">true if script is created for CREATE TABLE statement</param>
        /// <returns>true on success</returns>
        public bool ScriptCreate(System.IO.StreamWriter script, bool forColumnList)
        {
            // IgnoreOptions overrides IgnorePrimaryKeys, so the key is still scripted when both
            // are set.
            if (Formater.Options.IgnorePrimaryKeys && !Formater.Options.IgnoreOptions)
            {
                return true;
            }

            // Only the standalone form writes the summary, the existence check and the ALTER TABLE
            // ... ADD header. In the inline form, the surrounding CREATE TABLE supplies that
            // context.
            if (forColumnList == false)
            {
                script.Write(Formater.ProcessSummary(ScriptActionType.Add, this));
                ScriptCheckBeforeCreate(script);

                script.Write(string.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0}\r\n", Parent.QualifiedName));

                if ((Formater.Options.IgnoreWithNoCheck == false) || Formater.Options.IgnoreOptions)
                {
                    if (WithNoCheck)
                    {
                        script.Write(string.Format(CultureInfo.InvariantCulture, "{0}WITH NOCHECK\r\n", Formater.Tab));
                    }
                }
                script.Write(string.Format(CultureInfo.InvariantCulture, "{0}ADD\r\n", Formater.Tab));
            }
            // The CONSTRAINT name is written unless names are being ignored. IgnoreOptions
            // overrides that, and so does EnforceSyncingSubobjectsNames when the script type is
            // not Show.
            if ((Formater.Options.IgnoreConstraintNames == false) ||
                Formater.Options.IgnoreOptions ||
                (Formater.Options.EnforceSyncingSubobjectsNames &&
                Formater.Options.ScriptType != ObjectScriptType.Show))
            {
                script.Write(string.Format(CultureInfo.InvariantCulture, "{0}{1}CONSTRAINT {2}\r\n", forColumnList ? Formater.Tab : "", Formater.Tab, QualifiedName));
            }
            script.Write(string.Format(CultureInfo.InvariantCulture, "{0}{1}PRIMARY KEY\r\n", forColumnList ? Formater.Tab : "", Formater.Tab));
            // This writes, for example, "CLUSTERED" or "NONCLUSTERED HASH". A hash key then also
            // gets a BUCKET_COUNT clause right after the column list.
            script.Write(string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}{3}\r\n", forColumnList ? Formater.Tab : "", Formater.Tab, IsClustered ? "CLUSTERED" : "NONCLUSTERED", IsHashIndex ? " HASH" : ""));
            script.Write(string.Format(CultureInfo.InvariantCulture, "{0}{1}({2})", forColumnList ? Formater.Tab : "", Formater.Tab, ColList));
            if (IsHashIndex)
            {
                script.Write(string.Format(CultureInfo.InvariantCulture, "\r\n{0}{1}WITH (BUCKET_COUNT={2})", forColumnList ? Formater.Tab : "", Formater.Tab, BucketCount)); 
            }

            // A parent that is not a Sql2014Table counts as disk-based here, so it does get the
            // options and filegroup clauses.
            Sql2014Table table = Parent as Sql2014Table;
            if(table == null || !table.IsMemoryOptimized)
            {
                // The base class returns an empty string. The code expects overridden options to
                // begin with a two-character separator, which Remove(0, 2) strips. For example, ",
                // PAD_INDEX = ON" with FillFactor 80 becomes "WITH (PAD_INDEX = ON, FILLFACTOR =
                // 80)".
                string options = ScriptOptions();
                bool useFillFactor = ((Formater.Options.IgnoreFillfactor == false) || Formater.Options.IgnoreOptions) && FillFactor != 0 && !IsScriptForAzureV11;

                if (!string.IsNullOrEmpty(options))
                {
                    if (useFillFactor)
                    {
                        options = string.Format(CultureInfo.InvariantCulture, "{0}, FILLFACTOR = {1}", options, FillFactor);
                    }

                    options = options.Remove(0, 2);
                    script.Write(string.Format(CultureInfo.InvariantCulture, "\r\n{0}WITH ({1})", Formater.Tab, options));
                }
                else if (useFillFactor)
                {
                    // When there are no other options, the fill factor uses the short form "WITH
                    // FILLFACTOR=n" without parentheses.
                    script.Write(string.Format(CultureInfo.InvariantCulture, "\r\n{0}WITH FILLFACTOR={1}", Formater.Tab, FillFactor));
                }

                if ((Formater.Options.IgnoreFileGroups == false) || Formater.Options.IgnoreOptions)
                {
                    if (!string.IsNullOrEmpty(FileGroupName) && !IsScriptForAzure)
                    {
                        script.Write(string.Format(CultureInfo.InvariantCulture, "\r\n{0}ON {1}", Formater.Tab, FileGroupStatement));
                    }
                }
            }
       
            // The delimiter and the extended properties belong to the standalone statement only.
            // In the inline form, the enclosing CREATE TABLE ends the statement.
            if (forColumnList == false)
            {
                script.Write(Formater.Delimiter);
                CreateExProperties(script);
            }
            script.Flush();

            return true;
        }

        /// <summary>
        /// Script create key
        /// </summary>
        /// <param name="script">stream writer for script</param>
        /// <returns>true on success</returns>
        public override bool ScriptCreate(System.IO.StreamWriter script)
        {
            return ScriptCreate(script, false);
        }

        /// <summary>
        /// This returns an empty string at this level and is meant to be overridden.
        /// </summary>
        internal virtual string DataCompressionOption()
        {
            return string.Empty;
        }

        /// <summary>
        /// Index pk options
        /// </summary>
        protected virtual string ScriptOptions()
        {
            // This returns an empty string at this level, so the options text is empty unless a
            // derived class supplies one.
            return string.Empty;
        }
        #endregion
    }
}
