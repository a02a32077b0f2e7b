/*
 * Models a foreign key constraint and writes the T-SQL that creates, drops, enables or disables
 * it. The referenced table is the inherited Parent, while the referencing table is held in
 * FKTable, or only as FKTableId until a table object is attached. Both column lists are
 * ColumnsCollections keyed by KeyNo. They are filled either from XML through the
 * OnAddToCollection2 handlers wired in the constructor, or through AddFKColumn and AddRefColumn.
 * Every script path reads Formater.Options flags, and ScriptCompatibility chooses between
 * sys.objects and dbo.sysobjects queries and decides which ON DELETE/ON UPDATE actions may appear.
 * FKTable must be set before ExistsStatement, the check statements or any script method is used,
 * since each of them dereferences it.
 */
namespace SelsaRen.Common.Scripting
{
	using System;
	using System.Text;
	using System.IO;
	using System.Collections.Generic;
	using System.Xml;
    using System.Globalization;

	/// <summary>
	/// Foreign key constraint. RefTable is the owning Parent; FKTable is the referencing table,
	/// held here (a snapshot's load looks it up by FKTableId).
	/// </summary>
	public class SqlReference : SqlConstraint
	{
		// Parents
		ISqlObject fkTable;
		/// <summary>
		/// Reported through FKTableId only while FKTable is null; once a table object is attached,
		/// FKTableId returns that table's Id and this value is ignored.
		/// </summary>
		int fkTableId = 0;

		/// <summary>
		/// The cascade flags decide whether an ON DELETE/ON UPDATE clause is written at all; the
		/// action types only pick its text.
		/// </summary>
		private bool deleteCascade = false;
		private int deleteActionType = 0;
		private bool updateCascade = false;
		private int updateActionType = 0;

		public new const string CLASS_NAME = "Reference";

        /// <summary>
        /// Both collections are keyed by KeyNo, so a column's key number, not its name, identifies
        /// it for Contains and Remove.
        /// </summary>
        private readonly ColumnsCollection fkColumns = new ColumnsCollection();
		private readonly ColumnsCollection refColumns = new ColumnsCollection();

        public SqlReference()
		{
			// Routes XML loading of the two column lists through AddToFKColumns and
			// AddToRefColumns, so each loaded column reads its own attributes and gets this
			// constraint's Formater.
			FKColumns.OnAddToCollection2 += AddToFKColumns;
			RefColumns.OnAddToCollection2 += AddToRefColumns;
		}

		/// <summary>
		/// Reuses the passed object when it is a SqlReferenceColumn and otherwise creates one. It
		/// then fills the column from the current element (FromXml also advances the reader),
		/// copies Formater and stores the column under the KeyNo just read.
		/// </summary>
		public object AddToFKColumns(object objectToAdd, XmlReader xmlReader)
		{
			SqlReferenceColumn restrictionObject = objectToAdd as SqlReferenceColumn;
			if(restrictionObject == null)
				restrictionObject = new SqlReferenceColumn();

			restrictionObject.FromXml(xmlReader);
			restrictionObject.Formater = Formater;
			FKColumns.Add(restrictionObject.KeyNo, restrictionObject);
			return restrictionObject;
		}

		public object AddToRefColumns(object objectToAdd, XmlReader xmlReader)
		{
			SqlReferenceColumn restrictionObject = objectToAdd as SqlReferenceColumn;
			if(restrictionObject == null)
				restrictionObject = new SqlReferenceColumn();

			restrictionObject.FromXml(xmlReader);
			restrictionObject.Formater = Formater;
			RefColumns.Add(restrictionObject.KeyNo, restrictionObject);
			return restrictionObject;
		}

		/// <summary>
		/// The referencing table, the one the ALTER TABLE statements target and whose owner
		/// qualifies the constraint name.
		/// </summary>
		public ISqlObject FKTable
		{
			get { return fkTable; }
			set { fkTable = value; }
		}
		
