using System;
using System.IO;
using System.Net;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.UpdaterService
{
	public sealed class AppUpdaterEx
	{
		public const int DEFAULT_MANIFEST_TIMEOUT = 100000;
		private const string MANIFEST_FILENAME = "manifest.xml";

		#region Private members
		private static int s_manifestTimeout = DEFAULT_MANIFEST_TIMEOUT;

		private readonly object m_lock = new object();

		private int m_attempts;

		private volatile bool m_downloadCancelled;
		private string m_localManifestPath = "";
		private UpdaterOptions m_updaterOptions;
		#endregion

		#region Public delegates
		public delegate void DownloadProgress(int progress);
		#endregion

		#region Public events
		public event DownloadProgress OnDownloadProgress;
		#endregion

		#region Public properties
		public static int ManifestTimeout
		{
			get
			{
				return s_manifestTimeout;
			}
			set
			{
				s_manifestTimeout = value;
			}
		}

		public ManifestDetails ManifestDetails { get; private set; }

		public UpdaterOptions Options
		{
			private get
			{
				return m_updaterOptions;
			}
			set
			{
				lock (m_lock)
				{
					m_updaterOptions = new UpdaterOptions(value);
				}
			}
		}
		#endregion

		#region Public methods
		public void CancelDownload()
		{
			m_downloadCancelled = true;
		}

		public bool CheckForUpdates(string manifestPath, string installedVersion)
		{
			m_attempts = 0;
			m_downloadCancelled = false;

			if (manifestPath == null)
			{
				throw new ArgumentNullException("manifestPath");
			}

			if (manifestPath.Trim().Length == 0)
			{
				throw new ArgumentException("The 'manifestPath' parameter cannot be empty.");
			}

			if (String.IsNullOrEmpty(installedVersion))
			{
				throw new ArgumentException("The 'installedVersion' parameter cannot be empty.");
			}

			// Apply location and reset when changed
			m_localManifestPath = Path.Combine(DefaultDownloadDirectory, MANIFEST_FILENAME);

			// Everything passed, then clear download cache
			if (Directory.Exists(DefaultDownloadDirectory))
			{
				FileUtility.RemoveReadOnly(DefaultDownloadDirectory);
				FileUtility.DeleteDirectoryFull(DefaultDownloadDirectory);
			}

			// Then recreate directory
			Directory.CreateDirectory(DefaultDownloadDirectory);

			// Download manifest file
			DownloadFile(manifestPath, m_localManifestPath);

			ManifestDetails = ManifestDetails.Deserialize(m_localManifestPath);

			CheckAndAdjustDownloadPath(manifestPath, ManifestDetails);

			// Check if higher version exists on server
			var virtualInstalledVersion = new Version(installedVersion);

			if (ManifestDetails.AvailableVersion.Trim().Length == 0)
			{
				throw new Exception("Unknown application version on server.");
			}
			
			var virtualAvailableVersion = new Version(ManifestDetails.AvailableVersion);

			return virtualAvailableVersion.CompareTo(virtualInstalledVersion) > 0;
		}

		public string DownloadInstaller(string fileName)
		{
			m_downloadCancelled = false;
			if (File.Exists(fileName))
			{
				throw new ApplicationException(String.Format("File '{0}' already exists.", fileName));
			}

			AppFile requestedFile = this.ManifestDetails.InstallerFilesList[0];
			
			// For folders other than the root folder, append slash to it
			string remoteFilePath = FileUtility.AppendTerminalForwardSlash(this.ManifestDetails.FileDownLoadURL);

			if (!String.IsNullOrEmpty(requestedFile.RemoteName))
			{
				remoteFilePath += FileUtility.ConvertToURLPath(requestedFile.RemoteName);
			}
			else
			{
				remoteFilePath += FileUtility.ConvertToURLPath(requestedFile.Name);
			}

			try
			{
				DownloadFile(
					remoteFilePath,
					fileName
					);
			}
			catch (Exception)
			{
				// anything that goes wrong while downloading installer
				try
				{
					if (File.Exists(fileName))
						File.Delete(fileName);
				}
				catch (SystemException)
				{
				}

				// rethrow exception
				throw;
			}

			return fileName;
		}
		#endregion

		#region Private properties
		internal static String DefaultDownloadDirectory
		{
			get
			{
				string directory = Path.Combine(
					CommonSettings.UpdaterSettingsDirectory,
                    ProductInfo.Instance.ProductName.Replace(" ", string.Empty)
					);

				if (!directory.EndsWith("\\"))
				{
					directory += "\\";
				}

				return directory;
			}

		}
		#endregion

		#region Private methods
		private static WebProxy BuildUserProxySettings(UpdaterOptions s)
		{
			var proxy = new WebProxy(s.Proxy);
			bool defaultCredentials = s.DefaultCredentials;
			proxy.BypassProxyOnLocal = true;

			// Set credentials, if using a proxy
			// If proxy is used, credentials are also required
			if (defaultCredentials)
			{
				proxy.Credentials = CredentialCache.DefaultCredentials;
			}
			else if ((!String.IsNullOrEmpty(s.UserId)) && (!String.IsNullOrEmpty(s.Password)))
			{
				var networkCredentials = new NetworkCredential();
				networkCredentials.UserName = s.UserId;
				networkCredentials.Password = s.Password;

				if (!String.IsNullOrEmpty(s.Domain))
				{
					networkCredentials.Domain = s.Domain;
				}

				// Apply
				proxy.Credentials = networkCredentials;
			}

			return proxy;
		}

		/// <summary>
		/// Calculate path to file - if empty, remove the filename from manifest path
		/// we don't use Path.GetDirectoryName() because it messes up http:// path
		/// </summary>
		/// <param name="manifestPath"></param>
		/// <param name="manifest"></param>
		private void CheckAndAdjustDownloadPath(string manifestPath, ManifestDetails manifest)
		{
			if ((manifest.FileDownLoadURL == null) || (manifest.FileDownLoadURL.Trim().Length == 0))
			{
				manifestPath = manifestPath.Trim();
				int rSep = manifestPath.LastIndexOf('/');

				if (rSep > 0)
				{
					manifest.FileDownLoadURL = manifestPath.Substring(0, rSep);
				}
			}
		}

		private void DownloadFile(string remoteFilePath, string localFilePath)
		{
			HttpWebResponse response = null;

			try
			{
				var httpRequest = WebRequest.Create(remoteFilePath) as HttpWebRequest;
				httpRequest.Timeout = ManifestTimeout;

				lock (m_lock)
				{
					// If the proxy information from the user is available, set that
					if (Options != null && (!String.IsNullOrEmpty(Options.Proxy)))
					{
						httpRequest.Proxy = BuildUserProxySettings(Options);
					}
					else if (m_attempts > 0)
					{
						// if the attempts is more than 0, then we retried once, use default system
						// proxy settings
						httpRequest.Proxy = WebRequest.DefaultWebProxy;
					}
					else
					{
						// use no proxy for the first connection attempt
						httpRequest.Proxy = null;
					}
				}
				
				httpRequest.AllowAutoRedirect = true;

				// Get response
				response = httpRequest.GetResponse() as HttpWebResponse;
				long totalBytesToDownload = response.ContentLength;
				long bufferSize = totalBytesToDownload;

				if (bufferSize == -1 || bufferSize > Int32.MaxValue)
				{
					bufferSize = Int32.MaxValue;
				}

				byte[] buffer = new byte[Math.Min(1024, (int)bufferSize)];

				using (Stream httpResponseStream = response.GetResponseStream())
				{
					using (FileStream fs = new FileStream(localFilePath, FileMode.Create, FileAccess.Write))
					{
						long totalBytesRead = 0L;

						int bytesRead;

						do
						{
							bytesRead = httpResponseStream.Read(buffer, 0, buffer.Length);

							totalBytesRead += bytesRead;

							fs.Write(buffer, 0, bytesRead);
								
							if (m_downloadCancelled)
							{
								throw new AbortByUserException();
							}

							if (OnDownloadProgress != null)
							{
								int progress = (int)((totalBytesRead / (double)totalBytesToDownload) * 100);
								OnDownloadProgress(progress);
							}
						}
						while (bytesRead != 0);

						// ensure that everything is written to disk
						fs.Flush();

						// Quick check to see all bytes are read
						if ((totalBytesToDownload > 0) && (totalBytesToDownload != totalBytesRead))
						{
							throw new ApplicationException(
								String.Format(
									"File length mismatch: expected {0} bytes, read {1} bytes.",
									totalBytesToDownload,
									totalBytesRead
								)
							);
						}
					}

					httpResponseStream.Close();
				}
			}
			catch (AbortByUserException)
			{
				// don't retry as aborted by user
				throw;
			}
			catch (WebException webException)
			{
				// Move to the original exception
				while (webException.InnerException != null && webException.InnerException is WebException)
				{
					webException = webException.InnerException as WebException;
				}

				HttpWebResponse errResponse = (HttpWebResponse)webException.Response;

				if (webException.Status == WebExceptionStatus.ProtocolError)
				{
					var statusCode = errResponse.StatusCode;

					if (statusCode == HttpStatusCode.Unauthorized || statusCode == HttpStatusCode.ProxyAuthenticationRequired)
					{
						// Proxy or web server returned Authentication required, if we haven't already tried, then 
						// use Browser credentials

						// if we have tried 2 attempts, otherwise, recurse
						if (m_attempts < 2)
						{
							m_attempts++;
							DownloadFile(remoteFilePath, localFilePath);
						}
						else
						{
							throw;
						}
					}
					else
					{
						throw;
					}
				}
				else
				{
					throw new ApplicationException(
						String.Format("Cannot download file: {0}\r\n\r\nYou may not be connected to the internet", remoteFilePath),
						webException
					);
				}
			}
			catch (Exception exc)
			{
				throw new ApplicationException(
					String.Format("Cannot download file: {0}\r\n\r\nYou may not be connected to the internet", remoteFilePath),
					exc
				);
			}
			finally
			{
				if (response != null)
				{
					// Try changing the creation time
					// The file could be there but locked by AV software and 
					// changing attributes is not granted
					try
					{
						DateTime creationTime = response.LastModified;
						File.SetCreationTime(localFilePath, creationTime);
						File.SetLastWriteTime(localFilePath, creationTime);
					}
					catch (SystemException)
					{
						// Ignore permission exceptions 
						// May be AV software
					}

					response.Close();
				}

			}
		}
        #endregion
    }
}
