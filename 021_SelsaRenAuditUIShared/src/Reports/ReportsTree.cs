/*
 * Shows reports in a DevExpress tree whose nodes are bound to ReportWrapper records, with a text
 * column and a delete button column. Group rows cannot take focus, get no delete button and use
 * the first state icon. Report rows show a saved or an unsaved icon. Clicking a delete button
 * raises Delete with the record of the first selected node, and ShowDeleteButton set to false
 * hides the buttons.
 */
using System;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace SelsaRen.Audit.UI.Shared.Reports
{
  using ViewModel;
  using Properties;


  public partial class ReportsTree: XtraUserControl
  {
    /// <summary>
    /// Shared editor put into delete cells that must show no button.
    /// </summary>
    private RepositoryItem m_emptyRepositoryItem;

    public event Action<ReportWrapper> Delete;

    public bool ShowDeleteButton { get; set; }

    public TreeList TreeList
    {
      get { return tlReports; }
    }

    /// <summary>
    /// Clearing the default buttons and disabling text entry gives a cell editor with nothing to
    /// click or type into.
    /// </summary>
    public static RepositoryItem CreateEmptyRepositoryButtonEditItem()
    {
      var item = new RepositoryItemButtonEdit();
      item.Buttons.Clear();
      item.TextEditStyle = TextEditStyles.DisableTextEditor;
      return item;
    }

    public void SelectReport(ReportWrapper report)
    {
      // Records are matched by reference. The predicate returns true on the first match, so only
      // that node is selected and the search stops there.
      TreeList.Nodes.TreeList.FindNode(delegate(TreeListNode n)
      {
        var r = TreeList.GetDataRecordByNode(n) as ReportWrapper;
        if(r == report)
        {
          n.Selected = true;
          return true;
        }
        return false;
      });
    }

    public ReportsTree()
    {
      InitializeComponent();

      m_emptyRepositoryItem = CreateEmptyRepositoryButtonEditItem();

      // The order of these images sets the indices used in tlReports_GetStateImage: 0 for a group,
      // 1 for a saved report and 2 for an unsaved report.
      ilReportsIcons.Images.Add(Resources.Reports_16);
      ilReportsIcons.Images.Add(Resources.Report_16);
      ilReportsIcons.Images.Add(Resources.Report_bound_new_16);
    }

    private void btnDelete_Click(object sender, EventArgs e)
    {  
      // Takes the record of the first selected node; if that record is not a ReportWrapper,
      // nothing is raised.
      ReportWrapper data = tlReports.GetDataRecordByNode(tlReports.Selection.First()) as ReportWrapper;
      if(data != null)
      {
        Delete?.Invoke(data);
      }
    }

    private void tlReports_BeforeFocusNode(object sender, BeforeFocusNodeEventArgs e)
    {
      ReportWrapper data = tlReports.GetDataRecordByNode(e.Node) as ReportWrapper;
      if (data != null && data.Type == ReportWrapper.ReportItemType.Group)
      {
        e.CanFocus = false;
      }
    }

    private void tlReports_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
    {
      ReportWrapper data = tlReports.GetDataRecordByNode(e.Node) as ReportWrapper;
      if(data == null)
      {
        return;
      }
      if(e.Column == colDelete)
      {
        // Group and ReportDefault rows never get a delete button, whatever ShowDeleteButton says.
        // Report and ReportTemplate rows get one only when ShowDeleteButton is true.
        if(data.Type == ReportWrapper.ReportItemType.Group || data.Type == ReportWrapper.ReportItemType.ReportDefault)
        {
          e.RepositoryItem = m_emptyRepositoryItem;
          return;
        }
      }
      if (e.Column == colDelete && !ShowDeleteButton)
      {
        e.RepositoryItem = m_emptyRepositoryItem;
        return;
      }
    }

    private void tlReports_GetStateImage(object sender, GetStateImageEventArgs e)
    {
      ReportWrapper data = tlReports.GetDataRecordByNode(e.Node) as ReportWrapper;
      if(data == null)
      {
        return;
      }
      // ReportTemplate rows match no case and keep the default image index.
      switch (data.Type)
      {
        case ReportWrapper.ReportItemType.Group:
          e.NodeImageIndex = 0;
          break;
        case ReportWrapper.ReportItemType.Report:
        case ReportWrapper.ReportItemType.ReportDefault:
          if (data.IsSaved)
          {
            e.NodeImageIndex = 1;
          }
          else
          {
            e.NodeImageIndex = 2;
          }
          break;
      }
    }
  }
}