		[XmlSerializable]
		public int FKTableId
		{
			// Example: with no table attached and fkTableId 7 this returns 7; once FKTable has Id
			// 12 it returns 12, whatever was set before.
			get { return FKTable!=null?FKTable.Id:fkTableId; }
			set { fkTableId = value; }
		}

		public override void RebuildKey()
		{
			// Example: FKTable.Key "dbo.Orders" and Name "FK_A" give key "dbo.Orders.FK_A";
			// without FKTable the key is just "FK_A".
			key = FKTable == null ? Name : string.Format(CultureInfo.InvariantCulture, "{0}.{1}", FKTable.Key, Name);
		}

		[XmlSerializableMember("FKColumns")]
		public ColumnsCollection FKColumns
		{
			get { return fkColumns; }
		}

		public ISqlObject RefTable
		{
			get { return Parent; }
		}
		

		[XmlSerializableMember("RefColumns")]
		public ColumnsCollection RefColumns
		{
			get { return refColumns; }
		}

		/// <summary>
		/// An existing KeyNo is left untouched, so a second call with the same key number keeps the
		/// first name.
		/// </summary>
		public void AddFKColumn(int keyNo, string name)
		{
			if(!FKColumns.Contains(keyNo))
				FKColumns.Add(keyNo, new SqlReferenceColumn(keyNo, name, Formater));
		}

		public void RemoveFKColumn(SqlReferenceColumn column)
		{
			FKColumns.Remove(column.KeyNo);
		}

		public void AddRefColumn(int keyNo, string name)
		{
			if(!RefColumns.Contains(keyNo))
				RefColumns.Add(keyNo, new SqlReferenceColumn(keyNo, name, Formater));
		}

		public void RemoveRefColumn(SqlReferenceColumn column)
		{
			RefColumns.Remove(column.KeyNo);
		}

        [XmlSerializable]
		public bool DeleteCascade
		{
			get { return deleteCascade; }
			set { deleteCascade = value; }
		}

		[XmlSerializable]
		public int DeleteActionType
		{
			get { return deleteActionType; }
			set { deleteActionType = value; }
		}

		/// <summary>
		/// Maps DeleteActionType 2 to SET NULL, 3 to SET DEFAULT and any other value, including the
		/// default 0, to CASCADE. ScriptInternal reads it only when DeleteCascade is true.
		/// </summary>
		public string DeleteActionText
		{
			get
			{
				switch(DeleteActionType)
				{
					case 2:
						return "SET NULL";

					case 3:
						return "SET DEFAULT";

					default:
						return "CASCADE";
				}
			}
		}

        [XmlSerializable]
		public bool UpdateCascade
		{
			get { return updateCascade; }
			set { updateCascade = value; }
		}

		[XmlSerializable]
		public int UpdateActionType
		{
			get { return updateActionType; }
			set { updateActionType = value; }
		}

		/// <summary>
		/// Same mapping as DeleteActionText, applied to UpdateActionType and read only when
		/// UpdateCascade is true.
		/// </summary>
		public string UpdateActionText
		{
			get
			{
				switch(UpdateActionType)
				{
					case 2:
						return "SET NULL";

					case 3:
						return "SET DEFAULT";

					default:
						return "CASCADE";
				}
			}
		}

		public override string ObjectClassName
		{
			get { return CLASS_NAME; }
		}

		/// <summary>
		/// When constraint names are ignored, two references match if their FK column lists and
		/// referenced column lists are equal under the formatter's case rules, whatever their
		/// names. Anything that is not a SqlReference never matches.
		/// </summary>
		public override bool Matches(SqlSubObject subObjectToMatch)
		{
			SqlReference reference = subObjectToMatch as SqlReference;
			if(reference==null)
				return false;
			if(Formater.Options.IgnoreConstraintNames)
				return (Formater.CaseOptedEqualNames(FKColumns.ColList, reference.FKColumns.ColList) &&
					Formater.CaseOptedEqualNames(RefColumns.ColList, reference.RefColumns.ColList));
			return base.Matches(subObjectToMatch);
		}

