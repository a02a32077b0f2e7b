/*
 * Provides static WinForms helpers for installing and removing the audit architecture and for
 * choosing files. The script helpers pass the caller's flags to TriggerSQLArch.AddScripts, or run
 * the delete and drop scripts through Scripts.ProcessScript. They then show the result lines in a
 * modal ResultForm through ShowScriptResults. DeleteArchitecture also removes the repository entry
 * from TriggerOptions and saves the options. The file helpers all go through one ShowSaveDialog
 * overload, which builds the dialog from SaveType and writes the chosen path back through its ref
 * parameter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Trigger.Core;
using SharedUI.Properties;

namespace SharedUI
{
    public class UiUtils
    {
        /// <summary>
        /// Save and SaveAs both create a SaveFileDialog and differ only in the title.
        /// </summary>
        public enum SaveType { Save = 0, SaveAs = 1, Open = 2 };

        public static bool AddScriptsWindowed(TriggerSQLArch architecture, Form formOwner, bool DDL, bool aggregate, bool standard, bool ddlReport,  bool auditView, bool purgeData, bool undo, bool deleteArch, bool analyze, bool ddlAuditing)
        {
            bool success = false;

            // With every flag false, nothing is installed and the method returns false after a
            // warning.
            if (DDL || aggregate || standard || ddlReport || auditView || purgeData || undo || deleteArch || analyze || ddlAuditing)
            {
                // When this returns true, a reinstall warning is shown first; it offers only OK,
                // so it cannot stop the install.
                if (TriggerEngine.RefreshArchitectureState(true))
                {
                    MetroMessage.Warning(formOwner, "Reinstalling architecture will delete all your audited data\nPlease backup your data before reinstalling!", MessageBoxButtons.OK);
                }

                DialogResult result = MetroMessage.Question(formOwner, "Run the selected installation script(s)?", MessageBoxButtons.YesNoCancel);
                // No and Cancel both return false before any script runs.
                if (result == DialogResult.No || result == DialogResult.Cancel)
                {
                    return false;
                }

                ICollection<string> list = architecture.AddScripts(DDL, aggregate, standard, ddlReport, auditView, purgeData, undo, deleteArch, analyze, ddlAuditing, out success);
                // The out flag from AddScripts is negated, so this method returns true exactly
                // when AddScripts set it to false.
                success = !success;
                ShowScriptResults(formOwner, list);
            }
            else
            {
                MetroMessage.Warning(null, "At least one architecture object must be checked", MessageBoxButtons.OK);
            }
            return success;
        }

        public static string DeleteArchitecture(bool suppressWarning, bool showScriptResults, bool IsRepository)
        {
            Logger.Info("Start DeleteArchitecture ");
            StringBuilder results = new StringBuilder();

            if (suppressWarning == false)
            {
                // A null or empty repository name asks with Resources.DropAll; any other name asks
                // with Resources.DropAllRepo.
                DialogResult result = String.IsNullOrEmpty(TriggerInfo.Audit.RepositoryName) ?
                    MetroMessage.Question(null, Resources.DropAll, MessageBoxButtons.YesNoCancel) :
                    MetroMessage.Question(null, Resources.DropAllRepo, MessageBoxButtons.YesNoCancel);
                if (result == DialogResult.No || result == DialogResult.Cancel)
                {
                    Logger.Info("End DeleteArchitecture ");
                    // Declining runs no script and leaves the repository options untouched.
                    return string.Empty;
                }
            }

            // The deletion procedure runs with argument 0 before it is dropped below, because
            // dropping it first would leave nothing to execute.
            string script = "EXEC [dbo].[AUDIT_prc_DeleteArchitecture] 0" + Environment.NewLine + "GO" + Environment.NewLine;
            string reportedScript = "Delete Architecture";
            bool scriptWarning;
            // The drop script's result lines are added after the first script's result unless the
            // drop throws, so both sets of lines are shown and returned.
            List<string> rslt = new List<string>(Scripts.ProcessScript(script, reportedScript, true, out scriptWarning, IsRepository));

            script = "DROP PROCEDURE [dbo].[AUDIT_prc_DeleteArchitecture]" + Environment.NewLine + "GO";
            reportedScript = "Deleting Procedure AUDIT_prc_DeleteArchitecture";
            // Errors from dropping the procedure are discarded, so the options cleanup below still
            // runs.
            try
            {
                rslt.AddRange(Scripts.ProcessScript(script, reportedScript, false, out scriptWarning, IsRepository));
            }
            catch { }

            if (showScriptResults)
            {
                ShowScriptResults(Application.OpenForms[0], new List<string>(rslt).ToArray());
            }

            foreach (string line in rslt)
            {
                // Keeps only the lines for which HasLength is true, each followed by a newline.
                if (line.HasLength()) results.Append(line + Environment.NewLine);
            }

            // The repository entry for the audit server is removed, and the name is cleared and
            // saved, even when a script warned, since scriptWarning is never checked.
            TriggerOptions.RootOptions.RemoveRepository(TriggerInfo.Audit.Database.Server);
            TriggerInfo.Audit.RepositoryName = string.Empty;
            TriggerOptions.SaveOptions();

            Logger.Info("End DeleteArchitecture ");
            return results.ToString();
        }

        public static bool InstallDdlScript(TriggerSQLArch architecture, Form formOwner, bool DDL, bool aggregate, bool standard, bool ddlReport, bool auditView, bool purgeData, bool undo, bool deleteArch, bool analyze, bool ddlAuditing)
        {
            // Works like AddScriptsWindowed without the flag check, warnings or confirmation, and
            // negates the out flag the same way.
            bool success = false;

            ICollection<string> list = architecture.AddScripts(DDL, aggregate, standard, ddlReport, auditView, purgeData, undo, deleteArch, analyze, ddlAuditing, out success);
            success = !success;

            ShowScriptResults(formOwner, list);
            return success;
        }

        public static bool ShowSaveDialog(ref string filePath, SaveType saveType, string fileExt)
        {
            // For fileExt "xml" this builds "All Files (*.*)|*.*|XML Files (*.xml)|*.xml", which
            // is two description and pattern pairs.
            string filter = "All Files (*.*)|*.*|" + fileExt.ToUpper() + " Files (*." + fileExt + ")|*." + fileExt;
            return ShowSaveDialog(ref filePath, "", fileExt, filter, saveType);
        }

        public static bool ShowSaveDialog(ref string filePath, string Title, string DefaultFileExt, string Filter, SaveType SaveType)
        {
            bool success = false;

            FileDialog dialog = null;

            switch (SaveType)
            {
                case SaveType.Open:
                    dialog = new OpenFileDialog();
                    // A blank title gives "Open " with a trailing space, and the Save case gives
                    // "Save " the same way.
                    dialog.Title = !Title.IsNullOrWhiteSpace() ? "Open " + Title : "Open ";
                    break;

                case SaveType.Save:
                    dialog = new SaveFileDialog();
                    dialog.Title = !Title.IsNullOrWhiteSpace() ? "Save " + Title : "Save ";

                    break;

                case SaveType.SaveAs:
                    dialog = new SaveFileDialog();
                    dialog.Title = !Title.IsNullOrWhiteSpace() ? "Save " + Title + " As" : "Save As";
                    break;
            }

            dialog.RestoreDirectory = true;
            // The directory is read before any extension is appended below, so "C:\Data\" gives
            // "C:\Data".
            dialog.InitialDirectory = Path.GetDirectoryName(filePath); 
            dialog.DefaultExt = "." + DefaultFileExt;
            // A trailing separator would leave an unpaired filter entry, which the Filter setter
            // rejects.
            if (Filter.EndsWith("|")) Filter = Filter.Substring(0, Filter.Length - 1);
            dialog.Filter = Filter;
            // A path that names only a folder gets the default extension appended, so "C:\Data\"
            // becomes "C:\Data\.xml" and the proposed file name is ".xml". Because filePath is
            // passed by ref, the caller sees this change even if the dialog is cancelled.
            if (filePath.EndsWith("\\")) filePath = filePath + dialog.DefaultExt;
            dialog.FileName = Path.GetFileName(filePath);
            // FilterIndex is 1-based, so 2 preselects the second pair, which is the specific
            // extension in the filters built here.
            dialog.FilterIndex = 2;

            try
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    filePath = dialog.FileName;
                    success = true;
                }
            }
            catch (Exception e)
            {
                // Failures while showing the dialog are logged and shown to the user, and the
                // method returns false.
                Logger.Exception(e);
                MetroMessage.Exception(null, e);
            }
            return success;
        }

        public static bool ShowSaveProjectDialog(ref string FilePath, SaveType SaveType)
        {
            // With the title "Selections", SaveAs shows "Save Selections As" and Open shows "Open
            // Selections".
            string filter = "All Files (*.*)|*.*| SelsaRen Trigger Selections Files (*.apr)|*.apr";
            return ShowSaveDialog(ref FilePath, "Selections", "apr", filter, SaveType);
        }

        public static void ShowScriptResults(Form form, IEnumerable<string> results)
        {
            var strb = new StringBuilder();
            foreach (var item in results)
            {
                // Each result goes on its own line before the string overload displays the joined
                // text.
                strb.AppendLine(item);
            }
            ShowScriptResults(form, strb.ToString());
        }

        public static void ShowScriptResults(Form form, string results)
        {
            ResultForm rf = new ResultForm(results);
            rf.ShowDialog();
        }
    }
}
