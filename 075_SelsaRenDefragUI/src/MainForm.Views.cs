using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Properties;
using SelsaRen.Defrag.UI.Controls;
using SelsaRen.Defrag.UI.Helpers;
using SelsaRen.Defrag.UI.Properties;
using SelsaRen.Defrag.UI.ViewModels;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace SelsaRen.Defrag.UI
{
	/// <summary>MainForm class that controls whole functionality of the application</summary>
	public partial class MainForm : RibbonForm
	{
		/// <summary>Fragmentation view class that represents fragmentation grid with related functionalities</summary>
		private class FragmentationView : IContentView, IRefreshableControl, IMultiSelector<IndexViewModel>,
			ISupportsSqlObjectContext
		{
			/// <summary>Fragmentation control</summary>
			private readonly FragmentationControl m_control;
			/// <summary>Form object from MainForm</summary>
			private readonly MainForm m_form;

			/// <summary>List of all fragmented indexes</summary>
			public FragmentationControl FragmentationControl => m_control;

			/// <summary>Pop menu</summary>
			public PopupMenu PopupMenu => m_control.PopupMenu;

			/// <summary>List of all sleected fragmented indexes</summary>
			public IndexViewModel[] Selected => m_control.Selected;

			/// <summary>Fragmentation contorl inforamtion</summary>
			public SqlObjectInfo TargetObjectInfo
			{
				get => m_control.TargetObjectInfo;
				set => m_control.TargetObjectInfo = value;
			}


			/// <summary>FragmentationView class constructor</summary>
			/// <param name="form">MainForm object</param>
			public FragmentationView(MainForm form)
			{
				m_form = form;

				m_control = new FragmentationControl();
				m_control.GridView.FocusedRowChanged += GridViewOnFocusedRowChanged;

				//Set ToolTip controller for Grid 
				m_control.GridControl.ToolTipController = new ToolTipController();
				m_control.GridControl.ToolTipController.GetActiveObjectInfo +=
					ToolTipController_GetActiveObjectInfo;

				//Add "SEARCH BY" option in pop menu (right click on grid)
				m_control.GridView.PopupMenuShowing += GridView_PopupMenuShowing;

				// Updates the toolbar once for the starting focus, since the grid raises no focus
				// change for it.
				UpdateToolBar(m_control.GridView.FocusedRowHandle);
			}

			public event ProgressChangedEventHandler ProgressChanged
			{
				add { m_control.ProgressChanged += value; }
				remove { m_control.ProgressChanged -= value; }
			}

			public void Dispose()
			{
				// Detaches the handler added in the constructor so the control does not keep this
				// view alive.
				m_control.GridView.FocusedRowChanged -= GridViewOnFocusedRowChanged;
			}

			/// <summary>Content of the Main screen</summary>
			public Control Content => m_control;

			/// <summary>
			/// Get first menu item which contains tag the localizes string id as a parameter
			/// </summary>
			/// <param name="menu">The destination menu</param>
			/// <param name="id">The localized string id</param>
			/// <returns>The first found instance of the DXMenuItem item which contains tag the localized string id</returns>
			private DXMenuItem GetItemByStringId(DXPopupMenu menu, GridStringId id)
			{
				foreach (DXMenuItem item in menu.Items)
					if ((GridStringId)item.Tag == id)
						return item;
				return null;
			}

			/// <summary>
			/// Open Pop menu on click button "Search By"
			/// </summary>
			/// <param name="sender">Pop menu object</param>
			/// <param name="e">Click event arguments</param>
			private void GridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
			{
				// Only the row menu is changed. The filter-editor item is hidden only when it is
				// present.
				if (e.MenuType == GridMenuType.Row)
				{
					DXMenuItem item = GetItemByStringId(e.Menu, GridStringId.MenuColumnFilterEditor);
					if (item != null)
						item.Visible = false;
					DXMenuItem itemSearch = GetItemByStringId(e.Menu, GridStringId.MenuColumnClearFilter);
				}
			}

			/// <summary>Refresh fragmentation control</summary>
			/// <param name="scanDensity">Detailed, limited density for searching and processing session</param>
			/// <returns>New tast for 'await'</returns>
			public async Task RefreshAsync(ScanDensity scanDensity)
			{
				await m_control.RefreshAsync(scanDensity);
				UpdateToolBar(m_control.GridView.FocusedRowHandle);
			}

			/// <summary>Happens when new value in the grid is added</summary>
			/// <param name="sender">Grid object</param>
			/// <param name="args">Post-sorted and filtered new value arguments</param>
			private void GridViewOnFocusedRowChanged(object sender, FocusedRowChangedEventArgs args)
			{
				UpdateToolBar(args.FocusedRowHandle);
				//If session is running, and changes in focus of the grid happens, set AutoIndexSourceMode to FragmentationView mode
				//This prevents jumping from one to another mode in the tabs based on new selection of the index
				if (m_control.Focused)
					m_form.IndexSource = IndexSource.FragmentationView;
			}

			/// <summary>Set ToolTip for grid</summary>
			/// <param name="sender">Fragmentation control object</param>
			/// <param name="e">ToolTip controller arguments</param>
			private void ToolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
			{
				//ToolTipController_GetActiveObjectInfo event fires even on every ToolTipController
				//Because of that, ToolTipController identifies and function returns
				if (e.SelectedControl != m_control) return;

				ToolTipControlInfo info = null;

				GridView gridView = m_control.GridControl.GetViewAt(e.ControlMousePosition) as GridView;

				if (gridView == null) return;

				GridHitInfo hitInfo = gridView.CalcHitInfo(e.ControlMousePosition);

				if (hitInfo.InRowCell == false) return;

				//If hitInfo is in RowCell and if it is a filter, add "Search by" tooltip
				if (hitInfo.InRowCell && gridView.IsFilterRow(hitInfo.RowHandle))
				{
					string tag = "Search by " + hitInfo.Column.ToString();
					string header = hitInfo.RowHandle + " - " + hitInfo.Column.ToString();
					e.Info = new ToolTipControlInfo(header, tag);
				}

				if (info != null) e.Info = info;
			}

			/// <summary>Update toolbar with new fragmentation counters</summary>
			/// <param name="focusedRowIndex">Focused row</param>
			private void UpdateToolBar(int focusedRowIndex)
			{
			}
		}

		/// <summary>Policies view class that represents policies table with related functionalities</summary>
		private class PoliciesView : IContentView, IAutoRefreshableControl, IMultiSelector<PolicyViewModel>,
			IListView<PolicyViewModel>
		{
			/// <summary>Policies control</summary>
			private readonly PoliciesControl m_control;
			/// <summary>Form object from MainForm</summary>
			private readonly MainForm m_form;

			/// <summary>Policies content</summary>
			public Control Content => m_control;
			/// <summary>Policies grid view</summary>
			public IList<PolicyViewModel> DataSourceList => m_control.DataSourceList;
			/// <summary>Policies control </summary>
			public PoliciesControl PoliciesControl => m_control;
			/// <summary>Policies pop menu </summary>
			public PopupMenu PopupMenu => m_control.PopupMenu;
			/// <summary>Policies selected rows</summary>
			public PolicyViewModel[] Selected => m_control.Selected;

			/// <summary>PoliciesView class constructor</summary>
			/// <param name="form">MainForm object</param>
			public PoliciesView(MainForm form)
			{
				m_form = form;
				m_control = new PoliciesControl();
			}

			public event ProgressChangedEventHandler ProgressChanged
			{
				add { m_control.ProgressChanged += value; }
				remove { m_control.ProgressChanged -= value; }
			}

			public void Dispose()
			{
			}

			/// <summary>Refresh policies control</summary>
			/// <param name="scanDensity">Detailed, limited density for searching and processing session</param>
			/// <returns>New tast for 'await'</returns>
			public async Task RefreshAsync(ScanDensity scanDensity)
			{
				await m_control.RefreshAsync(scanDensity);
			}
		}

		/// <summary>Alerts class that represents alerts table with related functionalities</summary>
		private class AlertsView : IContentView, IAutoRefreshableControl
		{
			/// <summary>Alerts control</summary>
			private readonly AlertsControl m_alerts;
			/// <summary>Form object from MainForm</summary>
			private readonly MainForm m_form;

			/// <summary>Alerts content</summary>
			public Control Content => m_alerts;
			/// <summary>Pop menu</summary>
			public PopupMenu PopupMenu => m_alerts.PopupMenu;
			/// <summary>Selected alert</summary>
			public AlertViewModel[] Selected => m_alerts.Selected;


			/// <summary>AlertsView class constructor</summary>
			/// <param name="form">MainForm object</param>
			public AlertsView(MainForm form)
			{
				m_form = form;
				m_alerts = new AlertsControl();
			}

			//if this event is removed, progress bar is never shown in Alerts tab
			public event ProgressChangedEventHandler ProgressChanged
			{
				add { m_alerts.ProgressChanged += value; }
				remove { m_alerts.ProgressChanged -= value; }
			}

			/// <summary>Get AlertControl</summary>
			public AlertsControl AlertsControl
			{
				get { return m_alerts; }
			}

			public void Dispose()
			{
			}

			/// <summary>Export alerts history to CSV file</summary>
			/// <param name="fileName">Name and path of the exported file</param>
			public void ExportToCsv(string fileName)
			{
				Guid exportToCsvAlertFeature = Telemetry.Instance.FeatureEnter(TelemetryStrings.CategoryAlerts, TelemetryStrings.FeatureAlertExportToCsv);

				using (StreamWriter outputFile = File.CreateText(fileName))
				{
					string line = string.Empty;
					var columns = new List<GridColumn>();

					// Grouped columns go first, before the visible ones. A grouped column can also
					// be listed among the visible columns, and in that case it is written twice.
					if (m_alerts.GridView.GroupCount != 0)
						foreach (GridColumn column in m_alerts.GridView.GroupedColumns) columns.Add(column);

					foreach (GridColumn column in m_alerts.GridView.VisibleColumns) columns.Add(column);

					//Adding header 
					foreach (GridColumn column in columns)
					{
						// The "Selection" and "Checker" captions are left out of the header and of
						// every row alike, so the header and the data cells stay aligned column
						// for column.
						if (column.Caption != "Selection" && column.Caption != "Checker")
							line += $" \"{column.Caption}\",";
					}

					// Drops the trailing comma of the last field. Every field keeps a leading
					// space inside the row, so two columns give a header like ' "Result", "Date"'.
					line = line.TrimEnd(',');
					// Header text is built every time, but it is written only when the setting
					// asks for column headers. Data rows are written either way.
					if (Program.Services.Settings.IncludeColumnHeaders)
					{
						outputFile.WriteLine(line);
					}

					// Only checked rows are written, in the order the selection returns them. A
					// negative handle is a group row rather than a data row, so it is skipped.
					foreach (int rowHandle in m_alerts.Selection)
					{
						if (rowHandle < 0) continue;
						string newLine = string.Empty;
						foreach (GridColumn column in columns)
						{
							if (column.Caption != "Selection" && column.Caption != "Checker")
							{
								// Cell text is quoted but not escaped, so a cell that itself
								// contains a double quote ends up inside the quoted field as it
								// stands.
								newLine += $" \"{m_alerts.GridView.GetRowCellDisplayText(rowHandle, column)}\",";
							}
						}
						newLine = newLine.TrimEnd(',');
						outputFile.WriteLine(newLine);
					}

					// The exit call sits inside the using block, so it runs only after every row
					// has been written. An exception while writing skips it, and the feature is
					// never marked as exited.
					Telemetry.Instance.FeatureExit(exportToCsvAlertFeature);
				}
			}

			/// <summary>Export alerts history to HTML file</summary>
			/// <param name="fileName">Name and path of the exported file</param>
			public void ExportToHtml(string fileName)
			{
				Guid exportToHtmlAlertFeature = Telemetry.Instance.FeatureEnter(TelemetryStrings.CategoryAlerts, TelemetryStrings.FeatureAlertExportToHtml);

				Settings settings = Program.Services.Settings;
				//Default: Off
				string legalT = "";
				string authorT = "";
				string dateT = "";

				if (settings.Legal)
				{
					legalT = settings.LegalText;
				}

				if (settings.Author)
				{
					authorT = settings.AuthorText;
				}

				if (settings.DateToHeader)
				{
					// DateFormatType1 is used as an index into DatesFormats, so it has to fall
					// within that array's range or the export fails here.
					string dateFormat = HelpsArrays.DatesFormats[Program.Services.Settings.DateFormatType1];
					dateT = DateTime.Now.ToString(dateFormat);
				}

				// File.CreateText overwrites an existing file at this path. The whole page is
				// collected in memory first and then written to the file in one call.
				using (StreamWriter outputFile = File.CreateText(fileName))
				{
					StringBuilder report = new StringBuilder();
					var columns = new List<GridColumn>();

					report.Append("<!DOCTYPE html><html>");
					report.Append("<head>");
					report.Append("<title>Alert history report</title>");
					report.Append(
						"<style>table#t01 td{padding:0px 0px 0px 20px} ");
					report.Append(
						"table#t02 th, td{white-space:nowrap; padding:0px 0px 0px 20px}</style>");
					report.Append("</head>");

					report.Append("<body>");
					report.Append(
						"<p style=\"text-align:center; font-family:'Segoe UI'; font-size:16pt; background-color:#48698E;color:#FFF\">Alert history report</p>");

					//Info table section
					report.Append(
						"<table id=\"t01\" style=\"font-family:'Segoe UI'; font-size:12pt; color:#000\">");

					// The server name is read from the stored repository connection string each
					// time the report is exported. The database name is always the fixed
					// repository name.
					string server = new SqlConnectionStringBuilder(RepositoryConnection.Load().ConnectionString).DataSource;
					string database = "SelsaRenDefragCentralRepository";

					//Add server and database
					report.Append("<tr><td>Server:</td><td>" + server + "</td></tr>");
					report.Append("<tr><td>Database:</td><td>" + database + "</td></tr>");

					// The Legal, Author and Date rows are always present. When a setting is off,
					// the row stays in with an empty value.
					report.Append("<tr><td>Legal:</td><td>" + legalT + "</td></tr>");
					report.Append("<tr><td>Author:</td><td>" + authorT + "</td></tr>");
					report.Append("<tr><td>Date:</td><td>" + dateT + "</td></tr>");

					report.Append("</table>");

					report.Append(
						"<p style=\"font-family:'Segoe UI'; font-size:16pt; color:#48698E;margin-left:20px\">Alerts</p>");

					//Important: If 'style' is not added, there would be not styling at all, by default
					report.Append(
						"<table id=\"t02\" style=\"font-family:'Segoe UI'; font-size:12pt; border-top:1px solid #48698E; border-collapse:collapse;text-align:left\">");
					report.Append(
						"<tr style=\"color:#48698E; font-weight:lighter\">"); //Align icons which are in first column in the middle

					//Foreach header column insert title
					report.Append("<th>Result</th>"); //Result			
					report.Append("<th>Description</th>"); //Description
					report.Append("<th>Policy</th>"); //Policy
					report.Append("<th>Date</th>"); // Date
					report.Append("<th style=\"width:100%\">Message</th>");

					report.Append("</tr>");

					// The columns are collected in the same way as in the CSV export, so grouped
					// columns come first here as well.
					if (m_alerts.GridView.GroupCount != 0)
						foreach (GridColumn column in m_alerts.GridView.GroupedColumns) columns.Add(column);

					foreach (GridColumn column in m_alerts.GridView.VisibleColumns) columns.Add(column);

					//Foreach selected fragmentation item, insert line of text
					foreach (int rowHandle in m_alerts.Selection)
					{
						if (rowHandle < 0) continue;

						report.Append("<tr>");

						//Loop through columns and their cell contents
						foreach (GridColumn column in columns)
						{
							//If cell has "Result" caption, that means that cell has image, and it has to be added for report
							//Otherwise, text would be visible on the destination
							if (column.Caption.Equals("Result"))
							{
								string currentTempDataPath =
									Path.GetTempPath(); //Destination where image will be saved in order to be logged

								// Each match saves its image again, overwriting the one from the
								// last row. The report therefore shows images only on the machine
								// that made it, and only while the temp files are still there.
								switch (m_alerts.GridView.GetRowCellValue(rowHandle, column).ToString())
								{
									case "Info":
										currentTempDataPath =
											currentTempDataPath + "Information16x16.png";
										Resources.Information16x16.Save(currentTempDataPath);
										break;
									case "Warning":
										currentTempDataPath =
											currentTempDataPath + "Warning16x16.png";
										Resources.Warning16x16.Save(currentTempDataPath);
										break;
									case "Error":
										currentTempDataPath =
											currentTempDataPath + "Error16x16.png";
										Resources.Error16x16.Save(currentTempDataPath);
										break;
									case "Fatal":
										currentTempDataPath =
											currentTempDataPath + "Fatal16x16.png";
										Resources.Fatal16x16.Save(currentTempDataPath);
										break;
									case "Cancel":
										currentTempDataPath =
											currentTempDataPath + "job_cancel.png";
										Resources.job_cancel.Save(currentTempDataPath);
										break;
									case "Expired":
										currentTempDataPath =
											currentTempDataPath + "Expired.png";
										Resources.Expired.Save(currentTempDataPath);
										break;
									// An unknown result links to NoImage.png, but nothing is saved
									// under that name here.
									default:
										currentTempDataPath =
											currentTempDataPath + "NoImage.png";
										break;
								}

								// The path is placed into src exactly as it is, with no file URI
								// prefix.
								report.Append("<td align=\"center\"><img src=\"" + currentTempDataPath +
									"\" align=\"middle\"></img></td>");
							}
							else if (!column.Caption.Equals("Selection") && column.Caption != "Checker")
								report.Append("<td>" + m_alerts.GridView.GetRowCellDisplayText(rowHandle, column) +
									"</td>");
						}
						
						report.Append("</tr>");
					}

					report.Append("</table>");
					report.Append("</body>");
					report.Append("</html>");

					outputFile.WriteLine(report);
					Telemetry.Instance.FeatureExit(exportToHtmlAlertFeature);
				}
			}

			/// <summary>Export alerts history to XML file</summary>
			/// <param name="fileName">Name and path of the exported file</param>
			/// <returns>New tast for 'await'</returns>
			public async Task ExportToXmlAsync(string fileName)
			{
				Guid exportToXmlAsyncAlertFeature = Telemetry.Instance.FeatureEnter(TelemetryStrings.CategoryAlerts, TelemetryStrings.FeatureAlertExportToXmlAsync);

				Settings settings = Program.Services.Settings;
				string legalT = "";
				string authorT = "";
				string dateT = "";

				if (settings.Legal)
				{
					legalT = settings.LegalText;
				}

				if (settings.Author)
				{
					authorT = settings.AuthorText;
				}

				if (settings.DateToHeader)
				{
					string dateFormat = HelpsArrays.DatesFormats[Program.Services.Settings.DateFormatType1];
					dateT = DateTime.Now.ToString(dateFormat);
				}

				string xmlFileLocation = fileName;
				XmlWriterSettings ws = new XmlWriterSettings();
				// Async must be set to true, or the writer's ...Async methods throw.
				ws.Async = true;
				ws.Indent = true;

				// XmlWriter.Create overwrites an existing file. The using block flushes the writer
				// and closes the file when it ends.
				using (XmlWriter xw = XmlWriter.Create(xmlFileLocation, ws))
				{
					await xw.WriteStartDocumentAsync();

					await xw.WriteStartElementAsync(null, "Output", null);
					await xw.WriteAttributeStringAsync(null, "name", null, "Alert history report");

					//Add header
					await xw.WriteStartElementAsync(null, "Header", null);
					await xw.WriteElementStringAsync(null, "Server", null,
						new SqlConnectionStringBuilder(RepositoryConnection.Load().ConnectionString)
							.DataSource); //Server
					await xw.WriteElementStringAsync(null, "Database", null, "SelsaRenDefragCentralRepository");
					await xw.WriteElementStringAsync(null, "Legal", null, legalT);
					await xw.WriteElementStringAsync(null, "Author", null, authorT);
					await xw.WriteElementStringAsync(null, "Date", null, dateT);
					await xw.WriteEndElementAsync();
					//End of the header

					//Add alerts element
					await xw.WriteStartElementAsync(null, Resources.History, null);

					var columns = new List<GridColumn>();

					if (m_alerts.GridView.GroupCount != 0)
						foreach (GridColumn column in m_alerts.GridView.GroupedColumns) columns.Add(column);

					foreach (GridColumn column in m_alerts.GridView.VisibleColumns) columns.Add(column);

					//Write current data to in the file
					foreach (int rowHandle in m_alerts.Selection)
					{
						if (rowHandle < 0) continue;

						await xw.WriteStartElementAsync(null, Resources.HistoryItem, null);

						foreach (GridColumn column in columns)
						{
							if (column.Caption != "Selection" && column.Caption != "Checker")
							{
								string cellValue = m_alerts.GridView.GetRowCellDisplayText(rowHandle, column);
								// Each cell is written as an element named after its column's
								// FieldName. A field name that is not a valid XML name makes the
								// writer throw partway through the file.
								await xw.WriteElementStringAsync(null, column.FieldName, null, cellValue);
							}
						}

						await xw.WriteEndElementAsync();
					}

					// The first call closes the list element and the second closes Output. They
					// must stay in this order, matching the order the elements were opened.
					await xw.WriteEndElementAsync();
					//End of the alerts element

					await xw.WriteEndElementAsync();
					await xw.WriteEndDocumentAsync();

					Telemetry.Instance.FeatureExit(exportToXmlAsyncAlertFeature);
				}
			}

			/// <summary>Set filter for alerts control</summary>
			/// <param name="alertInfo">True for Info alert type</param>
			/// <param name="alertWarning">True for Warning alert type</param>
			/// <param name="alertError">True for Error alert type</param>
			/// <param name="alertFatal">True for Fatal alert type</param>
			/// <param name="alertCancel">True for Cancel alert type</param>
			/// <param name="alertExpired">True for Expired alert type</param>
			/// <param name="dateFrom">From date filter value</param>
			/// <param name="dateTo">To date filter value</param>
			public void FilterAlerts(bool alertInfo, bool alertWarning, bool alertError, bool alertFatal,
				bool alertCancel, bool alertExpired, DateTime? dateFrom, DateTime? dateTo)
			{
				m_alerts.SetFilterOptions(alertInfo, alertWarning, alertError, alertFatal,
					alertCancel, alertExpired, dateFrom, dateTo);
			}

			/// <summary>Refresh alerts control</summary>
			/// <param name="scanDensity">Detailed, limited density for searching and processing session</param>
			/// <returns>New tast for 'await'</returns>
			public Task RefreshAsync(ScanDensity scanDensity)
			{
				return m_alerts.RefreshAsync(scanDensity);
			}

			public Task DeleteAsync()
			{
				return m_alerts.DeleteAsync();
			}
		}

		/// <summary>Activities class that represents activities table with related functionalities</summary>
		private partial class ActivitiesView : IContentView, IAutoRefreshableControl
		{
			/// <summary>Activities control</summary>
			private readonly ActivitiesControl m_activitiesControl;
		}

		/// <summary>Reports class that represents Report tables with related functionalities</summary>
		private class ReportView : IContentView, IAutoRefreshableControl, ISupportsSqlObjectContext
		{
			/// <summary>Reports control</summary>
			private readonly ReportControl m_control;

			public DateTime? m_reportsFromTime { get; set; }
			public DateTime? m_reportsToTime { get; set; }


			/// <summary>Reports content</summary>
			public Control Content => m_control;

			public bool RefreshEnded
			{
				get { return m_control.RefreshEnded; }
			}

			/// <summary>Reports target SQLObjectInfo as a parameter</summary>
			public SqlObjectInfo TargetObjectInfo
			{
				get => m_control.TargetObjectInfo;
				set => m_control.TargetObjectInfo = value;
			}

			/// <summary>ReportsView class constructor</summary>
			public ReportView()
			{
				m_control = new ReportControl();
			}

			/// <summary>ReportsView class constructor overload</summary>
			/// <param name="from">Date and time parameter which represents time from</param>
			/// <param name="to">Date and time parameter which represents time to</param>
			public ReportView(DateTime from, DateTime to)
			{
				m_reportsFromTime = from;
				m_reportsToTime = to;
				m_control = new ReportControl();
				m_control.txtFrom = from;
				m_control.txtTo = to;
			}

			public event ProgressChangedEventHandler ProgressChanged
			{
				add { m_control.ProgressChanged += value; }
				remove { m_control.ProgressChanged -= value; }
			}

			public void Dispose()
			{
			}

			public void exportToCSV()
			{
				m_control.exportToCSV();
			}

			public void exportToHtml()
			{
				m_control.exportToHtml();
			}

			public void exportToImage()
			{
				m_control.exportToImg();
			}

			public void exportToPDF()
			{
				m_control.exportToPDF();
			}

			public void exportToXML()
			{
				m_control.exportToXML();
			}

			public void filterAlertGridTime(DateTime? dateTimeFrom, DateTime? dateTimeTo)
			{
				m_control.setAlertTimes(dateTimeFrom, dateTimeTo);
			}

			public void ChangeViewServer(int i)
			{
				m_control.ChangeViewServer(i);
			}
			
			public Task RefreshAsync(ScanDensity scanDensity)
			{
				// The stored range is copied to the control again before each refresh. With the
				// parameterless constructor, both ends are null.
				m_control.txtFrom = m_reportsFromTime;
				m_control.txtTo = m_reportsToTime;
				return m_control.RefreshAsync(scanDensity);
			}
		}
	}
}
