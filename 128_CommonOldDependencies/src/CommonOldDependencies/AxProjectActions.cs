using System;
using System.Drawing;
using System.Resources;

using SelsaRen.Common.Misc;
using SelsaRen.Common.Db;
using SelsaRen.Common.Shared;

namespace CommonOldDependencies
{
    /// <summary>
    /// Groups the contracts for describing project files: accessor factories, the action kind and
    /// the accessor base class.
    /// </summary>
    public class AxProjectActions
    {
        public enum ActionTypes { New, Edit, Open };

        /// <summary>
        /// Builds an accessor for one project file path.
        /// </summary>
        public interface IProjectAccessorFactory
        {
            AxProjectActions.ProjectAccessor GetProjectAccessor(string filePath);
        }
        /// <summary>
        /// Adds the texts shown by the list of processed projects.
        /// </summary>
        public interface IProjectAccessorFactory2 : IProjectAccessorFactory
        {
            /// <summary>
            /// Text that appears in the column header on the control that shows all processed projects.
            /// For example, the copy control would show a list of all processed copy projects. Therefore,
            /// the ProcessedTitle for the copy factory could be "Copied".
            /// </summary>
            string ProcessedTitle { get; }

            /// <summary>
            /// Text to display for the "Process now" link in the processed controls.
            /// </summary>
            string ProcessNowText { get; }
        }

        /// <summary>
        /// Class used as parent class for project accessors (accessing the project file)
        /// </summary>
        public abstract class ProjectAccessor : SelsaRen.Common.Misc.Project
        {
            /// <summary>
            /// Name of the database for the first data source as displayed on the project 
            /// information tab
            /// </summary>
            public abstract string Database{get;}


            /// <summary>
            /// Name of the database for the second data source as displayed on the project 
            /// information tab
            /// </summary>
            public abstract string Database2{get;}

            /// <summary>
            /// Returns the current extension. This typically changes from one task type to another.
            /// </summary>
            public override string CurrentExt 
            {
                // Null means no extension is supplied here; task-specific accessors override it.
                get {return null;}
            }

            /// <summary>
            /// Image of the second data source as displayed on the project information tab
            /// </summary>
            public virtual Image Datasource2Image
            {
                get {return null;}
            }

            /// <summary>
            /// Image of the data source as displayed on the project information tab
            /// </summary>
            public virtual Image DatasourceImage
            {
                get {return null;}
            }

            /// <summary>
            /// index of the first data source image (in the small images list). Used in the
            /// project manager 
            /// </summary>
            public virtual int DatasourceImageIndex1
            {
                // -1 means no image in the small list; the image index getters below follow the
                // same rule.
                get {return -1;}
            }

            /// <summary>
            /// index of the second data source image (in the small images list). Used in the
            /// project manager 
            /// </summary>
            public virtual int DatasourceImageIndex2
            {
                get {return -1;}
            }

            /// <summary>
            /// index of the first data source image (in the large images list). Used in the
            /// project manager from Projects
            /// </summary>
            public virtual int DatasourceLargeImageIndex1
            {
                get {return -1;}
            }

            /// <summary>
            /// index of the second data source image (in the large images list). Used in the
            /// project manager from Projects
            /// </summary>
            public virtual int DatasourceLargeImageIndex2
            {
                get {return -1;}
            }

            /// <summary>
            /// The name of the data source as displayed on the project information tab
            /// </summary>
            public virtual string DatasourceType1
            {
                get {return null;}
            }

            /// <summary>
            /// The name of the second data source as displayed on the project information tab
            /// </summary>
            public virtual string DatasourceType2
            {
                get {return null;}
            }

            /// <summary>
            /// Date project was processed. This is not saved in the project file, so it will always
            /// show DateTime.MinValue when opening a project.
            /// </summary>
            public virtual DateTime DateProcessed
            {
                // Never read from the project file, so an opened project reports DateTime.MinValue
                // until a subclass tracks it.
                get {return DateTime.MinValue;}
            }

            /// <summary>
            /// index of the direction image (in the small images list). Used in the
            /// project manager 
            /// </summary>
            public virtual int DirectionImageIndex
            {
                get {return -1;}
            }

            /// <summary>
            /// Returns the filter.
            /// </summary>
            public override string Filter 
            {
                get {return null;}
            }

            /// <summary>
            /// Determines if the project has two data sources.
            /// </summary>
            public virtual bool HasTwoDataSources
            {
                // When false, the Database2, Datasource2Image, DatasourceType2 and second index
                // members are not expected to carry meaning.
                get{return false;}
            }

            /// <summary>
            /// Does nothing by default, leaving dd unchanged; secondDataSource selects which source
            /// to describe, and only matters when HasTwoDataSources is true.
            /// </summary>
            public virtual void FillDataSourceDetails(bool secondDataSource,
                                                    IDataSourceDetails dd)
            {}

