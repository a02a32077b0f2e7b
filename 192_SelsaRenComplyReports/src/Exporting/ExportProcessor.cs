/*
 * Runs report exports on background threads and tracks them per user in one static dictionary
 * keyed by ExportedReportIdentity, which is locked while it is changed. BeginExporting validates a
 * request, registers its thread and starts it. Status queries return Pending while the registered
 * thread is alive and Done otherwise. Remove aborts the current user's thread for a key and
 * deletes the matching ExportedReport_Var row. RemoveAll deletes the current user's rows, then
 * aborts each of that user's threads that is still running.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using SelsaRen.Comply.Reports.Exporting;
using SelsaRen.Comply.Reports.Shared.Exporting;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Reports.Exporting
{
    public class ExportProcessor
    {
        #region Properties

        /// <summary>
        /// Shared by all requests and users. An entry stays after its thread ends until
        /// RemoveThread takes it out, so a finished export still maps to a dead thread.
        /// </summary>
        private static Dictionary<ExportedReportIdentity, System.Threading.Thread> ExportThreads { get; set; }

        #endregion

        #region Constructors

        static ExportProcessor()
        {
            ExportThreads = new Dictionary<ExportedReportIdentity, System.Threading.Thread>();
        }

        #endregion

        #region Methods

        public static void BeginExporting(ExportRequest exportRequest)
        {
            // An invalid request throws instead of returning, so no thread is created for it.
            if (exportRequest.Validate())
            {
                // An exception from the export ends the thread without reaching the caller, and
                // status then reads Done because the thread is no longer alive.
                System.Threading.Thread t = new System.Threading.Thread(p =>
                {
                    try
                    {
                        exportRequest.ExportReport();
                    }
                    catch (Exception)
                    {
                    }
                });

                // Add runs before Start inside the lock. A second request for an identity that is
                // still registered makes Add throw, so its thread never starts.
                lock (ExportThreads)
                {
                    ExportThreads.Add(exportRequest.Identity, t);
                    t.Start();
                }
            }
            else
            {
                throw new Exception("Invalid export request.");
            }
        }

        public static void Remove(string uniqueInternalKey)
        {
            // The thread is stopped before the row is deleted. Both steps resolve the current
            // user, not a passed-in one.
            RemoveThread(uniqueInternalKey);
            DeleteInCrd(uniqueInternalKey);
        }

        private static void RemoveThread(string uniqueInternalKey)
        {
            // The identity pairs the current username with the key, so a caller only reaches
            // threads registered under their own name.
            var identity = ExportedReportIdentity.FromUsernameAndFilename(Comply.Shared.Helpers.Utils.GetCurrentUsername(), uniqueInternalKey);

            lock (ExportThreads)
            {
                if (ExportThreads.ContainsKey(identity))
                {
                    ExportThreads[identity].Abort();
                    ExportThreads.Remove(identity);
                }
            }
        }
        public static void DeleteInCrd(string uniqueInternalKey)
        {

            var username = Comply.Shared.Helpers.Utils.GetCurrentUsername();
            var context = SqlSettings.GetNewEntityModelContext();
            // Filename and user match case-insensitively, and only the first match is deleted.
            var exportedReport = context.ExportedReport_Var.Where(r => r.DocumentFilename.Equals(uniqueInternalKey, StringComparison.InvariantCultureIgnoreCase) && r.UserName.Equals(username, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();

            if (exportedReport != null)
            {
                context.DeleteObject(exportedReport);
                context.SaveChanges();
            }
        }

        public static void RemoveAll(string username)
        {
            var context = SqlSettings.GetNewEntityModelContext();

            var exportedReports = context.ExportedReport_Var.Where(r => r.UserName.Equals(Comply.Shared.Helpers.Utils.GetCurrentUsername(), StringComparison.InvariantCultureIgnoreCase));

            foreach (var report in exportedReports)
            {
                context.DeleteObject(report);
            }

            // One SaveChanges commits all the deletions together.
            context.SaveChanges();

            // Only threads still alive are aborted. Finished entries stay in the dictionary.
            var identities = GetPending(Comply.Shared.Helpers.Utils.GetCurrentUsername());

            foreach (var exportingIdentity in identities)
            {
                RemoveThread(exportingIdentity.ToUniqueInternalKey());
            }
        }

        internal static List<ExportedReportIdentity> GetPending(string username)
        {
            // The user's keys are copied to a list first, then only those whose thread is still
            // alive are kept.
            var usersKeys = ExportThreads.Keys.Where(identity => identity.Username.Equals(username, StringComparison.InvariantCultureIgnoreCase)).ToList();
            var pendingKeys = usersKeys.Where(uniqueInternalName => ExportThreads[uniqueInternalName].IsAlive).ToList();

            return pendingKeys;
        }

        public static ExportingStatus GetExportingStatus(ExportedReportIdentity identity)
        {
            // An unknown identity yields a null thread and reports Done, the same as a finished
            // export.
            var thread = ExportThreads.Where(et => et.Key == identity).Select(et => et.Value).FirstOrDefault();

            if (thread != null && thread.IsAlive)
            {
                return ExportingStatus.Pending;
            }

            return ExportingStatus.Done;
        }

        #endregion
    }
}
