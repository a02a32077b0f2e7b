using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using SelsaRen.Common.Logging;
using SelsaRen.Common.ServerComparer;
using SelsaRen.Common.ServerLoader;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Classes.Helpers;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.ViewModels.QuickOptionsViewModels;
using Microsoft.Data.SqlClient;

namespace SelsaRen.Manage.Shared.Comparison
{
	/// <summary>
	/// Utilities intended for working with SQL Server object comparison
	/// </summary>
	public class ComparisonUtils
	{
		private static readonly Lazy<ComparisonUtils> m_instance = new Lazy<ComparisonUtils>(() => new ComparisonUtils());
		private SqlServerInfo m_compareDestination;
		private SqlServerInfo m_compareSource;
		private ServerComparerEngine m_engine;

		private ComparisonOptions m_options = new ComparisonOptions();

		/// <summary>
		/// Gets ComparisonUtils instance
		/// </summary>
		/// <returns>An instance of <see cref="ComparisonUtils"/> class</returns>
		public static ComparisonUtils Instance => m_instance.Value;

		/// <summary>
		/// Compares source with destination
		/// </summary>
		/// <param name="source">Source object</param>
		/// <param name="destination">Destination object</param>
		/// <param name="comparisonFilters">Filtering parameters</param>
		/// <param name="comparisonHandler">Comparison progress event handler</param>
		/// <returns>Source and destination difference result</returns>
		public List<ComparedObjectViewModel> Compare(SqlServerInfo source = null, SqlServerInfo destination = null, ObjectType[] comparisonFilters = null, 
			ServerComparerEngine.ComparisonProgressEventHandler comparisonHandler = null)
		{
			m_compareSource = source;
			m_compareDestination = destination;

			List<ComparedObjectViewModel> results = new List<ComparedObjectViewModel>();
			
			ConfigureComparisonOptions(comparisonFilters);

			if (m_compareSource != null && m_compareDestination != null)
			{
				if (m_compareSource.IsSnapshot || m_compareDestination.IsSnapshot)
				{
					CompareSnapshots();
				}
				else
				{
					CompareTwoCatalogs();
				}
			}
			else if (m_compareSource != null)
			{
				LowProfileCompare();
			}

			if (comparisonHandler != null)
			{
				m_engine.OnCompareProgress += comparisonHandler;
			}

			m_engine.Compare();

			if (m_engine.CompareResult != null)
			{
				results = m_engine.CompareResult.Select(o => new ComparedObjectViewModel(o)).ToList();

				if (m_compareSource?.IsSnapshot ?? false)
				{
					results.ForEach(x => x.MasterCaption = "SQL Server snapshot: " + m_compareSource.SnapshotName);
				}
				else
				{
					results.ForEach(x => x.MasterCaption = "SQL Server: " + x.Master );
				}

				if (m_compareDestination?.IsSnapshot ?? false)
				{					
					results.ForEach(x => x.DestinationCaption = "SQL Server snapshot: " + m_compareDestination.SnapshotName);
				}
				else
				{
					results.ForEach(x => x.DestinationCaption = "SQL Server: " + x.Target);
				}
			}

			return results;
		}

		/// <summary>
		/// Configures comparison options
		/// </summary>
		/// <param name="comparisonFilters">Filtering parameters</param>
		public void ConfigureComparisonOptions(ObjectType[] comparisonFilters)
		{
			m_options = new ComparisonOptions
			{
				IgnoreSystemObjects = true,
				IgnoreTextCase = true,
				IgnoreTexCaseInName = true
			};

			foreach (ObjectType objectType in Enum.GetValues(typeof(ObjectType)))
			{
				m_options.IgnoreObjectType[objectType] = true;
			}

			if (comparisonFilters == null)
			{
				SetDefaultComparableObjects();
			}
			else
			{
				foreach (ObjectType objectType in comparisonFilters)
				{
					m_options.IgnoreObjectType[objectType] = false;
				}
			}
		}

