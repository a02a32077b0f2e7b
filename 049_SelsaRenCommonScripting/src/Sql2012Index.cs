using System;
using System.Xml.Serialization;
using System.Globalization;
using System.Text;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// This class represents an SQL Index object in an SQL 2012 database.
	/// </summary>
	public class Sql2012Index : Sql2008Index, ISql2012IndexedConstraint
	{
		#region Class Data Members

		bool m_isColumnstoreIndex;

		#endregion

		#region Class Public/Internal Properties (those that require custom logic and a property)

		/// <summary>
		/// Returns true if the index uses auto grid
		/// </summary>
		public bool UsedAutoGrid
		{
			get 
			{ 
				// Auto grid holds only for spatial indexes whose four level grids are all null or
				// empty; one set level means a manual grid.
				return IsSpatialIndex && string.IsNullOrEmpty(Level1Grid) &&  string.IsNullOrEmpty(Level2Grid) 
					&& string.IsNullOrEmpty(Level3Grid) &&  string.IsNullOrEmpty(Level4Grid); 
			}
		}		

		internal override string SpatialIndexGridType
		{
			get 
			{ 
				// Math.Abs folds negative compatibility values onto their positive level, so
				// levels below Sql2012 keep the grid type text built by the base class.
				if (Math.Abs((int)Formater.Options.ScriptCompatibility) < (int)ScriptCompatibilityLevel.Sql2012)
					return base.SpatialIndexGridType;

				// For example, a SpatialIndexType of GEOMETRY gives GEOMETRY_AUTO_GRID with no
				// level grids set and GEOMETRY_GRID otherwise.
				return string.Format(CultureInfo.InvariantCulture, "{0}{1}_GRID", 
					SpatialIndexType, 
					UsedAutoGrid ? "_AUTO" : string.Empty); 
			}
		}

		/// <summary>
		/// Return true if grid needs to be scripted in the index options
		/// </summary>
		internal override bool ScriptGridOption
		{
			// An auto grid index never scripts the grid option, whatever the base class decides.
			get { return !UsedAutoGrid && base.ScriptGridOption; }
		}		

		/// <summary>
		/// Gets/sets a value for the IsColumnstoreIndex
		/// </summary>
		[XmlSerializable]
		public bool IsColumnstoreIndex
		{
			get { return m_isColumnstoreIndex; }
			set { m_isColumnstoreIndex = value; }
		}

		#endregion

		#region Class Overridden Methods

		internal override bool ScriptColumnList
		{
			// A clustered columnstore index covers the whole table, so only that combination
			// leaves out the column list.
			get { return !IsColumnstoreIndex || !IsClustered; }
		}

		/// <summary>
		/// Gets the script index type for columnstore indexes
		/// </summary>
		/// <returns></returns>
		protected override string GetScriptIndexType()
		{
			// A columnstore index replaces the base index type text with its own; the trailing
			// space lets the caller append the next keyword directly.
			if (IsColumnstoreIndex)
			{
				StringBuilder builder = new StringBuilder();
				if (!IsClustered)
					builder.Append("NONCLUSTERED ");
				else
					builder.Append("CLUSTERED ");

				builder.Append("COLUMNSTORE ");
				return builder.ToString();
			}

			return base.GetScriptIndexType();
		}

		/// <summary>
		/// Returns true if hilited object is compatible with specified SQL 
		/// Server version
		/// </summary>
		/// <param name="compatibility"></param>
		/// <returns></returns>
		public override bool IsCompatible(ScriptCompatibilityLevel compatibility)
		{
			//columnstore indexes are not supported in version 11 azure 
			if (IsScriptForAzureV11 && IsColumnstoreIndex)
				return false;

			return base.IsCompatible(compatibility);
		}
		
		/// <summary>
		/// Gets string containing SQL index options
		/// </summary>
		protected override string GetScriptIndexOptions()
		{
			//columnstore indexes do not need options
			if (IsColumnstoreIndex)
				return string.Empty;

			return base.GetScriptIndexOptions();
		}			

		/// <summary>
		/// Creates new partition - used in copy constructor for deep copy of partitions
		/// </summary>
		/// <returns>New partition</returns>
		internal override Sql2008Partition CreatePartition()
		{
			// The copy constructor calls this factory so that copied partitions keep the Sql2012
			// type.
			return new Sql2012Partition();
		}

		/// <summary>
		/// Creates new column - used in copy constructor for deep copy of columns
		/// </summary>
		/// <returns>New index column</returns>
		internal override SqlIndexColumn CreateIndexColumn()
		{
			return new Sql2012IndexColumn();
		}		

		#endregion
	}
}
