/*
 * Scripts an ordinary table or view index as CREATE [UNIQUE] CLUSTERED|NONCLUSTERED INDEX with its
 * WITH options and filegroup, followed by an ALTER INDEX ... DISABLE when the index is disabled,
 * and scripts its drop as DROP INDEX table.index. Each step is controlled by Formater.Options, and
 * IgnoreOptions overrides the separate Ignore flags.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace SelsaRen.Common.Scripting
{
	public class SqlIndex : SqlIndexedConstraint
	{
		public const string CLASS_NAME = "Index";

		public override string ObjectClassName
		{
			get { return CLASS_NAME; }
		}

		public override bool ScriptCreate(StreamWriter script)
		{
			if (Formater.Options.IgnoreIndexes && !Formater.Options.IgnoreOptions)
				return true;
			if (!IsCompatible(Formater.Options.ScriptCompatibility))
				return true;
			// System unique indexes on graph node or edge tables, recognised by the
			// GRAPH_UNIQUE_INDEX_ name prefix, are skipped.
			if (Parent is Sql2017Table)
			{
				Sql2017Table table = Parent as Sql2017Table;
				if (table.IsNode || table.IsEdge)
				{
					if (Name.StartsWith("GRAPH_UNIQUE_INDEX_"))
						return true;
				}
			}

			script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
			string idxName = QualifiedName;
			// In Show mode with index names ignored, a name is made up from the columns. Example:
			// columns A, B, C give "idx_A_" followed by the SimpleHashOf value of "BC".
			if (Formater.Options.IgnoreIndexesName && !Formater.Options.IgnoreOptions && Formater.Options.ScriptType == ObjectScriptType.Show)
			{
				StringBuilder temp = new StringBuilder();
				string firstCol = string.Empty;
				for (int i = 0; i < Columns.Count; i++)
				{
					SqlIndexColumn column = Columns[i] as SqlIndexColumn;
					if (column != null)
					{
						if (i != 0)
							temp.Append(column.Name);
						else
							firstCol = column.Name;
					}
				}
				idxName = string.Format(CultureInfo.InvariantCulture, "idx_{0}_{1}", firstCol, Formater.SimpleHashOf(temp.ToString()));

			}
			// For indexes on views, SET ANSI_PADDING ON is written before the create, unless the
			// delimiter is blank or ANSI padding is ignored.
			if (!Formater.Options.UseBlankDelimiter && Parent.ObjectClass == SqlObjClass.View && !Formater.Options.IgnoreAnsiPadding)
				script.Write("SET ANSI_PADDING ON{0}", Formater.Go);
			ScriptCheckBeforeCreate(script);

			script.Write("CREATE ");
			if (IsUnique)
				script.Write("UNIQUE ");
			if (IsClustered)
				script.Write("CLUSTERED ");
			else
				script.Write("NONCLUSTERED ");
			script.Write("INDEX {0}{4}{3}ON {1} ({2})", idxName, Parent.QualifiedName, ColList, Formater.Tab, Formater.Cr);

			// Each option is added with a leading ", ". Remove(0, 1) drops only the first comma.
			// Example: PAD_INDEX with FillFactor 80 becomes " PAD_INDEX, FILLFACTOR = 80". A
			// FillFactor of 0 writes no option.
			StringBuilder options = new StringBuilder();
			if (!Formater.Options.IgnoreSecondaryAttributes || Formater.Options.IgnoreOptions)
				if (IsPadIndex && !IsScriptForAzureV11)
					options.Append(", PAD_INDEX");
			if (!Formater.Options.IgnoreFillfactor || Formater.Options.IgnoreOptions)
				if (FillFactor != 0 && !IsScriptForAzureV11)
					options.AppendFormat(", FILLFACTOR = {0}", FillFactor);
			if (!Formater.Options.IgnoreSecondaryAttributes || Formater.Options.IgnoreOptions)
			{
				if (IgnoreDupKeys)
					options.Append(", IGNORE_DUP_KEY");
				if (NoRecompute)
					options.Append(", STATISTICS_NORECOMPUTE");
			}
			if (options.Length > 0)
			{
				options.Remove(0, 1);
				script.Write(string.Format(CultureInfo.InvariantCulture, "\r\n{0}WITH {1}", Formater.Tab, options));
			}

			if (!Formater.Options.IgnoreFileGroups || Formater.Options.IgnoreOptions)
				if (!string.IsNullOrEmpty(FileGroupName))
					script.Write(string.Format(CultureInfo.InvariantCulture, "\r\n{0}ON {1}", Formater.Tab, FileGroupStatement));

			script.Write(Formater.Delimiter);

			// The disable statement uses QualifiedName, not the made-up idxName.
			if (IsDisabled)
			{
				script.Write(string.Format(CultureInfo.InvariantCulture, "ALTER INDEX {0} ON {1} DISABLE", QualifiedName, Parent.QualifiedName));
				script.Write(Formater.Delimiter);
			}
			if (ExProperties.Count > 0)
				ExProperties.ScriptCreate(script);
			script.Flush();
		    return true;
		}

		public override bool ScriptDrop(StreamWriter script)
		{
			if (Formater.Options.IgnoreIndexes && !Formater.Options.IgnoreOptions)
				return true;
			script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));
			ScriptCheckBeforeDrop(script);
			script.Write("DROP INDEX {0}.{1}", Parent.QualifiedName, QualifiedName);
			script.Write(Formater.Delimiter);
			script.Flush();
		    return true;
		}

		protected override string DropAllScriptTemplate
		{
			get
			{
				if (Formater.Options.IgnoreIndexes)
					return string.Empty;
                return "  EXEC sp_executesql N'\r\n  DECLARE @sql nvarchar(4000)\r\n  DECLARE CRIDX CURSOR LOCAL FAST_FORWARD READ_ONLY FOR\r\n       SELECT ''DROP INDEX ''+@table+''.''+QUOTENAME(i.name)\r\n       FROM dbo.sysindexes i\r\n       WHERE i.id=OBJECT_ID(@table)\r\n       AND i.indid NOT IN (0,255)\r\n       AND INDEXPROPERTY(i.id, i.name, ''IsHypothetical'')=0\r\n       AND INDEXPROPERTY(i.id, i.name, ''IsStatistics'')=0\r\n       AND INDEXPROPERTY(i.id, i.name, ''IsAutoStatistics'')=0\r\n       AND i.status&2048=0 AND i.status&4096=0\r\n  OPEN CRIDX\r\n  FETCH CRIDX INTO @sql\r\n  WHILE @@FETCH_STATUS=0\r\n  BEGIN \r\n      EXEC sp_executesql @sql\r\n      FETCH CRIDX INTO @sql\r\n  END\r\n  CLOSE CRIDX DEALLOCATE CRIDX',N'@table nvarchar(261)',N";			
			}
		}
		
		/// <summary>
		/// Returns empty here; subclasses can override it to supply a compression option.
		/// </summary>
		internal virtual string DataCompressionOption()
		{
			return string.Empty;
		}
	}
}
