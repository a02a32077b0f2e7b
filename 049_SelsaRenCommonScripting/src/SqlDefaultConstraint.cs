/*
 * Scripts default constraints bound to a column. It supplies the class and XML names and a legacy
 * drop-all batch used at the next level down. ScriptCreate emits ALTER TABLE, then optionally WITH
 * NOCHECK, then ADD and an optional CONSTRAINT name, then DEFAULT body FOR column. A summary and
 * existence check come first, and a delimiter and extended properties follow. Each optional part
 * is decided by formatter options, and IgnoreOptions true forces the full form.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Globalization;

namespace SelsaRen.Common.Scripting
{
    public class SqlDefaultConstraint : SqlColumnConstraint
    {
        /// <summary>
        /// The kind name returned by ObjectClassName.
        /// </summary>
        public const string CLASS_NAME = "Default Constraint";

        public SqlDefaultConstraint() { }

        public SqlDefaultConstraint(int id, string name, ISqlObject parent, IScriptFormatProvider formater)
            : base(id, name, parent, formater)
        {
        }

        #region Overrides

        public override string ObjectClassName
        {
            get { return CLASS_NAME; }
        }

        //compatibility for 2000 for next level drop
        protected override string DropAllScriptTemplate
        {
            get
            {
                // The template is dropped on IgnoreDefaults alone, even when IgnoreOptions is
                // true, unlike in ScriptCreate.
                if (Formater.Options.IgnoreDefaults)
                    return string.Empty;

                // The dynamic batch loops a cursor over the table's default constraints in
                // dbo.sysobjects and drops each one. The text ends at an open N after the @table
                // parameter definition, so a quoted table name must be appended before it will
                // run.
                return @"  EXEC sp_executesql N'
  DECLARE @sql nvarchar(4000)
  DECLARE CNSTR CURSOR LOCAL FAST_FORWARD READ_ONLY FOR
       SELECT ''ALTER TABLE ''+@table+'' DROP CONSTRAINT ''+QUOTENAME(o.name)
       FROM dbo.sysobjects o
       WHERE parent_obj=OBJECT_ID(@table)
       AND OBJECTPROPERTY(o.id,''IsDefaultCnst'')=1
  OPEN CNSTR
  FETCH CNSTR INTO @sql
  WHILE @@FETCH_STATUS=0
  BEGIN 
      EXEC sp_executesql @sql
      FETCH CNSTR INTO @sql
  END
  CLOSE CNSTR DEALLOCATE CNSTR',N'@table nvarchar(261)',N";

            }
        }

        protected override string XmlObjectName
        {
            get { return "DefaultConstraint"; }
        }

        /// <summary>
        /// When true, ScriptCreate writes nothing and returns success.
        /// </summary>
        private bool isReserved;
        public bool IsReserved
        {
            get { return isReserved; }
            set { isReserved = value; }
        }

        public override bool ScriptCreate(StreamWriter script)
        {
            // The create is skipped for reserved defaults, or when IgnoreDefaults is on and
            // IgnoreOptions is off.
            if ((Formater.Options.IgnoreDefaults == true &&
                                         Formater.Options.IgnoreOptions == false) ||
                                         this.IsReserved == true)
            {
                return true;
            }

            script.Write(Formater.ProcessSummary(ScriptActionType.Add, this));

            ScriptCheckBeforeCreate(script);

            script.Write(String.Format(CultureInfo.InvariantCulture,
                "ALTER TABLE {0}\r\n", Parent.QualifiedName));

            // WITH NOCHECK appears only if the constraint has it and the option allows it, or
            // IgnoreOptions overrides.
            if (Formater.Options.IgnoreWithNoCheck == false ||
                Formater.Options.IgnoreOptions == true)
            {
                if (WithNoCheck == true)
                {
                    script.Write(String.Format(CultureInfo.InvariantCulture,
                        "{0}WITH NOCHECK\r\n", this.Formater.Tab));
                }
            }

            script.Write(String.Format(CultureInfo.InvariantCulture,
               "{0}ADD\r\n", this.Formater.Tab));

            // Without this clause the ADD is unnamed. EnforceSyncingSubobjectsNames restores the
            // name in every script type except Show.
            if ((Formater.Options.IgnoreConstraintNames == false ||
                Formater.Options.IgnoreOptions == true) ||
                (Formater.Options.EnforceSyncingSubobjectsNames == true &&
                Formater.Options.ScriptType != ObjectScriptType.Show))
            {
                script.Write(String.Format(CultureInfo.InvariantCulture,
                "{0}CONSTRAINT {1}\r\n", this.Formater.Tab, QualifiedName));
            }

            if (Formater.Options.ScriptType == ObjectScriptType.Show && !Formater.Options.IgnoreOptions)
            {
                string body = string.Empty;
                // If normalization fails, the raw Body is scripted unchanged.
                if (!Formater.NormalizeExpression(Body, out body))
                    body = Body;

                script.Write(String.Format(CultureInfo.InvariantCulture,
                    "{0}DEFAULT {1} FOR {2}",
                    Formater.Tab,
                    body,
                    Formater.BuildQualifiedName(ColumnName)
                    ));
            }
            else
            {
                script.Write(String.Format(CultureInfo.InvariantCulture,
                    "{0}DEFAULT {1} FOR {2}",
                    Formater.Tab,
                    Body,
                    Formater.BuildQualifiedName(ColumnName)
                    ));
            }

            script.Write(this.Formater.Delimiter);

            // Extended properties follow the delimiter and are written before the final flush.
            CreateExProperties(script);

            script.Flush();

            return true;
        }

        #endregion Overrides
    }
}
