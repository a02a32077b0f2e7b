/*
 * Keeps the current user's list of exported reports and runs report exports, either inline or on a
 * background worker, rendering each report to bytes and writing them back onto its database row. A
 * single shared instance is built and initialised by the static constructor, and Init must run
 * before anything else because it creates the database manager, the worker dictionary, the
 * observable list and the commands. An export first saves the row, then renders and stores the
 * bytes, then reloads the list so bound views see the new status. The Save and Open commands hand
 * their report to the Saving and Opening events. Removal clears the worker entry, the database
 * rows and the list entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.IO;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Reports.Shared;
using Microsoft.Reporting.WebForms;
using SelsaRen.Comply.Reports.Shared.Exporting;
using Microsoft.Reporting.WinForms;
using System.Diagnostics;
using System.ComponentModel;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace SelsaRen.Comply.Reports.Exporting {
    public class ExportModel {
        public ComplyDbManager Manager { get; set; }
        /// <summary>
        /// Bound list of this user's exports, newest first after LoadExportedReportsForUser;
        /// OpenCommand subscribes to its changes.
        /// </summary>
        public ObservableCollection<ExportedReportEntity> ExportedReports { get; set; }
        /// <summary>
        /// Background exports keyed by exported report Id; an entry is added when a worker starts
        /// and taken out by RemoveThread.
        /// </summary>
        public Dictionary<Guid, ExportingItem> ExportingItems { get; set; }
        public string CurrentUser { get; set; }

        public RemoveCommand RemoveCommand { get; set; }
        public SaveCommand SaveCommand { get; set; }
        public OpenCommand OpenCommand { get; set; }

        public event EventHandler<ExportedReportEntity> Saving;
        public event EventHandler<ExportedReportEntity> Opening;

        static ExportModel s_instance = new ExportModel();
        public static ExportModel Instance {
            get {
                return s_instance;
            }
        }

        public ExportModel() {

        }

        /// <summary>
        /// Runs Init on the shared instance, so Instance is ready on first use; objects made with
        /// the public constructor stay empty until Init is called.
        /// </summary>
        static ExportModel() {
            s_instance.Init();
        }

        public void Init() {
            Manager = SqlSettings.GetNewDbManagerForCurrentDataSource();
            CurrentUser = Environment.UserDomainName + "\\" + Environment.UserName;

            ExportingItems = new Dictionary<Guid, ExportingItem>();

            ExportedReports = new ObservableCollection<ExportedReportEntity>();
            // The commands are created after ExportedReports because OpenCommand subscribes to
            // that collection in its constructor.
            RemoveCommand = new RemoveCommand(this);
            SaveCommand = new SaveCommand(this);
            OpenCommand = new OpenCommand(this);

            // The commands only forward to these events, so with no subscribers Save and Open do
            // nothing.
            SaveCommand.SaveDelegate = delegate(ExportedReportEntity report) {
                if (Saving != null) {
                    Saving(this, report);
                }
            };

            OpenCommand.OpenDelegate = delegate(ExportedReportEntity report) {
                if (Opening != null) {
                    Opening(this, report);
                }
            };
        }

        /// <summary>
        /// Refills the bound list in place rather than replacing it, so views and OpenCommand keep
        /// their subscription to it; the manager's set is cleared before the user filter is
        /// appended, as in the other queries here.
        /// </summary>
        public void LoadExportedReportsForUser() {
            ExportedReports.Clear();

            Manager.ExportedReports.Clear();
            Manager.ExportedReports.AppendFilter(er => er.UserName, EntitySetFilterConstants.Equal, CurrentUser);
            var reports = Manager.ExportedReports.OrderByDescending(f => f.RequestedDate);

            foreach (var report in reports) {
                ExportedReports.Add(report);
            }
        }

    	/// <summary>
    	/// Inserts the row and exports on the calling thread, so it returns only after the bytes
    	/// are stored; no worker entry is recorded.
    	/// </summary>
    	public void BeginExportingSync<T>(ExportedReportEntity exportedReport, ReportBase<T> report) where T : ReportDefinition{
    		Manager.ExportedReports.Add(exportedReport);
    		Manager.Save();
            
            ExportReport(exportedReport, report);
        }

        /// <summary>
        /// Saves the new row and reloads the list before starting the worker, so the request shows
        /// at once. The worker gets the entry, the report and the callback packed in an object
        /// array, in that order, matching the indices read in DoWork.
        /// </summary>
        public void BeginExporting<T>(ExportedReportEntity exportedReport, ReportBase<T> report, Action completedCallback) where T : ReportDefinition {
            Manager.ExportedReports.Clear();
            Manager.ExportedReports.Add(exportedReport);

            Manager.Save();

            LoadExportedReportsForUser();
           
            var worker = new AbortableBackgroundWorker();
            worker.DoWork += delegate(object s, DoWorkEventArgs e) {
                var arguments = (object[]) e.Argument;

                // The callback travels through e.Result so RunWorkerCompleted can read it; if
                // ExportReport throws, e.Result cannot be read and completedCallback is used.
                e.Result = arguments[2];
                ExportReport((ExportedReportEntity)arguments[0],(ReportBase<T>)arguments[1]);
            };
            worker.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs e) {
                // A failed export is logged, yet still runs a callback and reloads the list so the
                // view reflects the row as stored.
                if(e.Error != null) {
                    LogHelper.Log(e.Error, "Error exporting report.");
                }

                var callback = e.Error == null ? (Action)e.Result : completedCallback;
				if (callback != null) {
					callback();
				}

                LoadExportedReportsForUser();
            };

            // Recorded before the worker starts; Dictionary.Add throws if the same Id is exported
            // again while its entry is still present.
            ExportingItems.Add(exportedReport.Id, new ExportingItem { ExportedReport = exportedReport, Worker = worker });
            worker.RunWorkerAsync(new object[] { exportedReport, report, completedCallback});
        }

        /// <summary>
        /// Renders with the entry's FileFormat and stores the bytes on the row with that Id; the
        /// entry passed in is not itself updated.
        /// </summary>
        public void ExportReport<T>(ExportedReportEntity exportedReport, ReportBase<T> Report) where T: ReportDefinition {
		    SaveToDatabase(exportedReport.Id, GenerateReportBytes(Report.GetLocalReportForExport(), exportedReport.FileFormat));
		}

		/// <summary>
		/// Accepts either the WebForms or the WinForms report object and renders through the
		/// matching Render overload, discarding MIME type, encoding, extension, stream ids and
		/// warnings. PageCountMode.Actual makes the renderer compute the real page count. Any other
		/// type throws.
		/// </summary>
		public byte[] GenerateReportBytes(object localReport, string fileFormat) {
			string mt, enc, ext;
		    string[] st;
		    byte[] bytes = null;

			if (localReport is Microsoft.Reporting.WebForms.Report) {
				Microsoft.Reporting.WebForms.Warning[] wa;
				bytes = ((Microsoft.Reporting.WebForms.Report)localReport).Render(fileFormat, "", Microsoft.Reporting.WebForms.PageCountMode.Actual, out mt, out enc, out ext, out st, out wa);
			} else if (localReport is Microsoft.Reporting.WinForms.Report) {
				Microsoft.Reporting.WinForms.Warning[] wa;
				bytes = ((Microsoft.Reporting.WinForms.Report)localReport).Render(fileFormat, "", Microsoft.Reporting.WinForms.PageCountMode.Actual, out mt, out enc, out ext, out st, out wa);
			} else {
			    throw new Exception("localReport isn't of expected type.");
			}
			
			return bytes;
		}

		/// <summary>
		/// Re-reads the row by Id, stamps the export time, stores the bytes and marks it Done.
		/// Errors, including an Id with no row, are logged and not rethrown, so the background
		/// worker completes without an error.
		/// </summary>
		public void SaveToDatabase(Guid id, byte[] bytes) {
			try {
				Manager.ExportedReports.Clear();
				Manager.ExportedReports.AppendFilter(p => p.Id, EntitySetFilterConstants.Equal, id);
				
				var saved = Manager.ExportedReports.FirstOrDefault();
				saved.ExportedDate = DateTime.Now;
				saved.DocumentData = bytes;
				saved.ExportingStatusId = (int)ExportingStatus.Done;

				Manager.Save();
			} catch(Exception e) {
				LogHelper.Log(e, "Error saving report:");
			}
		}

        /// <summary>
        /// Drops the worker entry, deletes the rows through a fresh entity context, then removes
        /// the item from the bound list if present; an unknown Id leaves the list untouched.
        /// </summary>
        public void Remove(Guid id) {
            RemoveThread(id);
            DeleteInCrd(id);

            var removed = ExportedReports.FirstOrDefault(r => r.Id == id);
            if (removed != null) {
                ExportedReports.Remove(removed);
            }
        }

        private void RemoveThread(Guid id) {
            // Does nothing when no export is registered for the Id.
            if (ExportingItems.ContainsKey(id)) {
                var exportedItem = ExportingItems[id];
                ExportingItems.Remove(id);

                Task task = Task.Factory.StartNew(() => {
                                                  });
            }
        }

		/// <summary>
		/// Deletes the ExportedReport_Var children before their ExportedReport_Const parent, all in
		/// one SaveChanges; the children are copied to a list first because DeleteObject alters the
		/// collection being enumerated.
		/// </summary>
		public void DeleteInCrd(Guid id) {
			var contextdb = SqlSettings.GetNewEntityModelContextForCurrentDataSource();
			var exportedReport = contextdb.ExportedReport_Const.Include("ExportedReport_Var").Where(r => r.Id == id).FirstOrDefault();
			
			if (exportedReport != null) {
				var exportedReportsVars = exportedReport.ExportedReport_Var.ToList();
				foreach (var exportedReportVar in exportedReportsVars) {
					contextdb.DeleteObject(exportedReportVar);
				}

				contextdb.DeleteObject(exportedReport);
				contextdb.SaveChanges();
			}
		}

		/// <summary>
		/// Deletes every Var row of the user returned by Utils.GetCurrentUsername, grouped by
		/// parent so each Const row is deleted after its children, then drops worker entries for
		/// that user's still-running exports.
		/// </summary>
		public void RemoveAll(string username) {
			var contextdb = SqlSettings.GetNewEntityModelContextForCurrentDataSource();
			var currentUsername = Comply.Shared.Helpers.Utils.GetCurrentUsername();

			var exportedReportsVarsGroups = contextdb.ExportedReport_Var.Include("ExportedReport_Const").Where(r => r.UserName.Equals(currentUsername, StringComparison.InvariantCultureIgnoreCase)).GroupBy(r => r.ExportedReport_Const);
			foreach (var exportedReportsVarsGroup in exportedReportsVarsGroups) {
				foreach (var exportedReportsVar in exportedReportsVarsGroup) {
					contextdb.DeleteObject(exportedReportsVar);
				}

				contextdb.DeleteObject(exportedReportsVarsGroup.Key);
			}

			contextdb.SaveChanges();

			foreach(var removed in GetPending(currentUsername)) {
				RemoveThread(removed.Id);
			}
		}

	    /// <summary>
	    /// Matches entries by user name ignoring case, copies them to a list, then keeps those
	    /// whose worker is still busy.
	    /// </summary>
	    internal List<ExportedReportEntity> GetPending(string username) {
	        var itemsSnapshot = ExportingItems.Values.Where(exportingItem => exportingItem.ExportedReport.UserName.Equals(username, StringComparison.InvariantCultureIgnoreCase)).ToList();
	        return itemsSnapshot.Where(exportedReport => exportedReport.Worker.IsBusy).Select(i => i.ExportedReport).ToList();
	    }

	    /// <summary>
	    /// Throws ApplicationException rather than returning null when no row has the Id.
	    /// </summary>
	    public ExportedReportEntity GetExportedReport(Guid id) {
			Manager.ExportedReports.Clear();
			Manager.ExportedReports.AppendFilter(er => er.Id, EntitySetFilterConstants.Equal, id);

			var exportedReport = Manager.ExportedReports.FirstOrDefault();
			if(exportedReport != null) { return exportedReport; }
			throw new ApplicationException("Exported report not found");
		}

		/// <summary>
		/// Returns null on success, otherwise a message for the user: export not Done, or no data
		/// or filename. On success the bytes are written under the stored filename in the temp
		/// folder, overwriting any earlier file of that name, and opened with the shell's default
		/// program.
		/// </summary>
		public static string OpenExportedReport(ExportedReportEntity report) {
			// Check that the report has finished exporting
			if(report.ExportingStatusId == (int)ExportingStatus.Done) {
				if(report.DocumentData != null && !String.IsNullOrWhiteSpace(report.DocumentFilename)) {
					var path = Path.Combine(GetTempFolderForExportedReports(), report.DocumentFilename);

					File.WriteAllBytes(path, report.DocumentData);

					Process.Start(path);
				} else {
					return "Exported report is invalid";
				}
			} else {
				return "The report hasn't finished exporting";
			}

			return null;
		}

		/// <summary>
		/// Creates the folder under the local app data path on first use.
		/// </summary>
		private static string GetTempFolderForExportedReports() {
			var path = System.IO.Path.Combine(Constants.LocalAppDataPath, "ExportedReportsTemp");
			if(!Directory.Exists(path)) { Directory.CreateDirectory(path); }

			return path;
		}

		/// <summary>
		/// Returns a list with the reports that were exported by this user, ordered from the most recent to the least.
		/// </summary>
		public static ObservableCollection<ExportedReportEntity> GetExportedReportsForUser(string username, ExportModel model) {
			// Uses its own manager, so filters on the instance manager are left as they are.
			var manager = SqlSettings.GetNewDbManagerForCurrentDataSource();
			manager.ExportedReports.AppendFilter(er => er.UserName, EntitySetFilterConstants.Equal, username);
			var reports = manager.ExportedReports.OrderByDescending(f => f.RequestedDate);

			return new ObservableCollection<ExportedReportEntity>(reports);
		}

		/// <summary>
		/// Custom reports are matched by user and IsCustom only; standard ones also by ReportType.
		/// Example: isCustom false, reportType 3 returns this user's non-custom exports of type 3,
		/// newest first.
		/// </summary>
		public static List<ExportedReportEntity> GetExportedReportsForUser(string username, bool isCustom, int reportType, ExportModel model) {
			var manager = SqlSettings.GetNewDbManagerForCurrentDataSource();
			manager.ExportedReports.AppendFilter(er => er.UserName, EntitySetFilterConstants.Equal, username);
			manager.ExportedReports.AppendFilter(er => er.IsCustom, EntitySetFilterConstants.Equal, isCustom);
			if (!isCustom) {
				manager.ExportedReports.AppendFilter(er => er.ReportType, EntitySetFilterConstants.Equal, reportType);
			}
			var reports = manager.ExportedReports.OrderByDescending(f => f.RequestedDate);

			return reports.ToList();
		}

		/// <summary>
		/// Only a WinForms LocalReport holds a sandbox AppDomain here; any other object is ignored.
		/// </summary>
		public void ReleaseSandboxAppDomain(object localReport) {
			if (localReport is Microsoft.Reporting.WinForms.LocalReport) {
				var report = (Microsoft.Reporting.WinForms.LocalReport)localReport;
				report.ReleaseSandboxAppDomain();
			}
		}
    }
}
