/*
 * Keeps the list of exported reports shown to the user, together with a table of exports still
 * running, and renders report objects into file bytes. Init builds the collections first and the
 * three commands after them, because the open and save commands subscribe to the ExportedReports
 * collection in their constructors. Each command's delegate is set to raise the matching Saving,
 * Opening or Removing event with this model as sender. A bound view triggers the command, and
 * whoever handles the event does the actual work.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Microsoft.Reporting.WinForms;
using SelsaRen.Comply.Shared.Reports;

#endregion

namespace SelsaRen.Comply.Reports.Exporting
{
    // observed view-model
    public class ExportModel : NotifyPropertyChanged<ExportModel>
    {
        #region Constants

        public const long ExcelEventCountMax = 32762;

        #endregion

        #region Fields

        private ObservableCollection<ExportedReportItem> m_exportedReports;

        #endregion

        #region Properties

        /// <summary>
        /// Setting the collection raises a change notification for bindings. The open and save
        /// commands hook the collection instance that exists when they are built, so they do not
        /// watch a collection assigned later through this setter.
        /// </summary>
        public ObservableCollection<ExportedReportItem> ExportedReports
        {
            get
            {
                return m_exportedReports;
            }
            set
            {
                m_exportedReports = value;
                OnPropertyChanged(p => p.ExportedReports);
            }
        }

        // collection of all currently exporting report items indexed by their ids
        // for access purposes [no additional iteration]
        public Dictionary<Guid, ExportingItem> ExportingItems { get; set; }

        public string CurrentUser { get; set; }

        public RemoveCommand RemoveCommand { get; set; }

        public SaveCommand SaveCommand { get; set; }

        public OpenCommand OpenCommand { get; set; }

        #endregion

        #region Events

        public event EventHandler<ExportedReportItem> Saving;

        public event EventHandler<ExportedReportItem> Opening;

        public event EventHandler<ExportedReportItem> Removing;

        #endregion

        #region Ctors

        public ExportModel(string currentUser)
        {
            Init(currentUser);
        }

        #endregion

        #region Instance Methods

        public void Init(string currentUser)
        {
            CurrentUser = currentUser;
            ExportingItems = new Dictionary<Guid, ExportingItem>();
            ExportedReports = new ObservableCollection<ExportedReportItem>();
            RemoveCommand = new RemoveCommand(this);
            SaveCommand = new SaveCommand(this);
            OpenCommand = new OpenCommand(this);
            // With no event subscribers the delegate does nothing. With subscribers, the item
            // given to the command is passed through unchanged as the event argument.
            SaveCommand.SaveDelegate = report =>
            {
                if (Saving != null)
                {
                    Saving(this, report);
                }
            };
            OpenCommand.OpenDelegate = report => { if (Opening != null) { Opening(this, report); } };
            RemoveCommand.RemoveDelegate = report => { if (Removing != null) { Removing(this, report); } };
        }

        /// <summary>
        /// Renders either a WebForms or a WinForms report with empty device info and actual page
        /// counting, and returns only the bytes. The MIME type, encoding, extension, stream ids and
        /// warnings are discarded. Any other type, including null (since both is checks fail for
        /// it), raises a plain Exception.
        /// </summary>
        public byte[] GenerateReportBytes(object localReport, string fileFormat)
        {
            string mimeType;
            string encoding;
            string extension;
            string[] streams;
            byte[] result = null;

            if (localReport is Microsoft.Reporting.WebForms.Report)
            {
                Microsoft.Reporting.WebForms.Warning[] warnings;

                result = ((Microsoft.Reporting.WebForms.Report)localReport).Render(
                    fileFormat,
                    "", //deviceinfo,
                    Microsoft.Reporting.WebForms.PageCountMode.Actual,
                    out mimeType,
                    out encoding,
                    out extension,
                    out streams,
                    out warnings);
            }
            else if (localReport is Microsoft.Reporting.WinForms.Report)
            {
                Microsoft.Reporting.WinForms.Warning[] warnings;

                result = ((Microsoft.Reporting.WinForms.Report)localReport).Render(
                    fileFormat,
                    "", //deviceinfo,
                    Microsoft.Reporting.WinForms.PageCountMode.Actual,
                    out mimeType,
                    out encoding,
                    out extension,
                    out streams,
                    out warnings);
            }
            else
            {
                throw new Exception("localReport isn't of expected type.");
            }

            return result;
        }

        void RemoveThread(Guid id)
        {
            if (ExportingItems.ContainsKey(id))
            {
                var undoer = ExportingItems[id];
                ExportingItems.Remove(id);
                Task.Factory.StartNew(() => { });
            }
        }

        /// <summary>
        /// Only a LocalReport from the WinForms namespace imported above has its sandbox domain
        /// released. Any other object, or null, is ignored.
        /// </summary>
        public void ReleaseSandboxAppDomain(object localReport)
        {
            if (localReport is LocalReport)
            {
                var lr = (LocalReport)localReport;
                lr.ReleaseSandboxAppDomain();
            }
        }
        #endregion
    }
}
