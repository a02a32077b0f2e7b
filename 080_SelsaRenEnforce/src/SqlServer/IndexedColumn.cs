/*
 * Wraps one key or included column of an Index, built either from a scripter Sql2005IndexColumn or
 * directly from an SMO IndexedColumn. Properties prefer scripter data when it exists and otherwise
 * read SMO. For scripter-built columns, the SMO column is found by name in the parent index the
 * first time it is needed.
 */
using System;
using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlServer
{
	public sealed class IndexedColumn : DatabaseSubObject
	{
		private readonly Sql2005IndexColumn scripterColumn = null;
		private Microsoft.SqlServer.Management.Smo.IndexedColumn smoColumn = null;
		internal IndexedColumn(Sql2005IndexColumn c, Index index) :
			base(index.Database, c.Name)
		{
			scripterColumn = c;
			Parent = index;
		}
		internal IndexedColumn(Microsoft.SqlServer.Management.Smo.IndexedColumn c, Index index) :
			base(index.Database, c.Name)
		{
			smoColumn = c;
			Parent = index;
		}

		public bool Descending
		{
			get
			{
				// scripterColumn is null only for SMO-built instances, which then answer from
				// SmoColumn.
				return null == scripterColumn ? SmoColumn.Descending : scripterColumn.IsDescending;
			}
		}
		public int ID
		{
			get
			{
				// The scripter side reports KeyNo; the SMO side reports its column ID.
				return null == scripterColumn ? SmoColumn.ID : scripterColumn.KeyNo;
			}
		}
		public bool IsComputed
		{
			get
			{
				// Always read from SMO, so scripter-built columns trigger the lazy lookup here.
				return SmoColumn.IsComputed;
			}
		}
		public bool IsIncluded 
		{
			get
			{
				return null == scripterColumn ? SmoColumn.IsIncluded : scripterColumn.IsIncludedColumn;
			}
		}

		public Index Parent
		{
			get;
		}
		protected override RuledObjectBase ParentSqlObject
		{
			get
			{
				return Parent;
			}
		}

		internal Microsoft.SqlServer.Management.Smo.IndexedColumn SmoColumn
		{
			get
			{
				if (null == smoColumn)
					smoColumn = Parent.SmoIndex.IndexedColumns[Name];
				return smoColumn;
			}
		}

		public override SqlObjectTypeScope SqlObjectType
		{
			get
			{
				return SqlObjectTypeScope.IndexedColumn;
			}
		}
	}
}