        public override bool ScriptCreate(StreamWriter script)
		{
			// Skipping still returns true, so a caller sees the object as handled even though
			// nothing was written.
			if(Formater.Options.IgnoreForeignKeys && !Formater.Options.IgnoreOptions)
				return true;

			script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
            // The IF/BEGIN/END guard is added only when NeedCheckBeforeCreate is true.
            script.Write(ScriptInternal(NeedCheckBeforeCreate));
            if (ExProperties.Count > 0)
                ExProperties.ScriptCreate(script);
            script.Flush();
			return true;
		}

		[XmlSerializable]
		public virtual int RefKeyId
		{
			get { return refKeyId; }
			set { refKeyId = value; }
		}

		/// <summary>
		/// Defaults to -1 until a value is assigned or loaded.
		/// </summary>
		private int refKeyId = -1;

		public override string ExistsStatement
		{
			get 
			{
				// At compatibility 90 or above, or for Azure, the query uses sys.objects with
				// object_id/parent_object_id; otherwise it uses dbo.sysobjects with id/parent_obj.
				// Both qualify the constraint name with FKTable's owner and test that its parent
				// is the referencing table.
				if((int)Formater.Options.ScriptCompatibility >= 90 || IsScriptForAzure)
					return string.Format("EXISTS (SELECT * FROM sys.objects WHERE [object_id]=OBJECT_ID(N{0}) AND [parent_object_id]=OBJECT_ID(N{1}))",
						Formater.SqlQuoted(Formater.BuildQualifiedName(FKTable.Owner, Name)), Formater.SqlQuoted(FKTable.QualifiedName));
				return string.Format("EXISTS (SELECT * FROM dbo.sysobjects WHERE [id]=OBJECT_ID(N{0}) AND [parent_obj]=OBJECT_ID(N{1}))",
					Formater.SqlQuoted(Formater.BuildQualifiedName(FKTable.Owner, Name)), Formater.SqlQuoted(FKTable.QualifiedName));
			}
		}

		public override string CheckBeforeDropStatement
		{
			get
			{
				// The drop guard requires both the referencing table and the constraint to exist.
				if(NeedCheckBeforeDrop)
					return string.Format(CultureInfo.InvariantCulture, "IF ({0}) AND ({1})\r\n",
						FKTable.ExistsStatement, ExistsStatement);
				return string.Empty;
			}
		}

		public override string CheckBeforeCreateStatement
		{
			get
			{
				// The create guard requires the referencing table to exist and the constraint not
				// to.
				if(NeedCheckBeforeCreate)
					return string.Format(CultureInfo.InvariantCulture, "IF ({0}) AND NOT ({1})\r\n",
						FKTable.ExistsStatement, ExistsStatement);
				return string.Empty;
			}
		}

