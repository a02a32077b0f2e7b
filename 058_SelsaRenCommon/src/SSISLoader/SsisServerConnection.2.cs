/*
 * Loads SSIS packages stored on an SSIS service, using the version-specific runtime that
 * SsisLibraryManager reaches through reflection. LoadPackagesList and LoadPackagesInformation
 * fetch the listing. LoadAdditionalProperties opens each package to read its base data and
 * protection level, and records an encryption-related failure as a protection value instead of an
 * error. LoadPackage loads a package for comparison, and HandlePackageLoadingError turns runtime
 * failures into comparison-engine exceptions tagged with the server name. Two static helpers check
 * a server's version: one asks the runtime directly, and one runs a PowerShell script against a
 * remote machine and parses the service names it returns.
 */
using System;
using System.Security;
using SelsaRenCommon;
using System.Management.Automation;
using System.Management.Automation.Language;
using System.Collections.Generic;
using SelsaRen.Common.SsisLoader.Common;
using SelsaRen.Common.SsisLoader.Helpers;
using SelsaRen.Common.SsisLoader.NaturalConnections;

namespace SelsaRen.Common.SsisLoader
{
	public class SsisServerConnection : ServerConnection
	{
		/// <summary>
		/// Prefix of the service names that GetSSISVersionsFromRemote looks for. The text that
		/// follows the prefix is read as the version.
		/// </summary>
		private const string m_SSISServerName = "MsDtsServer";

		/// <summary>
		/// Defaults to MSDB and can be changed through MsSqlRootFolder.
		/// </summary>
		private string msSqlRootFolder = "MSDB";

		public SsisServerConnection(string serverName, SsisVersion version) : base(serverName)
		{
			// Must run here, because SsisEngine and Version stay unset until Initialize is called.
			Initialize(version);
		}

		public string MsSqlRootFolder
		{
			get { return msSqlRootFolder; }
			set { msSqlRootFolder = value; }
		}	

		protected override PackagesListItem FindPackageInList(PackagesListItem listItem,
															   PackagesListItemList list)
		{
			foreach (PackagesListItem item in list)
			{
				// Same reference, or the same path on the same server, using ordinal string
				// comparison. GUIDs are not used here.
				if (item == listItem || (item.PackagePath == listItem.PackagePath && item.ServerName==
					 listItem.ServerName))
				{
					return item;
				}
			}
			return null;
		}

		internal override void LoadPackage(IPackagePasswordProvider passwordProvider,   ILoadBreakProvider loadBreakProvider, IProgressInfo progressInfo,
										   ICancelStateProvider cancelStateProvider, SsisPackagesListItem package)
		{
			// The password is set up before the load so the runtime can open a password-protected
			// package. It is stored on the item only after the load succeeds.
			string password = SsisEngine.SetupPackagePasswordIfNeeded(passwordProvider, package.StorageType, package.PackagePath);

			// A null VersionGUID means base data has not been read yet, so the package and its
			// base data are both loaded.
			if (package.VersionGUID == null)
			{
			    package.SetPackage(LoadDtsPackage(package), Version);
                package.SetPackageBaseData(Version);
			}
            // Covers items whose base data is already present but whose package object is missing.
            // Only the package is loaded, and base data is not refreshed.
            if (package.Package == null)
            {
                package.SetPackage(LoadDtsPackage(package), Version);
            }
			package.PackagePassword = password;
		}

