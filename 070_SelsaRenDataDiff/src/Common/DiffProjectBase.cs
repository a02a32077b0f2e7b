using SelsaRen.DataDiff.Engine;
using SelsaRen.DataDiff.Properties;

namespace SelsaRen.DataDiff.Common
{
    using System.Globalization;

    /// <summary>
    /// Represents DataDiff project that includes database connections, selected objects, options settings
    /// and all that is held in the project with a fixed .axdd extension.
    /// </summary>
    public abstract class DiffProjectBase : Project
    {
        /// <summary>
        /// Represent the project extension
        /// </summary>
        public const string DataProjectExtension = "axdd";

        /// <summary>
        /// The extension is put into the localized filter text once, when the type is initialized.
        /// </summary>
        public static readonly string ProjectFilterData = string.Format(
            CultureInfo.InvariantCulture,
            CommonStrings.ProjectFilterData,
            DataProjectExtension);

        /// <summary>
        /// Creates new instance of <c>DiffProjectBase</c>
        /// </summary>
        protected DiffProjectBase()
        {
        }

        public override string CurrentExt
        {
            get
            {
                return DataProjectExtension;
            }
        }

        /// <summary>
        /// Returns support document type of the project
        /// </summary>
        public override string Filter
        {
            get
            {
                return ProjectFilterData;
            }
        }

        /// <summary>
        /// Returns the root element name of XML document representation
        /// </summary>
        protected override string RootElementName
        {
            get
            {
                return "SelsaRenDiffProject";
            }
        }

        /// <summary>
        /// Null here; a derived class must override this before New or ReadProjectDocument are
        /// used.
        /// </summary>
        protected virtual ICoreProject TP
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Copies data from other project into current project
        /// </summary>
        /// <param name="anotherProject">Other project to copy from</param>
        public void LoadFromProject(DiffProjectBase anotherProject)
        {
            LoadFromProject(anotherProject, true);
        }

        /// <summary>
        /// When onlyExisting is true, content is copied only if the source was loaded or saved; the
        /// state flags and the file name are always copied.
        /// </summary>
        internal void LoadFromProject(DiffProjectBase anotherProject, bool onlyExisting)
        {
            if (!onlyExisting || anotherProject.IsExists)
            {
                // GetProjectAsXml runs FillProjectDocument on the source first, so its live state
                // is serialized and not a stale document.
                LoadFromXml(anotherProject.GetProjectAsXml());
            }
            IsExists = anotherProject.IsExists;
            IsNew = anotherProject.IsNew;
            IsDirty = anotherProject.IsDirty;
            FileName = anotherProject.FileName;
        }
    }
}
