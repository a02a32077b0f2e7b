using SelsaRen.Common.SsisLoader.Common;
using System;
using SelsaRen.Common.SsisLoader.Helpers;
using System.Collections.Generic;
using System.IO;


namespace SelsaRen.Common.SsisLoader.Connections
{
    /// <summary>
    /// Represents connection towards SSIS project directory on file system.
    /// </summary>
    public class SsisProjectFileSystemConnection
    {
        /// <summary>
        /// Compared case-sensitively, so ".DTPROJ" is rejected.
        /// </summary>
        private const string DTPROJ_FILE = ".dtproj"; 
        
        /// <summary>
        /// SSIS project files on given location.
        /// </summary>
        public List<string> FileNames { get; set; }

        /// <summary>
        /// Creates connection towards SSIS project file on file system.
        /// </summary>
        /// <param name="fileFolderNames">Locations that contain SSIS project files and/or locations that contain directories</param>
        public SsisProjectFileSystemConnection(string[] fileFolderNames)
        {
            FileNames = FileSystemHelper.ExtractFilesAndPopulateList(fileFolderNames, ValidateFile);
        }
       
        /// <summary>
        /// Only .dtproj files pass this check. A null name gives MissingExtensions.
        /// </summary>
        public FileValidationResult ValidateFile(string name)
        {
            var fileExtension = Path.GetExtension(name);

            if (fileExtension is null)
            {
                return FileValidationResult.MissingExtensions;
            }

            if (fileExtension.Equals(DTPROJ_FILE))
            {
                return FileValidationResult.Valid;
            }

            return FileValidationResult.IncorectFileExtensions;
        }
    }
}
