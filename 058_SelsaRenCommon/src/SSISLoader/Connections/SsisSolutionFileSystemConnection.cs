using SelsaRen.Common.SsisLoader.Common;
using SelsaRen.Common.SsisLoader.Helpers;
using System.Collections.Generic;
using System.IO;

namespace SelsaRen.Common.SsisLoader.Connections
{
    /// <summary>
    /// Read data from Solution file system
    /// </summary>
    public class SsisSolutionFileSystemConnection
    {
		#region Constants

		// Solution file 
		private const string SLN_FILE = ".sln";

		#endregion

		#region Construct

		/// <summary>
		/// Constructor SsisSolutionFileSystemConnection
		/// </summary>
		/// <param name="fileFolderNames">File/Folder name</param>
		public SsisSolutionFileSystemConnection(string[] fileFolderNames)
        {
            //perform initialization
            FileNames = FileSystemHelper.ExtractFilesAndPopulateList(fileFolderNames, ValidateFile);
        }

		#endregion

		#region Properties

		/// <summary>
		/// List of file names
		/// </summary>
		public List<string> FileNames { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Validate passed file
		/// </summary>
		/// <param name="name">Full path to file</param>
		/// <returns>FileValidationResult</returns>
		public FileValidationResult ValidateFile(string name)
		{
			// Here too an extensionless name yields an empty string, not null, and is reported as
			// an incorrect extension.
			string extension = Path.GetExtension(name);

			if (extension == null)
				return FileValidationResult.MissingExtensions;

			// The comparison is case-sensitive, so ".SLN" is rejected.
			if (extension.Equals(SLN_FILE))
				return FileValidationResult.Valid;

			return FileValidationResult.IncorectFileExtensions;
		}

		#endregion
	}
}
