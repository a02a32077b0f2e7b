/*
 * A user control for managing audit report definitions: picking, editing, saving, deleting,
 * importing and exporting them, previewing their data and generating documents from them. One
 * ReportsViewModel holds the shared state. It is handed to the editor (reportEditBase) and the
 * preview grid (pgPreview), and every handler here reads or changes its selected report. Long jobs
 * go through the IProgressInfo members: GeneratePreview or Export first sets the mode flag and
 * step title, then calls ProgressForm.ShowProgress. Report lists load on a background Task, and
 * the UI updates they trigger check InvokeRequired and marshal to the UI thread.
 * m_allowReportFocusEvent turns off tree focus handling while the code changes the selection
 * itself.
 */
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using SelsaRen.Audit.UI.Shared.Classes;
using SelsaRen.Audit.UI.Shared.Classes.ViewModel;
using SelsaRen.Audit.UI.Shared.Controls;
using SelsaRen.Audit.UI.Shared.Controls.Configure;
using SelsaRen.Audit.UI.Shared.Controls.Reports;
using SelsaRen.Audit.UI.Shared.Properties;
using SelsaRen.Audit.UI.Shared.Reports.ViewModel;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using ColumnWrapper = SelsaRen.Audit.UI.Shared.Controls.Reports.ColumnWrapper;

namespace SelsaRen.Audit.UI.Shared.Reports
{
    public partial class Reports : BaseControl, IProgressInfo
    {
        #region Fields

        #region Constraints

        /// <summary>
        /// Save-dialog filter for each document format. GenerateDocument_MenuItemClick indexes this
        /// with m_exportFormatType, so a format added to the Generate menu without an entry here
        /// makes that lookup throw KeyNotFoundException.
        /// </summary>
        private static Dictionary<ExportFormatType, string> m_fileExtensions = new Dictionary<ExportFormatType, string>
         {
            {ExportFormatType.PDF, @"Portable Document Format (PDF)|*.pdf"},
            {ExportFormatType.DOC, @"Microsoft Word Document|*.doc"},
            {ExportFormatType.XLS, @"Microsoft Excel document|*.xls"},
            {ExportFormatType.CSV, @"CSV (Comma delimited)|*.csv"},
        };

        #endregion

        #region private

        /// <summary>
        /// While false, ReportsTreeList_FocusedNodeChanged returns at once. It is cleared around
        /// selection changes made by code, so they do not re-enter SetReportGUI and its
        /// unsaved-changes prompt, and it is always set back to true afterwards.
        /// </summary>
        private bool m_allowReportFocusEvent = true;

        /// <summary>
        /// Set by CancelWork and reset at the start of StartWork. StartWork returns its negation,
        /// so a cancelled run reports failure.
        /// </summary>
        private bool m_canceled;

        /// <summary>
        /// Set when a column is toggled in the columns popup. The preview grid is then cleared
        /// once, when the popup closes, because its columns no longer match the report.
        /// </summary>
        private bool m_clearGridOnColumnsChanges;

        /// <summary>
        /// The columns popup is built in code in InitializeInternal, not in the designer.
        /// </summary>
        private ColumnsPopupControl m_columnPopup;

        /// <summary>
        /// The date pickers are separate instances, so the shared OK and Clear handlers tell them
        /// apart by comparing sender with these fields.
        /// </summary>
        private DateTimePickerSimpleFilter m_dateTimeFrom;

        private DateTimePickerSimpleFilter m_dateTimeTo;

        /// <summary>
        /// Caption for a date button with no bound set; used by DateTime_Clear and
        /// SetReportDateTime.
        /// </summary>
        private string m_dateTimeFromEmptyString = "From";

        private string m_dateTimeToEmptyString = "To";

        /// <summary>
        /// Target path for a generated document. It is set from the save dialog and read by
        /// StartWork and ProgressExport_OnFinish.
        /// </summary>
        private string m_exportFilename;

        private ExportFormatType m_exportFormatType;

        /// <summary>
        /// Chooses the branch that StartWork and CancelWork take: true for document generation,
        /// false for preview. Export and GeneratePreview set it before showing progress.
        /// </summary>
        private bool m_generateExport;

        /// <summary>
        /// The single step title returned by InitializeSteps.
        /// </summary>
        private string m_progressTitle;

        /// <summary>
        /// Created in InitializeInternal if not already set, and shared with reportEditBase and
        /// pgPreview. Almost every handler dereferences it, so InitializeInternal has to run before
        /// any of them.
        /// </summary>
        private ReportsViewModel m_reportsModel;

        #endregion

        #endregion

        #region CTOR

