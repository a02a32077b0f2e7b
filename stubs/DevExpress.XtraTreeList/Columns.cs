// Stand-in for the DevExpress TreeList columns (XtraTreeList, not served by NuGet): the fields a tree list reads from its records
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraTreeList.Columns
{
	public class TreeListOptionsColumn
	{
		public bool AllowEdit { get; set; } = true;
		public bool AllowMove { get; set; } = true;
		public bool AllowSize { get; set; } = true;
		public bool AllowFocus { get; set; } = true;
		public bool AllowSort { get; set; } = true;
		public bool AllowMoveToCustomizationForm { get; set; } = true;
		public bool FixedWidth { get; set; }
		public bool ReadOnly { get; set; }
		public bool ShowCaption { get; set; } = true;
		public bool ShowInCustomizationForm { get; set; } = true;
		public bool AllowIncrementalSearch { get; set; } = true;
	}

	public class TreeListOptionsColumnFilter
	{
		public bool AllowFilter { get; set; } = true;
		public bool AllowAutoFilter { get; set; } = true;
		public bool AllowFilterModeChanging { get; set; } = true;
	}

	public class TreeListColumn : Component
	{
		public DevExpress.XtraTreeList.ShowButtonModeEnum ShowButtonMode { get; set; }
		private bool m_visible;
		private int m_visibleIndex = -1;

		public string Name { get; set; }
		public string Caption { get; set; }
		public string FieldName { get; set; }
		public int Width { get; set; } = 75;
		public virtual int MinWidth { get; set; }
		public int MaxWidth { get; set; }
		public RepositoryItem ColumnEdit { get; set; }
		public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
		public TreeListOptionsColumnFilter OptionsFilter { get; } = new TreeListOptionsColumnFilter();
		public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
		public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
		public Data.UnboundColumnType UnboundType { get; set; }
		public System.Windows.Forms.SortOrder SortOrder { get; set; }
		public int SortIndex { get; set; } = -1;
		public DevExpress.XtraGrid.ColumnSortMode SortMode { get; set; }
		public TreeList TreeList { get; internal set; }
		public int AbsoluteIndex => TreeList?.Columns.IndexOf(this) ?? -1;

		/// <summary>Widens the column to its longest shown text.</summary>
		public void BestFit()
		{
			if (TreeList == null)
				return;
			var widest = TreeList.AllNodes().Select(n => System.Windows.Forms.TextRenderer.MeasureText(TreeList.GetDisplayText(n, this) ?? string.Empty, TreeList.Font).Width).DefaultIfEmpty(0).Max();
			Width = Math.Max(MinWidth, widest + TreeList.Indent);
		}

		public bool Visible
		{
			get => m_visible;
			set
			{
				m_visible = value;
				if (value && m_visibleIndex < 0)
					m_visibleIndex = TreeList?.Columns.Count(c => c.Visible) ?? 0;
				if (!value)
					m_visibleIndex = -1;
			}
		}

		public int VisibleIndex
		{
			get => m_visibleIndex;
			set
			{
				m_visibleIndex = value;
				m_visible = value >= 0;
			}
		}
	}

	public class TreeListColumnCollection : Collection<TreeListColumn>
	{
		private readonly TreeList m_treeList;

		public TreeListColumnCollection(TreeList treeList)
		{
			m_treeList = treeList;
		}

		public TreeListColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);

		public void AddRange(TreeListColumn[] columns)
		{
			foreach (var column in columns)
				Add(column);
		}

		public TreeListColumn Add()
		{
			var column = new TreeListColumn();
			Add(column);
			return column;
		}

		public TreeListColumn AddField(string fieldName)
		{
			var column = new TreeListColumn { FieldName = fieldName, Caption = fieldName };
			Add(column);
			return column;
		}

		public TreeListColumn ColumnByFieldName(string fieldName) => this[fieldName];

		protected override void InsertItem(int index, TreeListColumn item)
		{
			item.TreeList = m_treeList;
			base.InsertItem(index, item);
		}
	}
}

namespace DevExpress.XtraTreeList.Data
{
	public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}
