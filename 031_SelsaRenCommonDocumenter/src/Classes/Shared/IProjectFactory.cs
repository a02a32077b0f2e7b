using System.Collections;
using SelsaRen.Common.UI;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes.Shared
{
    /// <summary>
    /// For one parameter datasources - for example AS, Tableau
    /// </summary>
    public interface IProjectFactory
    {
        /// <summary>
        /// Creates a project with no earlier settings; the overloads below start from a saved file
        /// or the last saved project.
        /// </summary>
        Project CreateNewProject();

        /// <summary>
        /// Creates new project with saved settings from project saved in <paramref name="existingFile">existing file</paramref>
        /// </summary>
        Project CreateNewProject(string existingFile);

        /// <summary>
        /// Creates new project with saved settings from previously opened project
        /// </summary>
        Project CreateNewProjectFromLastSaved();

        /// <returns>Opened project</returns>
        Project OpenProjectFromFile(string fileName);

        /// <summary>
        /// Indicates whether project can be created with last saved settings
        /// </summary>
        bool CanCreateProjectFromLastSaved { get; }

        /// <summary>
        /// Default project name 
        /// </summary>
        string DefaultProjectName { get; }

        /// <summary>
        /// Project/Documentation file extension
        /// </summary>
        string FileExtension { get; }

        /// <summary>
        /// Factory to work with projects
        /// </summary>
        AxProjectActions.IProjectAccessorFactory ProjectAccessorFactory { get; }

        /// <summary>
        /// List of recently opened projects or documentations
        /// </summary>
        ArrayList RecentFiles { get; }
    }

    /// <summary>
    /// For two paramter datasources - for example SSRS, SSIS, MS SQL
    /// </summary>
    public interface IProjectFactory2 : IProjectFactory
    {
        /// <summary>
        /// Names of the two data sources a two-parameter project needs; the HasTwoDataSources flag
        /// tells callers whether the second one applies.
        /// </summary>
        string DatasourceName1
        {
            get;
        }

        string DatasourceName2
        {
            get;
        }

        /// <summary>
        /// Indicates that project has two parameters
        /// </summary>
        bool HasTwoDataSources { get; }

        /// <summary>
        /// List of recently opened projects or documentations
        /// </summary>
        RecentFileList RecentProjects { get; }
    }
}