		/// <summary>
		/// Creates and saves a snapshot against a provided SQL Server
		/// </summary>
		/// <param name="snapshotFilters">Filtering objects types for SQL Server</param>
		/// <param name="connectionString">Connection string to a SQL Server</param>
		/// <param name="nameTemplate">Custom name for a snapshot</param>
		public void CreateQuickSnapshot(SnapObjectType[] snapshotFilters, string connectionString, string nameTemplate)
		{
			SnapOptions snapOptions = new SnapOptions();

			ConfigureSnapOptions(ref snapOptions, snapshotFilters);

			Loader snapshot = new Loader(
				new Microsoft.SqlServer.Management.Smo.Server(
								new Microsoft.SqlServer.Management.Common.ServerConnection(
									new SqlConnection(connectionString))),
									DefaultInitFieldsBehaviour.AdHoc);

			string filepath = CreateSnapshotFilename(snapshot.ToString().Split(',')[0], nameTemplate);

			if (File.Exists(filepath))
			{
				File.Delete(filepath);
			}

			snapshot?.SaveToXml(filepath, snapOptions);
		}

		/// <summary>
		/// Creates snapshot for provided connection/-s
		/// </summary>
		/// <param name="snapshotFilters">Filtering objects types for SQL Server</param>
		/// <param name="connectionStrings">Connection string/-s to a SQL Server/-s</param>
		/// <param name="nameTemplate">Custom name for a snapshot</param>
		public void CreateSnapshot(SnapObjectType[] snapshotFilters, List<string> connectionStrings, string nameTemplate)
		{
			SnapOptions snapOptions = new SnapOptions();

			ConfigureFullSnapOptions(ref snapOptions, snapshotFilters);

			foreach (string connectionString in connectionStrings)
			{
				Loader snapshot = new Loader(
					new Microsoft.SqlServer.Management.Smo.Server(
						new Microsoft.SqlServer.Management.Common.ServerConnection(
							new SqlConnection(connectionString))),
					DefaultInitFieldsBehaviour.AdHoc);

				snapshot?.SaveToXml(CreateSnapshotFilename(snapshot.ToString(), nameTemplate), snapOptions);
			}
		}

		/// <summary>
		/// Creates custom file name for snapshot based on the provided template
		/// </summary>
		/// <param name="serverName">Name of SQL Server</param>
		/// <param name="nameTemplate">File naming template</param>
		/// <returns>Snapshot file name</returns>
		public static string CreateSnapshotFilename(string serverName, string nameTemplate)
		{
			string name = nameTemplate;
			string instance = serverName;

			if (serverName.Split('\\').Length > 1)
			{
				instance = serverName.Split('\\')[0] + "(" + serverName.Split('\\')[1] + ")";
			}

			// System defined variables
			string TIMEFORMAT12Variable = "%Time12%";
			string TIMEFORMAT24Variable = "%Time24%";
			string DATEVariable = "%Date%";
			string SERVERVariable = "%Server%";

			name = name.Replace(SERVERVariable, instance);
			name = name.Replace(DATEVariable, DateTime.Now.Date.ToString("yyyyMMdd"));
			name = name.Replace(TIMEFORMAT12Variable, DateTime.Now.ToString("hhmmtt"));
			name = name.Replace(TIMEFORMAT24Variable, DateTime.Now.ToString("HHmm"));

			string folder = Utils.SnapshotsFolder;
			return $"{folder}\\{name}.xml";
		}

		/// <summary>
		/// Gets the loader (snapshot) object that is used for comparison and/or showing code edits
		/// </summary>
		/// <param name="snapshot">Snapshot</param>
		/// <returns><see cref="Loader"/> object</returns>
		public Loader GetSnapshotObject(SqlServerInfo snapshot)
		{
			snapshot.SnapshotOptions = new SnapOptions
			{
				IgnoreSystemObject = true, 
				ForceLoad = true,
				IncludeScript = true
			};

			Loader loader = null;

			if (snapshot.SnapshotOptions != null)
				loader = snapshot.IsSnapshot
					? new Loader(
						Path.Combine(Utils.SnapshotsFolder, $"{snapshot.SnapshotName}.xml"), snapshot.SnapshotOptions)
					: null;
			else
				loader = snapshot.IsSnapshot
					? new Loader(
						Path.Combine(Utils.SnapshotsFolder, $"{snapshot.SnapshotName}.xml"),
						SnapOptions.OptionsTemplateDefault)
					: null;
			return loader;
		}

