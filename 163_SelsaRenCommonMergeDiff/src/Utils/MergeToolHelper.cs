/*
 * Finds the executables of three external diff tools. ResolveMergeToolPath prefers the path stored
 * in MergeToolSettings, then probes fixed install locations and writes the first one found back to
 * the settings. OpenPathDialog instead lets the user browse for the file. A selected file whose
 * name matches the tool's expected executable is stored as that tool's path, and any other file is
 * handed back as a merge script. An empty string from ResolveMergeToolPath means nothing was
 * found, while null from OpenPathDialog means the dialog was not confirmed.
 */
using static SelsaRen.Common.MergeDiff.UI.Classes.Enums;
using DevExpress.XtraEditors;
using System;
using System.IO;
using System.Windows.Forms;

namespace SelsaRen.Common.MergeDiff.Utils
{
    public static class MergeToolHelper
    {
        /// <summary>
        /// Each tool has an x86 Program Files location and a 64-bit Program Files location. The
        /// probing order in ResolveMergeToolPath decides which one wins when both exist.
        /// </summary>
        internal const string DEFAULT_BEY_COMP_VER2_PATH_NAME = @"C:\Program Files (x86)\Beyond Compare 2\BComp.exe";
        internal const string DEFAULT_BEY_COMP_VER2_PATH_NAME_64 = @"C:\Program Files\Beyond Compare 2\BComp.exe";
        internal const string DEFAULT_BEY_COMP_VER3_PATH_NAME = @"C:\Program Files (x86)\Beyond Compare 3\BComp.exe";
        internal const string DEFAULT_BEY_COMP_VER3_PATH_NAME_64 = @"C:\Program Files\Beyond Compare 3\BComp.exe";
        internal const string DEFAULT_BEY_COMP_VER4_PATH_NAME = @"C:\Program Files (x86)\Beyond Compare 4\BComp.exe";
        internal const string DEFAULT_BEY_COMP_VER4_PATH_NAME_64 = @"C:\Program Files\Beyond Compare 4\BComp.exe";
        internal const string DEFAULT_EXAM_DIFF_PATH_NAME = @"C:\Program Files (x86)\ExamDiff Pro\ExamDiff.exe";
        internal const string DEFAULT_EXAM_DIFF_PATH_NAME_64 = @"C:\Program Files\ExamDiff Pro\ExamDiff.exe";
        internal const string DEFAULT_K_DIFF_PATH_NAME = @"C:\Program Files (x86)\KDiff3\kdiff3.exe";
        internal const string DEFAULT_K_DIFF_PATH_NAME_64 = @"C:\Program Files\KDiff3\kdiff3.exe";
        
        /// <summary>
        /// Shows file open dialog and sets executable path for the selected diff tool
        /// </summary>
        /// <param name="owner">Dialog owner</param>
        /// <param name="tool">Selected diff tool</param>
        /// <param name="isMergeScript">Indicates if selected file is diff script</param>
        /// <returns>Executable path for the diff tool</returns>
        public static string OpenPathDialog(IWin32Window owner, MergeTool tool, out bool isMergeScript)
        {
            string toolPath = null;
            string defaultFileName = null;
            // As an out parameter it must be set on every path. It stays false on cancel and when
            // the selection matches the executable.
            isMergeScript = false;

            // Only these three tools get a default file name; for any other value it stays null,
            // no selection can match, and the call ends as a merge script returning the selected path.
            if (tool == MergeTool.BeyComp) defaultFileName = "BComp.exe";
            else if (tool == MergeTool.ExamDiff) defaultFileName = "ExamDiff.exe";
            else if (tool == MergeTool.KDiff) defaultFileName = "kdiff3.exe";

            // FileName pre-fills the expected executable name, so the user only has to find its
            // folder. The dialog starts in the Program Files folder that the current process
            // reports.
            XtraOpenFileDialog dialog = new XtraOpenFileDialog
            {
                Filter = "Applications (*.exe)|*.exe",
                FileName = defaultFileName,
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles)
            };

            // Any result other than OK, such as Cancel, returns null and leaves the settings
            // unchanged.
            if (dialog.ShowDialog(owner) != DialogResult.OK)
            {
                return null;
            }

            // The name check uses string equality, which is ordinal and case-sensitive. For
            // example, selecting "C:\BC\BCOMP.EXE" for BeyComp gives "BCOMP.EXE", which does not
            // equal "BComp.exe", so it is returned as a merge script.
            var name = Path.GetFileName(dialog.FileName);
            //Check if selected file is diff tool executable or just a merge script
            if (defaultFileName == name)
            {
                toolPath = dialog.FileName;
                // Storing the match in MergeToolSettings lets later ResolveMergeToolPath calls
                // take it first.
                if (tool == MergeTool.BeyComp) MergeToolSettings.BeyCompPath = dialog.FileName;
                else if (tool == MergeTool.ExamDiff) MergeToolSettings.ExamDiffPath = dialog.FileName;
                else if (tool == MergeTool.KDiff) MergeToolSettings.KDiffPath = dialog.FileName;
            }
            else
            {
                // In this branch the chosen path is not stored; it is returned to the caller as
                // the merge script path.
                isMergeScript = true;
                return dialog.FileName;
            }

