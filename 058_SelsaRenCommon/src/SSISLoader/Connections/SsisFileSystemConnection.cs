using SelsaRen.Common.SsisLoader.Helpers;
using System.Collections.Generic;

namespace SelsaRen.Common.SsisLoader.Connections
{
    /// <summary>
    /// Read data from file system
    /// </summary>
    // This class is to provide functionalities to read data
    // from a folder or a set of files in a filesystem
    public class SsisFileSystemConnection : SsisFileReaderConnection
    {
        #region Construct

        /// <summary>
        /// Constructor SsisFileSystemConnection
        /// </summary>
        /// <param name="fileFolderNames">File/Folder name</param>
        public SsisFileSystemConnection(string[] fileFolderNames)
        {
            //perform initialization
            FileNames = FileSystemHelper.ExtractFilesAndPopulateList(fileFolderNames, ValidateFile);

            //Basically we need to call initialize for first available version found
            if (SsisLibraryManager.IsInitialized(SsisVersion.MsSql2019))
            {
                // The versions are tried newest first, so the highest initialized runtime is the
                // one used to load packages.
                Initialize(SsisVersion.MsSql2019);
            }
            else if (SsisLibraryManager.IsInitialized(SsisVersion.MsSql2017))
            {
                Initialize(SsisVersion.MsSql2017);
            }
            else if (SsisLibraryManager.IsInitialized(SsisVersion.MsSql2016))
            {
                Initialize(SsisVersion.MsSql2016);
            }
            else if (SsisLibraryManager.IsInitialized(SsisVersion.MsSql2014))
            {
                Initialize(SsisVersion.MsSql2014);
            }
            else if (SsisLibraryManager.IsInitialized(SsisVersion.MsSql2012))
            {
                Initialize(SsisVersion.MsSql2012);
            }
			else if (SsisLibraryManager.IsInitialized(SsisVersion.MsSql2008))
			{
				Initialize(SsisVersion.MsSql2008);
			}
            else if (SsisLibraryManager.IsInitialized(SsisVersion.MsSql2005))
            {
                Initialize(SsisVersion.MsSql2005);
            }
            else //in this case initialization will throw exception and needed loading of libraries will be suggested
            {
                // Incorrect is passed on purpose so that Initialize fails and asks for the
                // libraries to be loaded.
                Initialize(SsisVersion.Incorrect);
            }
        }

        /// <summary>
        /// Create <see cref="SsisFileSystemConnection"/> with specific SQL version
        /// </summary>
        /// <param name="fileFolderNames">Directory or file names</param>
        /// <param name="version">Needed SsisVersion</param>
        public SsisFileSystemConnection(string[] fileFolderNames, SsisVersion version)
        {
            //Perform initialization
            FileNames = FileSystemHelper.ExtractFilesAndPopulateList(fileFolderNames, ValidateFile);

            // The caller picks the version; no check is made here that its library is initialized.
            Initialize(version);
        }

        #endregion

        #region Properties

        /// <summary>
        /// List of file names
        /// </summary>
        public List<string> FileNames
        {
            get { return m_fileNames; }
            // Assigning null makes the later foreach loops over the list throw.
            set { m_fileNames = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Return data-soruce name
        /// </summary>
        /// <returns>File system</returns>
        internal override string GetDataSource()
        {
            return "FileSystem";
        }

        #endregion
    }
}
