/*
 * Scripts a table check constraint as an ALTER TABLE ... ADD ... CHECK statement, followed by a
 * separate statement that sets the constraint's enabled or disabled state. Each optional clause is
 * guarded by an ignore option that IgnoreOptions overrides: WITH NOCHECK, the constraint name, NOT
 * FOR REPLICATION and the state statement. When constraint names are ignored, matching compares
 * bodies instead of names. A drop-all batch removes every check constraint from a table.
 */
using System.Globalization;
using System.IO;
using System.Text;

namespace SelsaRen.Common.Scripting
{
	public class SqlCheckConstraint : SqlColumnConstraint
	{
		public const string CLASS_NAME = "Check Constraint";
		#region Constructors

		public SqlCheckConstraint()
			: base()
		{}

		public SqlCheckConstraint( int id, string name, ISqlObject parent,
                         IScriptFormatProvider formater)
			: base( id, name, parent, formater)
		{}

		#endregion
		#region SqlSubObject Members

		public override string ObjectClassName
		{
			get { return CLASS_NAME;}
		}

        public override bool ScriptCreate(StreamWriter script)
        {
            // Returns true without writing anything when checks are ignored, unless IgnoreOptions
            // overrides that.
            if (Formater.Options.IgnoreChecks && false == Formater.Options.IgnoreOptions)
            {
                return true;
            }

            script.Write(Formater.ProcessSummary(ScriptActionType.Add, this));

            ScriptCheckBeforeCreate(script);

            // header
            script.Write(string.Format(CultureInfo.InvariantCulture,
                "ALTER TABLE {0}\r\n",
                Parent.QualifiedName));

            // WITH NOCHECK is written only for constraints flagged WithNoCheck, and only when that
            // option is not ignored or IgnoreOptions overrides the ignore.
            if (false == Formater.Options.IgnoreWithNoCheck ||
            Formater.Options.IgnoreOptions)
            {
            if (WithNoCheck)
            {
                script.Write(string.Format(CultureInfo.InvariantCulture,
                "{0}WITH NOCHECK\r\n", Formater.Tab));
            }
            }

            script.Write(string.Format(CultureInfo.InvariantCulture,
                    "{0}ADD\r\n",
                    Formater.Tab));

            // The name is kept when names are not ignored, when IgnoreOptions overrides the
            // ignore, or when syncing of subobject names is enforced for any script type other
            // than Show. Otherwise no CONSTRAINT clause is written and the server names the
            // constraint.
            if (false == Formater.Options.IgnoreConstraintNames ||
            Formater.Options.IgnoreOptions ||
                (Formater.Options.EnforceSyncingSubobjectsNames && Formater.Options.ScriptType != ObjectScriptType.Show))
            {
                script.Write(string.Format(CultureInfo.InvariantCulture,
                    "{0}CONSTRAINT {1}\r\n",
                    Formater.Tab,
                    QualifiedName));
            }

            script.Write("{0}CHECK\r\n", Formater.Tab);

            if (false == Formater.Options.IgnoreNotForReplication ||
            Formater.Options.IgnoreOptions)
            {
            // NOT FOR REPLICATION is left out for Azure V11 targets even when the constraint
            // carries the flag.
            if( NotForReplication && false == IsScriptForAzureV11)
            {
                script.Write(string.Format(CultureInfo.InvariantCulture,
                "{0}NOT FOR REPLICATION\r\n",
                Formater.Tab));
            }
            }

            // body
            string b = Body;
            // Only in Show mode is the body normalized for display. If NormalizeExpression reports
            // failure, the raw Body is used.
            if (Formater.Options.ScriptType == ObjectScriptType.Show &&
                false == Formater.Options.IgnoreOptions)
            {
                if (false == Formater.NormalizeExpression(Body, out b))
                {
                    b = Body;
                }
            }
            script.Write(string.Format(CultureInfo.InvariantCulture,
                "{0}{1}",
                Formater.Tab,
                b));
            script.Write(Formater.Delimiter);

            // exproperties
            CreateExProperties(script);

            ScriptCheckBeforeDrop(script);
            // create table requires the following logic to skip NOCHECK clause
            script.Write( ScriptDisableState(string.Empty));

            script.Flush();
            return true;
        }

