using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace SelsaRen.Common.UpdaterService
{
	/// <summary>
	/// Describes an available application update.
	/// </summary>
	[Serializable]
	public class ManifestDetails
	{
		/// <summary>
		/// Built from the constants declared below; being const, their values are fixed at compile
		/// time, so declaring the array first is fine.
		/// </summary>
		internal static readonly string[] specialFileNames = { DLLName, ZipDLL, UpdaterExeName };
			
		public static bool IsSpecialFileName(string fileName)
		{
			foreach (string specialNames in specialFileNames)
			{
				// Case-insensitive, so "updater.EXE" matches; a null name matches nothing and
				// returns false.
				if (String.Compare(specialNames, fileName, true) == 0)
					return true;
			}

			return false;
		}

		/// <summary>
		/// appFile must not be null; its Name is read without a check.
		/// </summary>
		public static bool IsSpecialFileName(AppFile appFile)
		{
			return IsSpecialFileName(appFile.Name);
		}

		public static bool IsZipLib(AppFile appFile)
		{
			return 0 == String.Compare(ZipDLL, appFile.Name, true);
		}

		/// <summary>
		/// Gets the name of the AppUpdater assembly.
		/// </summary>
		internal const string DLLName = "SelsaRen.Common.AppUpdater.dll";

		/// <summary>
		/// Gets the name of the SelsaRen.Common.ZipLib assembly.
		/// </summary>
		public const string ZipDLL = "SelsaRen.Common.ZipLib.dll";

		/// <summary>
		/// Gets name of the Updater executable.
		/// </summary>
		internal const string UpdaterExeName = "Updater.exe";

        /// <summary>
        /// Both lists start empty so a new manifest can be iterated at once; the setters accept
        /// null without a check.
        /// </summary>
        private AppFile[]			applicationFileList = new AppFile[0];
		private AppFile[]			installerFilesList = new AppFile[0];
		private bool				_fullInstaller;
		/// <summary>
		/// Validation is on unless the manifest turns it off; the strings start as empty rather
		/// than null.
		/// </summary>
		private bool				_validateFiles = true;	
		private string				_fileDownLoadURL = "";	
		private string				_fileServerDirectory = "";
		private string				_availableVersion = "";
		private string				_postProcessorAssembly = "";	
		
		/// <summary>
		/// Flag to indicate whether to update whole application or single component.
		/// </summary>
		public bool FullInstaller
		{
			get
			{
				return _fullInstaller;
			}
			set
			{
				_fullInstaller = value;

			}
		}


		/// <summary>
		/// Application files.
		/// </summary>
		[XmlArray("ApplicationFiles")]
		[XmlArrayItem("File", typeof(AppFile))]
		public AppFile[] ApplicationFileList
		{
			get
			{
				return applicationFileList;
			}
			set
			{
				applicationFileList = value;

			}
		}

		/// <summary>
		/// Update Utility files.
		/// </summary>
		[XmlArray("InstallerFiles")]
		[XmlArrayItem("File", typeof(AppFile))]
		public AppFile[] InstallerFilesList
		{
			get
			{
				return installerFilesList;
			}
			set
			{
				installerFilesList = value;

			}
		}

		/// <summary>
		/// Flag to tell whether to validate the downloaded files.
		/// </summary>
		public bool ValidateFiles
		{
			get
			{
				return _validateFiles;
			}
			set
			{
				_validateFiles = value;

			}
		}

		/// <summary>
		/// URL of the download location of the update.
		/// </summary>
		public string FileDownLoadURL
		{
			get
			{
				return _fileDownLoadURL;
			}
			set
			{
				_fileDownLoadURL = value;

			}
		}

		/// <summary>
		/// Server location of version file.
		/// </summary>
		public string FileServerDirectory
		{
			get
			{
				return _fileServerDirectory;
			}
			set
			{
				_fileServerDirectory = value;

			}
		}

		/// <summary>
		/// Available application update version.
		/// </summary>
		public string AvailableVersion
		{
			get
			{
				return _availableVersion;
			}
			set
			{
				_availableVersion = value;

			}
		}

		/// <summary>
		/// Name of the post-processor assembly.
		/// </summary>
		public string PostProcessorAssembly
		{
			get
			{
				return _postProcessorAssembly;
			}
			set
			{
				_postProcessorAssembly = value;

			}
		}

        private string _installDir = string.Empty;
        public string NewInstallDir
        {
            get { return _installDir; }
            set { _installDir = value; }
        }

        private bool deletePreviousVersion = false;
        public bool DeletePreviousVersion
        {
            get { return deletePreviousVersion; }
            set { deletePreviousVersion = value; }
        }

        private bool createNewInstallDir = false;
        public bool CreateNewInstallDir
        {
            get { return createNewInstallDir; }
            set { createNewInstallDir = value; }
        }


		/// <summary>
		/// Saves the Information in an XML file.
		/// </summary>
		/// <param name="manifestDetails">The ManifestDetails object to serialize.</param>
		/// <param name="fileName">The XML file to save as.</param>
		public static void Serialize(ManifestDetails manifestDetails, string fileName)
		{
			// FileMode.Create overwrites an existing file, and a null encoding makes the writer
			// emit UTF-8.
			using (FileStream stream = new FileStream(fileName, FileMode.Create))
			{
				XmlSerializer s = new XmlSerializer(typeof(ManifestDetails));

				XmlTextWriter writer = new XmlTextWriter(stream, null);
				writer.Formatting = Formatting.Indented;

				s.Serialize(writer, manifestDetails);
			}
		}

		/// <summary>
		/// Deserializes ManifestDetails.
		/// </summary>
		/// <param name="fileName">The XML file to load.</param>
		public static ManifestDetails Deserialize(string fileName)
		{
			// Throws FileNotFoundException when the file is missing; malformed XML surfaces as
			// InvalidOperationException from the serializer.
			using (FileStream stream = new FileStream(fileName, FileMode.Open))
			{
				XmlSerializer s = new XmlSerializer(typeof(ManifestDetails));

				XmlTextReader reader = new XmlTextReader(stream);
				// With no resolver and DTDs ignored, loading a manifest never fetches external
				// resources, and a DOCTYPE is skipped instead of failing the load.
				reader.XmlResolver = null;
				reader.DtdProcessing = DtdProcessing.Ignore;

				return (ManifestDetails)s.Deserialize(reader);
			}
		}

		/// <summary>
		/// Invoked when an error occurred.
		/// </summary>
		internal static void DoError()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("An error occurred during the processing of updates.");
			sb.Append(Environment.NewLine);
			sb.Append("Would you like to go to the SelsaRen Downloads page to download the new version manually?");
		
			// Only a Yes answer opens the downloads page; No just closes the dialog.
			if (DialogResult.Yes == MessageBox.Show(sb.ToString(),
													"SelsaRen", 
													MessageBoxButtons.YesNo, 
													MessageBoxIcon.Question))
			{
				// A failure to launch the browser is swallowed, so opening the page never throws
				// out of this handler.
				try
				{
					System.Diagnostics.Process.Start("http://www.vendor.example/downloads.asp");
				}
				catch (Exception) {}
			}
		}
	}
}