		/// <summary>
		/// Builds ALTER TABLE &lt;fk table&gt; [WITH NOCHECK] ADD [CONSTRAINT name] FOREIGN KEY
		/// (...) REFERENCES &lt;ref table&gt; (...), followed by the optional action and
		/// replication clauses and the delimiter. It returns an empty string when foreign keys are
		/// ignored and IgnoreOptions is off.
		/// </summary>
		internal string ScriptInternal(bool withVerifing)
		{
			if(Formater.Options.IgnoreForeignKeys && !Formater.Options.IgnoreOptions)
				return string.Empty;

			StringBuilder script = new StringBuilder();
			string tabs = string.Empty;

			// The guard checks that both tables exist and, when constraint names count, that the
			// constraint does not. Setting tabs to two Formater.Tab indents every later line
			// inside BEGIN ... END.
			if(withVerifing)
			{
				script.AppendFormat(CultureInfo.InvariantCulture, "IF OBJECT_ID(N{0}) IS NOT NULL\r\n", Formater.SqlQuoted(FKTable.QualifiedName));
				script.AppendFormat(CultureInfo.InvariantCulture, "{0}AND OBJECT_ID(N{1}) IS NOT NULL\r\n", Formater.Tab, Formater.SqlQuoted(RefTable.QualifiedName));
				// With IgnoreConstraintNames set, the NOT EXISTS test is left out unless
				// IgnoreOptions or EnforceSyncingSubobjectsNames is on.
				if(!Formater.Options.IgnoreConstraintNames || Formater.Options.IgnoreOptions || Formater.Options.EnforceSyncingSubobjectsNames)
					script.AppendFormat(CultureInfo.InvariantCulture, "{0}AND NOT {1}\r\n", Formater.Tab, ExistsStatement);

				script.AppendFormat(CultureInfo.InvariantCulture, "BEGIN{0}", Formater.Cr);
				tabs = string.Format(CultureInfo.InvariantCulture, "{0}{1}", Formater.Tab, Formater.Tab);
			}

			script.AppendFormat(CultureInfo.InvariantCulture, "{0}ALTER TABLE {1}\r\n", tabs, FKTable.QualifiedName);
			// WITH NOCHECK appears only for constraints flagged WithNoCheck, and is suppressed
			// when IgnoreWithNoCheck is on without IgnoreOptions.
			if (!Formater.Options.IgnoreWithNoCheck || Formater.Options.IgnoreOptions)
			{
				if(WithNoCheck)
					script.AppendFormat(CultureInfo.InvariantCulture, "{0}\tWITH NOCHECK\r\n", tabs);
			}
			script.AppendFormat(CultureInfo.InvariantCulture, "{0}\tADD ", tabs);

			// Without this clause the statement names no constraint, so SQL Server generates a
			// name. The clause is kept when names are not ignored, when IgnoreOptions is on, or
			// when syncing names is enforced for any ScriptType other than Show.
			if(!Formater.Options.IgnoreConstraintNames || Formater.Options.IgnoreOptions || (Formater.Options.EnforceSyncingSubobjectsNames && Formater.Options.ScriptType != ObjectScriptType.Show))
				script.AppendFormat(CultureInfo.InvariantCulture, "CONSTRAINT {0}\r\n{1}\t", QualifiedName, tabs);

			script.AppendFormat(CultureInfo.InvariantCulture, "FOREIGN KEY ({0}) REFERENCES {1} ({2})", FKColumns.ColList, RefTable.QualifiedName, RefColumns.ColList);
			// At compatibility 90+ or for Azure, every action text is written. From 80 to 89 only
			// CASCADE is written, because types 2 and 3 are skipped. Below 80 no ON clause
			// appears. Example: DeleteCascade true with type 2 gives ON DELETE SET NULL at 90 and
			// nothing at 80.
			if((int)Formater.Options.ScriptCompatibility >= 90 || IsScriptForAzure)
			{
				if(!Formater.Options.IgnoreForeignKeysActions || Formater.Options.IgnoreOptions)
				{
					if(DeleteCascade)
						script.AppendFormat(CultureInfo.InvariantCulture, "\r\n{0}\tON DELETE {1}", tabs, DeleteActionText);
				}
				if(!Formater.Options.IgnoreForeignKeysActions || Formater.Options.IgnoreOptions)
				{
					if(UpdateCascade)
						script.AppendFormat(CultureInfo.InvariantCulture, "\r\n{0}\tON UPDATE {1}", tabs, UpdateActionText);
				}
			}
			else if((int)Formater.Options.ScriptCompatibility >= 80)
			{
				if(!Formater.Options.IgnoreForeignKeysActions || Formater.Options.IgnoreOptions)
				{
					if(DeleteCascade && (DeleteActionType != 2 && DeleteActionType != 3))
						script.AppendFormat(CultureInfo.InvariantCulture, "\r\n{0}\tON DELETE {1}", tabs, DeleteActionText);
				}
				if(!Formater.Options.IgnoreForeignKeysActions || Formater.Options.IgnoreOptions)
				{
					if(UpdateCascade && (UpdateActionType != 2 && UpdateActionType != 3))
						script.AppendFormat(CultureInfo.InvariantCulture, "\r\n{0}\tON UPDATE {1}", tabs, UpdateActionText);
				}
			}
			// NOT FOR REPLICATION is left out for Azure V11 targets even when the constraint is
			// flagged.
			if(!Formater.Options.IgnoreNotForReplication || Formater.Options.IgnoreOptions)
			{
				if(NotForReplication && !IsScriptForAzureV11)
					script.AppendFormat(CultureInfo.InvariantCulture, "\r\n{0}\tNOT FOR REPLICATION", tabs);
			}
			
			if(withVerifing)
				script.Append("\r\nEND");

			// The delimiter follows END, so a guarded statement ends with END and then the
			// delimiter.
			script.Append(Formater.Delimiter);
			
			return script.ToString();
		}

