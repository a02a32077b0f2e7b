using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraTreeList;
using SelsaRen.Audit.Reports.Shared;
using SelsaRen.Audit.Shared.Types.Entities;
using SelsaRen.Audit.UI.Shared.Reports.ViewModel;

namespace SelsaRen.Audit.UI.Shared.Controls.Reports
{
    /// <summary>A report column as the column chooser lists it: the output column and whether it is shown.</summary>
    public class ColumnWrapper
    {
        public ColumnWrapper(OutputColumn column, bool isChecked)
        {
            Column = column;
            Checked = isChecked;
        }

        public OutputColumn Column { get; }

        public bool Checked { get; set; }

        public string Text => Column.Column?.NameForReport ?? Column.ColumnType.ToString();
    }

    /// <summary>One event of the report preview and what its preview row draws.</summary>
    public class PreviewGridItemWrapper
    {
        public PreviewGridItemWrapper(EventView eventView)
        {
            EventView = eventView;
        }

        public EventView EventView { get; }

        /// <summary>The event's text as HTML (highlighted SQL), once the preview row has drawn it.</summary>
        public string PreviewTextHTML { get; set; }

        /// <summary>The measured size of the event's text, once measured.</summary>
        public Size? PreviewTextSize { get; set; }

        public Image PrevewHTMLGridImage { get; set; }

        /// <summary>The before/after changes drawn as a grid image, once the preview row has drawn them.</summary>
        public Image PrevewBeforeAfterGridImage { get; set; }
    }

    /// <summary>The rows of the report preview grid.</summary>
    public class PreviewGridDataSource : List<PreviewGridItemWrapper>
    {
    }
}

namespace SelsaRen.Audit.UI.Shared.Reports.ViewModel
{
    /// <summary>The reports (or templates) tree: each element is a root node, a node's children are its own.</summary>
    public class ReportsDataSource : List<ReportWrapper>, TreeList.IVirtualTreeListData
    {
        void TreeList.IVirtualTreeListData.VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo e)
        {
            var report = e.Node as ReportWrapper;
            if (report != null && e.Column.FieldName.Equals("Text"))
                e.CellData = report.Text;
        }

        void TreeList.IVirtualTreeListData.VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo e)
        {
            var report = e.Node as ReportWrapper;
            if (report != null && report.Children.Count > 0)
                e.Children = report.Children;
        }

        void TreeList.IVirtualTreeListData.VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo e)
        {
        }
    }
}

namespace SelsaRen.Audit.UI.Shared.CommonClasses
{
    /// <summary>A report as exported to a file or kept as a template: its name, definition and the user's report options.</summary>
    [Serializable]
    public class ExportReportDefinition
    {
        public string ReportName { get; set; }

        public CustomReportDefinition ReportDefinition { get; set; }

        public UserOptionsData UserOptions { get; set; }
    }
}