		/// <summary>
		/// Configures comparison options when master and destination are selected connections
		/// </summary>
		private void CompareTwoCatalogs()
		{
			string master = new SqlConnection(
				ConnectionHelper.GetSqlConnectionString(m_compareSource.DiscoveryParams.ServerInstance)).ConnectionString;
			string destination = new SqlConnection(
				ConnectionHelper.GetSqlConnectionString(m_compareDestination.DiscoveryParams.ServerInstance)).ConnectionString;

			m_engine = new ServerComparerEngine(master, destination) { Options = m_options };
		}

		/// <summary>
		/// Configures comparison options when selected objects are snapshots
		/// </summary>
		private void CompareSnapshots()
		{
			Loader source = GetSnapshotObject(m_compareSource);
			Loader destination = GetSnapshotObject(m_compareDestination);

			if (!m_compareSource.IsSnapshot)
			{
				string connectionString = new SqlConnection(
					ConnectionHelper.GetSqlConnectionString(m_compareSource.DiscoveryParams.ServerInstance)).ConnectionString;

				source = new Loader(connectionString, DefaultInitFieldsBehaviour.SnapshotDefault);
			}

			if (!m_compareDestination.IsSnapshot)
			{
				string connectionString = new SqlConnection(
					ConnectionHelper.GetSqlConnectionString(m_compareDestination.DiscoveryParams.ServerInstance)).ConnectionString;

				destination = new Loader(connectionString, DefaultInitFieldsBehaviour.SnapshotDefault);
			}

			m_engine = new ServerComparerEngine(source, destination) {Options = m_options};
		}

		/// <summary>
		/// Configures comparison options when comparing SQL Server and original object
		/// </summary>
		private void LowProfileCompare()
		{
			QuickComparisonViewModel quickComparisonDetails = ManageOptions.Instance.QuickComparisonOptions;

			string destination = "Server=.;Database=master;Integrated Security=true;";
			m_engine = new ServerComparerEngine(m_compareSource.ConnectionInfo.ConnectionString, destination)
				{Options = m_options};
		}

		/// <summary>
		/// Sets the default comparison options
		/// </summary>
		private void SetDefaultComparableObjects()
		{
			foreach (ObjectType type in Enum.GetValues(typeof(ObjectType)))
				m_options.IgnoreObjectType[type] = false;
		}

		/// <summary>
		/// Configures snapshot options
		/// </summary>
		private static void ConfigureSnapOptions(ref SnapOptions snapOptions, SnapObjectType[] snapshotFilters)
		{
			snapOptions.IgnoreObjectType = snapOptions.IgnoreObjectType
				.ToDictionary(p => p.Key, p => true);

			//Enable the selected objects to be comparable
			foreach (SnapObjectType type in snapshotFilters)
			{
				snapOptions.IgnoreObjectType[type] = false;
			}

			//Structure only
			snapOptions.IgnoreSystemObject = true;
			snapOptions.IncludeScript = false;
		}

		/// <summary>
		/// Configures snapshot options for a full snapshot including scripts and system objects
		/// </summary>
		private static void ConfigureFullSnapOptions(ref SnapOptions snapOptions, SnapObjectType[] snapshotFilters)
		{
			snapOptions.IgnoreObjectType = snapOptions.IgnoreObjectType
				.ToDictionary(p => p.Key, p => true);

			//Enable the selected objects to be comparable
			foreach (SnapObjectType type in snapshotFilters)
			{
				snapOptions.IgnoreObjectType[type] = false;
			}

			snapOptions.ForceLoad = true;
			snapOptions.IgnoreSystemObject = false;
			snapOptions.IncludeScript = true;
		}
	}
}
