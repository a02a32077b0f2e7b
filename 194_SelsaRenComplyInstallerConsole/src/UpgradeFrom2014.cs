/*
 * Upgrades a CRD database in place from the command line. It takes the SQL Server instance from
 * the arguments or from the local system config, connects to the named catalog and checks that its
 * version is older and upgradeable. It then re-encodes each data source and user options record
 * and saves once. Early exits return -1 and success returns 0, while both WriteLine extensions
 * echo to the console and the log.
 */
using System;
using System.Data.SqlClient;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Installer.Console
{
	public static class UpgradeFrom2014
	{
		public const string EXPECTED_ARGUMENTS = "<CRD name> [<SQL Server instance name>]";

		internal static int MainMethod(string[] args)
		{
			if (args.Length < 1)
			{
				"Aborting. Not enough arguments. Expected argument(s): ".WriteLine(EXPECTED_ARGUMENTS);
				return -1;
			}

			string crdName = args[0];
			string serverInstanceName = null;
			// For example, args {"Audit", "SQL01"} uses SQL01 directly, while args {"Audit"} falls
			// back to the Central instance named in SystemConfig.
			if (args.Length > 1)
			{
				serverInstanceName = args[1];
			}
			else
			{
				// No instance name supplied. Let's see if central is locally installed
				var config = SystemConfig.Read();
				if (config==null)
				{
					"SystemConfig is missing (Central instance is not installed on this machine). Please supply the SQL Server instance name as argument after CRD name: ".WriteLine(EXPECTED_ARGUMENTS);
					return -1;
				}
				serverInstanceName = config.CentralData.Instance.Name.ToString();
			}

			"Upgrading CRD \"{0}\" on server \"{1}\"".WriteLine(crdName, serverInstanceName);

			var connectionStringBuilder = new SqlConnectionStringBuilder(SqlHelper.CreateDefaultConnectionString(serverInstanceName));
			// Only the catalog is replaced, so the server and other settings from the default
			// connection string stay as they are.
			connectionStringBuilder.InitialCatalog = crdName;

			var dao = new SelsaRen.Comply.Crd.Api.ComplyDbManager(connectionStringBuilder.ConnectionString, false, new Comply.Shared.Types.ManagerContext());

			var crdVersion = dao.GetVersion();

			"Connected to CRD version ".WriteLine(crdVersion);

			var crdVersionStatus = Comply.Shared.Versioning.VersionInfo.GetVersionStatusComparedToCurrent(crdVersion);
			// Any status other than OlderUpgradeable aborts before any record is changed.
			if (crdVersionStatus != Comply.Shared.Versioning.VersionStatus.OlderUpgradeable)
			{
				"Aborting. CRD is not upgradeable. CRD version status:".WriteLine(crdVersionStatus);
				return -1;
			}

			foreach (SelsaRen.Comply.Shared.Types.DataSourceEntity dataSource in dao.DataSources)
			{
				"Upgrading data source id: ".WriteLine(dataSource.Id);
				UpgradeDataSourceData(dataSource);
			}

			foreach (SelsaRen.Comply.Shared.Types.Entities.UserOptionsEntity userOptions in dao.UserOptions)
			{
				"Upgrading user options id: ".WriteLine(userOptions.Id);
				UpgradeUserOptionsData(userOptions);
			}

			// Changes made to entities in both loops are saved together by this one call.
			dao.Save();

			"Finished upgrading CRD.".WriteLine();
			return 0;
		}

		static void UpgradeUserOptionsData(SelsaRen.Comply.Shared.Types.Entities.UserOptionsEntity userOptions)
		{
			// Data is deserialized, written back as XML and passed through Crypt again; if any
			// step throws, Data keeps its old value and the error is only reported, so the loop
			// goes on.
			try
			{
				var data = Serialization.CryptoDeserialize<SelsaRen.Comply.WebForms.Reports.Options.UserOptionsData>(userOptions.Data);

				userOptions.Data = CryptoHelper.Crypt(Serialization.ToXmlString(data));
			}
			catch (Exception ex)
			{
				ex.WriteLine("Error upgrading user options data.");
			}
		}

		static void UpgradeDataSourceData(SelsaRen.Comply.Shared.Types.DataSourceEntity dataSource)
		{
			try
			{
				var data = Serialization.CryptoDeserialize<SelsaRen.Comply.Shared.Types.DataSource>(dataSource.Data);

				dataSource.Data = CryptoHelper.Crypt(Serialization.ToXmlString(data));
			}
			catch (Exception ex)
			{
				ex.WriteLine("Error upgrading data source.");
			}

		}


		/// <summary>
		/// The console gets the text formatted by FormatAuto, but the log receives the raw message
		/// and args.
		/// </summary>
		public static void WriteLine(this string message, params object[] args)
		{
			System.Console.WriteLine(MiscFormatting.FormatAuto(message, args));

			LogHelper.Log(message, args);
		}


		/// <summary>
		/// Here the exception's message is the format text and the caller's message is its
		/// argument.
		/// </summary>
		public static void WriteLine(this Exception ex, string message)
		{
			System.Console.WriteLine(MiscFormatting.FormatAuto(ex.Message, message));

			LogHelper.Log(ex, message);
		}
	}
}
