/*
 * XML-serializable entry for one installer file, with attributes for hash, name and an optional
 * remote name. When the remote name is set, AppUpdaterEx.DownloadInstaller uses it instead of Name
 * to build the download URL.
 */
using System;
using System.Xml.Serialization;

namespace SelsaRen.Common.UpdaterService
{
	[Serializable]
	public class AppFile
	{
		[XmlAttribute("HashValue")]
		public string HashValue { get; set; }
		[XmlAttribute("Name")]
		public string Name { get; set; }
		[XmlAttribute("RemoteName")]
		public string RemoteName { get; set; }

		public AppFile()
		{
		}
	}
}
