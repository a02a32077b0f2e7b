/*
 * Exports the rows of a DevExpress grid view to PDF, XLSX or DOCX at a path the user picks in a
 * save dialog. For the export only, an unbound-column handler fills the "Arguments" column, the
 * "Checker" column is hidden, and PDF and DOCX get a page header built from the general settings.
 * The view is then restored and the user may open the file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Manage.Shared.Activities;
using Activity = SelsaRen.Manage.Shared.Activities.Activity;
using SelsaRen.Manage.Shared.Properties;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace SelsaRen.Manage.Shared.Classes
{
	public class Export
	{
		public void ExportActivities(GridView view, string format, string fileName)
		{
			// The format doubles as the dialog filter, so its text after the last dot names the
			// type, e.g. a filter ending "*.pdf" gives "PDF".
			string fileFormat = format.Split('.').LastOrDefault().ToUpper();

			using (var saveFile = new System.Windows.Forms.SaveFileDialog())
			{
				saveFile.CheckFileExists = false;
				saveFile.CheckPathExists = true;
				saveFile.AddExtension = true;
				var directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"SelsaRen\SelsaRen Manage");
				if (!Directory.Exists(directory))
				{
                    Directory.CreateDirectory(directory);
				}
				saveFile.InitialDirectory = directory;
				saveFile.Filter = format + Resources.OrAllFiles;
				// E.g. "Activities" with PDF gives "Activities-PDF"; AddExtension appends the
				// filter's extension.
				saveFile.FileName = fileName + "-" + fileFormat;

				var diaRes = saveFile.ShowDialog();

				// On cancel, the selection is reduced to the focused row and nothing is written.
				if (diaRes != System.Windows.Forms.DialogResult.OK)
				{
					view.ClearSelection();
					view.SelectRow(view.FocusedRowHandle);

					return;
				}

				try
				{
					// The handler is attached before RefreshData so the unbound values are
					// recomputed for the export.
					view.CustomUnboundColumnData += customData;
					view.RefreshData();

					if (view.Columns["Checker"] != null)
					{
						view.Columns["Checker"].Visible = false;
					}
					string Header = string.Empty;

					// Each enabled setting adds one line; the free text comes last, without a
					// trailing newline.
					if (ManageOptions.Instance.GeneralSettings.chAuthor == true)
						Header += ManageOptions.Instance.GeneralSettings.txtAuthor + System.Environment.NewLine;
					if (ManageOptions.Instance.GeneralSettings.chLegal == true)
						Header += ManageOptions.Instance.GeneralSettings.txtLegal + System.Environment.NewLine;
					if (ManageOptions.Instance.GeneralSettings.chLink == true)
						Header += ManageOptions.Instance.GeneralSettings.txtLink + System.Environment.NewLine;
					if (ManageOptions.Instance.GeneralSettings.chText == true)
						Header += ManageOptions.Instance.GeneralSettings.txtText;

					switch (fileFormat)
					{
						case "PDF":
							view.OptionsPrint.RtfPageHeader = Header;
							view.ExportToPdf(saveFile.FileName);
							break;
						case "XLSX":
							// XLSX is exported without the header.
							view.ExportToXlsx(saveFile.FileName);
							break;
						case "DOCX":
							view.OptionsPrint.RtfPageHeader = Header;
							view.ExportToDocx(saveFile.FileName);
							break;
					}

					if (view.Columns["Checker"] != null)
					{
						view.Columns["Checker"].Visible = true;
					}
					view.ClearSelection();
					view.SelectRow(view.FocusedRowHandle);

					// Detaching and then refreshing returns the grid to its usual cell values.
					view.CustomUnboundColumnData -= customData;

					view.RefreshData();
					
					if (MetroMessage.Question(null, string.Format(Resources.OpenFile, fileFormat, saveFile.FileName), System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
					{
						Process.Start(saveFile.FileName);
					}
				}
				catch (Exception ex)
				{
					// Errors are logged and shown, not rethrown.
					Logger.Exception(ex);
					MetroMessage.Exception(null, ex);
				}
			}
		}	
		
		/// <summary>
		/// Only rows that are Activity instances get a value, and only in the column captioned
		/// "Arguments".
		/// </summary>
		private void customData(object sender, CustomColumnDataEventArgs e)
		{
			Activity activity;
			if ((activity = e.Row as Activity) != null && e.Column.Caption == "Arguments")
			{
				e.Value = activity.ArgumentsDisplay;
			}
		}
	}
}