            return toolPath;
        }

        /// <summary>
        /// Gets executable path for the desired diff tool
        /// </summary>
        /// <param name="tool">Diff tool</param>
        /// <returns>Executable path</returns>
        public static string ResolveMergeToolPath(MergeTool tool)
        {
            // Starts empty, so a tool found nowhere, or a tool value with no case below, yields
            // string.Empty rather than null.
            string path = string.Empty;

            switch (tool)
            {
                case MergeTool.KDiff:
                    string kDiffPath = MergeToolSettings.KDiffPath;
                    // The stored path is used only if the file still exists. A null or stale entry
                    // falls through to the defaults, and if no default exists either, the setting
                    // keeps its old value.
                    if (kDiffPath != null && File.Exists(kDiffPath)) path = kDiffPath;
                    else if (File.Exists(DEFAULT_K_DIFF_PATH_NAME))
                    {
                        path = DEFAULT_K_DIFF_PATH_NAME;
                        // Writing the found default back means the next call is answered by the
                        // stored-path check.
                        MergeToolSettings.KDiffPath = DEFAULT_K_DIFF_PATH_NAME;
                    }
                    else if (File.Exists(DEFAULT_K_DIFF_PATH_NAME_64))
                    {
                        path = DEFAULT_K_DIFF_PATH_NAME_64;
                        MergeToolSettings.KDiffPath = DEFAULT_K_DIFF_PATH_NAME_64;
                    }
                    break;

                case MergeTool.BeyComp:
                    string beyCompPath = MergeToolSettings.BeyCompPath;
                    // Versions are probed newest first, with the x86 location before the 64-bit
                    // one within each version. For example, with versions 3 and 4 both installed
                    // under the x86 folder and nothing stored, version 4's path is returned and
                    // saved.
                    if (beyCompPath != null && File.Exists(beyCompPath)) path = beyCompPath;
                    else if (File.Exists(DEFAULT_BEY_COMP_VER4_PATH_NAME))
                    {
                        path = DEFAULT_BEY_COMP_VER4_PATH_NAME;
                        MergeToolSettings.BeyCompPath = DEFAULT_BEY_COMP_VER4_PATH_NAME;
                    }
                    else if (File.Exists(DEFAULT_BEY_COMP_VER4_PATH_NAME_64))
                    {
                        path = DEFAULT_BEY_COMP_VER4_PATH_NAME_64;
                        MergeToolSettings.BeyCompPath = DEFAULT_BEY_COMP_VER4_PATH_NAME_64;
                    }
                    else if (File.Exists(DEFAULT_BEY_COMP_VER3_PATH_NAME))
                    {
                        path = DEFAULT_BEY_COMP_VER3_PATH_NAME;
                        MergeToolSettings.BeyCompPath = DEFAULT_BEY_COMP_VER3_PATH_NAME;
                    }
                    else if (File.Exists(DEFAULT_BEY_COMP_VER3_PATH_NAME_64))
                    {
                        path = DEFAULT_BEY_COMP_VER3_PATH_NAME_64;
                        MergeToolSettings.BeyCompPath = DEFAULT_BEY_COMP_VER3_PATH_NAME_64;
                    }
                    else if (File.Exists(DEFAULT_BEY_COMP_VER2_PATH_NAME))
                    {
                        path = DEFAULT_BEY_COMP_VER2_PATH_NAME;
                        MergeToolSettings.BeyCompPath = DEFAULT_BEY_COMP_VER2_PATH_NAME;
                    }
                    else if (File.Exists(DEFAULT_BEY_COMP_VER2_PATH_NAME_64))
                    {
                        path = DEFAULT_BEY_COMP_VER2_PATH_NAME_64;
                        MergeToolSettings.BeyCompPath = DEFAULT_BEY_COMP_VER2_PATH_NAME_64;
                    }
                    break;

                case MergeTool.ExamDiff:
                    string examDiffPath = MergeToolSettings.ExamDiffPath;
                    // Same order as KDiff: the stored path first, then the x86 default, then the
                    // 64-bit default.
                    if (examDiffPath != null && File.Exists(examDiffPath)) path = examDiffPath;
                    else if (File.Exists(DEFAULT_EXAM_DIFF_PATH_NAME))
                    {
                        path = DEFAULT_EXAM_DIFF_PATH_NAME;
                        MergeToolSettings.ExamDiffPath = DEFAULT_EXAM_DIFF_PATH_NAME;
                    }
                    else if (File.Exists(DEFAULT_EXAM_DIFF_PATH_NAME_64))
                    {
                        path = DEFAULT_EXAM_DIFF_PATH_NAME_64;
                        MergeToolSettings.ExamDiffPath = DEFAULT_EXAM_DIFF_PATH_NAME_64;
                    }
                    break;
            }
            return path;
        }
    }
}
