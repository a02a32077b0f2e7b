using SelsaRen.DataDiff.Engine;
using SelsaRen.DataDiff.Engine.Data;
using SelsaRen.DataDiff.Engine.Metadata;

namespace SelsaRen.DataDiff.Common
{
    /// <summary>
    /// A static class which handles projects.
    /// </summary>
    public static class ProjectCoordinator
    {
        #region Fields
        /// <summary>
        /// Project
        /// </summary>
        private static DataDiffProject activeProject;
        /// <summary>
        /// Project settings
        /// </summary>
        private static DataDiffProject defaultProjectSettings;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Gets the active DataDiff project.
        /// </summary>
        /// <returns>Instance of the active DataDiff project.</returns>
        public static DataDiff.Engine.ICoreProject ActiveProject
        {
            // Created lazily on first read, so this property never returns null; the "as" cast
            // yields null only if CreateNewProject stops returning a DataDiffProject.
            get { return (activeProject ??= CreateNewProject() as DataDiffProject); }
        }
        /// <summary>
        /// Gets the default DataDiff project.
        /// </summary>
        /// <returns>Instance of the default DataDiff project.</returns>
        public static DataDiffProject DefaultProjectSettings => defaultProjectSettings ??= new DataDiffProject();
        /// <summary>
        /// Gets the root DataDiff project.
        /// </summary>
        /// <returns>Instance of the root DataDiff project.</returns>
        public static DataDiffProject RootDiffProject => ActiveProject as DataDiffProject;
        /// <summary>
        /// Holds an override set through TempPath; null or empty means the default local temp path
        /// is used.
        /// </summary>
        private static string s_TempPath;

        /// <summary>
        /// Gets the temporary path.
        /// </summary>
        /// <returns>String that represents the absolute temporary path.</returns>
        public static string TempPath
        {
            get
            {
                // An empty string counts as unset, so assigning "" falls back to the default
                // rather than returning "".
                if (!string.IsNullOrEmpty(s_TempPath))
                {
                    return s_TempPath;
                }

                return Commons.LocalAppDataTempPath;
            }

            set => s_TempPath = value;
        }

        /// <summary>
        /// Gets or sets the temporary DataDiff project.
        /// </summary>
        /// <value> 
        /// Instance of the temporary DataDiff project.</value>
        public static DataDiffProject TempProject { get; set; }

        /// <summary>
        /// Defaults to true, so callers running without a UI have to clear it explicitly.
        /// </summary>
        public static bool IsGuiMode { get; set; } = true;
        #endregion Properties

        #region Methods
        /// <summary>
        /// Gets a comparison project that is clone of the active comparison project. 
        /// If there is no active project new project will be created and returned.
        /// </summary>
        /// <returns>DataDiff project that is clone of the active DataDiff project.</returns>
        public static DataDiff.Engine.ICoreProject CloneActiveProject() => new DataDiffProject(ActiveProject, true);

        /// <summary>
        /// Creates a comparison project.
        /// </summary>
        /// <returns>DataDiff project that is clone of the default DataDiff project.</returns>
        public static DataDiff.Engine.ICoreProject CreateNewProject() => new DataDiffProject(DefaultProjectSettings, true);

        /// <summary>
        /// Create a comparison project tmp.
        /// </summary>
        /// <returns>DataDiff project that is clone of the default DataDiff project.</returns>
        public static DataDiff.Engine.ICoreProject CreateNewTempProject() => new DataDiffProject(DefaultProjectSettings, true);

        /// <summary>
        /// Sets the specified project as an active project.
        /// </summary>
        /// <param name="project">Target <see cref="DataDiffProject"/> instance.</param>
        /// <param name="freeMetadata">If set to true metadata will be freed from memory.</param>
        public static void SetActiveProject(DataDiffProject project, bool freeMetadata)
        {
            // The non-short-circuit & evaluates both operands, which is harmless here because both
            // are plain reads with no side effects.
            if (activeProject != null & freeMetadata)
            {
                // Free object collections
                activeProject.Database1.Free();
                // Metadata is freed only for the outgoing project, and only when asked; the new
                // project is assigned unchanged either way.
                activeProject.Database2.Free();
            }

            // Assign new project
            activeProject = project;
        }
        #endregion Methods
    }
}
