using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Sql;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using SelsaRen.QueryExecutionPlan.DataModel.QueryExecution;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.ViewModel;
using SelsaRen.QueryExecutionPlan.ViewModel;
using SelsaRen.QueryExecutionPlan.ViewModel.Options;
using SelsaRen.QueryExecutionPlan.ViewModel.StoredProcedure;

namespace SelsaRen.QueryExecutionPlan.Helpers
{
    /// <summary>
    /// Runs an action on the UI thread, or at once where there is no UI thread or this is it.
    /// </summary>
    public static class DispatcherWrapper
    {
        public static void Invoke(Action action)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.Invoke(DispatcherPriority.Send, action);
            }
        }
    }

    /// <summary>
    /// The messages a document shows when a run is asked for or cancelled where it cannot be.
    /// </summary>
    public static class ExecutePlanInfoMessageHelper
    {
        public static void ShowCancelInfoMessage(string documentName)
        {
            DialogInvocationHelper.Instance.ShowInformationMessage($"There is no query running in {documentName} to cancel.");
        }

        public static void ShowExecutionInfoMessage(string first, string second, bool isRunning)
        {
            DialogInvocationHelper.Instance.ShowInformationMessage(isRunning
                ? $"A query is already running in {first}."
                : $"{second} has no query to execute.");
        }
    }

    /// <summary>
    /// Lists the SQL Server instances the SQL Browser service announces: all of them, or those of
    /// this machine.
    /// </summary>
    public static class SqlServerInstanceEnumerator
    {
        public static Task<IEnumerable<string>> EnumerateLocalAsync()
        {
            return Task.Run(() => Enumerate().Where(s => IsLocal(s)));
        }

        public static Task<IEnumerable<string>> EnumerateNetworkAsync()
        {
            return Task.Run(() => Enumerate());
        }

        private static bool IsLocal(string server)
        {
            string host = server.Split('\\')[0];
            return string.Equals(host, Environment.MachineName, StringComparison.OrdinalIgnoreCase)
                || host == "." || string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase);
        }

        private static IEnumerable<string> Enumerate()
        {
            DataTable table;
            try
            {
                table = SqlDataSourceEnumerator.Instance.GetDataSources();
            }
            catch (Exception)
            {
                return Enumerable.Empty<string>();
            }

            return table.Rows.Cast<DataRow>()
                .Select(r => r["InstanceName"] is string instance && instance.Length > 0 ? $"{r["ServerName"]}\\{instance}" : r["ServerName"] as string)
                .Where(s => !string.IsNullOrEmpty(s))
                .OrderBy(s => s)
                .ToList();
        }
    }

    public static class ViewModelExtensions
    {
        /// <summary>
        /// Shows the rows each operator had produced at the time of a live frame as its actual
        /// rows; operators the frame does not list show none.
        /// </summary>
        public static void SetLiveFrame(this BaseStmtInfoViewModel viewModel, LiveQueryFrame frame)
        {
            foreach (RelOpViewModel relOp in viewModel.Root.AllChildren.OfType<RelOpViewModel>())
            {
                NodeExecutionStatus status = frame?.NodesStatuses.FirstOrDefault(s => s.NodeId == relOp.RelOp.NodeId);
                relOp.RelOp.RunTimeInformation = status == null
                    ? null
                    : new[] { new RunTimeInformationTypeRunTimeCountersPerThread { Thread = 0, ActualRows = (ulong)Math.Max(0, status.ExecutedRows) } };
            }
        }

        /// <summary>
        /// The database connection options dialog has no window here: the options stay as they are.
        /// </summary>
        public static object ShowDatabaseConnectionOptionsDialog(this DialogInvocationHelper helper, DatabaseConnectionOptionsViewModel options)
        {
            return null;
        }

        /// <summary>
        /// The connection dialog has no window here: the connection stays as it is.
        /// </summary>
        public static Task<object> ShowDbConnectionDialog(this DialogInvocationHelper helper, DbConnectionViewModel connection, bool isMainWindow)
        {
            return Task.FromResult<object>(null);
        }

        /// <summary>
        /// The server browser has no window here: no server is chosen.
        /// </summary>
        public static string ShowServerBrowserDialog(this DialogInvocationHelper helper)
        {
            return null;
        }

        /// <summary>
        /// The options dialog has no window here: the options stay as they are.
        /// </summary>
        public static void ShowOptionsDialog(this DialogInvocationHelper helper, OptionsViewModel options)
        {
        }

        /// <summary>
        /// The name editor has no window here: no new name is given.
        /// </summary>
        public static string ShowCommentEditDialog(this DialogInvocationHelper helper, string text)
        {
            return null;
        }

        /// <summary>
        /// The recent files dialog has no window here: no file is chosen.
        /// </summary>
        public static string ShowRecentFilesDialog(this DialogInvocationHelper helper)
        {
            return null;
        }

        /// <summary>
        /// The parameters dialog has no window here: it is not confirmed, so the procedure does not run.
        /// </summary>
        public static bool ShowStoredProcedureParametersDialog(this DialogInvocationHelper helper, StoredProcedureParameters parameters)
        {
            return false;
        }

        /// <summary>
        /// Asks for a file to open, owned by the given window; true and the chosen name when confirmed.
        /// </summary>
        public static bool ShowOpenFileDialog(this DialogInvocationHelper helper, IntPtr owner, ref string fileName, string filter, string title)
        {
            using (var dialog = new System.Windows.Forms.OpenFileDialog { FileName = fileName, Filter = filter, Title = title })
                return ShowFileDialog(dialog, owner, ref fileName);
        }

        /// <summary>
        /// Asks for a file to save to, owned by the given window; true and the chosen name when confirmed.
        /// </summary>
        public static bool ShowSaveFileDialog(this DialogInvocationHelper helper, IntPtr owner, ref string fileName, string filter, string title)
        {
            using (var dialog = new System.Windows.Forms.SaveFileDialog { FileName = fileName, Filter = filter, Title = title })
                return ShowFileDialog(dialog, owner, ref fileName);
        }

        private static bool ShowFileDialog(System.Windows.Forms.FileDialog dialog, IntPtr owner, ref string fileName)
        {
            if (dialog.ShowDialog(new WindowHelper.Wpf32Window(owner)) != System.Windows.Forms.DialogResult.OK)
                return false;

            fileName = dialog.FileName;
            return true;
        }
    }
}
