using SelsaRen.Common.SsisLoader.Common;
using SelsaRen.Common.SsisLoader.Helpers;
using System.Collections.Generic;

namespace SelsaRen.Common.SsisLoader.Connections
{
    /// <summary>
    /// Represents connection towards SSIS package store on file system.
    /// </summary>
    public class SsisFileSystemConnection : SsisFileReaderConnection
    {
        /// <summary>
        /// All dtsx files in given locations.
        /// </summary>
        public List<string> FileNames { get => m_fileNames; set => m_fileNames = value; }

        /// <summary>
        /// Creates connection towards SSIS package store on file system.
        /// Connection will use highest available SSIS library version.
        /// Any existing invalid characters in package path will be replaced with '_' character.
        /// </summary>
        /// <param name="fileFolderNames">Locations that contain dtsx files and/or locations that contain directories</param>
        public SsisFileSystemConnection(string[] fileFolderNames) 
        {
            // FileNames must be filled before Initialize, which uses the chosen SSIS library
            // version.
            FileNames = FileSystemHelper.ExtractFilesAndPopulateList(fileFolderNames, ValidateFile);

            // Chooses the newest initialized SSIS library, from 2019 down to 2005. When none is
            // initialized, the version falls back to Incorrect.
            if (SsisLibraryManager.IsInitialized(SsisVersion.MsSql2019))
            {
                Initialize(SsisVersion.MsSql2019);
            }
            else
                if (SsisLibraryManager.IsInitialized(SsisVersion.MsSql2017))
                {
                    Initialize(SsisVersion.MsSql2017);
                }
                else
                    if(SsisLibraryManager.IsInitialized(SsisVersion.MsSql2016))
                    {
                    Initialize(SsisVersion.MsSql2016);
                    }
                    else 
                        if (SsisLibraryManager.IsInitialized(SsisVersion.MsSql2014))
                        {
                            Initialize(SsisVersion.MsSql2014);
                        }
                        else
                            if (SsisLibraryManager.IsInitialized(SsisVersion.MsSql2012))
                            {
                               Initialize(SsisVersion.MsSql2012);
                            }
                            else
                                if (SsisLibraryManager.IsInitialized(SsisVersion.MsSql2008))
                                {
                                    Initialize(SsisVersion.MsSql2008);
                                }
                                else
                                    if (SsisLibraryManager.IsInitialized(SsisVersion.MsSql2005))
                                    {
                                        Initialize(SsisVersion.MsSql2005);
                                    }
                                    else
                                    {
                                        Initialize(SsisVersion.Incorrect);
                                    }
        }

        /// <summary>
        /// Creates connection towards SSIS package store on file system.
        /// </summary>
        /// <param name="fileFolderNames">Locations that contain dtsx files and/or locations that contain directories</param>
        /// <param name="version">SSIS library version.</param>
        public SsisFileSystemConnection(string[] fileFolderNames, SsisVersion version)
        {
            FileNames = FileSystemHelper.ExtractFilesAndPopulateList(fileFolderNames, ValidateFile);
            // The caller's version is used without checking whether that library is initialized.
            Initialize(version);
        }

        internal override string GetDataSource()
        {
            return "FileSystem";
        }
    }
}
