// Stand-in for the DevExpress TreeList option objects (XtraTreeList, not served by NuGet): settings the tree view honours where it can
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
	public enum DefaultNodeCheckBoxStyle { Default, Check, Radio }

	public class TreeListOptionsView
	{
		private readonly TreeList m_treeList;

		public TreeListOptionsView(TreeList treeList)
		{
			m_treeList = treeList;
		}

		public bool ShowVertLines { get; set; } = true;
		public bool ShowHorzLines { get; set; } = true;
		public bool ShowIndicator { get; set; } = true;
		public bool ShowColumns { get; set; } = true;
		public bool ShowPreview { get; set; }
		public bool ShowIndentAsRowStyle { get; set; }
		public bool AutoWidth { get; set; } = true;
		public DevExpress.Utils.DefaultBoolean ShowBandsMode { get; set; }
		public DrawFocusRectStyle FocusRectStyle { get; set; }
		public bool ShowRoot { get => m_treeList.ShowRootLines; set => m_treeList.ShowRootLines = value; }
		public bool ShowButtons { get => m_treeList.ShowPlusMinus; set => m_treeList.ShowPlusMinus = value; }
		public bool ShowCheckBoxes { get => m_treeList.CheckBoxes; set => m_treeList.CheckBoxes = value; }
		/// <summary>Check, or Radio (drawn as check boxes by the stand-in); setting either shows the boxes.</summary>
		public DefaultNodeCheckBoxStyle CheckBoxStyle { get => m_checkBoxStyle; set { m_checkBoxStyle = value; if (value != DefaultNodeCheckBoxStyle.Default) m_treeList.CheckBoxes = true; } }
		private DefaultNodeCheckBoxStyle m_checkBoxStyle;
	}

	public class TreeListOptionsBehavior
	{
		public bool SmartMouseHover { get; set; } = true;
		public bool AutoNodeHeight { get; set; } = true;
		public bool AllowExpandOnDblClick { get; set; } = true;
		public bool Editable { get; set; } = true;
		public bool ReadOnly { get; set; }
		public bool PopulateServiceColumns { get; set; }
		public bool EnableFiltering { get; set; }
		public bool AllowIndeterminateCheckState { get; set; }
		public bool AllowRecursiveNodeChecking { get; set; }
		public bool ShowToolTips { get; set; } = true;
	}

	public class TreeListOptionsSelection
	{
		public bool EnableAppearanceFocusedCell { get; set; } = true;
		public bool EnableAppearanceFocusedRow { get; set; } = true;
		public bool UseIndicatorForSelection { get; set; }
		public bool MultiSelect { get; set; }
		public bool SelectNodesOnRightClick { get; set; }
	}

	public class TreeListOptionsMenu
	{
		public bool ShowExpandCollapseItems { get; set; } = true;
		public bool EnableColumnMenu { get; set; } = true;
		public bool EnableFooterMenu { get; set; } = true;
		public bool ShowAutoFilterRowItem { get; set; } = true;
		public bool ShowConditionalFormattingItem { get; set; }
	}

	public class TreeListOptionsLayout
	{
		public bool AddNewColumns { get; set; } = true;
	}

	public class TreeListOptionsFind
	{
		public bool AllowFindPanel { get; set; } = true;
		public FindMode FindMode { get; set; }
		public bool ShowFindButton { get; set; } = true;
		public bool ShowCloseButton { get; set; } = true;
		public bool ShowClearButton { get; set; } = true;
		public int FindDelay { get; set; } = 1000;
	}

	public class TreeListOptionsCustomization
	{
		public bool AllowColumnMoving { get; set; } = true;
		public bool AllowColumnResizing { get; set; } = true;
		public bool AllowSort { get; set; } = true;
		public bool AllowQuickHideColumns { get; set; } = true;
		public bool AllowBandMoving { get; set; } = true;
		public bool AllowBandResizing { get; set; } = true;
		public bool ShowBandsInCustomizationForm { get; set; } = true;
	}

	public class TreeListOptionsFilter
	{
		public bool AllowFilterEditor { get; set; } = true;
		public FilterMode FilterMode { get; set; }
	}

	public enum FilterMode { Default, Standard, Extended, Smart, ParentBranch, EntireBranch }

	public class TreeListOptionsClipboard
	{
		public DevExpress.Utils.DefaultBoolean AllowCopy { get; set; }
		public DevExpress.Utils.DefaultBoolean CopyColumnHeaders { get; set; }
		public DevExpress.Utils.DefaultBoolean CopyNodeHierarchy { get; set; }
	}

	public class TreeListAppearanceCollection
	{
		public AppearanceObject Row { get; } = new AppearanceObject();
		public AppearanceObject FocusedRow { get; } = new AppearanceObject();
		public AppearanceObject FocusedCell { get; } = new AppearanceObject();
		public AppearanceObject SelectedRow { get; } = new AppearanceObject();
		public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
		public AppearanceObject Empty { get; } = new AppearanceObject();
		public AppearanceObject EvenRow { get; } = new AppearanceObject();
		public AppearanceObject OddRow { get; } = new AppearanceObject();
	}
}
