/*
 * Loads SSIS packages stored in a SQL Server instance. The SQL Server login name and password are
 * passed to the runtime's LoadFromSqlServer call through reflection. The version either comes from
 * the caller or is read from the server using those credentials. Listing, loading and error
 * handling follow the same pattern as the service-based connection: each listed package is opened
 * to read its base data and protection level. Encryption-related failures during listing are
 * recorded as a protection value, and load failures become comparison-engine exceptions tagged
 * with the server name.
 */
using System;
using SelsaRenCommon;
using SelsaRen.Common.SsisLoader.Helpers;

namespace SelsaRen.Common.SsisLoader
{
	public class SsisSqlServerConnection : ServerConnection
	{
		/// <summary>
		/// Login name and password are passed as plain strings to every package load. Null values
		/// are passed through unchanged.
		/// </summary>
		private string m_sqlServerUserName;
		private string m_sqlServerPassword;

		public string SqlServerUserName
		{
			get { return m_sqlServerUserName; }
			set { m_sqlServerUserName = value; }
		}

		public string SqlServerPassword
		{
			get { return m_sqlServerPassword; }
			set { m_sqlServerPassword = value; }
		}

		public SsisSqlServerConnection(string serverName, SsisVersion version)
			: base(serverName)
		{
			Initialize(version);
		}

		/// <summary>
		/// Calls the version constructor first, so the engine exists before the credentials are
		/// stored.
		/// </summary>
		public SsisSqlServerConnection(string serverName, string sqlServerUserName, string sqlServerPassword, SsisVersion version)
			: this(serverName, version)
		{
			this.m_sqlServerUserName = sqlServerUserName;
			this.m_sqlServerPassword = sqlServerPassword;

		}

		public SsisSqlServerConnection(string serverName, string sqlServerUserName, string sqlServerPassword)
			: base(serverName)
		{
			// The credentials are stored before Initialize because the version lookup reads them
			// back through SqlServerUserName and SqlServerPassword.
			this.m_sqlServerUserName = sqlServerUserName;
			this.m_sqlServerPassword = sqlServerPassword;
			// The version is read from the server itself, so this constructor needs a reachable
			// server and a valid login.
			Initialize(SsisServerHelper.GetSqlServerVersion(SsisServerHelper.GetServerConnection(ServerName, SqlServerUserName, SqlServerPassword)));
		}

		internal override void LoadPackage(IPackagePasswordProvider passwordProvider, ILoadBreakProvider loadBreakProvider, IProgressInfo progressInfo,
										   ICancelStateProvider cancelStateProvider, SsisPackagesListItem package)
		{
			string password = SsisEngine.SetupPackagePasswordIfNeeded(passwordProvider, package.StorageType, package.PackagePath);

			// A missing VersionGUID means base data has not been read yet, so the package and its
			// base data are both loaded.
			if (package.VersionGUID == null)
			{
				package.SetPackage(LoadDtsPackage(package), Version);
			    package.SetPackageBaseData(Version);
			}
            // An item whose base data already exists but whose package object is missing gets only
            // the package loaded.
            if (package.Package == null)
            {
                package.SetPackage(LoadDtsPackage(package), Version);
            }
			package.PackagePassword = password;
		}

		internal override void HandlePackageLoadingError(Exception exception, PackagesListItem package, ILoadBreakProvider loadBreakProvider)
		{
			// The exception type must match the runtime exception type exactly. The error code is
			// read through reflection.
			if (exception.GetType() == SsisLibraryManager.GetInstance(Version).DtsRuntimeExceptionType)
			{
				object errorCode = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).DtsRuntimeExceptionType, exception, "ErrorCode");
				// These two runtime error codes are reported as a wrong password. All other
				// runtime codes are reported as loading faults.
				if (Convert.ToInt32(errorCode) == -1073659849 || Convert.ToInt32(errorCode) == -1073659806)
				{
					SsisPackageComparisonEngineException ex = new SsisPackageComparisonEngineException(ExceptionType.InsufficientPrivileges, ExceptionSeverity.Error,
						string.Format(SelsaRen.Common.SsisLoader.Properties.Resources.WRONGPASSWORD, package.PackagePath), exception);
					ex.DataSource = GetDataSource();
					ex.PackageName = package.PackagePath;
					// Throws unless a break provider returns false. Returning without throwing
					// lets the caller's loop move on to the next package.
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
				// This generic error code is reported as a wrong user key.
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
				// Any other exception type becomes a loading fault that carries the original
				// message.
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
			SsisSqlPackagesList ssisList = new SsisSqlPackagesList(this);
			return ssisList.GetPackagesList();
		}

