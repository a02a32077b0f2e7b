/*
 * Wraps one project file for display: the constructor asks the factory for an accessor once and
 * caches it, and most properties read straight from that cached accessor. The file dates come from
 * the file system, and Description goes back to the factory each time. Pinned state lives only in
 * the RecentFile passed in, if there was one.
 */
using System.Drawing;
using System.IO;
using static CommonOldDependencies.AxProjectActions;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Settings;

namespace SelsaRen.Common.UI
{
    internal class ProjectInfo
    {
        /// <summary>
        /// The Description setter swaps this for a freshly loaded accessor, so later reads through
        /// the other properties see the reloaded project.
        /// </summary>
        private ProjectAccessor onlyForReadPA;
        private readonly string filePath;
        private readonly IProjectAccessorFactory factoryPA;
        private readonly RecentFile recentFile;


        public ProjectInfo(string filePath, IProjectAccessorFactory factory)
        {
            this.filePath = filePath;
            factoryPA = factory;
            onlyForReadPA = factoryPA.GetProjectAccessor(filePath);
            recentFile = null;
        }

        /// <summary>
        /// Pinned reads and writes this same RecentFile object, so changes show up wherever that
        /// object is shared.
        /// </summary>
        public ProjectInfo(RecentFile file, IProjectAccessorFactory factory)
        {
            filePath = file.FilePath;
            factoryPA = factory;
            onlyForReadPA = factoryPA.GetProjectAccessor(filePath);
            recentFile = file;
        }

        public string FilePath { get { return filePath; } }

        public System.DateTime Processed { get { return onlyForReadPA.DateProcessed; } }

        /// <summary>
        /// Created and Updated ask the file system on every get, so they can change while this
        /// object lives.
        /// </summary>
        public System.DateTime Created { get { return System.IO.File.GetCreationTime(filePath); } }

        public System.DateTime Updated { get { return System.IO.File.GetLastWriteTime(filePath); } }

        public string Name1 { get { return onlyForReadPA.Database; } }

        public string Name2 { get { return onlyForReadPA.Database2; } }

        public virtual string DatasourceType1 { get { return onlyForReadPA.DatasourceType1; } }

        public virtual string DatasourceType2 { get { return onlyForReadPA.DatasourceType2; } }

        public Image DatasourceImage1 { get { return onlyForReadPA.DatasourceImage; } }

        public Image DatasourceImage2 { get { return onlyForReadPA.Datasource2Image; } }

        public int DirectionImageIndex { get { return onlyForReadPA.DirectionImageIndex; } }

        public int DatasourceImageIndex1 { get { return onlyForReadPA.DatasourceImageIndex1; } }

        public int DatasourceImageIndex2 { get { return onlyForReadPA.DatasourceImageIndex2; } }

        public int DatasourceLargeImageIndex1 { get { return onlyForReadPA.DatasourceLargeImageIndex1; } }

        public int DatasourceLargeImageIndex2 { get { return onlyForReadPA.DatasourceLargeImageIndex2; } }

        public string Description
        {
            // Loads a new accessor on every read instead of using the cached one, so the result
            // reflects what is saved in the file.
            get { return factoryPA.GetProjectAccessor(filePath).Comments; }
            set
            {
                // Reloads before writing and then saves to filePath; the cast throws
                // InvalidCastException if the factory's accessor is not a ProjectBase.
                onlyForReadPA = factoryPA.GetProjectAccessor(filePath);
                onlyForReadPA.Comments = value;
                ((ProjectBase)onlyForReadPA).Save(filePath);
            }
        }

        public bool Pinned
        {
            // False when built from a bare path, and the setter then does nothing.
            get { return recentFile != null && recentFile.Pinned; }
            set
            {
                if (recentFile != null)
                    recentFile.Pinned = value;
            }
        }
    }
}
