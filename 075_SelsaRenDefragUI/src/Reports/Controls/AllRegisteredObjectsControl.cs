using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using SelsaRen.Defrag.UI.Reports.Models;

namespace SelsaRen.Defrag.UI.Reports.Controls
{
    /// <summary>
    /// Lists every registered server with its databases, tables and indexes, one object a row.
    /// </summary>
    public class AllRegisteredObjectsControl : XtraUserControl, ISupportsModel<AllRegisteredObjectsModel>
    {
        private readonly GridControl m_grdObjects;
        private AllRegisteredObjectsModel m_model;

        public AllRegisteredObjectsControl()
        {
            m_grdObjects = new GridControl { Dock = DockStyle.Fill };
            var view = new GridView();
            m_grdObjects.MainView = view;
            view.OptionsBehavior.Editable = false;
            view.Columns.AddVisible("ServerName", "Server");
            view.Columns.AddVisible("DatabaseName", "Database");
            view.Columns.AddVisible("TableName", "Table");
            view.Columns.AddVisible("IndexName", "Index");
            Controls.Add(m_grdObjects);
            Size = new Size(700, 548);
        }

        public AllRegisteredObjectsModel Model
        {
            get => m_model;
            set
            {
                if ((m_model = value) == null)
                    return;
                m_grdObjects.DataSource = m_model.ReportData;
            }
        }
    }
}