		/// <summary>
		/// Writes ALTER TABLE &lt;fk table&gt; followed by NOCHECK CONSTRAINT when IsDisabled is
		/// true, or CHECK CONSTRAINT otherwise. The output starts with Formater.Cr and the caller's
		/// tab prefix and is empty when the enabled state is ignored.
		/// </summary>
		public override string ScriptDisableState(string tab)
		{
			if(Formater.Options.IgnoreEnabledState && !Formater.Options.IgnoreOptions)
				return string.Empty;

			StringBuilder script = new StringBuilder();
			script.AppendFormat(CultureInfo.InvariantCulture, "{0}{1}ALTER TABLE {2}\r\n", Formater.Cr, tab, FKTable.QualifiedName);
			script.AppendFormat(CultureInfo.InvariantCulture, "{0}\t{1} CONSTRAINT {2}\r\n", tab, IsDisabled ? "NOCHECK" : "CHECK", QualifiedName);
			return script.ToString();
		}

        public override bool ScriptDrop(StreamWriter script)
		{
			if(Formater.Options.IgnoreForeignKeys && !Formater.Options.IgnoreOptions)
					return true;

			script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));
            // The base-class check is written before the ALTER TABLE so that any guard precedes
            // the drop statement.
            ScriptCheckBeforeDrop(script);
			// StreamWriter's composite-format overload substitutes {0} with the referencing table
			// and {1} with the constraint name.
			script.Write("ALTER TABLE {0} DROP CONSTRAINT {1}", FKTable.QualifiedName, QualifiedName);
			script.Write(Formater.Delimiter);
            script.Flush();
			return true;
		}

		protected override string DropAllScriptTemplate
		{
			get
			{ 
				if(Formater.Options.IgnoreForeignKeys)
					return string.Empty;

				return @"  EXEC sp_executesql N'
  DECLARE @sql nvarchar(4000)
  DECLARE CRFK CURSOR LOCAL FAST_FORWARD READ_ONLY FOR
       SELECT ''ALTER TABLE ''+QUOTENAME(USER_NAME(OBJECTPROPERTY(fkeyid,''OwnerId'')))+''.''+QUOTENAME(OBJECT_NAME(fkeyid))+'' DROP CONSTRAINT ''+QUOTENAME(OBJECT_NAME(constid))
       FROM dbo.sysreferences
       WHERE rkeyid=OBJECT_ID(@table)
  OPEN CRFK
  FETCH CRFK INTO @sql
  WHILE @@FETCH_STATUS=0
  BEGIN 
      EXEC sp_executesql @sql
      FETCH CRFK INTO @sql
  END
  CLOSE CRFK DEALLOCATE CRFK',N'@table nvarchar(261)',N";
			}
		}
	}
}
