/*
 * Extends the primary key constraint with SQL Server 2005 features: included columns read from
 * XML, row and page lock flags, and a partition column that changes the ON clause. The constructor
 * hooks AddToIncludedColumns onto the included-columns collection. Each element read from XML is
 * therefore built, given the formatter and added through AddIncludedColumn. FileGroupStatement and
 * ScriptOptions read the formatter's options, so Formater must be set before either is used.
 */
using System;
using System.Xml;
using System.Text;
using SelsaRen.Common;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Summary description for Sql2005PrimaryKey.
	/// </summary>
	public class Sql2005PrimaryKey : SqlPrimaryKey, ISql2005IndexedConstraint
	{
		#region fields

		/// <summary>
		/// Keyed by ColumnId. AddIncludedColumn keeps only the first column with a given id.
		/// </summary>
		private ColumnsCollection includedColumns = new ColumnsCollection();

		#endregion
		
		#region construction		
		[XmlSerializable]
		public string PartitionColumn
		{
			get { return partitionColumn; }		
			set { partitionColumn = value; }		    
		}
		
		public Sql2005PrimaryKey() 
		{	
			this.IncludedColumns.OnAddToCollection2 +=new OnAddToCollectionDelegate2(AddToIncludedColumns);
		}
		#endregion

		#region properties and methods		
		[XmlSerializableMember("IncludedColumns")]
		public ColumnsCollection IncludedColumns
		{
			get { return includedColumns; }			
		}

		internal override SqlIndexColumn CreateIndexColumn()
		{
			return new Sql2005IndexColumn();
		}

		/// <summary>
		/// Reuses the passed object when it is already a Sql2005IndexColumn, otherwise it creates
		/// one. The formatter is assigned before FromXml so reading can use it. A column whose id
		/// is already present is still returned but is not added.
		/// </summary>
		public virtual object AddToIncludedColumns(object objectToAdd, XmlReader xmlReader)
		{			
			Sql2005IndexColumn col = objectToAdd as Sql2005IndexColumn ?? new Sql2005IndexColumn();
			
			
			col.Formater = this.Formater;
			col.FromXml(xmlReader);			
			AddIncludedColumn(col);			
			return col;	
		}

		public string IncludedColList
		{
			get { return this.includedColumns.NamesListWithBrackets; }
		}

		internal void AddIncludedColumn(SqlIndexColumn column) 
		{
			if((!this.IncludedColumns.Contains(column.ColumnId)))
			{
				this.IncludedColumns.Add(column.ColumnId, column);
			}

		}
	
		[XmlSerializable]
		public bool AllowRowLocks
		{
			get { return allowRowLocks; }
			set { allowRowLocks = value; }
		}

		[XmlSerializable]
		public bool AllowPageLocks
		{
			get { return allowPageLocks; }
			set { allowPageLocks = value; }
		}

		public override string FileGroupStatement
		{
			get
			{
				// With a partition column, Azure output gets no ON target. Compatibility below
				// 2005 or an empty FileGroupName falls back to [PRIMARY]. Otherwise FileGroupName
				// and PartitionColumn, each square-quoted, form 'name (column)'. Without a
				// partition column, the base statement is used.
				if(this.PartitionColumn.Length > 0)
				{
					if(this.IsScriptForAzure) 
					{
						return string.Empty;
					}
					else if(this.Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005 ||
					        (string.IsNullOrEmpty(this.FileGroupName)))
						return "[PRIMARY]";
					else
						return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} ({1})",
							this.Formater.SquareQuoted(this.FileGroupName), this.Formater.SquareQuoted(PartitionColumn));
				}
				else
					return base.FileGroupStatement;
			}
			
		}


		#region script generation

		protected override string ScriptOptions()
		{
			StringBuilder options = new StringBuilder();

			// Every option starts with ', ' so the caller can join them. IgnoreOptions forces
			// options out even when the matching Ignore flag is set. PAD_INDEX is left out for
			// Azure V11.
			if(!this.Formater.Options.IgnoreSecondaryAttributes || this.Formater.Options.IgnoreOptions)
			{
				if(this.IsPadIndex && !this.IsScriptForAzureV11)
					options.Append(", PAD_INDEX = ON");
			}
			if(!this.Formater.Options.IgnoreSecondaryAttributes || this.Formater.Options.IgnoreOptions)
			{
				if(this.IgnoreDupKeys)
				{
					options.Append(", IGNORE_DUP_KEY = ON");
				}
				if(this.NoRecompute)
				{
					options.Append(", STATISTICS_NORECOMPUTE = ON");
				}
			}
			if(!this.Formater.Options.IgnoreIndexLock || this.Formater.Options.IgnoreOptions)
			{
				// Lock options are written only when a lock is turned off, since the fields below
				// default to true. They are never written for Azure V11.
				if(!this.AllowRowLocks && !this.IsScriptForAzureV11)
					options.Append(", ALLOW_ROW_LOCKS = OFF");
				if(!this.AllowPageLocks && !this.IsScriptForAzureV11)
					options.Append(", ALLOW_PAGE_LOCKS = OFF");
			}

			return options.ToString();
		}

		#endregion
		#endregion

		#region fields

		private bool allowRowLocks = true;
		private bool allowPageLocks = true;
		private string partitionColumn = string.Empty;

		#endregion

	}
}
