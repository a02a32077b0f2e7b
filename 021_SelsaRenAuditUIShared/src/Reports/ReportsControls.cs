using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using SelsaRen.Audit.UI.Shared.Classes.ViewModel;
using SelsaRen.Audit.UI.Shared.Controls.Reports;
using SelsaRen.Audit.UI.Shared.Controls.Reports.ReportEditControl;

namespace SelsaRen.Audit.UI.Shared.Reports
{
    /// <summary>
    /// The bar above a report's filter on the reports screen: switches between the simple and
    /// the advanced filter editor, shows the one the report's filter fits, and offers Save and Discard while the
    /// report has unsaved changes. The editors share the reports model given through SetReportModel.
    /// </summary>
    public class ReportEditBase : XtraUserControl
    {
        public enum FilterMode
        {
            Simple,
            Advanced
        }

        private static ReportsViewModel s_reportModel;

        private readonly CheckBox m_advanced = new CheckBox { Text = "Advanced filter", AutoSize = true, Dock = DockStyle.Left };
        private readonly Button m_save = new Button { Text = "Save", Dock = DockStyle.Right, Visible = false };
        private readonly Button m_discard = new Button { Text = "Discard", Dock = DockStyle.Right, Visible = false };
        private Control m_simpleControl;
        private Control m_advancedControl;
        private bool m_settingMode;

        public event Action FilterModeChanged;
        public event Action FilterDataChanged;
        public event Action Save;
        public event Action Discard;

        public ReportEditBase()
        {
            Controls.Add(m_advanced);
            Controls.Add(m_discard);
            Controls.Add(m_save);
            m_advanced.CheckedChanged += (s, e) =>
            {
                if (!m_settingMode)
                    SetFilterMode(m_advanced.Checked ? FilterMode.Advanced : FilterMode.Simple);
            };
            m_save.Click += (s, e) => Save?.Invoke();
            m_discard.Click += (s, e) => Discard?.Invoke();
        }

        public FilterMode FilterModeCurrent { get; private set; }

        public static void SetReportModel(ReportsViewModel model)
        {
            s_reportModel = model;
        }

        public void SetSimpleAdvancedControl<TSimple, TAdvanced>(TSimple simple, TAdvanced advanced)
            where TSimple : Control, IReportEdit
            where TAdvanced : Control, IReportEdit
        {
            m_simpleControl = simple;
            m_advancedControl = advanced;
            simple.SetReportModel(s_reportModel);
            advanced.SetReportModel(s_reportModel);
            simple.FilterDataChanged += () => FilterDataChanged?.Invoke();
            advanced.FilterDataChanged += () => FilterDataChanged?.Invoke();
        }

        /// <summary>Shows the selected report in the editor its filter fits: the simple one when it can show it.</summary>
        public void ShowReport()
        {
            SetFilterMode(s_reportModel != null && s_reportModel.CanShowSimpleFilter() ? FilterMode.Simple : FilterMode.Advanced);
        }

        public void ShowSaveDiscard()
        {
            m_save.Visible = m_discard.Visible = true;
        }

        public void HideSaveDiscard()
        {
            m_save.Visible = m_discard.Visible = false;
        }

        private void SetFilterMode(FilterMode mode)
        {
            FilterModeCurrent = mode;
            m_settingMode = true;
            m_advanced.Checked = mode == FilterMode.Advanced;
            m_settingMode = false;

            var shown = mode == FilterMode.Simple ? m_simpleControl : m_advancedControl;
            if (m_simpleControl != null)
                m_simpleControl.Visible = mode == FilterMode.Simple;
            if (m_advancedControl != null)
                m_advancedControl.Visible = mode == FilterMode.Advanced;
            (shown as IReportEdit)?.SetReportGUI();
            FilterModeChanged?.Invoke();
        }
    }

    /// <summary>
    /// The drop-down that picks one end of a report's date range on the reports screen: a date
    /// and time, OK to take it, Clear to drop it. Both report themselves as the sender.
    /// </summary>
    public class DateTimePickerSimpleFilter : XtraUserControl
    {
        private readonly DateTimePicker m_picker = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm:ss", Width = 180 };

        public event Action<object> OK;
        public event Action<object> Clear;

        public DateTimePickerSimpleFilter()
        {
            var ok = new Button { Text = "OK" };
            var clear = new Button { Text = "Clear" };
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            panel.Controls.Add(m_picker);
            panel.Controls.Add(ok);
            panel.Controls.Add(clear);
            Controls.Add(panel);
            AutoSize = true;
            ok.Click += (s, e) => OK?.Invoke(this);
            clear.Click += (s, e) => Clear?.Invoke(this);
        }

        public DateTime DateTime
        {
            get { return m_picker.Value; }
            set { m_picker.Value = value < m_picker.MinDate ? m_picker.MinDate : value; }
        }
    }

    /// <summary>
    /// The drop-down that chooses a report's columns on the reports screen: the column wrappers
    /// as a checked tree; checking or unchecking one marks it and reports the change.
    /// </summary>
    public class ColumnsPopupControl : XtraUserControl
    {
        public event Action ColumnChanged;

        public ColumnsPopupControl()
        {
            TreeList = new TreeList { Dock = DockStyle.Fill };
            TreeList.Columns.Add(new TreeListColumn { FieldName = "Text", Caption = "Column", Visible = true });
            TreeList.OptionsView.ShowCheckBoxes = true;
            TreeList.AfterCheckNode += TreeList_AfterCheckNode;
            Controls.Add(TreeList);
            Size = new Size(220, 300);
        }

        public TreeList TreeList { get; }

        private void TreeList_AfterCheckNode(object sender, NodeEventArgs e)
        {
            var column = TreeList.GetDataRecordByNode(e.Node) as ColumnWrapper;
            if (column == null)
                return;
            column.Checked = e.Node.Checked;
            ColumnChanged?.Invoke();
        }
    }

    /// <summary>The report preview's grid control.</summary>
    public class PreviewGridControl : DevExpress.XtraGrid.GridControl
    {
    }

    /// <summary>The report preview's grid view: rows with a preview area below them.</summary>
    public class PreviewGridView : DevExpress.XtraGrid.Views.Grid.GridView
    {
    }
}
