/*
 * Gives the unique constraint SQL Server 2005 additions: included columns, lock flags, and a
 * partition column that reshapes the ON clause in FileGroupStatement. The included columns are
 * filled from XML through the AddToIncludedColumns callback wired in the constructor. Both lock
 * flags start as false.
 */
using System;
using System.Xml;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Summary description for Sql2005Unique.
	/// </summary>
	public class Sql2005Unique : SqlUnique, ISql2005IndexedConstraint
	{
		#region fields
		private bool allowRowLocks= false;
		private bool allowPageLocks = false;
		private string partitionColumn = string.Empty;
		
		/// <summary>
		/// Keyed by ColumnId. AddIncludedColumn skips a column whose id is already present.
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

		public Sql2005Unique() 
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


		public string IncludedColList
		{
			get { return this.includedColumns.NamesListWithBrackets; }
		}

		internal override SqlIndexColumn CreateIndexColumn()
		{
			return new Sql2005IndexColumn();
		}

		public virtual object AddToIncludedColumns(object objectToAdd, XmlReader xmlReader)
		{
			
			// Reuses a Sql2005IndexColumn passed in or makes a new one, then sets its formatter
			// before FromXml and adds it. A duplicate id is returned but not stored.
			Sql2005IndexColumn col = objectToAdd as Sql2005IndexColumn ?? new Sql2005IndexColumn();
			
			
			col.Formater = this.Formater;
			col.FromXml(xmlReader);			
			AddIncludedColumn(col);			
			return col;	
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
				// Azure output gets no ON target. Compatibility below 2005 or an empty
				// FileGroupName gives [PRIMARY]. Otherwise FileGroupName and PartitionColumn are
				// square-quoted and joined as 'name (column)'.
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
		#endregion
	}
}