            /// <summary>
            /// Writes nothing by default; subclasses that persist settings override this.
            /// </summary>
            public override void FillProjectDocument()
            {}

            /// <summary>
            /// Accepts any document by default; returning true reports that the read succeeded.
            /// </summary>
            public override bool ReadProjectDocument(bool firstTime)
            {
                return true;
            }
        }
    }

    #region Putting it in to classes

    /// <summary>
    /// Creates, copies and opens projects of one file type, and supplies that type's recent files.
    /// </summary>
    public interface IProjectFactory
    {
        /// <summary>
        /// The file extension (for example ".txt") for the project files
        /// </summary>
        string FileExtension { get; }

        /// <summary>
        /// The default name when creating a new project.
        /// </summary>
        string DefaultProjectName { get; }


        /// <summary>
        /// Callers should check this before CreateNewProjectFromLastSaved, which throws when it is
        /// false.
        /// </summary>
        bool CanCreateProjectFromLastSaved { get; }

        /// <summary>
        /// The recent files. This is generic only. Im some cases will override with more
        /// specific types when needed.
        /// </summary>
        System.Collections.ArrayList RecentFiles { get;}
        /// <summary>
        /// Gives per-file accessors used to describe projects without making them the active
        /// project.
        /// </summary>
        AxProjectActions.IProjectAccessorFactory ProjectAccessorFactory { get;}

        /// <summary>
        /// Create new project. This will reset the current active project.
        /// </summary>
        SelsaRen.Common.Misc.Project CreateNewProject();

        /// <summary>
        /// Copy the project from an existing project file. Useful to keep the the same
        /// settings when creating new tasks.
        /// </summary>
        SelsaRen.Common.Misc.Project CreateNewProject(string existingFile);

        /// <summary>
        /// Create a new project the same as the project that was last processed. This is
        /// mainly for multi-server product (like Replication), as the user should be able
        /// to process to multiple targets and start with the same settings each time. Useful
        /// for products that tend to have a different "task" for each server.
        /// An exception will be thrown if CanCreateProjectFromLastSaved is not set to true
        /// </summary>
        SelsaRen.Common.Misc.Project CreateNewProjectFromLastSaved();
        /// <summary>
        /// Opens an existing project file, unlike CreateNewProject(existingFile), which copies
        /// settings from a file into a new project.
        /// </summary>
        SelsaRen.Common.Misc.Project OpenProjectFromFile(string fileName);
    }

    /// <summary>
    /// Adds the data source names shown in the generic recent files list.
    /// </summary>
    public interface IProjectFactory2 : IProjectFactory
    {
        /// <summary>
        /// The name of the first data source (displayed in the recent files accordingly). 
        /// This is only used for the generic RecentFiles, not the specific versions.
        /// </summary>
        string DatasourceName1 { get;}
        
        /// <summary>
        /// The name of the second data source (displayed in the recent files accordingly) only
        /// applicable when HasTwoDataSources is true.
        /// This is only used for the generic RecentFiles, not the specific versions.
        /// </summary>
        string DatasourceName2 { get;}

        /// <summary>
        /// True if the project file has two data sources. For example, when encryption a database,
        /// the original one would be the first data source and the encrypted would be the second data source.
        /// </summary>
        bool HasTwoDataSources {get;}

        /// <summary>
        /// A trimmed list of RecentFiles.
        /// </summary>
        SelsaRen.Common.UI.RecentFileList RecentProjects { get;}
    }

    /// <summary>
    /// Display surface that FillDataSourceDetails writes into; Clear empties it before another
    /// source is shown.
    /// </summary>
    public interface IDataSourceDetails
    {
        /// <summary>
        /// Header text
        /// </summary>
        string HeaderText { get; set; }
        /// <summary>
        /// 1st X text
        /// </summary>
        string HeaderText1 { get; set; }
        /// <summary>
        /// 2nd X text
        /// </summary>
        string HeaderText2 { get; set; }
        /// <summary>
        /// 3rd X text
        /// </summary>
        string HeaderText3 { get; set; }
        /// <summary>
        /// 1st description text
        /// </summary>
        string Description1 { get; set; }
        /// <summary>
        /// 2nd description text
        /// </summary>
        string Description2 { get; set; }
        /// <summary>
        /// 3rd description text
        /// </summary>
        string Description3 { get; set; }
        /// <summary>
        /// Footer text
        /// </summary>
        string FooterText{get; set;}
        /// <summary>
        /// Data source icon
        /// </summary>
        Image DatasourceImage{set;}

        /// <summary>
        /// Fills the display from database information instead of setting each text separately.
        /// </summary>
        void SetDatasource(IDatabaseInfo dbi);

        /// <summary>
        /// Clears the controls
        /// </summary>
        void Clear();
    }

    #endregion
}
