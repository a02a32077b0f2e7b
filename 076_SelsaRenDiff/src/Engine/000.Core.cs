using SelsaRen.Common.Misc;
using SelsaRen.Diff.Engine.Helper;
using System;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Dependency;

namespace SelsaRen.Diff.Engine
{
    /// <summary>
    /// Implements access methods to the core engine of the SelsaRen Diff
    /// </summary>
    public abstract class Core : DiffBaseClass
    {
        #region Fields

        private static IProgressInfo snapshotProgress;
        private static CoreProject tempProject;
        private static CoreProject structureProject;

        #endregion

        #region Properties

        /// <summary>
        /// Gets whether Pro version
        /// </summary>
        public static bool IsProVersion
        {
            get { return true; }
        }      

        /// <summary>
        /// Gets the application specific folder to which to store the temporary files
        /// </summary>
        public static string TemporaryPath
        {
            get
            {
                //create the TemporaryPath variable
                string strTempPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                
                //try to create the folder
                try
                {
                    // This replaces the fallback path, so after the try block the folder is either
                    // the product folder plus "SelsaRenDiff" or the product folder alone if the
                    // combine or create step failed.
                    strTempPath = ProductInfo.Instance.ApplicationAppDataFolder;
                    strTempPath = Path.Combine(strTempPath, "SelsaRenDiff");
                                   
                    //if not exist - create the directory
                    if (!Directory.Exists(strTempPath))
                        Directory.CreateDirectory(strTempPath);
                }
                catch { }
                return strTempPath;
            }
        }

        /// <summary>
        /// Static slot shared by the whole engine; nothing here sets it, so readers must allow for
        /// null.
        /// </summary>
        public static CoreProject TempProject
        {
            get { return tempProject; }
            set { tempProject = value; }
        }

        /// <summary>
        /// Structure project.
        /// </summary>
        public static CoreProject StructureProject
        {
            get { return structureProject; }
            set { structureProject = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Creates new project
        /// </summary>
        /// <returns>Structure project</returns>
        public static CoreProject NewProject()
        {
            StructureProject = CoreProject.NewProject();

            return StructureProject;
        }
        /// <summary>
        /// The min and max arguments are not used; only the text reaches the project. DoEvents lets
        /// the form repaint before a long snapshot step starts.
        /// </summary>
        private static void InitSnapshotProgress(string progressText, int min, int max)
        {
            if (structureProject != null)
            {
                structureProject.UpdateProgress(progressText);
            }

            System.Windows.Forms.Application.DoEvents();
        }
        private static void UpdateSnapshotProgress(string progressText)
        {
            if (structureProject != null)
            {
                structureProject.UpdateProgress(progressText);                
            }
        }
        /// <summary>
        /// The text is sent to the project twice, once directly and once through
        /// UpdateSnapshotProgress; step, max and useLoop are not used.
        /// </summary>
        private static void InitProgressSnapshot(string text, int step, int max, bool useLoop)
        {   
            if (structureProject != null)
            {
                structureProject.UpdateProgress(text);
            }
            UpdateSnapshotProgress(text);
            

        }

        private static void IncrementProgressSnapshot(string text)
        {
        }

        /// <summary>
        /// Checks whether to cancel the snapshot and outputs the message accordingly
        /// </summary>
        private static void CheckCancelSnapshot()
        {
            Application.DoEvents();
            if (snapshotProgress != null && snapshotProgress.StopNeeded)
            { throw new ECancelException(); }
        }
        #endregion
    }
}
