/*
 * Models a statistics object on a table or view and writes CREATE STATISTICS and DROP STATISTICS
 * text. Columns come from XML through AddToColumns or from the AddColumn overloads, all keyed by
 * KeyNo. The string-returning ScriptCreate builds the statement, adding a filter and a WITH option
 * list when the target compatibility allows. It reads the filter and the incremental flag from
 * Sql2008Statistics and Sql2014Statistics instances and checks whether the parent is a
 * memory-optimized Sql2014Table. ScriptAlter writes nothing and reports success.
 */
namespace SelsaRen.Common.Scripting
{
	using System.IO;
	using System.Text;
	using System.Xml;

	public class SqlStatistics : SqlIndexedConstraint
	{
		public new const string CLASS_NAME = "Statistics";

		public override object AddToColumns(object objectToAdd, XmlReader xmlReader)
		{
			// CreatelReferenceColumn is virtual, so derived classes can supply their own column
			// type. Unlike SqlReference, this sets Formater before reading the XML.
			SqlReferenceColumn statisticsColumn = objectToAdd as SqlReferenceColumn??CreatelReferenceColumn();

			statisticsColumn.Formater = Formater;
			statisticsColumn.FromXml(xmlReader);
			Columns.Add(statisticsColumn.KeyNo, statisticsColumn);
			return statisticsColumn;
		}

		internal virtual SqlReferenceColumn CreatelReferenceColumn()
		{
			return new SqlReferenceColumn();
		}

		public void AddColumn(SqlReferenceColumn column)
		{
			Columns.Add(column.KeyNo, column);
		}

		public void AddColumn(int columnOrdinal, string columnName)
		{
			// No Contains check is made here, unlike SqlReference.AddFKColumn; duplicate handling
			// is left to the collection's Add.
			Columns.Add(columnOrdinal, new SqlReferenceColumn(columnOrdinal, columnName, Formater));
		}

		public void RemoveColumn(SqlReferenceColumn column)
		{
			Columns.Remove(column.KeyNo);
		}

		public override string ObjectClassName
		{
			get { return CLASS_NAME; }
		}

		public override bool ScriptCreate(StreamWriter script)
		{
			script.Write(ScriptCreate(Formater.Options.ScriptType));

            if (ExProperties.Count > 0)
                ExProperties.ScriptCreate(script);
            script.Flush();
			return true;
		}

		public override bool ScriptAlter(object anotherObject, StreamWriter script)
		{
			// Returns true without writing, so an altered statistics object produces no script.
			return true;
		}

		public override bool ScriptDrop(StreamWriter script)
		{
			script.Write(ScriptDrop());
			script.Flush();
			return true;
		}

		internal string ScriptDrop()
		{
			// Ignored statistics produce an empty string unless IgnoreOptions is on.
			if(Formater.Options.IgnoreStatistics && !Formater.Options.IgnoreOptions)
				return string.Empty;

			StringBuilder script = new StringBuilder();
			Formater.ProcessSummary(ScriptActionType.Drop, this);
			script.Append(CheckBeforeDropStatement);
			script.AppendFormat("DROP STATISTICS {0}.{1}{2}", Parent.QualifiedName, Formater.SquareQuoted(Name), Formater.Delimiter);

			return script.ToString();
		}

		internal string ScriptCreate(ObjectScriptType scriptType)
		{
			if(Formater.Options.IgnoreStatistics && !Formater.Options.IgnoreOptions)
				return string.Empty;

			StringBuilder script = new StringBuilder();

			// With no columns nothing at all is written, not even the summary.
			if(Columns.Count > 0)
			{
				// For a view parent, SET ANSI_PADDING ON and Formater.Go are written first, unless
				// a blank delimiter is used or ANSI padding is ignored.
				if(!Formater.Options.UseBlankDelimiter && Parent.ObjectClass==SqlObjClass.View && !Formater.Options.IgnoreAnsiPadding)
					script.AppendFormat("SET ANSI_PADDING ON{0}", Formater.Go);

				script.Append(Formater.ProcessSummary(ScriptActionType.Create, this));
				script.Append(CheckBeforeCreateStatement);

				script.AppendFormat("CREATE STATISTICS {0}\r\n{1}ON {2} ({3})", 
					Formater.SquareQuoted(Name),
					Formater.Tab,
					Parent.QualifiedName,
					Columns.ColList);

				// Filtered statistics need compatibility 100 or more, or an Azure target.
				if((int)Formater.Options.ScriptCompatibility>=100 || IsScriptForAzure)
				{
					Sql2008Statistics sql2008stat = this as Sql2008Statistics;
					if(sql2008stat!=null && !string.IsNullOrEmpty(sql2008stat.FilterDefinition))
						script.AppendFormat("{0}{1}WHERE ({2})", Formater.Cr, Formater.Tab, sql2008stat.FilterDefinition);
				}

				// Builds a comma-separated option list. Example: NoRecompute, compatibility 120,
				// an incremental Sql2014Statistics and a memory-optimized parent give WITH
				// NORECOMPUTE, INCREMENTAL=ON, FULLSCAN. Below 120 only NORECOMPUTE can appear.
				string setOption = "";
				if(NoRecompute)
					setOption = "NORECOMPUTE";

				if((int)Formater.Options.ScriptCompatibility>=120)
				{
					Sql2014Statistics sql2014stat = this as Sql2014Statistics;
					if(sql2014stat!=null && sql2014stat.IsIncremental)
					{
						if(!string.IsNullOrEmpty(setOption))
							setOption+=", ";
						setOption+="INCREMENTAL=ON";
					}
					
					if(Parent is Sql2014Table && (Parent as Sql2014Table).IsMemoryOptimized)
					{
						if(!string.IsNullOrEmpty(setOption))
							setOption+=", ";
						setOption+="FULLSCAN";
					}
				}


				if(!string.IsNullOrEmpty(setOption))
					script.AppendFormat("{0}{1}WITH {2}", Formater.Cr, Formater.Tab, setOption);

				script.Append(Formater.Delimiter);
			}
			return script.ToString();
		}

		public override string ExistsStatement
		{
			get
			{
				// At compatibility 90+ or for Azure, the query uses sys.stats and requires
				// indexproperty IsStatistics = 1. Otherwise it uses dbo.sysindexes rows with
				// status bit 64 set, excluding status values that occur on any row with bit
				// 8388608 set.
				if((int)Formater.Options.ScriptCompatibility >= 90 || IsScriptForAzure)
					return string.Format("EXISTS (SELECT * FROM sys.stats WHERE [name]=N{0} AND [object_id]=OBJECT_ID(N{1}) AND indexproperty([object_id], [name],'IsStatistics') = 1)",
						Formater.SqlQuoted(Name), Formater.SqlQuoted(Parent.QualifiedName));

				return string.Format("EXISTS (SELECT * FROM dbo.sysindexes WHERE [name]=N{0} AND [id]=OBJECT_ID(N{1}) AND (([status] & 64) > 0) "
					+"AND [status] NOT IN (SELECT [status] FROM dbo.sysindexes WHERE ([status] & 8388608) > 0))",
					Formater.SqlQuoted(Name), Formater.SqlQuoted(Parent.QualifiedName));
			}
		}

		// constructors
		public SqlStatistics():base(){}
	}
}
