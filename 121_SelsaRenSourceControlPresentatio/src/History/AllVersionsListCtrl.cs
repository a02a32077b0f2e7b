// The history window's list of versions (the changesets bound by the window: version, date, user, comment).
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace SelsaRen.SourceControl.Presentation.History
{
    public class AllVersionsListCtrl : XtraUserControl
    {
        private readonly GridControl m_grid = new GridControl { Dock = DockStyle.Fill };

        public AllVersionsListCtrl()
        {
            GridExHistory = new GridView(m_grid);
            m_grid.MainView = GridExHistory;
            AddColumn("Version", "Version");
            AddColumn("Created", "Date");
            AddColumn("User", "User");
            AddColumn("CommitMessage", "Comment");
            GridExHistory.OptionsBehavior.Editable = false;
            Controls.Add(m_grid);
        }

        public GridView GridExHistory { get; }

        /// <summary>
        /// The help text on comparing two versions.
        /// </summary>
        public string HelpForComparingVersions { get; set; }

        /// <summary>
        /// Whether the list holds the versions of the whole project rather than of one object.
        /// </summary>
        public bool IsAll { get; set; }

        private void AddColumn(string fieldName, string caption)
        {
            GridExHistory.Columns.Add(new GridColumn { FieldName = fieldName, Caption = caption, Visible = true, VisibleIndex = GridExHistory.Columns.Count });
        }
    }
}
