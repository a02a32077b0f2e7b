using System.Collections;
using System.Windows.Forms;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// All IDE Addins should provide an implementation of this interface in order to create, open and save project files
    /// </summary>
    public interface IProjectFactory
    {
        /// <summary>
        /// File type name for displaying
        /// </summary>
        string FileTypeName { get; }
        /// <summary>
        /// File name of blank new project
        /// </summary>
        string DefaultProjectName { get; }
        /// <summary>
        /// Filter string for opening project in filebrowse dialog
        /// </summary>
        string FileExtension { get; }
        /// <summary>
        /// Indicates whether new project can be created by backing up last backup or snapshot file set (even if nothing was actually backed up yet)
        /// </summary>
        bool CanCreateProjectFromLastSaved { get; }
        /// <summary>
        /// Gets an object that knows how to open and save project files.
        /// </summary>
        /// <remarks>See ProjectAccessorFactoryDelegate delegate in AxProjectActions project</remarks>
        AxProjectActions.IProjectAccessorFactory ProjectAccessorFactory {get;}
        /// <summary>
        /// A list of recently used projects
        /// </summary>
        ArrayList RecentFiles { get; }

        /// <summary>
        /// Creates and returns a new default project not tied to any existing file
        /// </summary>
        /// <returns>A new project object</returns>
        Project CreateNewProject();

        /// <summary>
        /// Creates and returns a new default project tied to an existing file
        /// </summary>
        /// <param name="existingFile">Existing project file</param>
        /// <returns>A new project object</returns>
        Project CreateNewProject(string existingFile);

        /// <summary>
        /// Creates and returns a new default project representing last set of backed up databases.
        /// </summary>
        /// <returns>A new project object</returns>
        Project CreateNewProjectFromLastSaved();

        /// <summary>
        /// Opens existing project file and places the content into a newly creted project object
        /// </summary>
        /// <param name="fileName">Fully qualified project file name</param>
        /// <returns>A new project object</returns>
        Project OpenProjectFromFile(string fileName);
    }
}
