using System;
using System.Drawing;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.UI.Controls;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// This file contains classes that provide abstraction for 
    /// accessing and manipulating jobs(tasks, projects)
    /// It must be added to the addin.
    /// Handled jobs(tasks) must derive from ProjectAccessor
    /// </summary>
    public class AxProjectActions
    {
        /// <summary>
        /// Task action types
        /// </summary>
        public enum ActionTypes
        {
            New,
            Edit,
            Open,
        }

        /// <summary>
        /// Creates the accessor for a job file.
        /// </summary>
        public interface IProjectAccessorFactory
        {
            /// <summary>
            /// Creates appropriate ProjectAccessor instance
            /// </summary>
            ProjectAccessor GetProjectAccessor(string filePath);
        }

        /// <summary>
        /// Adds the captions the job lists show for processed jobs.
        /// </summary>
        public interface IProjectAccessorFactory2 : IProjectAccessorFactory
        {
            /// <summary>
            /// Displayed title
            /// </summary>
            string ProcessedTitle { get; }
            
            /// <summary>
            /// "Process now" Popup button: "Restore now", "Generate now", etc.
            /// </summary>
            string ProcessNowText { get; }
        }

        /// <summary>
        /// Abstract representation of a job(task, project)
        /// </summary>
        public abstract class ProjectAccessor : Misc.Project
        {
            /// <summary>
            /// Jobs read through an accessor have no file filter or extension of their own.
            /// </summary>
            public override string Filter { get { return null; }}
            public override string CurrentExt { get { return null; } }
            /// <summary>
            /// DataSourceXxx description, e.g. "Database", "Table", etc.
            /// for "Source" and "Target" fields in Projects and JobManager GUI
            /// May be null
            /// </summary>
            public virtual string DatasourceType1 { get { return null; } }
            /// <summary>
            /// Second data source label; only meaningful when HasTwoDataSources is true.
            /// </summary>
            public virtual string DatasourceType2 { get { return null; } }

            /// <summary>
            /// Datasource image/icon
            /// </summary>
            public virtual Image DatasourceImage { get { return null; } }
            /// <summary>
            /// Image of the second data source; null means no image.
            /// </summary>
            public virtual Image Datasource2Image { get { return null; } }

            /// <summary>
            /// Datasource image/icon index
            /// </summary>
            public virtual int DatasourceImageIndex1 { get { return -1; } }
            /// <summary>
            /// Index -1 means no image in the image list.
            /// </summary>
            public virtual int DatasourceImageIndex2 { get { return -1; } }

            /// <summary>
            /// Datasource direction image/icon index
            /// </summary>
            public virtual int DirectionImageIndex {get { return -1; }}

            /// <summary>
            /// Datasource large image/icon index
            /// </summary>
            public virtual int DatasourceLargeImageIndex1 { get { return -1; } }
            /// <summary>
            /// Index -1 means no large image for the second data source.
            /// </summary>
            public virtual int DatasourceLargeImageIndex2 { get { return -1; } }

            /// <summary>
            /// Source database
            /// </summary>
            public abstract string Database { get; }

            /// <summary>
            /// Destination database
            /// </summary>
            public abstract string Database2 { get;}

            /// <summary>
            /// No-op by default; accessors that write a project document override it.
            /// </summary>
            public override void FillProjectDocument(){}

            /// <summary>
            /// Uses the content of the ourtool project document
            /// to fill the ProjectState structure members. 
            /// </summary>
            /// <param name="firstTime"><b>true</b>, when loading from disk, <b>false</b> when
            /// loading after editing project configuration</param>
            /// <returns><b>True</b>, if document read OK</returns>
            public override bool ReadProjectDocument(bool firstTime){ return true; }
            
            /// <summary>
            /// Date when task processed (exported, restored, generated)
            /// </summary>
            public virtual DateTime DateProcessed
            {
                // DateTime.MinValue stands for "never processed"; check for it before showing a
                // date.
                get { return DateTime.MinValue; }
            }

            /// <summary>
            /// A dual source task? (Diff/sync has two datasources/databases etc)
            /// </summary>
            public virtual bool HasTwoDataSources { get { return false; } }

            /// <summary>
            /// Fills dataSourceDetails from the task
            /// Main job is to distinguish between Connection-Database  or Database-Table/File relation
            /// </summary>
            public virtual void FillDataSourceDetails(bool secondDataSource, IDataSourceDetails dataSourceDetails)
            {
            }
        }
    }
}