        public Reports()
        {
            // Only builds the designer layout; the model, event wiring and popups are added later
            // in InitializeInternal.
            InitializeComponent();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Progress sink. CancelWork and StartWork call it without a null check.
        /// </summary>
        public SelsaRen.Common.UI.Controls.IProgressUpdate ProgressUpdate { get; set; }

        /// <summary>
        /// For a preview this only sets the flag, so the load already running goes on, but
        /// StartWork then returns false. For an export it also asks the model to cancel and reports
        /// any message that comes back.
        /// </summary>
        public void CancelWork()
        {
            m_canceled = true;

            // Cancelling the report export to doc
            if (!m_generateExport) return;
            var validationMessage = m_reportsModel.ExportToDocumentCancel();
            if (!string.IsNullOrEmpty(validationMessage))
                ProgressUpdate.ReportError(validationMessage);
        }

        /// <summary>
        /// Always one step, whose title comes from the m_progressTitle set just before the progress
        /// form is shown.
        /// </summary>
        public List<string> InitializeSteps()
        {
            return new List<string> { m_progressTitle };
        }

        public static bool IsStandaloneApplication { get; set; }

        /// <summary>
        /// Export mode: a non-empty message from ExportToDocument means failure; it is reported and
        /// false is returned. Preview mode: in simple filter mode the conditions are validated
        /// first. If they pass, the model loads the preview page and the grid is filled on the UI
        /// thread; if not, a warning is shown through Invoke.
        /// </summary>
        public bool StartWork()
        {
            m_canceled = false;

            // Index 0 matches the single step from InitializeSteps.
            ProgressUpdate.StartStep(0);
            if (m_generateExport)
            {
                //if generating export
                var validationMessage = m_reportsModel.ExportToDocument(m_exportFormatType, m_exportFilename);

                if (!string.IsNullOrEmpty(validationMessage))
                {
                    ProgressUpdate.ReportError(validationMessage);
                    return false;
                }
            }
            else
            {
                //checking the simple filter conditions
                bool isSimpleFilterMode = reportEditBase.FilterModeCurrent == ReportEditBase.FilterMode.Simple;
                // An empty string means "no problem". In advanced mode the check is skipped, so
                // the preview always loads.
                var checkSimpleFilterConditions = string.Empty;
                if (isSimpleFilterMode)
                {
                    checkSimpleFilterConditions = m_reportsModel.CheckSimpleFilterConditions();
                }

                if (string.IsNullOrEmpty(checkSimpleFilterConditions))
                {
                    m_reportsModel.LoadReportPreview();
                    LoadReportPreviewDataToGrid();
                }
                else
                    Invoke(new Action(() => MetroMessage.Warning(FindForm(), checkSimpleFilterConditions, MessageBoxButtons.OK)));
            }

            // A failed simple-filter check only shows a warning and still returns true. False
            // comes only from a cancellation during the run.
            return !m_canceled;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Order matters here. The model must reach the editors and the grid before any of their
        /// events can fire. Subscriptions and popups are set up next, and the lists are loaded
        /// last.
        /// </summary>
        protected override void InitializeInternal()
        {
            if (m_reportsModel == null)
            {
                m_reportsModel = new ReportsViewModel();
            }

            // Called on the ReportEditBase type rather than on the reportEditBase instance.
            ReportEditBase.SetReportModel(m_reportsModel);
            reportEditBase.SetSimpleAdvancedControl(reportEditSimpleControl, reportEditAdvancedControl);

            //report edit base events
            reportEditBase.FilterModeChanged += RecEdit_FilterModeChanged;
            reportEditBase.FilterDataChanged += RecEdit_FilterDataChanged;
            reportEditBase.Save += ReportEditBase_Save;
            reportEditBase.Discard += ReportEditBase_Discard;

            // Shown on the npNoReports page, which RefreshReportsDataSource selects when the
            // report list is empty.
            lblInfoMessage.Text = ReportsString.NoSavedReportsMessage;

            tlReports.TreeList.FocusedNodeChanged += ReportsTreeList_FocusedNodeChanged;
            tlReports.Delete += TlReports_Delete;

            // Templates react to a mouse click, not to a focus change, so clicking the template
            // that is already focused still adds a new report.
            tlTemplates.TreeList.MouseClick += NewReportsTreeList_MouseClick;

            pgPreview.SetReportModel(m_reportsModel);
            // Paging, sorting and column reordering in the grid all feed back into the selected
            // report and the preview; see the PgPreview_ handlers.
            pgPreview.PageChanged += PgPreview_PageChanged;
            pgPreview.SortColumnChanged += PgPreview_SortColumnChanged;
            pgPreview.ColumnsOrderChanged += PgPreview_ColumnsOrderChanged;

            bbiPdf.Caption = @"PDF";
            // Generate starts out showing the PDF glyph, matching the PDF default that
            // GenerateDocument_MenuItemClick falls back to.
            bbiGenerate.Glyph = bbiPdf.Glyph;

            PopupControlContainer controlContainer = new PopupControlContainer();
            m_columnPopup = new ColumnsPopupControl();
            m_columnPopup.ColumnChanged += ColumnPopup_ColumnChanged;
            controlContainer.Controls.Add(m_columnPopup);
            controlContainer.AutoSize = true;
            controlContainer.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            bbiColumns.DropDownControl = controlContainer;
            // When the columns popup closes, the edited column list is written back to the model.
            controlContainer.CloseUp += ColumnsPopup_CloseUp;

            //initialize simple date time filter dropdowns
            m_dateTimeFrom = new DateTimePickerSimpleFilter();
            // Both pickers share DateTime_OK and DateTime_Clear, which branch on sender.
            m_dateTimeFrom.OK += DateTime_OK;
            m_dateTimeFrom.Clear += DateTime_Clear;

            var containerFrom = new PopupControlContainer();
            containerFrom.AutoSize = true;
            containerFrom.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            containerFrom.Controls.Add(m_dateTimeFrom);
            bbiDateTimeFrom.DropDownControl = containerFrom;

            m_dateTimeTo = new DateTimePickerSimpleFilter();
            m_dateTimeTo.OK += DateTime_OK;
            m_dateTimeTo.Clear += DateTime_Clear;

            var containerTo = new PopupControlContainer();
            containerTo.AutoSize = true;
            containerTo.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            containerTo.Controls.Add(m_dateTimeTo);
            bbiDateTimeTo.DropDownControl = containerTo;


            // Runs on a background task, so the trees fill after this method returns.
            LoadReportsAndTemplates();
        }

        /// <summary>
        /// Does nothing until InitializeInternal has created the model. It reloads options and
        /// lists but leaves the event wiring alone.
        /// </summary>
        protected override void ReinitializeInternal()
        {
            if (m_reportsModel != null)
            {
                m_reportsModel.LoadOptions();
                LoadReportsAndTemplates();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Adds the report through the model and refreshes the tree with focus handling off. It
        /// then finds the new node and selects it, still with focus handling off, and calls the
        /// focus handler directly so SetReportGUI runs once for the new report. Returns the matched
        /// wrapper, or null if no node matched.
        /// </summary>
        private ReportWrapper AddNewReport(ReportWrapper newReport)
        {
            m_reportsModel.AddNewReport(newReport); //adding new report

            RefreshReportsDataSource(false);
            tlReports.TreeList.ExpandAll();

            ReportWrapper addedReport = null;
            tlReports.TreeList.Nodes.TreeList.FindNode(n =>
            {
                var wrapper = tlReports.TreeList.GetDataRecordByNode(n) as ReportWrapper;
                // The new entry is found by its TemplatedText being equal to the source report's
                // Text. Returning true stops FindNode, so if several nodes match, the first one in
                // traversal order wins.
                if (!string.IsNullOrEmpty(wrapper.TemplatedText) && wrapper.TemplatedText.Equals(newReport.Text))
                {
                    addedReport = wrapper;
                    m_allowReportFocusEvent = false;
                    n.Selected = true;
                    m_allowReportFocusEvent = true;
                    // The handler ignores its arguments, so nulls are passed.
                    ReportsTreeList_FocusedNodeChanged(null, null);
                    return true;
                }
                return false;
            });

            // A newly added report is not saved yet, so Save and Discard are offered.
            ShowSaveDiscardButtons();

            return addedReport;
        }

        /// <summary>
        /// Writes the selected report definition to an XML file. The suggested name is the model's
        /// export name plus ".xml". An empty path means the dialog was cancelled and nothing
        /// happens; a false result from ExportReport shows a warning naming the report.
        /// </summary>
        private void barBtnExport_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (m_reportsModel.SelectedReport == null)
                return;

            string exportReportFilename = FileDialogHelper.ShowSaveFileDialog(FindForm(),
                                                            ReportsString.SaveExportedReportAs,
                                                            m_reportsModel.ExportReportGetExportFileName() + ".xml",
                                                            ReportsString.ImportExportDefaultExtension,
                                                            ReportsString.ImportExportFilter);
            if (!string.IsNullOrEmpty(exportReportFilename))
            {
                //export the report to file
                if (!m_reportsModel.ExportReport(exportReportFilename))
                {
                    //export failed
                    MetroMessage.Warning(FindForm(), string.Format(ReportsString.ExportFailed, m_reportsModel.ReportName), MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// A null wrapper from ImportReportFromFile means failure and shows a warning with the file
        /// name. On success the report goes through AddNewReport, so it is selected and Save and
        /// Discard are offered.
        /// </summary>
        private void barBtnImportReport_ItemClick(object sender, ItemClickEventArgs e)
        {
            string filename = FileDialogHelper.ShowOpenFileDialog(FindForm(), ReportsString.ImportReport, ReportsString.ImportExportDefaultExtension, ReportsString.ImportExportFilter);

            if (string.IsNullOrEmpty(filename)) return;

            ReportWrapper report = m_reportsModel.ImportReportFromFile(filename);
            if (report != null)
            {
                AddNewReport(report);
            }
            else
                MetroMessage.Warning(null, string.Format(ReportsString.ImportFailed, Environment.NewLine, filename), MessageBoxButtons.OK);
        }

        private void bbiPreview_ItemClick(object sender, ItemClickEventArgs e)
        {
            // An explicit preview always restarts at page 1.
            LoadAndShowReportPreview(1);
        }

        /// <summary>
        /// Returns true when the caller must abort and keep the current report. The prompt appears
        /// only when the selected report is unsaved or edited. Yes saves, No discards, and Cancel
        /// reselects the current report in the tree with focus handling off, so the prompt does not
        /// come back.
        /// </summary>
        private bool CheckIsCurrentReportSaved()
        {
            if (m_reportsModel.SelectedReport != null)
            {
                if (!m_reportsModel.SelectedReport.IsSaved || m_reportsModel.SelectedReport.IsEdited)
                {
                    var result =
                        MetroMessage.Question(FindForm(), string.Format(ReportsString.ReportSettingsNotSaved, m_reportsModel.SelectedReport.Text),
                                              MessageBoxButtons.YesNoCancel);
                    switch (result)
                    {
                        case DialogResult.Yes:
                            // SaveReport can stop early on validation or when the user declines,
                            // yet false is still returned here, so the caller goes ahead.
                            SaveReport();
                            return false; //allow to change the selected node

                        case DialogResult.No:
                            DiscardSavingAndRefreshReportGUI();
                            return false; //allow to change the selected node

                        case DialogResult.Cancel:
                            m_allowReportFocusEvent = false;
                            tlReports.SelectReport(m_reportsModel.SelectedReport);
                            m_allowReportFocusEvent = true;
                            return true; //do not allow to change the selected node
                    }
                }
            }
            return false; //allow to change the selected node
        }

        /// <summary>
        /// The date buttons' DropDownControl is the PopupControlContainer set in
        /// InitializeInternal.
        /// </summary>
        private void CloseDateTimeDropDown(BarButtonItem bbi)
        {
            bbi.DropDownControl.HidePopup();
        }

        /// <summary>
        /// Marks the report edited and defers clearing the grid until the popup closes, so it is
        /// cleared once however many columns were toggled.
        /// </summary>
        private void ColumnPopup_ColumnChanged()
        {
            m_clearGridOnColumnsChanges = true;
            ShowSaveDiscardButtons();
            m_reportsModel.SelectedReport.IsEdited = true;
        }

        /// <summary>
        /// The flag is reset on every close. The popup's data source is then copied into the model;
        /// the "as" cast gives null if that source is not a List&lt;ColumnWrapper&gt;.
        /// </summary>
        private void ColumnsPopup_CloseUp(object sender, EventArgs e)
        {
            if (m_clearGridOnColumnsChanges)
                pgPreview.ClearGrid();

            m_clearGridOnColumnsChanges = false;

            m_reportsModel.Columns = m_columnPopup.TreeList.DataSource as List<ColumnWrapper>;
        }

        /// <summary>
        /// Sets the chosen bound to null, resets its caption and closes its popup. Then it marks
        /// the report edited, notifies the model, and shows Save/Discard with a refreshed summary.
        /// </summary>
        private void DateTime_Clear(object sender)
        {
            if (sender == m_dateTimeFrom)
            {
                m_reportsModel.DateTimeFrom = null;
                bbiDateTimeFrom.Caption = m_dateTimeFromEmptyString;
                CloseDateTimeDropDown(bbiDateTimeFrom);
            }

            if (sender == m_dateTimeTo)
            {
                m_reportsModel.DateTimeTo = null;
                bbiDateTimeTo.Caption = m_dateTimeToEmptyString;
                CloseDateTimeDropDown(bbiDateTimeTo);
            }

            m_reportsModel.SelectedReport.IsEdited = true;
            m_reportsModel.SimpleFilterDataChanged();
            RecEdit_FilterDataChanged();
        }

        /// <summary>
        /// Like DateTime_Clear, but stores the picker's value and builds the caption from the model
        /// value through GetDateTimeString.
        /// </summary>
        private void DateTime_OK(object sender)
        {
            if (sender == m_dateTimeFrom)
            {
                m_reportsModel.DateTimeFrom = m_dateTimeFrom.DateTime;
                bbiDateTimeFrom.Caption = GetDateTimeString((DateTime)m_reportsModel.DateTimeFrom);
                CloseDateTimeDropDown(bbiDateTimeFrom);
            }

            if (sender == m_dateTimeTo)
            {
                m_reportsModel.DateTimeTo = m_dateTimeTo.DateTime;
                bbiDateTimeTo.Caption = GetDateTimeString((DateTime)m_reportsModel.DateTimeTo);
                CloseDateTimeDropDown(bbiDateTimeTo);
            }

            m_reportsModel.SelectedReport.IsEdited = true;
            m_reportsModel.SimpleFilterDataChanged();
            RecEdit_FilterDataChanged();
        }

        /// <summary>
        /// After confirmation it remembers the name of the report that follows the deleted one, or
        /// an empty name if it was last. For example, with three reports, deleting index 1 keeps
        /// the name at index 2; deleting index 2 keeps an empty name, and LoadReports then selects
        /// the first non-group node. A removal message is shown, but the reload runs anyway.
        /// </summary>
        private void DeleteReport(ReportWrapper report)
        {
            if (MetroMessage.Question(FindForm(),
                string.Format(ReportsString.ReportRemove, report.Text),
                MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                int index = m_reportsModel.Reports.IndexOf(report);
                var reportNameForSelect = string.Empty;
                //getting the report name of the next report for select after load
                if (index < m_reportsModel.Reports.Count - 1)
                    reportNameForSelect = m_reportsModel.Reports[index + 1].Text;

                //remove report from report model
                var validationResult = m_reportsModel.RemoveReport(report);
                if (!string.IsNullOrEmpty(validationResult))
                    MetroMessage.Warning(FindForm(), validationResult, MessageBoxButtons.OK);

                // The reload runs off the UI thread; LoadReports marshals itself back with Invoke.
                Task.Run(() =>
                {
                    m_reportsModel.LoadReportsAndTemplates(); // re-loading reports and templates
                    LoadReports(reportNameForSelect); // loading report and the next report for select
                });
            }
        }

        /// <summary>
        /// Hides Save/Discard. A saved report has its edited flag cleared first, so the
        /// SetReportGUI call does not prompt again, and is then shown again. An unsaved report is
        /// removed from the list, the selection is cleared, and the tree is refreshed with focus
        /// handling on.
        /// </summary>
        private void DiscardSavingAndRefreshReportGUI()
        {
            HideSaveDiscardButtons();

            if (m_reportsModel.SelectedReport != null)
            {
                if (m_reportsModel.SelectedReport.IsSaved)
                {
                    //restore loaded report from db
                    m_reportsModel.SelectedReport.IsEdited = false;
                    SetReportGUI(m_reportsModel.SelectedReport);
                }
                else
                {
                    //remove not saved report
                    m_reportsModel.Reports.Remove(m_reportsModel.SelectedReport);
                    m_reportsModel.SelectedReport = null;
                    RefreshReportsDataSource();
                }
            }
        }

        /// <summary>
        /// Stores the path, builds the step title from the format mapping and switches to export
        /// mode. ProgressExport_OnFinish runs when the job ends.
        /// </summary>
        private void Export(string exportFilename)
        {
            m_exportFilename = exportFilename;
            m_progressTitle = string.Format(ReportsString.ExportToDocumentStartExporting, ReportsViewModel.ExportFormatMapping[m_exportFormatType]);
            m_generateExport = true;
            ProgressForm.ShowProgress(this, this, true, ProgressExport_OnFinish);
        }

        /// <summary>
        /// May be reached from the progress callback, so it marshals to the UI thread.
        /// Process.Start with a file path opens it in the application the shell associates with it;
        /// any exception is shown as a warning with its message.
        /// </summary>
        private void ExportToDocumentOpenGeneratedDoc(string filePath)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<string>(ExportToDocumentOpenGeneratedDoc), filePath);
                return;
            }

            //Ask the user if he/she wants to open the report into its appropriate tool
            if (MetroMessage.Question(FindForm(), string.Format(ReportsString.ExportToDocumentQuestionToOpenDoc, filePath), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                try
                {
                    //Open the doc usintg the 'default' application registered in the machine
                    Process.Start(filePath);
                }
                catch (Exception e)
                {
                    MetroMessage.Warning(null, string.Format(ReportsString.ExportToDocumentCannotOpenDoc, filePath, e.Message), MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// Shared by the four format items. The format defaults to PDF and is then set from the
        /// clicked item. Generate's caption and glyph are updated to show the last choice. The save
        /// dialog gets the enum name as its default extension and m_fileExtensions as its filter;
        /// an empty path means the dialog was cancelled.
        /// </summary>
        private void GenerateDocument_MenuItemClick(object sender, ItemClickEventArgs e)
        {
            if (m_reportsModel.SelectedReport == null)
                return;

            var mi = e.Item as BarButtonItem;
            m_exportFormatType = ExportFormatType.PDF;
            if (mi != null)
            {
                if (mi.Equals(bbiPdf))
                {
                    bbiGenerate.Caption = ReportsString.GeneratePdf;
                    m_exportFormatType = ExportFormatType.PDF;
                }
                else if (mi.Equals(bbiWord))
                {
                    bbiGenerate.Caption = ReportsString.GenerateWord;
                    m_exportFormatType = ExportFormatType.DOC;
                }
                else if (mi.Equals(bbiExcel))
                {
                    bbiGenerate.Caption = ReportsString.GenerateExcel;
                    m_exportFormatType = ExportFormatType.XLS;
                }
                else if (mi.Equals(bbiCsv))
                {
                    bbiGenerate.Caption = ReportsString.GenerateCsv;
                    m_exportFormatType = ExportFormatType.CSV;
                }

                //set the main button to the selected item
                bbiGenerate.Glyph = mi.Glyph;
            }

            m_exportFilename = FileDialogHelper.ShowSaveFileDialog(FindForm(),
                                                                  ReportsString.SaveExportedReportAs,
                                                                  m_reportsModel.ExportReportGetExportFileName(),
                                                                  m_exportFormatType.ToString(),
                                                                  m_fileExtensions[m_exportFormatType]);

            if (string.IsNullOrEmpty(m_exportFilename)) return;

            Export(m_exportFilename);
        }

        /// <summary>
        /// No finish callback is passed, because StartWork already fills the grid in preview mode.
        /// </summary>
        private void GeneratePreview()
        {
            m_progressTitle = "Generating preview";
            m_generateExport = false;
            ProgressForm.ShowProgress(this, this, false);
        }

        /// <summary>
        /// The current culture's short date and short time, joined by a single space.
        /// </summary>
        private string GetDateTimeString(DateTime dateTime)
        {
            return dateTime.ToShortDateString() + " " + dateTime.ToShortTimeString();
        }

        private ReportWrapper GetSelectedReportFromTreeList(TreeList treeList)
        {
            // Uses the first selected node, so at least one node must be selected.
            return treeList.GetDataRecordByNode(treeList.Selection[0]) as ReportWrapper;
        }

        private void HideSaveDiscardButtons()
        {
            reportEditBase.HideSaveDiscard();
        }

        private void LoadAndShowReportPreview(int currentPage)
        {
            // StartWork loads whatever page the model holds, so the page must be set before the
            // preview starts.
            m_reportsModel.CurrentPage = currentPage;
            GeneratePreview();
        }

        /// <summary>
        /// Called from StartWork during progress, so it marshals to the UI thread before touching
        /// the grid.
        /// </summary>
        private void LoadReportPreviewDataToGrid()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(LoadReportPreviewDataToGrid));
                return;
            }

            pgPreview.SetPreviewData();
        }

        /// <summary>
        /// Clears the model's selection, so the next SetReportGUI finds no unsaved report to prompt
        /// about. It rebinds and expands the tree, then selects a node: the first non-group node if
        /// the name is empty, otherwise the node whose trimmed text equals the trimmed name (so "Q1
        /// " matches "Q1"), and the first non-group node if nothing matches.
        /// </summary>
        private void LoadReports(string selectedReportName)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<string>(LoadReports), selectedReportName);
                return;
            }

            m_reportsModel.SelectedReport = null;

            tlReports.TreeList.DataSource = m_reportsModel.Reports;
            RefreshReportsDataSource();
            tlReports.TreeList.ExpandAll();

            TreeListNode firstNode = null;
            var isFoundFirstNode = false;
            var isSelected = false;

            tlReports.TreeList.Nodes.TreeList.FindNode(n =>
            {
                var report = tlReports.TreeList.GetDataRecordByNode(n) as ReportWrapper;
                if (report != null && report.Type != ReportWrapper.ReportItemType.Group)
                {
                    //preserve the first node
                    if (!isFoundFirstNode)
                    {
                        firstNode = n;
                        isFoundFirstNode = true;
                    }

                    if (string.IsNullOrEmpty(selectedReportName))
                    {
                        isSelected = true;
                        return n.Selected = true;
                    }
                    if (report.Text.Trim().Equals(selectedReportName.Trim()))
                    {
                        isSelected = true;
                        return n.Selected = true;
                    }
                }
                return false;
            });

            if (!isSelected && firstNode != null)
                firstNode.Selected = true;
        }

        /// <summary>
        /// The model load and both tree updates run on a thread-pool task; each UI update marshals
        /// itself.
        /// </summary>
        private void LoadReportsAndTemplates()
        {
            Task.Run(() =>
            {
                m_reportsModel.LoadReportsAndTemplates();

                LoadReports(null);
                LoadTemplates();
            });
        }

        private void LoadTemplates()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(LoadTemplates));
                return;
            }

            tlTemplates.TreeList.DataSource = m_reportsModel.Templates;
            tlTemplates.TreeList.RefreshDataSource();
            tlTemplates.TreeList.ExpandAll();
        }

        /// <summary>
        /// Clicks off a node are ignored. The unsaved-changes check runs before the group test, so
        /// clicking a group header can also prompt. A non-group template is added as a new report
        /// and the popup is closed.
        /// </summary>
        private void NewReportsTreeList_MouseClick(object sender, MouseEventArgs e)
        {
            TreeListHitInfo hit = tlTemplates.TreeList.CalcHitInfo(e.Location);
            if (hit != null && hit.Node != null)
            {
                if (CheckIsCurrentReportSaved())
                    return;

                ReportWrapper newReport = tlTemplates.TreeList.GetDataRecordByNode(hit.Node) as ReportWrapper;
                if (newReport != null && newReport.Type != ReportWrapper.ReportItemType.Group)
                {
                    AddNewReport(newReport);
                    pccNewReport.HidePopup();
                }
            }
        }

        /// <summary>
        /// Reordering keeps the grid as it is, but marks the report edited and rebinds the columns
        /// popup to the model's column list.
        /// </summary>
        private void PgPreview_ColumnsOrderChanged()
        {
            m_reportsModel.SelectedReport.IsEdited = true;
            SetReportColumns();
            ShowSaveDiscardButtons();
        }

        private void PgPreview_PageChanged()
        {
            // Reruns the preview for the page now held in the shared model.
            LoadAndShowReportPreview(m_reportsModel.CurrentPage);
        }

        /// <summary>
        /// The sort order is part of the report, so it is marked edited and the current page is
        /// reloaded.
        /// </summary>
        private void PgPreview_SortColumnChanged()
        {
            m_reportsModel.SelectedReport.IsEdited = true;
            ShowSaveDiscardButtons();
            LoadAndShowReportPreview(m_reportsModel.CurrentPage);
        }

        /// <summary>
        /// Only a successful export offers to open the generated file.
        /// </summary>
        private void ProgressExport_OnFinish(bool success)
        {
            if (!success)
            {
                return;
            }

            ExportToDocumentOpenGeneratedDoc(m_exportFilename);
        }

        /// <summary>
        /// Any filter edit offers Save/Discard and recomputes the summary panel.
        /// </summary>
        private void RecEdit_FilterDataChanged()
        {
            ShowSaveDiscardButtons();
            SetReportSummary();
        }

        /// <summary>
        /// Simple mode shows only the preview half of the splitter, the simple editor, the date
        /// buttons (synced from the model) and the summary panel. Advanced mode shows the filter
        /// editor above the preview and hides the others. The base editor row is visible in both
        /// modes.
        /// </summary>
        private void RecEdit_FilterModeChanged()
        {
            if (reportEditBase.FilterModeCurrent == ReportEditBase.FilterMode.Simple)
            {
                sccAdvancedPreview.PanelVisibility = SplitPanelVisibility.Panel2;

                lcgEditSimple.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

                ShowHideDateTime(true);
                SetReportDateTime();

                SetReportSummary();
                dpSummary.Show();
            }
            else
            {
                sccAdvancedPreview.PanelVisibility = SplitPanelVisibility.Both;

                lcgEditSimple.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

                ShowHideDateTime(false);

                dpSummary.Hide();
            }

            lcgEditBase.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
        }

        /// <summary>
        /// Passing false turns off focus handling during the refresh; it is switched back on
        /// afterwards either way. An empty list selects the "no reports" page, binds an empty
        /// summary and hides the summary panel.
        /// </summary>
        private void RefreshReportsDataSource(bool allowFocusEvent = true)
        {
            m_allowReportFocusEvent = allowFocusEvent;
            tlReports.TreeList.RefreshDataSource();
            m_allowReportFocusEvent = true;

            if (m_reportsModel.Reports.Count > 0)
            {
                nfReports.SelectedPage = npReports;
            }
            else
            {
                nfReports.SelectedPage = npNoReports;
                tlReportSummary.SetDataSource(new Summary.SummaryModel());
                dpSummary.Hide();
            }
        }

        private void ReportEditBase_Discard()
        {
            DiscardSavingAndRefreshReportGUI();
        }

        private void ReportEditBase_Save()
        {
            SaveReport();
        }

        private void ReportsTreeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // Skipped while the selection is being changed by code.
            if (!m_allowReportFocusEvent)
                return;
            ReportWrapper report = GetSelectedReportFromTreeList(tlReports.TreeList);
            SetReportGUI(report);
        }

