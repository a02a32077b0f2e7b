using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.Common.UpdaterService
{
	[Serializable]
	public class ManifestDetails
	{
		#region Private Fields

		// installer files listed in the manifest
		private AppFile[] m_installerFiles = new AppFile[0];

		#endregion

		#region Properties

		/// <summary>
		/// Get & Set, version available on HTTP server
		/// </summary>
		public string AvailableVersion { get; set; }

		/// <summary>
		/// Get & Set, the base HTTP path, for file downloads
		/// </summary>
		public string FileDownLoadURL { get; set; }

		/// <summary>
		/// Usually will be one or two files but there may be many
		/// </summary>
		[XmlArray("InstallerFiles")]
		[XmlArrayItem("File", typeof(AppFile))]
		public AppFile[] InstallerFilesList
		{
			get { return m_installerFiles; }
			set { m_installerFiles = value; }
		}

		/// <summary>
		/// Get & Set,  whether `installerFiles` should be validated on the client, after download
		/// </summary>
		public bool ValidateFiles { get; set; }

		#endregion

		#region Lifecycle Operations

		public ManifestDetails()
		{
			this.AvailableVersion = "";
			this.FileDownLoadURL = "";
			this.ValidateFiles = true;
		}

		#endregion

		#region Operations

		/// <summary>
		/// Deserializing the given manifest file
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public static ManifestDetails Deserialize(string fileName)
		{
			using (FileStream fileStream = new FileStream(fileName, FileMode.Open))
			{
				// deserialize manifest settings
				XmlSerializer xs = new XmlSerializer(typeof(ManifestDetails));
				XmlTextReader xmlTextReader = new XmlTextReader(fileStream);
				xmlTextReader.XmlResolver = null;

				return xs.Deserialize(xmlTextReader) as ManifestDetails;
			}
		}

		public static void Serialize(ManifestDetails manifestDetails, string fileName)
		{
			using (FileStream fs = new FileStream(fileName, FileMode.Create))
			{
				XmlSerializer xs = new XmlSerializer(typeof(ManifestDetails));
				XmlTextWriter xw = new XmlTextWriter(fs, null);
				xw.Formatting = Formatting.Indented;
				xs.Serialize(xw, manifestDetails);
			}
		}

		#endregion
	}
}