		/// <summary>
		/// Builds a two-line statement. For example, with tab "" and IsDisabled true the result is
		/// "ALTER TABLE &lt;parent&gt;" + Cr + "NOCHECK CONSTRAINT &lt;name&gt;" + Delimiter. The
		/// tab prefixes both lines, and an empty string is returned when the enabled state is
		/// ignored.
		/// </summary>
		public override string ScriptDisableState(string tab)
		{
			if (Formater.Options.IgnoreEnabledState && false == Formater.Options.IgnoreOptions)
			{
				return string.Empty;
			}
            StringBuilder script = new StringBuilder();

			script.AppendFormat("{0}ALTER TABLE {1}{2}",
                                tab, Parent.QualifiedName, Formater.Cr);

			if( IsDisabled == true)
			{
				script.AppendFormat("{0}NOCHECK", tab );
			}
			else
			{
				script.AppendFormat("{0}CHECK", tab);
			}
			script.AppendFormat(" CONSTRAINT {0}", QualifiedName);

			script.Append(Formater.Delimiter);

			return script.ToString();
		}
		#endregion

		#region SqlObject Members

		protected override string XmlObjectName
		{
			get { return "CheckConstraint"; }
		}
        /// <summary>
        /// Returns an empty template whenever IgnoreChecks is set, without the IgnoreOptions
        /// override used in ScriptCreate.
        /// </summary>
        protected override string DropAllScriptTemplate
        {
            get
            {
                // delete tables in a hierarchical way fails, because table depended on isn't being deleted
                if (Formater.Options.IgnoreChecks)
                {
                    return string.Empty;
                }
                // The batch lists every sysobjects row whose parent is @table and that
                // OBJECTPROPERTY marks as a check constraint, then executes ALTER TABLE @table
                // DROP CONSTRAINT for each one. It is one N'...' literal passed to sp_executesql
                // with @table declared as nvarchar(261), and the trailing N expects the quoted
                // table name to follow.
                return @"  EXEC sp_executesql N'
  DECLARE @sql nvarchar(4000)
  DECLARE CNSTR CURSOR LOCAL FAST_FORWARD READ_ONLY FOR
       SELECT ''ALTER TABLE ''+@table+'' DROP CONSTRAINT ''+QUOTENAME(o.name)
       FROM dbo.sysobjects o
       WHERE parent_obj=OBJECT_ID(@table)
       AND OBJECTPROPERTY(o.id,''IsCheckCnst'')=1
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
		#endregion

		#region ISqlObject Members
		/// <summary>
		/// Matches logically SqlSubObjects
		/// </summary>
		/// <param name="subObjectToMatch">
		/// [IN]SqlSubObject to match with
		/// </param>
		/// <returns>
		/// true and true if subobjects names
		/// are matching or
		/// if bodies are matching logically.
		/// </returns>
		public override bool Matches(SqlSubObject subObjectToMatch)
		{
			// When names are ignored, two check constraints match on their bodies alone. Otherwise
			// SqlColumnConstraint.Matches is called; because IgnoreConstraintNames is false on
			// that path, it falls through to SqlConstraint's comparison.
			if ((subObjectToMatch is SqlCheckConstraint)==false)
			{
				return false;
			}

			if (Formater.Options.IgnoreConstraintNames )
			{
				return Formater.CaseOptedEqualBodies(Body, ((SqlCheckConstraint)subObjectToMatch).Body);
			}
			else
			{
				return base.Matches (subObjectToMatch);
			}
		}
		#endregion
	}
}
