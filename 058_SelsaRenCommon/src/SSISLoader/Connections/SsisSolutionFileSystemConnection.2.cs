using System;
using System.IO;
using System.Collections.Generic;
using SelsaRen.Common.SsisLoader.Helpers;
using SelsaRen.Common.SsisLoader.Common;

namespace SelsaRen.Common.SsisLoader.Connections
{
    /// <summary>
    /// Represents connection towards SSIS solution file on file system.
    /// </summary>
    public class SsisSolutionFileSystemConnection
    {
        /// <summary>
        /// Compared case-sensitively, so ".SLN" is rejected.
        /// </summary>
        private const string SLN_FILE = ".sln";

        /// <summary>
        /// SSIS solution files on given location/s.
        /// </summary>
        public List<string> FileNames { get; set; }

        /// <summary>
        /// Creates connection towards SSIS solution file on file system.
        /// </summary>
        /// <param name="fileFolderNames">Locations that contain SSIS solution files and/or locations that contain directories</param>
        public SsisSolutionFileSystemConnection(string[] fileFolderNames)
        {
            FileNames = FileSystemHelper.ExtractFilesAndPopulateList(fileFolderNames, ValidateFile);
        }
       
        /// <summary>
        /// Only .sln files pass this check. A null name gives MissingExtensions.
        /// </summary>
        public FileValidationResult ValidateFile(string name)
        {
            var fileExtension = Path.GetExtension(name);

            if (fileExtension is null)
            {
                return FileValidationResult.MissingExtensions;
            }

            if (fileExtension.Equals(SLN_FILE))
            {
                return FileValidationResult.Valid;
            }

            return FileValidationResult.IncorectFileExtensions;
        }
    }
}
