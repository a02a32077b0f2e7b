/*
 * Describes one column paired across the two compared databases, as one entry in a table's column
 * list. Its checked state feeds the comparison key logic: a column that belongs to the active key
 * can't be unchecked, and any other change fires the registered callback. It also picks which side
 * is the source and which the destination from the project's direction flag. For text columns it
 * looks up the code page on each side once and then reuses it, finding it in a different place for
 * each kind of data source.
 */
using System.Diagnostics;
using SelsaRen.Common.Scripting;
using SelsaRen.DataDiff.Engine.Db;
using SelsaRen.DataDiff.Engine.Metadata;

namespace SelsaRen.DataDiff.Engine.Data.CatalogObjects
{
	[DebuggerDisplay("{Name}, {Checked}")]
	public class CatalogDataColumn : CatalogDataSubobject
	{
		private readonly ICoreProject project;
		internal OnColumnCheckDelegate onColumnCheck;
		/// <summary>
		/// -1 means "not looked up yet". GetCodePage also returns -1 for non-text columns, so for
		/// those the lookup runs again on every read of CodePage1 or CodePage2.
		/// </summary>
		private int codePage1 = -1;
		private int codePage2 = -1;

		internal CatalogDataColumn(ISqlTabledObjectColumn column1,
			ISqlTabledObjectColumn column2,
			ICoreProject project)
			: base(column1, column2)
		{
			this.project = project;
			Helper = new CatalogDataColumnHelper(this, project);

			MasterDataReader = new ColumnDataReader();
			TargetDataReader = new ColumnDataReader();
		}

		public int CodePage1
		{
			get
			{
				if (codePage1 < 0)
				{
					codePage1 = GetCodePage(Column1, project.Database1);
				}
				return codePage1;
			}
		}

		public int CodePage2
		{
			get
			{
				if (codePage2 < 0)
				{
					codePage2 = GetCodePage(Column2, project.Database2);
				}
				return codePage2;
			}
		}

		public override bool Checked
		{
			get { return base.Checked; }
			// A column in the active comparison key stays checked whatever value is assigned, and
			// the callback is skipped for it. Other columns take the value and then notify the
			// listener, if one is set.
			set
			{
				if (IsInComparisonKey)
				{
					base.Checked = true;
				}
				else
				{
					base.Checked = value;
					if (onColumnCheck != null)
					{
						onColumnCheck();
					}
				}
			}
		}

		internal CatalogDataColumnHelper Helper { get; }

		public bool IsInComparisonKey { get; internal set; }

		internal ColumnDataReader MasterDataReader { get; }

		internal OnColumnCheckDelegate OnColumnCheck
		{
			get
			{
				return onColumnCheck;
			}
			set
			{
				onColumnCheck = value;
			}
		}

		public IColumn DestinationColumn
		{
			get
			{
				// When data flows master to target, Column2 is written to and Column1 is read
				// from; otherwise the roles swap. SourceColumn below mirrors this.
				if (project.Master2Target)
				{
					return Column2;
				}
				return Column1;
			}
		}

		public IColumn SourceColumn
		{
			get
			{
				if (project.Master2Target)
				{
					return Column1;
				}
				return Column2;
			}
		}

		internal ColumnDataReader TargetDataReader { get; }

		public int Compare(object value1,
			object value2,
			CatalogDataColumn dataColumn,
			ICoreProject currentProject)
		{
			return Helper.Compare(
				value1,
				value2,
				dataColumn,
				currentProject);
		}

		/// <summary>
		/// Only text columns get a code page. Backup sources are asked first, then script folders
		/// and source control, which work it out from the column's collation string, and live
		/// databases last. Any other type returns -1.
		/// </summary>
		private static int GetCodePage(ISqlTabledObjectColumn c,
			DatabaseMetadataCatalog meta)
		{
			int nativeTypeId = c.NativeTypeId;
			if (nativeTypeId == NativeTypeId.Text)
			{
				if (meta.IsBackupDataSource)
				{
					return meta.GetCodePageBackup(c);
				}
				if (meta.IsScriptFolder || meta.IsSourceControl)
				{
					return Collations.GetCodePage(c.Collation);
				}
				return meta.GetCodePage(c);
			}

			return -1;
		}
	}
}
