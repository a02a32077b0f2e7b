/*
 * Hosts a report form that fills the whole user control and supplies the data for its two report
 * commands. The constructor builds the layout, then Init creates the form from Utility.ReportType
 * and Utility.ReportDataTable, subscribes the two handlers and docks the form. Each handler points
 * the viewer at an embedded report definition, swaps in a single named data source and binds the
 * given table to it. Resizing the control refreshes the form.
 */
using System;
using System.Data;
using Microsoft.Reporting.WinForms;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.SourceControl.Ssms
{
    public class ReportWraperControl : UserControl
    {


        private SourceControlUI.UI.Forms.ReportForm m_reportControl;

        private IContainer components;

        public ReportWraperControl()
        {
            InitializeComponent();
            Init();
        }

        public SourceControlUI.UI.Forms.ReportForm ReportControl
        {
            get { return m_reportControl; }
            set { m_reportControl = value; }
        }

        /// <summary>
        /// Called by the constructor after InitializeComponent, so the Resize handler is already
        /// attached when the form is added to Controls.
        /// </summary>
        public void Init()
        {
            m_reportControl = new SourceControlUI.UI.Forms.ReportForm(Utility.ReportType, Utility.ReportDataTable);
            m_reportControl.ReportOnLoadObjectDifferencesCommandClickedEventHandler += ReportOnLoadObjectDifferencesCommandClicked;
            m_reportControl.ReportOnLoadSourceControlMappedObjectsCommandClickedEventHandler += ReportOnLoadSourceControlMappedObjectsCommandClicked;
            m_reportControl.Dock = DockStyle.Fill;

            Controls.Add(m_reportControl);
        }

        private void ReportWraperControl_Resize(object sender, EventArgs e)
        {
            if (m_reportControl != null)
            {
                // Refresh only repaints the hosted form, because DockStyle.Fill already makes its
                // size follow the control.
                m_reportControl.Refresh();
            }
        }

        private void ReportOnLoadObjectDifferencesCommandClicked(ReportViewer repViewer, DataTable tableData)
        {
            var rptDSize = new ReportDataSource();
            repViewer.LocalReport.ReportEmbeddedResource = Properties.GuiStrings.REPORT_DIFF;
     
            // The data source name has to match a dataset name inside the embedded report, or the
            // report cannot find its data.
            rptDSize.Name = "SelsaRen_Edit_Schema_DataSets_ItemsDataTable";
            // Each click clears the earlier data sources before adding the new one, so repeated
            // loads bind only the latest data.
            repViewer.LocalReport.DataSources.Clear();
            repViewer.LocalReport.DataSources.Add(rptDSize);

            rptDSize.Value = tableData;
        }

        private void ReportOnLoadSourceControlMappedObjectsCommandClicked(ReportViewer repViewer, DataTable tableData)
        {
            var rptDSize = new ReportDataSource();
            repViewer.LocalReport.ReportEmbeddedResource = Properties.GuiStrings.REPORT_MAPPED_OBJ;

            // Same steps as the differences handler, but with the mapped-objects report and its
            // dataset name.
            rptDSize.Name = "SelsaRen_Edit_Schema_DataSets_MappedItemsDataTable";
            repViewer.LocalReport.DataSources.Clear();
            repViewer.LocalReport.DataSources.Add(rptDSize);

            rptDSize.Value = tableData;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ReportWraperControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Name = "ReportWraperControl";
            this.Resize += new EventHandler(ReportWraperControl_Resize);
            this.ResumeLayout(false);

        }
    }
}
