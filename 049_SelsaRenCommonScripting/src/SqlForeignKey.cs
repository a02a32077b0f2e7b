/*
 * Holds one foreign key of a table (its referencing columns, the referenced table and columns, and
 * the ON DELETE / ON UPDATE settings) and writes it as T-SQL. ScriptCreate writes a summary, then
 * ScriptInternal builds the ALTER TABLE ... ADD FOREIGN KEY statement, which may be wrapped in an
 * IF OBJECT_ID guard, then any extended properties. Almost every clause depends on a
 * Formater.Options flag, and IgnoreOptions overrides the separate Ignore flags so the clause is
 * written anyway. The two column collections are filled either through AddFKColumn/AddRefColumn
 * or, while reading XML, through the handlers that the constructor attaches to their
 * OnAddToCollection2 events.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace SelsaRen.Common.Scripting
{
	public class SqlForeignKey : SqlConstraint
	{
		public const string CLASS_NAME = "Foreign Key";
		/// <summary>
		/// Columns of the owning table, keyed by KeyNo; their ColList is matched by position with
		/// RefColumns.ColList in the FOREIGN KEY clause.
		/// </summary>
		private readonly ColumnsCollection fkColumns = new ColumnsCollection();
		private readonly ColumnsCollection refColumns = new ColumnsCollection();
		/// <summary>
		/// Linked referenced table; while it is null, RefTableId returns the stored refTableId, so
		/// an id read from XML is kept until the table is linked.
		/// </summary>
		private ISqlObject refTable;
		private int refTableId;
		private bool deleteCascade;
		/// <summary>
		/// Action code read by DeleteActionText: 2 gives SET NULL, 3 gives SET DEFAULT, and any
		/// other value gives CASCADE. It only has an effect when DeleteCascade is true.
		/// </summary>
		private int deleteActionType;
		private bool updateCascade;
		private int updateActionType;
		private int refKeyId = -1;

		/// <summary>
		/// Attaches the XML handlers to both collections, so that each deserialized column goes
		/// through AddToFKColumns or AddToRefColumns and receives this key's Formater.
		/// </summary>
		public SqlForeignKey()
		{
			FKColumns.OnAddToCollection2 += AddToFKColumns;
			RefColumns.OnAddToCollection2 += AddToRefColumns;
		}

		public ISqlObject FKTable
		{
			get { return Parent; }
		}

        [XmlSerializableMember("FKColumns")]        
        public ColumnsCollection FKColumns
		{
			get { return fkColumns; }
		}

		public ISqlObject RefTable
		{
			get { return refTable; }
			set { refTable = value; }
		}

        [XmlSerializable]        
        public int RefTableId
		{
			get
			{
				if (RefTable != null)
					return RefTable.Id;
				else
					return refTableId;				
			}
			set { refTableId = value; }
		}

        [XmlSerializableMember("RefColumns")]        
		public ColumnsCollection RefColumns
		{
			get { return refColumns; }
		}

		/// <summary>
		/// Does nothing if a column with the same keyNo is already present, so the first name given
		/// for a key number is the one kept.
		/// </summary>
		public void AddFKColumn(int keyNo, string name)
		{
			if (!FKColumns.Contains(keyNo))
				FKColumns.Add(keyNo, new SqlReferenceColumn(keyNo, name, Formater));
		}

		public void RemoveFKColumn(SqlReferenceColumn column)
		{
			FKColumns.Remove(column.KeyNo);
		}

		/// <summary>
		/// Reuses the passed object if it is a SqlReferenceColumn and creates one otherwise.
		/// Formater is set before FromXml, and the column is then stored under the KeyNo it read.
		/// There is no Contains check here, unlike in AddFKColumn.
		/// </summary>
		public object AddToFKColumns(object objectToAdd, XmlReader xmlReader)
		{
			SqlReferenceColumn referenceColumn = objectToAdd as SqlReferenceColumn;
			if (referenceColumn == null)
				referenceColumn = new SqlReferenceColumn();
			referenceColumn.Formater = Formater;
			referenceColumn.FromXml(xmlReader);

			FKColumns.Add(referenceColumn.KeyNo, referenceColumn);
			return referenceColumn;
		}

		public object AddToRefColumns(object objectToAdd, XmlReader xmlReader)
		{
			SqlReferenceColumn referenceColumn = objectToAdd as SqlReferenceColumn;
			if (referenceColumn == null)
				referenceColumn = new SqlReferenceColumn();
			referenceColumn.Formater = Formater;
			referenceColumn.FromXml(xmlReader);

			RefColumns.Add(referenceColumn.KeyNo, referenceColumn);
			return referenceColumn;
		}

		public void AddRefColumn(int keyNo, string name)
		{
			if (!RefColumns.Contains(keyNo))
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
		/// Example: DeleteActionType 2 gives "SET NULL" at Sql2005 or later. When scripting for SQL
		/// Server below Sql2005 it gives "CASCADE", because the first test returns before the
		/// switch. UpdateActionText uses the same mapping.
		/// </summary>
		public string DeleteActionText
		{
			get
			{
				if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005 && IsScriptForSQLServer)
					return "CASCADE";
				switch (DeleteActionType)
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

		public string UpdateActionText
		{
			get
			{
				if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005 && IsScriptForSQLServer)
					return "CASCADE";
				switch (UpdateActionType)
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
		/// Returns true even when foreign keys are ignored and nothing is written.
		/// NeedCheckBeforeCreate decides whether ScriptInternal wraps the statement in the
		/// existence guard.
		/// </summary>
		public override bool ScriptCreate(StreamWriter script)
		{
			if (Formater.Options.IgnoreForeignKeys && !Formater.Options.IgnoreOptions)
				return true;
			script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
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
		/// When IgnoreConstraintNames is set, two keys match if both of their column lists compare
		/// equal under the formatter's case rules, whatever their names; otherwise base.Matches
		/// decides. An object of any other type never matches.
		/// </summary>
		public override bool Matches(SqlSubObject subObjectToMatch)
		{
			SqlForeignKey fk = subObjectToMatch as SqlForeignKey;

			if (fk == null)
				return false;

			if (Formater.Options.IgnoreConstraintNames)
				return Formater.CaseOptedEqualNames(FKColumns.ColList, fk.FKColumns.ColList) &&
            	       Formater.CaseOptedEqualNames(RefColumns.ColList, fk.RefColumns.ColList);
			
			return base.Matches(subObjectToMatch);
		}

		/// <summary>
		/// Returns the whole statement ending with Formater.Delimiter. When withVerifing is true,
		/// the statement runs inside IF ... BEGIN ... END only if both tables exist and, when names
		/// count, ExistsStatement is false; the body is then indented by two Formater.Tab.
		/// </summary>
		internal string ScriptInternal(bool withVerifing)
		{
			if (Formater.Options.IgnoreForeignKeys && !Formater.Options.IgnoreOptions)
				return string.Empty;
			StringBuilder sb = new StringBuilder();
			string tab = string.Empty;

			if (withVerifing)
			{
				sb.AppendFormat("IF OBJECT_ID(N{0}) IS NOT NULL\r\n", Formater.SqlQuoted(FKTable.QualifiedName));
				sb.AppendFormat("{0}AND OBJECT_ID(N{1}) IS NOT NULL\r\n", Formater.Tab, Formater.SqlQuoted(RefTable.QualifiedName));
				if (!Formater.Options.IgnoreConstraintNames || Formater.Options.IgnoreOptions || Formater.Options.EnforceSyncingSubobjectsNames)
					sb.AppendFormat("{0}AND NOT {1}\r\n", Formater.Tab, ExistsStatement);
				sb.AppendFormat("BEGIN{0}", Formater.Cr);
				tab = string.Format(CultureInfo.InvariantCulture, "{0}{1}", Formater.Tab, Formater.Tab);
			}

			sb.AppendFormat("{0}ALTER TABLE {1}\r\n", tab, FKTable.QualifiedName);
			// && binds before ||, so WITH NOCHECK is written only when WithNoCheck is true and
			// IgnoreWithNoCheck is not in effect (it is off, or IgnoreOptions is on). Every other
			// case gets WITH CHECK.
			if (Formater.Options.IgnoreWithNoCheck && !Formater.Options.IgnoreOptions || !WithNoCheck)
				sb.AppendFormat("{0}\tWITH CHECK\r\n", tab);
			else
				sb.AppendFormat("{0}\tWITH NOCHECK\r\n", tab);

			// The name is also written under EnforceSyncingSubobjectsNames, except for the Show
			// script type; when no name is written, SQL Server generates one.
			sb.AppendFormat("{0}\tADD ", tab);
			// write constraint name by default
			if (!Formater.Options.IgnoreConstraintNames || 
				Formater.Options.IgnoreOptions ||
				Formater.Options.EnforceSyncingSubobjectsNames && Formater.Options.ScriptType != ObjectScriptType.Show)
				sb.AppendFormat("CONSTRAINT {0}\r\n{1}\t", QualifiedName, tab);
			sb.AppendFormat("FOREIGN KEY ({0}) REFERENCES {1} ({2})", FKColumns.ColList, RefTable.QualifiedName, RefColumns.ColList);
			// From Sql2005 on, or for Azure, every action code is written. Example: DeleteCascade
			// true with DeleteActionType 3 gives "ON DELETE SET DEFAULT".
			if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005 || IsScriptForAzure)
			{
				if (!Formater.Options.IgnoreForeignKeysActions || Formater.Options.IgnoreOptions)
					if (DeleteCascade)
						sb.AppendFormat("\r\n{0}\tON DELETE {1}", tab, DeleteActionText);
				if (!Formater.Options.IgnoreForeignKeysActions || Formater.Options.IgnoreOptions)
					if (UpdateCascade)
						sb.AppendFormat("\r\n{0}\tON UPDATE {1}", tab, UpdateActionText);
			} else if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2000)
			{
				// At the Sql2000 level only plain CASCADE is written: a key with DeleteActionType
				// 2 or 3 gets no ON DELETE clause at all. Below Sql2000 neither clause is written.
				if (!Formater.Options.IgnoreForeignKeysActions || Formater.Options.IgnoreOptions)
					if (DeleteCascade && DeleteActionType != 2 && DeleteActionType != 3)
						sb.AppendFormat("\r\n{0}\tON DELETE {1}", tab, DeleteActionText);
				if (!Formater.Options.IgnoreForeignKeysActions || Formater.Options.IgnoreOptions)
					if (UpdateCascade && UpdateActionType != 2 && UpdateActionType != 3)
						sb.AppendFormat("\r\n{0}\tON UPDATE {1}", tab, UpdateActionText);
			}

			// Not written for Azure V11 targets, even when NotForReplication is set.
			if (!Formater.Options.IgnoreNotForReplication || Formater.Options.IgnoreOptions)
				if (NotForReplication && !IsScriptForAzureV11)
					sb.AppendFormat("\r\n{0}\tNOT FOR REPLICATION", tab);

			// A disabled key always requests its state, and an enabled one does so unless enabled
			// state is ignored. ScriptDisableState still returns empty while IgnoreEnabledState is
			// on without IgnoreOptions, so in that case nothing is appended even for a disabled
			// key.
			if (IsDisabled || !IsDisabled && !Formater.Options.IgnoreEnabledState || Formater.Options.IgnoreOptions)
				sb.Append(ScriptDisableState(tab));

			if (withVerifing)
				sb.Append("\r\nEND");
			
			sb.Append(Formater.Delimiter);
			return sb.ToString();			
		}

		/// <summary>
		/// Writes a separate ALTER TABLE ... NOCHECK CONSTRAINT statement (disabled) or CHECK
		/// CONSTRAINT statement (enabled). It begins with Formater.Cr so that it starts on a new
		/// line after the ADD clause.
		/// </summary>
		public override string ScriptDisableState(string tab)
		{
			if (Formater.Options.IgnoreEnabledState && !Formater.Options.IgnoreOptions)
				return string.Empty;
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("{0}{1}ALTER TABLE {2}\r\n", Formater.Cr, tab, FKTable.QualifiedName);
			sb.AppendFormat("{0}\t{1} CONSTRAINT {2}\r\n", tab, IsDisabled ? "NOCHECK" : "CHECK", QualifiedName);
			return sb.ToString();
		}

		protected override  string DropAllScriptTemplate
		{
			get
			{
				if (Formater.Options.IgnoreForeignKeys)
					return string.Empty;
                return "  EXEC sp_executesql N'\r\n  DECLARE @sql nvarchar(4000)\r\n  DECLARE CRFK CURSOR LOCAL FAST_FORWARD READ_ONLY FOR\r\n       SELECT ''ALTER TABLE ''+@table+'' DROP CONSTRAINT ''+QUOTENAME(OBJECT_NAME(constid))\r\n       FROM dbo.sysreferences\r\n       WHERE fkeyid=OBJECT_ID(@table)\r\n  OPEN CRFK\r\n  FETCH CRFK INTO @sql\r\n  WHILE @@FETCH_STATUS=0\r\n  BEGIN \r\n      EXEC sp_executesql @sql\r\n      FETCH CRFK INTO @sql\r\n  END\r\n  CLOSE CRFK DEALLOCATE CRFK',N'@table nvarchar(261)',N";            
			}
		}
	}
}