		internal override void LoadSinglePackageInformation(IPackagePasswordProvider passwordProvider, PackagesListItem singlePackage)
		{
			LoadAdditionalProperties(singlePackage, passwordProvider);
		}

		/// <summary>
		/// Every fetched item has its additional properties loaded before the duplicate check, so
		/// duplicates are opened too. Only the first occurrence is added to the result.
		/// </summary>
		internal override PackagesListItemList LoadPackagesInformation(IPackagePasswordProvider passwordProvider, IProgressInfo progressInfo)
		{
			PackagesListItemList newList = new PackagesListItemList();
			SsisSqlPackagesList ssisList = new SsisSqlPackagesList(this);
			PackagesListItemList oldList = ssisList.GetPackagesList();

			foreach (PackagesListItem item in oldList)
			{
				if (progressInfo != null)
					progressInfo.SetText(MessageFormatter.Format(String.Format(SelsaRen.Common.SsisLoader.Properties.Resources.PROCESSINGPACKAGE,
						item.Name, Version)));

				LoadAdditionalProperties(item, passwordProvider);

				if (FindPackageInList(item, newList) == null)
				{
					newList.Add(item);
				}
			}

			// Keeps only entries that match something in the fetched list. The index advances only
			// when nothing was removed.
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

		private void LoadAdditionalProperties(PackagesListItem item, IPackagePasswordProvider passwordProvider)
		{
			SsisPackagesListItem ssisItem = item as SsisPackagesListItem;
			if (ssisItem != null)
			{
				try
				{
					// Password setup must happen before the load so a password-protected package
					// can be opened.
					SsisEngine.SetupPackagePasswordIfNeeded(passwordProvider, item.StorageType, item.PackagePath);
					ssisItem.SetPackage(LoadDtsPackage(item), Version);
					ssisItem.SetPackageBaseData(Version);
					ssisItem.Protection = ssisItem.GetProtectionLevel(SsisLibraryManager.GetInstance(Version).PackageType, ssisItem.Package);
				}
				catch (Exception ex)
				{
					if (ex.GetType() == SsisLibraryManager.GetInstance(Version).DtsRuntimeExceptionType)
					{
						object errorCode = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).DtsRuntimeExceptionType, ex, "ErrorCode");
						// These codes set the EncryptAllWithPassword protection level instead of
						// failing, so the package stays listed.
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
						// This code sets the EncryptAllWithUserKey protection level. Other generic
						// errors are rethrown unchanged.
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
						// Any other exception is wrapped as a loading fault and tagged with the
						// server name and the package path.
						throw new SsisPackageComparisonEngineException(ExceptionType.LoadingFault, ExceptionSeverity.Error,
						   string.Format(SelsaRen.Common.SsisLoader.Properties.Resources.PACKAGELOADERROR, ssisItem.PackagePath, ex.Message), ex)
						{ DataSource = GetDataSource(), PackageName = ssisItem.PackagePath };
					}
				}
			}
		}

		internal override string GetDataSource()
		{
			return ServerName;
		}
		
		private object LoadDtsPackage(PackagesListItem item)
		{
			// The argument order is package path, server name, login name, password and a trailing
			// null.
			return SsisLibraryManager.CallMethod(SsisLibraryManager.GetInstance(Version).ApplicationType, SsisEngine.GetApplication(), "LoadFromSqlServer",
				new object[] { item.PackagePath, ServerName, m_sqlServerUserName, m_sqlServerPassword, null }, true);
		}
	}
}