		internal override void HandlePackageLoadingError(Exception exception, PackagesListItem package, ILoadBreakProvider loadBreakProvider)
		{
			// Uses an exact type match against the runtime exception type for this version, so
			// subclasses fall through to the generic branches.
			if (exception.GetType() == SsisLibraryManager.GetInstance(Version).DtsRuntimeExceptionType)
			{
				object errorCode = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).DtsRuntimeExceptionType, exception, "ErrorCode");
				// These two runtime error codes are reported as a wrong password, with the
				// InsufficientPrivileges type.
				if (Convert.ToInt32(errorCode) == -1073659849 || Convert.ToInt32(errorCode) == -1073659806)
				{
					SsisPackageComparisonEngineException ex = new SsisPackageComparisonEngineException(ExceptionType.InsufficientPrivileges, ExceptionSeverity.Error,
						string.Format(SelsaRen.Common.SsisLoader.Properties.Resources.WRONGPASSWORD, package.PackagePath), exception);
					ex.DataSource = GetDataSource();
					ex.PackageName = package.PackagePath;
					// The new exception is thrown unless a break provider returns false, in which
					// case the failure is dropped and the caller's loop continues. The original is
					// kept as the inner exception.
					if (loadBreakProvider == null || loadBreakProvider.BreakLoad(ex))
					{

						throw ex;
					}
				}
				else
				{
					SsisPackageComparisonEngineException ex = new SsisPackageComparisonEngineException(ExceptionType.LoadingFault, ExceptionSeverity.Error,
						string.Format(SelsaRen.Common.SsisLoader.Properties.Resources.PACKAGELOADERROR, package.PackagePath, exception.Message), exception);
					ex.DataSource = GetDataSource();
					ex.PackageName = package.PackagePath;
					if (loadBreakProvider == null || loadBreakProvider.BreakLoad(ex))
					{

						throw ex;
					}
				}
			}
			else if (exception.GetType() == SsisLibraryManager.GetInstance(Version).DtsGenericExceptionType)
			{
				// This generic error code is reported as a wrong user key. Every other code
				// becomes a plain loading fault.
				if (Convert.ToInt32(SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).DtsGenericExceptionType, exception, "ErrorCode")) == -2146893813)
				{
					SsisPackageComparisonEngineException ex = new SsisPackageComparisonEngineException(ExceptionType.InsufficientPrivileges, ExceptionSeverity.Error,
						string.Format(SelsaRen.Common.SsisLoader.Properties.Resources.WRONGUSERKEY, package.PackagePath), exception);
					ex.DataSource = GetDataSource();
					if (loadBreakProvider == null || loadBreakProvider.BreakLoad(ex))
					{

						throw ex;
					}
				}
				else
				{
					SsisPackageComparisonEngineException ex = new SsisPackageComparisonEngineException(ExceptionType.LoadingFault, ExceptionSeverity.Error,
						string.Format(SelsaRen.Common.SsisLoader.Properties.Resources.PACKAGELOADERROR, package.PackagePath, exception.Message), exception);
					ex.DataSource = GetDataSource();
					ex.PackageName = package.PackagePath;
					if (loadBreakProvider == null || loadBreakProvider.BreakLoad(ex))
					{

						throw ex;
					}
				}
			}
			else
			{
				// Any other exception type becomes a loading fault whose message includes the
				// original text.
				SsisPackageComparisonEngineException ex = new SsisPackageComparisonEngineException(ExceptionType.LoadingFault, ExceptionSeverity.Error,
					string.Format(SelsaRen.Common.SsisLoader.Properties.Resources.PACKAGELOADERROR, package.PackagePath, exception.Message), exception);
				ex.DataSource = GetDataSource();
				ex.PackageName = package.PackagePath;
				if (loadBreakProvider == null || loadBreakProvider.BreakLoad(ex))
				{

					throw ex;
				}
			}
		}

		internal override PackagesListItemList LoadPackagesList()
		{
			SsisPackagesList ssisList = new SsisPackagesList(this);
			return ssisList.GetPackagesList();
		}

		internal override void LoadSinglePackageInformation(IPackagePasswordProvider passwordProvider, PackagesListItem singlePackage)
		{
			LoadAdditionalProperties(singlePackage, passwordProvider);
		}

		/// <summary>
		/// Takes a fresh listing and keeps the first occurrence of each path and server pair. Only
		/// those first occurrences have their additional properties loaded, so duplicates are not
		/// opened.
		/// </summary>
		internal override PackagesListItemList LoadPackagesInformation(IPackagePasswordProvider passwordProvider, IProgressInfo progressInfo)
		{
			PackagesListItemList newList = new PackagesListItemList();
			SsisPackagesList ssisList = new SsisPackagesList(this);
			PackagesListItemList oldList = ssisList.GetPackagesList();

			foreach (PackagesListItem item in oldList)
			{
				if (FindPackageInList(item, newList) == null)
				{
					newList.Add(item);

					if (progressInfo != null)
					{
						progressInfo.SetText(MessageFormatter.Format(String.Format(SelsaRen.Common.SsisLoader.Properties.Resources.PROCESSINGPACKAGE,
							item.Name, Version)));
					}

					LoadAdditionalProperties(item, passwordProvider);
				}
			}

			// Keeps only entries that still have a match in the fetched list. The index advances
			// only when nothing was removed, so no element is skipped after a RemoveAt.
			int index = 0;
			while (index < newList.Count)
			{
				if (FindPackageInList(newList[index], oldList) == null)
				{
					newList.RemoveAt(index);
				}
				else
				{
					++index;
				}
			}
			return newList;
		}

		internal void LoadAdditionalProperties(PackagesListItem item, IPackagePasswordProvider passwordProvider)
		{
			// Items that are not SsisPackagesListItem are left untouched.
			SsisPackagesListItem ssisItem = item as SsisPackagesListItem;
			if (ssisItem != null)
			{
				try
				{
					SsisEngine.SetupPackagePasswordIfNeeded(passwordProvider, item.StorageType, item.PackagePath);
					ssisItem.SetPackage(LoadDtsPackage(item), Version);
					ssisItem.SetPackageBaseData(Version);
					// Protection is read from the loaded package, so it is set only when the load
					// above succeeds.
					ssisItem.Protection = ssisItem.GetProtectionLevel(SsisLibraryManager.GetInstance(Version).PackageType, ssisItem.Package);
				}
				catch (Exception ex)
				{
					if (ex.GetType() == SsisLibraryManager.GetInstance(Version).DtsRuntimeExceptionType)
					{
						object errorCode = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).DtsRuntimeExceptionType, ex, "ErrorCode");
						// An encryption failure during listing becomes a recorded protection
						// level, so an encrypted package still appears in the list. Other codes
						// are rethrown unchanged.
						if (Convert.ToInt32(errorCode) == -1073659849 || Convert.ToInt32(errorCode) == -1073659806)
						{
							ssisItem.Protection = PackageProtection.EncryptAllWithPassword;
						}
						else
						{
							throw;
						}
					}
					else if (ex.GetType() == SsisLibraryManager.GetInstance(Version).DtsGenericExceptionType)
					{
						if (Convert.ToInt32(SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).DtsGenericExceptionType, ex, "ErrorCode")) == -2146893813)
						{
							ssisItem.Protection = PackageProtection.EncryptAllWithUserKey;
						}
						else
						{
							throw;
						}
					}
					else
					{
						// Exceptions of any other type are wrapped and tagged with the data source
						// and the package path.
						throw new SsisPackageComparisonEngineException(ExceptionType.LoadingFault, ExceptionSeverity.Error,
							string.Format(SelsaRen.Common.SsisLoader.Properties.Resources.PACKAGELOADERROR, ssisItem.PackagePath, ex.Message), ex)
						{ DataSource = GetDataSource(), PackageName = ssisItem.PackagePath };
					}
				}
			}
		}
		
		/// <summary>
		/// The server name is what gets stamped on exceptions as their data source.
		/// </summary>
		internal override string GetDataSource()
		{
			return ServerName;
		}

		public static bool IsServerInstalled(string serverName, SsisVersion ssisVersion, out string message)
		{
			try
			{
				// Creates the runtime application object for the requested version through
				// reflection.
				object host = SsisLibraryManager.CreateInstance(SsisLibraryManager.GetInstance(ssisVersion).ApplicationType);

				System.Reflection.ParameterModifier[] getServerInfoParameters = new System.Reflection.ParameterModifier[1];
				// Marks the second argument of GetServerInfo as by-reference, so the server
				// version it fills in can be read back from serverData[1].
				getServerInfoParameters[0] = new System.Reflection.ParameterModifier(2);
				getServerInfoParameters[0][1] = true;
				string serverVersion = string.Empty;
				object[] serverData = new object[] { serverName, serverVersion };

				SsisLibraryManager.CallMethod(SsisLibraryManager.GetInstance(ssisVersion).ApplicationType, host, "GetServerInfo",
					 serverData, getServerInfoParameters);

				serverVersion = (string)serverData[1];
				message = serverVersion;

				// The reported version must match the requested one. For example, "13.0.x" is true
				// for MsSql2016 but false for MsSql2017.
				return ((serverVersion.StartsWith("9.") && ssisVersion == SsisVersion.MsSql2005) ||
						(serverVersion.StartsWith("10.") && ssisVersion == SsisVersion.MsSql2008) ||
						(serverVersion.StartsWith("11.") && ssisVersion == SsisVersion.MsSql2012) ||
						(serverVersion.StartsWith("12.") && ssisVersion == SsisVersion.MsSql2014) ||
						(serverVersion.StartsWith("13.") && ssisVersion == SsisVersion.MsSql2016) ||
						(serverVersion.StartsWith("14.") && ssisVersion == SsisVersion.MsSql2017) ||
						(serverVersion.StartsWith("15.") && ssisVersion == SsisVersion.MsSql2019));
			}
			catch (Exception ex)
			{
				try
				{
					throw new SsisCompareInternalException(ex.Message, ex);
				}
				catch (SsisCompareInternalException)
				{
				}

				// Any failure, including one from reflection, returns false with the exception
				// message.
				message = ex.Message;
				return false;
			}
		}

        public static List<SsisVersion> GetSSISVersionsFromRemote(ServerCredentials model, out string errorMessage)
        {
            try
            {
                List<SsisVersion> versions = new List<SsisVersion>();
                errorMessage = string.Empty;

                using (PowerShell ps = PowerShell.Create())
                {
                    // Each value is escaped for a single-quoted PowerShell string. Only the server
                    // address is wrapped in single quotes here, and null values become empty
                    // strings.
                    string psCommand = string.Format(SelsaRen.Common.SsisLoader.Properties.Resources.GETSSISFROMREMOTE,
                        CodeGeneration.EscapeSingleQuotedStringContent(model.Password ?? string.Empty), CodeGeneration.EscapeSingleQuotedStringContent(model.Username ?? string.Empty),
                        "'" + CodeGeneration.EscapeSingleQuotedStringContent(model.ServerAddress ?? string.Empty) + "'");

                    ps.AddScript(psCommand);

                    foreach (PSObject result in ps.Invoke())
                    {
                        // Splits each result's text on "Name=" and uses the second piece. A result
                        // without that marker is ignored.
                        string[] listValue = result.BaseObject.ToString().Split(new string[] { "Name="}, StringSplitOptions.RemoveEmptyEntries);
                        if (listValue.Length > 1)
                        {
                            string result1 = listValue[1].Trim(new char[] { '"' });
                            if (result1.StartsWith(m_SSISServerName))
                            {
                                // For example, a name of "MsDtsServer130", once its quotes are
                                // trimmed, leaves "130", which maps to MsSql2016.
                                SsisVersion ssisVersion = GetSSISVersion(result1.Replace(m_SSISServerName, ""));
                                if (ssisVersion != SsisVersion.Incorrect)
                                    versions.Add(ssisVersion);
                                else
                                {
                                    errorMessage = "Incorrect SSIS version; Message: " + result.ToString();
                                    // The first unrecognised version stops parsing. Versions
                                    // already collected are still returned, together with the
                                    // error message.
                                    break;
                                }
                            }
                        }
                    }
                    return versions;
                }
            }
            catch(Exception ex)
            {
                errorMessage = ex.Message;
                // Returns null, not an empty list, when the script or the parsing throws.
                return null;
            }
        }

        private object LoadDtsPackage(PackagesListItem item)
		{
			// Calls LoadFromDtsServer on the engine's application object with the package path,
			// the server name and a null third argument.
			return SsisLibraryManager.CallMethod(SsisLibraryManager.GetInstance(Version).ApplicationType, SsisEngine.GetApplication(), "LoadFromDtsServer", 
				new object[] { item.PackagePath, ServerName, null }, true);
		}

       
        public static SsisVersion GetSSISVersion(string version)
        {
            // Only the leading characters are tested, in order from 9 to 15. For example, "130"
            // gives MsSql2016, while "16" or an empty string gives Incorrect.
            if (version.StartsWith("9"))
                return SsisVersion.MsSql2005;
            else if (version.StartsWith("10"))
                return SsisVersion.MsSql2008;
            else if (version.StartsWith("11"))
                return SsisVersion.MsSql2012;
            else if (version.StartsWith("12"))
                return SsisVersion.MsSql2014;
            else if (version.StartsWith("13"))
                return SsisVersion.MsSql2016;
            else if (version.StartsWith("14"))
                return SsisVersion.MsSql2017;
            else if (version.StartsWith("15"))
                return SsisVersion.MsSql2019;
            else
                return SsisVersion.Incorrect;
        }
    }
}
