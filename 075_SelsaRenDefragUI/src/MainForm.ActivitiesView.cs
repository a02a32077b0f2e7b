/*
 * Part of the main form: it handles custom drawing of weekend days in date-picker calendars,
 * computes the display's DPI scale, and defines the nested ActivitiesView that wraps an activities
 * summary control and its grid. ActivitiesView forwards filtering, refreshing, selection and
 * progress events to that grid. It deletes the checked selected activities from the repository
 * database and then from the grid. It also exports the selected rows to CSV, HTML or XML. Every
 * export builds one column list, with grouped columns first and then the visible ones, and skips
 * the Selection and Checker columns. Each selected row is followed by its children: the checked
 * rows of an open detail grid, or else the view model's child activities.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Common.Shared;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Data.Extensions;
using SelsaRen.Defrag.Shared.Data.Queries.Factories;
using SelsaRen.Defrag.Shared.Management;
using SelsaRen.Defrag.Shared.Management.Core;
using SelsaRen.Defrag.Shared.Management.Core.Queries;
using SelsaRen.Defrag.Shared.Management.Factories;
using SelsaRen.Defrag.UI.Controls;
using SelsaRen.Defrag.UI.Extensions;
using SelsaRen.Defrag.UI.Helpers;
using SelsaRen.Defrag.UI.Models;
using SelsaRen.Defrag.UI.ViewModels;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Calendar;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System.Xml;
using System.IO.Compression;
using System.IO;
using System.Data.SqlClient;

namespace SelsaRen.Defrag.UI
{
    public partial class MainForm
    {
        /// <summary>
        /// For Saturday and Sunday cells, draws the day number itself in a fixed RGB colour and
        /// marks the event handled. Every other day falls through to the calendar's default
        /// drawing.
        /// </summary>
        private void repositoryItemDateEdit2_DrawItem(object sender, CustomDrawDayNumberCellEventArgs e)
        {
            if (e.Date.DayOfWeek == DayOfWeek.Saturday || e.Date.DayOfWeek == DayOfWeek.Sunday)
            {
                // The colour is the only visible difference from a normal cell, since the text,
                // font and bounds all come from the event.
                SolidBrush brush = new SolidBrush(Color.FromArgb(192, 80, 77));
                var format = new StringFormat();

                // Centring on both axes inside e.Bounds places the number where a default-drawn
                // day would sit, so weekend cells line up with the rest of the calendar.
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;

                e.Graphics.DrawString(e.Date.Day.ToString(), e.Style.Font, brush, e.Bounds, format);

                // Without Handled set, the editor would go on to paint its default cell over the
                // number drawn here.
                e.Handled = true;
            }

        }

        /// <summary>
        /// Same weekend drawing as the other DrawItem handler, used by a second date editor, so
        /// both calendars show weekends alike.
        /// </summary>
        private void repositoryItemDateEdit1_DrawItem(object sender, CustomDrawDayNumberCellEventArgs e)
        {
            if (e.Date.DayOfWeek == DayOfWeek.Saturday || e.Date.DayOfWeek == DayOfWeek.Sunday)
            {
                SolidBrush brush = new SolidBrush(Color.FromArgb(192, 80, 77));
                var format = new StringFormat();

                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;

                e.Graphics.DrawString(e.Date.Day.ToString(), e.Style.Font, brush, e.Bounds, format);

                e.Handled = true;
            }
        }

        /// <summary>
        /// The Popup handlers have empty bodies, so opening any of these date popups runs no extra
        /// code here.
        /// </summary>
        private void repositoryItemDateEdit1_Popup(object sender, EventArgs e)
        {
        }

        private void repositoryItemDateEdit2_Popup(object sender, EventArgs e)
        {
        }

        private void repositoryItemDateEdit3_Popup(object sender, EventArgs e)
        {
        }

        private void repositoryItemDateEdit4_Popup(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The display's scale against 96 DPI (1 at 100%, 1.5 at 150%).
        /// </summary>
        private SizeF GetScaleFactor()
        {
            // The Graphics from CreateGraphics reports the DPI of the form's device; the using
            // block releases it once both axes are read. For example, a 120 DPI display gives a
            // factor of 1.25 on each axis.
            using (Graphics graphics = CreateGraphics())
            {
                return new SizeF(graphics.DpiX / 96F, graphics.DpiY / 96F);
            }
        }

        /// <summary>
        /// Only delegates to VerifyAppConfiguration and adds no logic of its own.
        /// </summary>
        private void RunConfigurationCheck()
        {
            VerifyAppConfiguration();
        }

        #region Class ActivitiesView

        private partial class ActivitiesView : Controls.IContentView, IDisposable, Controls.IAutoRefreshableControl, Controls.IRefreshableControl
        {
            #region Fields

            /// <summary>
            /// The activities grid taken from the summary control; every selection, row handle,
            /// detail view and filter operation in this view goes through it.
            /// </summary>
            private readonly ActivitiesControl m_control;
            /// <summary>
            /// The owning form, used here to reach its data context factory when deleting
            /// activities.
            /// </summary>
            private readonly MainForm m_form;
            /// <summary>
            /// The summary control that holds the grid; it, not the grid, is what Content hands to
            /// the host.
            /// </summary>
            private readonly ActivitiesSummaryControl m_summary;

            #endregion

            #region Constructors

            /// <summary>
            /// The summary control is created first because the grid is taken from its
            /// MainGridControl. Subscribing to PopupMenuShowing here means the footer menu changes
            /// in GridView_PopupMenuShowing apply from the view's creation onward.
            /// </summary>
            public ActivitiesView(MainForm form)
            {
                m_form = form;
                m_summary = new ActivitiesSummaryControl();
                m_control = m_summary.MainGridControl;

                m_control.GridView.PopupMenuShowing += GridView_PopupMenuShowing;
            }

            #endregion

            #region Events

            /// <summary>
            /// Add and remove pass straight to the grid control's event, so subscribers attach to
            /// ActivitiesControl itself and this class never raises the event.
            /// </summary>
            public event ProgressChangedEventHandler ProgressChanged
            {
                add { m_control.ProgressChanged += value; }
                remove { m_control.ProgressChanged -= value; }
            }

            #endregion

            #region Properties

            public ActivitiesControl ActivitiesControl
            {
                get { return m_control; }
            }

            /// <summary>
            /// Returns the whole summary control so the host displays the summary layout together
            /// with the grid inside it.
            /// </summary>
            public Control Content
            {
                get { return m_summary; }
            }

            public ActivityViewModel[] Selected
            {
                get { return m_control.Selected; }
            }

            #endregion

            #region Methods

            /// <summary>
            /// Deletes from the database the selected activities that are checked, then removes the
            /// same rows from the grid. The returned count is whatever RemoveRangeByIdAsync
            /// reports, not the number of grid rows removed. The database call runs first, so if it
            /// throws, the grid keeps its rows.
            /// </summary>
            public async Task<int> ClearAsync(CancellationToken cancellationToken)
            {
                // Only view models whose Checker equals true are deleted; selected rows that are
                // unchecked stay in both the database and the grid.
                List<int> ids = m_control.Selected.Where(x => x.Checker == true).Select(vm => vm.Id).ToList();

                int rows;

                // A fresh data context is created for this call alone and disposed as soon as the
                // awaited delete finishes.
                using (IDataContext db = m_form.m_dataContextFactory.Create())
                    rows = await db.RemoveRangeByIdAsync<SelsaRen.Defrag.Shared.Data.Activity>(ids, cancellationToken);

                // ToList fixes the handle list before any row is deleted. The descending order
                // deletes higher handles first, so removing a row never shifts a handle still
                // waiting to be removed. For example, with handles 2 and 5, deleting 5 and then 2
                // hits both intended rows; deleting 2 first would move the old row 5 to handle 4.
                foreach (int rowHandle in m_control.Selection.Where(h => (m_control.GridView.GetRow(h) as ActivityViewModel)?.Checker == true).OrderByDescending(h => h).ToList())
                    m_control.GridView.DeleteRow(rowHandle);

                return rows;
            }

            /// <summary>
            /// Releases nothing; the summary control and grid are not disposed here.
            /// </summary>
            public void Dispose()
            {

            }

            /// <summary>
            /// Writes one CSV line per selected master row, followed by lines for its child
            /// activities, using a single column list for both. Headers are written only when the
            /// IncludeColumnHeaders setting is on.
            /// </summary>
            public void ExportToCsv(string fileName)
            {
                using (StreamWriter outputFile = File.CreateText(fileName))
                {
                    // Each field is written as a space, a double-quoted value and a comma, and the
                    // final comma is trimmed. For example, captions Action and Status give the
                    // line ` "Action", "Status"`.
                    string headers = string.Empty;

                    List<GridColumn> columns = new List<GridColumn>();


                    // Grouped columns lead the list and visible columns follow. The header and
                    // every data line walk this same list, so fields stay in the same order on
                    // every line.
                    if (m_control.GridView.GroupCount != 0) //add cols used for group
                    {
                        foreach (var group in m_control.GridView.GroupedColumns)
                        {
                            columns.Add(group);
                        }
                    }
                    foreach (var visibleColumns in m_control.GridView.VisibleColumns)
                        columns.Add(visibleColumns);

                    //write headers
                    foreach (var column in columns)
                    {
                        // The Selection and Checker captions are skipped here and in every row
                        // loop alike, so data lines have as many fields as the header.
                        if (column.Caption != "Selection" && column.Caption != "Checker")
                        {
                            headers += string.Format(" \"{0}\",", column.Caption);
                        }
                    }
                    headers = headers.TrimEnd(',');
                    // The header string is built in every case but written only when the setting
                    // asks for it; data lines are written regardless.
                    if (Program.Services.Settings.IncludeColumnHeaders)
                    {
                        outputFile.WriteLine(headers);
                    }

                    //write data
                    foreach (int activityRow in m_control.Selection)
                    {
                        // Negative handles, which the grid uses for group rows, are skipped, so
                        // only real data rows and their children are exported.
                        if (activityRow >= 0)
                        {
                            //get main row
                            string mainRowvalues = string.Empty;
                            foreach (var column in columns)
                            {
                                if (column.Caption != "Selection" && column.Caption != "Checker")
                                {
                                    // Master rows use the raw cell value, so the text comes from
                                    // the value's own ToString rather than the grid's display
                                    // formatting.
                                    mainRowvalues += string.Format(" \"{0}\",", m_control.GridView.GetRowCellValue(activityRow, column));
                                }
                            }
                            mainRowvalues = mainRowvalues.TrimEnd(',');
                            outputFile.WriteLine(mainRowvalues);

                            //get child rows
                            ActivityViewModel selectedActivity = m_control.GridView.GetRow(activityRow) as ActivityViewModel;

                            // Detail view 0 is looked up for this row. When it is not a GridView,
                            // the else branch falls back to the view model's own child list.
                            GridView childgrid =
                                m_control.GridView.GetDetailView(activityRow, 0) as GridView;

                            if (childgrid != null)
                            {
                                // The helper paired with this detail grid decides which child rows
                                // are exported: only its checked rows, not every child.
                                GridViewHelper gv =
                                    m_control.GridViewDetailHelpers.Where(i => i.GridView == childgrid).FirstOrDefault();

                                foreach (var rowHandle in gv.GetCheckedRows())
                                {
                                    string childRowvalues = string.Empty;

                                    foreach (var column in columns)
                                    {
                                        if (column.Caption != "Selection" && column.Caption != "Checker")
                                            childRowvalues += string.Format(" \"{0}\",", childgrid.GetRowCellValue(rowHandle, column));
                                    }
                                    childRowvalues = childRowvalues.TrimEnd(',');
                                    outputFile.WriteLine(childRowvalues);
                                }
                            }
                            else
                            {
                                if (selectedActivity != null)
                                {
                                    // In this fallback every child activity is exported, checked
                                    // or not, and the text comes from GetTextFromActivity instead
                                    // of from grid cells.
                                    if (selectedActivity.ChildActivities.Count() > 0)
                                    {
                                        foreach (var row in selectedActivity.ChildActivities)
                                        {
                                            string childRowvalues = string.Empty;

                                            foreach (var column in columns)
                                            {
                                                if (column.Caption != "Selection" && column.Caption != "Checker")
                                                {
                                                    childRowvalues += string.Format(" \"{0}\",", GetTextFromActivity(row, column));
                                                }
                                            }
                                            childRowvalues = childRowvalues.TrimEnd(',');
                                            outputFile.WriteLine(childRowvalues);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Builds a complete HTML report in a StringBuilder: a header table of server,
            /// database, legal, author and date, then a table with one row per selected activity
            /// followed by its children. The document is written to the file in one call at the
            /// end.
            /// </summary>
            public void ExportToHtml(string fileName)
            {
                Settings settings = Program.Services.Settings;
                // Legal, author and date text stay empty strings unless their settings are on, so
                // the header rows still appear, just with blank values.
                string legalT = "";
                string authorT = "";
                string dateT = "";
                if (settings.Legal)
                    legalT = settings.LegalText;
                if (settings.Author)
                {
                    authorT = settings.AuthorText;
                }
                if (settings.DateToHeader)
                {
                    // DateFormatType1 indexes into DatesFormats to pick the format string, and the
                    // current local time is rendered with it.
                    string dateformat = SelsaRen.Defrag.UI.Controls.HelpsArrays.DatesFormats[Program.Services.Settings.DateFormatType1];
                    dateT = DateTime.Now.ToString(dateformat);
                }
                using (StreamWriter outputFile = File.CreateText(fileName))
                {
                    StringBuilder outText = new StringBuilder();

                    List<GridColumn> columns = new List<GridColumn>();


                    if (m_control.GridView.GroupCount != 0) //add cols used for group
                    {
                        foreach (var group in m_control.GridView.GroupedColumns)
                        {
                            columns.Add(group);
                        }
                    }
                    foreach (var visibleColumns in m_control.GridView.VisibleColumns)
                        columns.Add(visibleColumns);

                    // prepare output

                    outText.Append("<!DOCTYPE html><html>");
                    outText.Append("<head>");
                    outText.Append("<meta charset=\"utf-8\" />");
                    outText.Append("<title>Activities history report</title>");
                    outText.Append("<style>table#t01 td{padding:0px 0px 0px 20px} ");
                    outText.Append("table#t02 th, td{white-space:nowrap; padding:0px 0px 0px 20px}</style>");
                    outText.Append("</head>");
                    outText.Append("<body>");
                    outText.Append("<p style=\"text-align:center; font-family:'Segoe UI'; font-size:16pt;" +
                        " background-color:#48698E;color:#FFF\">Activities history report</p>");
                    outText.Append("<table id=\"t01\" style=\"font-family:'Segoe UI'; font-size:12pt; color:#000\">");
                    // The server shown is the DataSource of the repository connection string; the
                    // database name is a fixed literal rather than being read from that string.
                    string instance = new SqlConnectionStringBuilder(
                            RepositoryConnection.Load().ConnectionString).DataSource;
                    string base1 = "SelsaRenDefragCentralRepository";
                    // Header values are HTML-encoded, so special characters in settings text or
                    // the server name cannot break the markup.
                    outText.Append("<tr><td>Server:</td><td>" + System.Net.WebUtility.HtmlEncode(instance) + "</td></tr>");
                    outText.Append("<tr><td>Database:</td><td>" + System.Net.WebUtility.HtmlEncode(base1) + "</td></tr>");
                    outText.Append("<tr><td>Legal:</td><td>" + System.Net.WebUtility.HtmlEncode(legalT) + "</td></tr>");
                    outText.Append("<tr><td>Author:</td><td>" + System.Net.WebUtility.HtmlEncode(authorT) + "</td></tr>");
                    outText.Append("<tr><td>Date:</td><td>" + System.Net.WebUtility.HtmlEncode(dateT) + "</td></tr>");
                    outText.Append("</table>");

                    outText.Append("<p style=\"font-family:'Segoe UI'; font-size:16pt; color:#48698E;margin-left:20px\">Activities</p>");

                    outText.Append("<table id=\"t02\" style=\"font-family:'Segoe UI'; font-size:12pt; border-top:1px solid" +
                        " #48698E; border-collapse:collapse;text-align:left\">");
                    //write headers
                    outText.Append("<tr style=\"color:#48698E; font-weight:lighter\">");
                    foreach (var column in columns)
                    {
                        string width = string.Empty;
                        // Giving the Message header 100% width lets that column take the spare
                        // table width while the other columns stay at their content width.
                        if (column.Caption == "Message")
                        {
                            width = " style=\"width:100%\"";
                        }
                        if (column.Caption != "Selection" && column.Caption != "Checker")
                        {
                            outText.Append(string.Format("<th{0}>{1}</th>", width, System.Net.WebUtility.HtmlEncode(column.Caption)));
                        }
                    }
                    outText.Append("</tr>");

                    //write data
                    foreach (int activityRow in m_control.Selection)
                    {
                        if (activityRow >= 0)
                        {
                            outText.Append("<tr>");
                            foreach (var column in columns)
                            {
                                if (column.Caption.Equals("Action"))
                                {

                                    // type
                                    string sImage = Path.GetTempPath();
                                    string sText = "";
                                    string actionDisplayCaption = m_control.GridView.GetRowCellValue(activityRow, column).ToString();
                                    if (actionDisplayCaption == "Policy")
                                    {
                                        sImage += Path.GetFileName(@"policy_core_16x16.png");
                                        Properties.Resources.policy_core_16x16.Save(sImage);
                                        sText = " Policy job ";
                                    }
                                    else
                                    {
                                        sImage += Path.GetFileName(@"Tools_16x16.png");
                                        Properties.Resources.Tools_16x16.Save(sImage);
                                        sText = " Manual job ";
                                    }
                                    outText.Append("<td style=\"font-weight:strong; background-color:#81BEF7;color:black\" >" + "<img src=\"file://" + sImage + "\">"
                                        + sText + "</img></td>");
                                }
                                else if (column.Caption.Equals("Selection") || column.Caption.Equals("Checker"))
                                {

                                }
                                else
                                {
                                    // All other master cells take their text from the view model
                                    // through GetTextFromActivity, not from the grid cell, and the
                                    // text is HTML-encoded.
                                    ActivityViewModel selectedActivity = m_control.GridView.GetRow(activityRow) as ActivityViewModel;

                                    outText.Append("<td style=\"font-weight:strong; background-color:#81BEF7;color:black\">" +
                                        System.Net.WebUtility.HtmlEncode(GetTextFromActivity(selectedActivity, column)) + "</td>");
                                }
                            }
                            outText.Append("</tr>");

                            //get child rows
                            ActivityViewModel view = m_control.GridView.GetRow(activityRow) as ActivityViewModel;

                            // As in the CSV export, an existing detail GridView supplies the
                            // helper's checked child rows; otherwise the view model's children are
                            // used.
                            GridView childgrid =
                                m_control.GridView.GetDetailView(activityRow, 0) as GridView;




                            if (childgrid != null)
                            {
                                GridViewHelper gv =
                                    m_control.GridViewDetailHelpers.Where(i => i.GridView == childgrid).FirstOrDefault();

                                // Only the rows checked in the detail grid's helper become child
                                // rows of the report.
                                foreach (var childActivitiesGridRow in gv.GetCheckedRows())
                                {
                                    outText.Append("<tr>");
                                    foreach (var column in columns)
                                    {
                                        if (column.Caption.Equals("Action"))
                                        {

                                            // type
                                            string sImage = Path.GetTempPath();
                                            string sText = "";
                                            // The switch matches the detail cell's raw value as a
                                            // string. For example, "IndexRebuild" saves the
                                            // rebuild icon and shows " Rebuild". Any unmatched
                                            // value points at NoImage.png in the temp folder
                                            // without saving that file, and shows " No action0".
                                            switch (childgrid.GetRowCellValue(childActivitiesGridRow, column).ToString())
                                            {
                                                case "IndexAnalyze":
                                                    sImage += Path.GetFileName(@"Zoom.png");
                                                    Properties.Resources.Zoom.Save(sImage);
                                                    sText = " Analyze";
                                                    break;
                                                case "IndexReorganize":
                                                    sImage += Path.GetFileName(@"Debug_Step_In_To.png");
                                                    Properties.Resources.Debug_Step_In_To.Save(sImage);
                                                    sText = " Reorganize";
                                                    break;
                                                case "IndexRebuild":
                                                    sImage += Path.GetFileName(@"Dev_Build_Selection.png");
                                                    Properties.Resources.Dev_Build_Selection.Save(sImage);
                                                    sText = " Rebuild";
                                                    break;
                                                case "IndexRebuildOnline":
                                                    sImage += Path.GetFileName(@"Rebuild_Online16x16.png");
                                                    Properties.Resources.Rebuild_Online16x16.Save(sImage);
                                                    sText = " Rebuild online";
                                                    break;
                                                case "DeleteDuplicate":
                                                    sImage += Path.GetFileName(@"Duplicate_Index_16x16.png");
                                                    Properties.Resources.Duplicate_Index_16x16.Save(sImage);
                                                    sText = " Delete duplicate";
                                                    break;
                                                case "Policy":
                                                    sImage += Path.GetFileName(@"policy_core_16x16.png");
                                                    Properties.Resources.policy_core_16x16.Save(sImage);
                                                    sText = " Policy";
                                                    break;
                                                default:
                                                    sImage += Path.GetFileName(@"NoImage.png");
                                                    sText = " No action0";
                                                    break;
                                            }
                                            outText.Append("<td style=\"text-indent: 15px\">" + "<img src=\"file://" + sImage + "\">"
                                                + sText + "</img></td>");
                                        }
                                        else if (column.Caption.Equals("Selection") || column.Caption.Equals("Checker"))
                                        {

                                        }
                                        else
                                        {
                                            // The child's view model is read from detail view 0 at
                                            // the checked row handle; its text then comes from
                                            // GetTextFromActivity, like the master row.
                                            ActivityViewModel selectedActivity = m_control.GridView.GetDetailView(activityRow, 0).GetRow(childActivitiesGridRow) as ActivityViewModel;

                                            outText.Append("<td style=\"text-indent: 15px\">" + System.Net.WebUtility.HtmlEncode(GetTextFromActivity(selectedActivity, column)) + "</td>");
                                        }
                                    }
                                    outText.Append("</tr>");
                                }
                            }
                            else
                            {
                                // This fallback switch matches the text returned by
                                // GetTextFromActivity. Its case labels are therefore display
                                // strings such as "Rebuild online", not the names matched in the
                                // detail-grid branch. Unmatched text shows " No action1".
                                if (view != null)
                                {
                                    if (view.ChildActivities.Count() > 0)
                                    {
                                        foreach (var row in view.ChildActivities)
                                        {
                                            outText.Append("<tr>");
                                            foreach (var column in columns)
                                            {

                                                // Here the Selection and Checker check wraps the
                                                // whole cell, so those columns yield no td, just as
                                                // in the other two row loops.
                                                if (column.Caption != "Selection" && column.Caption != "Checker")
                                                {
                                                    if (column.Caption.Equals("Action"))
                                                    {

                                                        // type
                                                        string sImage = Path.GetTempPath();
                                                        string sText = "";
                                                        switch (GetTextFromActivity(row, column))
                                                        {
                                                            case "Analyze":
                                                                sImage += Path.GetFileName(@"Zoom.png");
                                                                Properties.Resources.Zoom.Save(sImage);
                                                                sText = " Analyze";
                                                                break;
                                                            case "Reorganize":
                                                                sImage += Path.GetFileName(@"Debug_Step_In_To.png");
                                                                Properties.Resources.Debug_Step_In_To.Save(sImage);
                                                                sText = " Reorganize";
                                                                break;
                                                            case "Rebuild":
                                                                sImage += Path.GetFileName(@"Dev_Build_Selection.png");
                                                                Properties.Resources.Dev_Build_Selection.Save(sImage);
                                                                sText = " Rebuild";
                                                                break;
                                                            case "Rebuild online":
                                                                sImage += Path.GetFileName(@"Rebuild_Online16x16.png");
                                                                Properties.Resources.Rebuild_Online16x16.Save(sImage);
                                                                sText = " Rebuild online";
                                                                break;
                                                            case "DeleteDuplicate":
                                                                sImage += Path.GetFileName(@"Duplicate_Index_16x16.png");
                                                                Properties.Resources.Duplicate_Index_16x16.Save(sImage);
                                                                sText = " Delete duplicate";
                                                                break;
                                                            case "Policy":
                                                                sImage += Path.GetFileName(@"policy_core_16x16.png");
                                                                Properties.Resources.policy_core_16x16.Save(sImage);
                                                                sText = " Policy";
                                                                break;
                                                            default:
                                                                sImage += Path.GetFileName(@"NoImage.png");
                                                                sText = " No action1";
                                                                break;
                                                        }
                                                        outText.Append("<td style=\"text-indent: 15px\" >" + "<img src=\"file://" + sImage + "\">" + sText + "</img></td>");
                                                    }
                                                    else
                                                    {
                                                        outText.Append("<td style=\"text-indent: 15px\" >" + System.Net.WebUtility.HtmlEncode(GetTextFromActivity(row, column)) + "</td>");
                                                    }
                                                }

                                            }
                                            outText.Append("</tr>");
                                        }
                                    }
                                }
                            }
                        }
                    }
                    outText.Append("</table>");
                    outText.Append("</body>");
                    outText.Append("</html>");
                    // The whole document is written once, after the tables and body are closed, so
                    // nothing reaches the file until the report is fully built.
                    outputFile.WriteLine(outText);
                }
            }

            /// <summary>
            /// Writes an indented XML report. An Output root carries a name attribute and holds a
            /// Header element, then an element named by the History resource string. Inside it
            /// there is one HistoryItem element per selected row and per child row, with one child
            /// element per column named after that column's caption.
            /// </summary>
            public async Task ExportToXmlAsync(string fileName)
            {
                Settings settings = Program.Services.Settings;
                string legalT = "";
                string authorT = "";
                string dateT = "";
                if (settings.Legal)
                    legalT = settings.LegalText;
                if (settings.Author)
                {
                    authorT = settings.AuthorText;
                }
                if (settings.DateToHeader)
                {
                    string dateformat = SelsaRen.Defrag.UI.Controls.HelpsArrays.DatesFormats[Program.Services.Settings.DateFormatType1];
                    dateT = DateTime.Now.ToString(dateformat);
                }
                string path = fileName;


                XmlWriterSettings settingsw = new XmlWriterSettings();
                // Async must be set on the writer settings, because XmlWriter rejects its *Async
                // methods when the writer was not created for asynchronous use.
                settingsw.Async = true;
                settingsw.Indent = true;
                using (XmlWriter xw = XmlWriter.Create(path, settingsw))
                {
                    await xw.WriteStartDocumentAsync();
                    await xw.WriteStartElementAsync(null, "Output", null);
                    await xw.WriteAttributeStringAsync(null, "name", null, @"XML activities history report");
                    await xw.WriteStartElementAsync(null, "Header", null);
                    string instance = new SqlConnectionStringBuilder(
                            RepositoryConnection.Load().ConnectionString).DataSource;
                    await xw.WriteElementStringAsync(null, "Server", null, instance);
                    await xw.WriteElementStringAsync(null, "Database", null, @"SelsaRenDefragCentralRepository");
                    await xw.WriteElementStringAsync(null, "Legal", null, legalT);
                    await xw.WriteElementStringAsync(null, "Author", null, authorT);
                    await xw.WriteElementStringAsync(null, "Date", null, dateT);
                    await xw.WriteEndElementAsync();
                    // The History and HistoryItem element names come from resource strings, so
                    // they can be changed without touching this method.
                    await xw.WriteStartElementAsync(null, Properties.Resources.History, null);
                    List<GridColumn> columns = new List<GridColumn>();

                    if (m_control.GridView.GroupCount != 0) //add cols used for group
                    {
                        foreach (var group in m_control.GridView.GroupedColumns)
                        {
                            columns.Add(group);
                        }
                    }
                    foreach (var visibleColumns in m_control.GridView.VisibleColumns)
                        columns.Add(visibleColumns);

                    //write data
                    foreach (int rowHandle in m_control.Selection)
                    {
                        // As in the other exports, negative group-row handles are skipped.
                        if (rowHandle >= 0)
                        {
                            await xw.WriteStartElementAsync(null, Properties.Resources.HistoryItem, null);
                            foreach (GridColumn gridColumn in columns)
                            {
                                if (gridColumn.Caption != "Selection" && gridColumn.Caption != "Checker")
                                {
                                    // Unlike the CSV export, XML master rows use the grid's
                                    // display text, so values appear as formatted in the grid.
                                    string value = m_control.GridView.GetRowCellDisplayText(rowHandle, gridColumn);
                                    await xw.WriteElementStringAsync(null, gridColumn.Caption, null, value);
                                }
                            }
                            await xw.WriteEndElementAsync();


                            //get child rows
                            ActivityViewModel selectedActivity = m_control.GridView.GetRow(rowHandle) as ActivityViewModel;

                            GridView childgrid =
                                m_control.GridView.GetDetailView(rowHandle, 0) as GridView;




                            if (childgrid != null)
                            {
                                // Same helper lookup as the other exports; its checked rows decide
                                // which detail rows are written.
                                GridViewHelper gv =
                                    m_control.GridViewDetailHelpers.FirstOrDefault(i => i.GridView == childgrid);

                                foreach (var detailRowHandle in gv.GetCheckedRows())
                                {
                                    await xw.WriteStartElementAsync(null, Properties.Resources.HistoryItem, null);

                                    foreach (var column in columns)
                                    {
                                        if (column.Caption != "Selection" && column.Caption != "Checker")
                                            await xw.WriteElementStringAsync(null, column.Caption, null,
                                                childgrid.GetRowCellDisplayText(detailRowHandle, column));
                                    }
                                    await xw.WriteEndElementAsync();
                                }
                            }
                            else
                            {
                                if (selectedActivity != null)
                                {
                                    // Without an open detail grid, every child activity is
                                    // written, with text from GetTextFromActivity.
                                    if (selectedActivity.ChildActivities.Count() > 0)
                                    {
                                        foreach (var childActivity in selectedActivity.ChildActivities)
                                        {
                                            await xw.WriteStartElementAsync(null, Properties.Resources.HistoryItem, null);
                                            foreach (var column in columns)
                                            {
                                                if (column.Caption != "Selection" && column.Caption != "Checker")
                                                {
                                                    await xw.WriteElementStringAsync(null, column.Caption, null,
                                                        GetTextFromActivity(childActivity, column));
                                                }
                                            }
                                            await xw.WriteEndElementAsync();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The two end calls close the History element and then the Output root, and
                    // WriteEndDocumentAsync closes anything still open. That order matches the two
                    // start calls left open above the row loop.
                    await xw.WriteEndElementAsync();
                    await xw.WriteEndElementAsync();
                    await xw.WriteEndDocumentAsync();
                }
            }

            /// <summary>
            /// Passes the nine action, start-type and status flags unchanged to the grid control,
            /// which does the filtering.
            /// </summary>
            public void FilterActivities(bool actionAnalyze, bool actionRebuild, bool actionRebuildOnline, bool actionReorganize,
                                         bool initManual, bool initPolicy, bool statusSuccess, bool statusWarning, bool statusError)
            {
                m_control.FilterActivities(actionAnalyze, actionRebuild, actionRebuildOnline, actionReorganize,
                                           initManual, initPolicy, statusSuccess, statusWarning, statusError);
            }

            /// <summary>
            /// Returns the grid control's refresh task directly, so callers await the control's own
            /// refresh with the given scan density.
            /// </summary>
            public Task RefreshAsync(ScanDensity scanDensity)
            {
                return m_control.RefreshAsync(scanDensity);
            }

            /// <summary>
            /// Walks the menu's items as a DXSubMenuItem and returns the first whose Tag equals the
            /// given id, or null when none matches. Every item's Tag must hold a GridStringId,
            /// because the unboxing cast throws on any other value.
            /// </summary>
            private DXMenuItem GetItemByStringId(DXPopupMenu menu, GridStringId id)
            {
                foreach (DXMenuItem item in ((DXSubMenuItem)menu).Items)
                {
                    if (((GridStringId)item.Tag) == id)
                    {
                        return item;
                    }
                }
                return null;
            }

            /// <summary>
            /// Maps a column caption to the matching activity property. Action and Initialization
            /// go through ToDisplayString, the times, duration and status use ToString, and the
            /// rest are returned as stored strings. Any caption not listed gives an empty string,
            /// so a column like that exports as a blank field instead of failing.
            /// </summary>
            private string GetTextFromActivity(ActivityViewModel activity, GridColumn column)
            {
                if (column.Caption == "Action")
                    return activity.Action.ToDisplayString();

                if (column.Caption == "Initialization")
                    return activity.StartType.ToDisplayString();

                if (column.Caption == "Instance")
                    return activity.Server;

                if (column.Caption == "Database")
                    return activity.Database;

                if (column.Caption == "Table")
                    return activity.Table;

                if (column.Caption == "Index")
                    return activity.Index;

                // Started and Ended use the default ToString, so their text follows the current
                // culture rather than the DatesFormats setting used in the report headers.
                if (column.Caption == "Started")
                    return activity.StartTime.ToString();

                if (column.Caption == "Ended")
                    return activity.EndTime.ToString();

                if (column.Caption == "Duration")
                    return activity.Duration.ToString();

                if (column.Caption == "Status")
                    return activity.Status.ToString();

                if (column.Caption == "Message")
                    return activity.Message;
                return "";
            }
            /// <summary>
            /// Changes only the footer summary menu: the Max item is hidden and the Sum item stays
            /// visible but disabled. Other menu types pass through unchanged, and a missing item is
            /// simply ignored.
            /// </summary>
            private void GridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
            {
                if (e.MenuType == GridMenuType.Summary)
                {
                    DXMenuItem item = GetItemByStringId(e.Menu, GridStringId.MenuFooterMax);
                    if (item != null)
                    {
                        item.Visible = false;
                    }
                    DXMenuItem item1 = GetItemByStringId(e.Menu, GridStringId.MenuFooterSum);
                    if (item1 != null)
                    {
                        item1.Enabled = false;
                    }
                }
            }
            #endregion
        }

        #endregion
    }
}
