/*
 * Finds tSQLt framework versions on a download web page and loads the contents of a chosen
 * version. The first lookup downloads the page and turns its version links into
 * FrameworkInformation records, which are cached in a static array shared by every instance. A
 * detail request looks up the matching record. If that record's details or framework text is still
 * empty, the code downloads the version's zip unless a copy already sits at the cache path, then
 * reads the SQL scripts and release notes from the archive into the record. Download and parse
 * failures are logged and returned as null or false.
 */
using SelsaRen.UnitTest.Interfaces.Providers;
using SelsaRen.UnitTest.Utility;
using SelsaRen.Common.Compress.Zip;
using SelsaRen.UnitTest.Data.Web;
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace SelsaRen.UnitTest.Data.Providers
{
	public class WebDataProvider : IWebDataProvider
	{
		private const string FRAMEWORK_PAGE_URL = @"https://tsqlt.org/versions/";
		private const string VERSIONS_SELECTOR = @"//ul[@class='download-versions'][1]/li/a";
		private const string NOTES_SPLITTER = @"---------------------------";
		private const string ZIP_PREFIX = "tSQLt_V";
		private const string ZIP_SUFFIX = @".zip";
		/// <summary>
		/// Stays null until a page load and parse succeed; after that it is never refreshed.
		/// </summary>
		private static FrameworkInformation[] m_info;
		private readonly ICommonDataProvider m_commonProvider;
		private readonly IFileSystemProvider m_fileSystemProvider;

		public WebDataProvider(ICommonDataProvider commonProvider, IFileSystemProvider fileSystemProvider)
		{
			m_commonProvider = commonProvider;
			m_fileSystemProvider = fileSystemProvider;
		}

		///<inheritdoc cref="IWebDataProvider.GetAvailableVersions"/>
		public string[] GetAvailableVersions()
		{
			// Returns null when the page cannot be downloaded or parsed.
			if(!InitVersionsInfoIfRequired())
				return null;
			// Newest first by parsed version, so "1.0.10" ranks above "1.0.9"; unparsable versions
			// sort last.
			return m_info.Select(i => i.Version).OrderByDescending(v => Version.TryParse(v, out var parsed) ? parsed : null).ThenByDescending(v => v).ToArray();
		}

		///<inheritdoc cref="IWebDataProvider.GetVersionDetails"/>
		public FrameworkVersion GetVersionDetails(string version)
		{
			return LoadVersionInfoIfRequired(version);
		}

		///<inheritdoc cref="IWebDataProvider.GetVersionData"/>
		public FrameworkData GetVersionData(string version)
		{
			// Runs the same lookup as GetVersionDetails and returns the same cached record.
			return LoadVersionInfoIfRequired(version);
		}

		///<inheritdoc cref="IWebDataProvider.LoadFrameworkData"/>
		public bool LoadFrameworkData(FrameworkInformation info)
		{
			var filePath = m_commonProvider.EvalTSQLTZipPath(info.Version);
			// A zip already at the computed path skips the download, so the path acts as an
			// on-disk cache.
			if(!m_fileSystemProvider.FileExists(filePath))
			{
				try
				{
					// The download goes to a temp file and is moved only after it completes, so a
					// failed download never reaches the final path.
					var tempFilePath = DownloadFile(info);
					var dirPath = Path.GetDirectoryName(filePath);
					if(!m_fileSystemProvider.DirectoryExists(dirPath))
						m_fileSystemProvider.CreateDirectory(dirPath);
					m_fileSystemProvider.MoveFile(tempFilePath, filePath);
				}
				catch(Exception e)
				{
					LogHelper.LogException($"Failed to download file from '{info.Link}'.", e);
					return false;
				}
			}

			if(!m_fileSystemProvider.FileExists(filePath))
			{
				LogHelper.LogWarning($"Downloaded file '{filePath}' not found");
				return false;
			}

			try
			{
				// If extraction fails the zip stays on disk, so the next attempt rereads the same
				// file without downloading it again.
				ReadZipData(info, filePath);
			}
			catch(Exception e)
			{
				LogHelper.LogException($"Failed to extract file data '{info.Link}'.", e);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Extract all required info form downloaded zip file
		/// </summary>
		/// <param name="info">Object to fill information into</param>
		/// <param name="filename">Path to downloaded zip file</param>
		public virtual void ReadZipData(FrameworkInformation info, string filename)
		{
			ZipFile zip = null;
			try
			{
				zip = new ZipFile(filename);
				foreach(ZipEntry e in zip)
				{
					if(e.IsDirectory)
						continue;
					// Only entries whose names exactly equal one of the three names are read. A
					// missing entry leaves that property unchanged.
					switch(e.Name)
					{
						case @"SetClrEnabled.sql":
							info.SetClrEnabled = ReadEntryContent(zip, e);
							break;
						case @"tSQLt.class.sql":
							info.Framework = ReadEntryContent(zip, e);
							break;
						case @"ReleaseNotes.txt":
						{
							var content = ReadEntryContent(zip, e);
							info.Details = ExtractReleaseNotes(info.Version, content);
							break;
						}
					}
				}
				// Set only after every entry has been read without an exception.
				info.LastUpdatedUTC = DateTime.UtcNow;
			}
			finally
			{
				// Runs in finally so the archive is released even when reading throws.
				zip?.Close();
			}
		}

		/// <summary>
		/// Downloads file synchronously
		/// </summary>
		/// <param name="info">Store file information</param>
		/// <returns>Path to downloaded file</returns>
		public virtual string DownloadFile(FrameworkInformation info)
		{
			// Create a temp file name 
			var tmp = Path.GetTempFileName();

			using(var client = new WebClient())
			{
				// Overwrites the empty file that GetTempFileName created.
				client.DownloadFile(info.Link, tmp);
			}
			return tmp;
		}

		public FrameworkInformation[] ParseHtml(string htmlCode)
		{
			try
			{
				var htmlDoc = new HtmlDocument();
				htmlDoc.LoadHtml(htmlCode);
				HtmlNodeCollection node = htmlDoc.DocumentNode.SelectNodes(VERSIONS_SELECTOR);
				// HtmlAgilityPack's SelectNodes returns null, not an empty collection, when
				// nothing matches.
				if(node == null || !node.Any())
					return null;
				// An anchor with no href throws here, and the catch turns the whole parse into
				// null.
				return node.Select(
					linkNode => new FrameworkInformation
					{
						Version = ExtractVersionFromText(linkNode.InnerText), Link = linkNode.Attributes["href"].Value
					}).ToArray();
			}
			catch(Exception e)
			{
				LogHelper.LogException("Failed to parse html", e);
				return null;
			}
		}

		public static string ExtractVersionFromZipName(string text)
		{
			// Example: "tSQLt_V1.2.zip" has ".zip" at index 10, so Substring(7, 3) gives "1.2".
			// Text without the prefix or suffix gives an empty string. The text must not be null.
			if(!text.StartsWith(ZIP_PREFIX) || !text.Contains(ZIP_SUFFIX))
				return string.Empty;
			var index = text.IndexOf(ZIP_SUFFIX);
			//Exctract name only
			return text.Substring(ZIP_PREFIX.Length, index - ZIP_PREFIX.Length);
		}

		private static string ExtractVersionFromText(string text)
		{
			if(string.IsNullOrEmpty(text))
				return string.Empty;
			//Exctract name
			text = text.Trim();
			return ExtractVersionFromZipName(text);
		}

		private bool InitVersionsInfoIfRequired()
		{
			// A failed load leaves the cache null, so the next call tries the download again.
			if(m_info != null)
				return true;

			string code;
			try
			{
				// This setting applies process-wide, to every later connection, not just this
				// request.
				ServicePointManager.SecurityProtocol =
					SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
				using(var client = new WebClient())
				{
					code = client.DownloadString(FRAMEWORK_PAGE_URL);
				}

				if(string.IsNullOrEmpty(code))
				{
					LogHelper.LogWarning("Html is empty"); //Seem ot not a valid response
					return false;
				}
			}
			catch(Exception e)
			{
				LogHelper.LogException($@"Failed to load framework data from '{FRAMEWORK_PAGE_URL}'.", e);
				return false;
			}

			var info = ParseHtml(code);
			if(info == null)
			{
				LogHelper.LogWarning("Parse result is empty"); //Seem ot not a valid response
				return false;
			}

			m_info = info;
			return true;
		}

		private FrameworkInformation LoadVersionInfoIfRequired(string version)
		{
			if(!InitVersionsInfoIfRequired())
				return null;

			// Uses an exact, case-sensitive match against the parsed version strings.
			var info = m_info.Where(i => i.Version.Equals(version)).FirstOrDefault();
			if(info == null)
				return null;
			if(IsInitialized(info))
				return info;

			return LoadFrameworkData(info) ? info : null;
		}

		private bool IsInitialized(FrameworkInformation versionInfo)
		{
			// SetClrEnabled is not checked, so a zip without it still counts as loaded.
			return !string.IsNullOrEmpty(versionInfo.Details) && !string.IsNullOrEmpty(versionInfo.Framework);
		}

		private static string ReadEntryContent(ZipFile zip, ZipEntry entry)
		{
			using(var reader = new StreamReader(zip.GetInputStream(entry)))
				return reader.ReadToEnd();
		}

		private static string ExtractReleaseNotes(string version, string content)
		{
			var descriptions = content.Split(new[] { NOTES_SPLITTER }, StringSplitOptions.RemoveEmptyEntries);
			var data = new Dictionary<string, string>();
			// Skip(1) drops the text before the first separator line. Sections with the same
			// version key are joined with a newline.
			foreach(var description in descriptions.Skip(1))
			{
				var key = ExtractVersionFormFirstLine(description);
				if(data.ContainsKey(key))
					data[key] = data[key] + Environment.NewLine + description;
				else
					data.Add(key, description);
			}
			if(data.ContainsKey(version))
				return data[version];
			LogHelper.LogWarning($@"Release version '{version}' not found. Using first entry");
			// If there is no section after the first separator, First throws. That exception
			// reaches the catch in LoadFrameworkData, which returns false.
			return descriptions.Skip(1).First(); //As fallback return first element
		}

		private static string ExtractVersionFormFirstLine(string releaseDescription)
		{
			var lines = releaseDescription.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
			if(lines.Length == 1)
				lines = releaseDescription.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
			var firstLine = lines.First();
			if(string.IsNullOrWhiteSpace(firstLine))
				firstLine = lines.First();
			// Example: "Version: V1.0.5" splits into "Version" and " V1.0.5", giving "1.0.5". A
			// line with no colon, such as "V1.0.5", gives the same result. When there are several
			// colons, only the second part is used.
			var parts = firstLine.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
			string addedVersion;
			if(parts.Length == 1)
				addedVersion = parts.First().Trim();
			else
				addedVersion = parts.Skip(1).First().Trim();
			if(addedVersion.StartsWith("V"))
				addedVersion = addedVersion.Substring(1);
			return addedVersion;
		}
	}
}