        /// <summary>
        /// Checks run in this order: a default report needs a Yes to go on, and only otherwise is
        /// the name checked for a duplicate. A duplicate that is a default report stops the save;
        /// any other duplicate asks before overwriting. In simple mode the filter conditions are
        /// validated next. A non-empty message from the model means the save failed.
        /// </summary>
        private void SaveReport()
        {
            if (m_reportsModel.CheckReportIsDefault())
            {
                //default reports cannot be overwritten
                if (MetroMessage.Question(FindForm(), ReportsString.DefaultReportCannotBeSaved, MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
                {
                    return;
                }
            }
            else
            //check for already used report name
            if (m_reportsModel.CheckReportForDuplicatedName())
            {
                var duplicatedReport = m_reportsModel.GetReportWithDuplicatedName();
                if (duplicatedReport != null && duplicatedReport.Type == ReportWrapper.ReportItemType.ReportDefault)
                {
                    //default or template reports cannot be overwritten
                    MetroMessage.Warning(FindForm(), string.Format(ReportsString.DefaultReportCannotBeOverwritten, duplicatedReport.Text), MessageBoxButtons.OK);
                    return;
                }
                else
                {
                    //aks if the user want to overwrite the existing report
                    if (MetroMessage.Question(FindForm(), String.Format(ReportsString.DuplicatedReportName, m_reportsModel.ReportName), MessageBoxButtons.YesNo) != DialogResult.Yes)
                    {
                        return;
                    }
                }
            }

            //validation of simple filter conditions
            var checkSimpleFilterConditions = string.Empty;
            var isSimpleFilterMode = reportEditBase.FilterModeCurrent == ReportEditBase.FilterMode.Simple;
            if (isSimpleFilterMode)
            {
                checkSimpleFilterConditions = m_reportsModel.CheckSimpleFilterConditions();
                if (!string.IsNullOrEmpty(checkSimpleFilterConditions))
                {
                    MetroMessage.Warning(FindForm(), checkSimpleFilterConditions, MessageBoxButtons.OK);
                    return;
                }
            }

            //report saving            
            var validationResult = m_reportsModel.SaveReport();
            if (!string.IsNullOrEmpty(validationResult))
                MetroMessage.Warning(FindForm(), validationResult, MessageBoxButtons.OK);
            else
            {
                // Re-loading reports to populate the report list with the new report           
                // Reselects by the saved name once the reload ends. This finishes before the
                // discard and preview below run.
                m_reportsModel.LoadReportsAndTemplates();
                // The reload runs on the calling thread, unlike the Task-based loads elsewhere.
                LoadReports(m_reportsModel.ReportName);

                // Clears the edited state and hides Save/Discard for the report that was just
                // saved.
                DiscardSavingAndRefreshReportGUI();


                //OFM-34161 After saving a report, the preview should be regenerated, so that when you click on Generate button, it generates exactly the report that was saved.
                bbiPreview_ItemClick(null, null);

            }
        }

        private void SetReportColumns()
        {
            // Binds the popup tree to the model's column list; ColumnsPopup_CloseUp reads it back.
            m_columnPopup.TreeList.DataSource = m_reportsModel.Columns;
        }

        private void SetReportDateTime()
        {
            // When a bound is null only the caption is reset; the picker keeps its previous value.
            if (m_reportsModel.DateTimeFrom != null)
            {
                m_dateTimeFrom.DateTime = (DateTime)m_reportsModel.DateTimeFrom;
                bbiDateTimeFrom.Caption = GetDateTimeString(m_dateTimeFrom.DateTime);
            }
            else
            {
                bbiDateTimeFrom.Caption = m_dateTimeFromEmptyString;
            }

            if (m_reportsModel.DateTimeTo != null)
            {
                m_dateTimeTo.DateTime = (DateTime)m_reportsModel.DateTimeTo;
                bbiDateTimeTo.Caption = GetDateTimeString(m_dateTimeTo.DateTime);
            }
            else
            {
                bbiDateTimeTo.Caption = m_dateTimeToEmptyString;
            }
        }

        /// <summary>
        /// Stops if the user cancels the unsaved-changes prompt. The model's selection is set first
        /// because the editor, columns, dates and summary all read it. The old preview grid is
        /// cleared because it belongs to the previous report.
        /// </summary>
        private void SetReportGUI(ReportWrapper report)
        {
            if (CheckIsCurrentReportSaved())
                return;

            m_reportsModel.SelectedReport = report;
            reportEditBase.ShowReport();
            SetReportColumns();
            SetReportDateTime();
            SetReportSummary();
            pgPreview.ClearGrid();
        }

        private void SetReportSummary()
        {
            // The model recomputes the summary before it is bound, so the panel shows the current
            // filter.
            m_reportsModel.LoadReportSummary();
            tlReportSummary.SetDataSource(m_reportsModel.Summary);
        }

        private void ShowHideDateTime(bool show)
        {
            // The two date buttons and their delimiter are always shown or hidden together.
            bbiDateTimeTo.Visibility = bbiDateTimeFrom.Visibility = bsiDatesDelimiter.Visibility = show ? BarItemVisibility.Always : BarItemVisibility.Never;
        }

        private void ShowSaveDiscardButtons()
        {
            reportEditBase.ShowSaveDiscard();
        }

        private void TlReports_Delete(ReportWrapper report)
        {
            // Delete requests from the tree always go through DeleteReport's confirmation.
            DeleteReport(report);
        }

        #endregion

    }
}
