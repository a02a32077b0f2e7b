/*
 * Stores each user's report options as one serialized blob per username in the UserOptions table
 * and returns them as UserOptionsData objects. Loading filters the table by username. When no row
 * exists, default options are built, written at once through SaveToDatabase and returned, so the
 * first read for a user creates their record. Saving upserts the same row: it is found by
 * username, created with a new Guid if absent, and its Data replaced. GetManagerContext turns
 * loaded options into the ManagerContext used for reports.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Reports;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.WebForms.Reports.Options
{
	/// <summary>
	/// A serializable class to hold properties from UserOptionsForm and write them to the database.
	/// </summary>
	[Serializable]
	[SuppressMessage("ReSharper", "NotAccessedField.Local")]
	[SuppressMessage("ReSharper", "UnusedMember.Local")]
	[SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
	[SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Local")]
	[Obfuscation(ApplyToMembers = true, Exclude = true)]
	public partial class UserOptionsData
	{
		public const string ConfigurationSubfolder = "UserOptions";

		public const bool DEFAULT_CASE_SENSITIVE_SEARCH = false;

		public const string DEFAULT_QUICK_EXPORT_FORMAT = "PDF";

		public string DateTimeFormatString { get; set; }
		public bool ShowTimeAsUtc { get; set; }
		public bool CaseSensitiveSearch { get; set; }
		public DataSource ActiveDataSource { get; set; }
		public string QuickExportFormat { get; set; }

		/// <summary>
		/// Builds the options a user gets before any record exists. The data source is whatever
		/// GetDefaultDataSource finds, which may be null.
		/// </summary>
		private static UserOptionsData GetDefaultUserOptions()
		{
			var dataSource = GetDefaultDataSource();

			return new UserOptionsData
			{
				ActiveDataSource = dataSource,
				DateTimeFormatString = "MM/dd/yyyy hh:mm:ss.fff tt",
				ShowTimeAsUtc = false,
				CaseSensitiveSearch = DEFAULT_CASE_SENSITIVE_SEARCH,
				QuickExportFormat = DEFAULT_QUICK_EXPORT_FORMAT
			};
		}

		/// <summary>
		/// Finds the data source row named "Current CRD" and decodes its Data into a DataSource.
		/// Any exception while querying or decoding is logged, and the method then returns null
		/// instead of throwing.
		/// </summary>
		private static DataSource GetDefaultDataSource()
		{
			try
			{
				var manager = SqlSettings.GetNewDbManager();
				manager.DataSources.AppendFilter(ds => ds.Name, EntitySetFilterConstants.Equal, "Current CRD");

				var dataSource = manager.DataSources.FirstOrDefault();
				var dataSourceObj = dataSource.Data.CryptoDeserialize<DataSource>();

				return dataSourceObj;
			}
			catch (Exception ex)
			{
				LogHelper.Log(ex, "Error loading default data source.");
			}

			return null;
		}

        
		/// <summary>
		/// Upserts the options row of one user. A null manager means a fresh one, and a null
		/// username means the current user, so Save() with no arguments writes for whoever is
		/// signed in.
		/// </summary>
		private static void SaveToDatabase(UserOptionsData instance, ComplyDbManager manager = null, string username = null)
		{
            manager = manager ?? SqlSettings.GetNewDbManager();
            username = username ?? Shared.Helpers.Utils.GetCurrentUsername();
			// The set is reset before filtering because LoadFromDatabase passes in a manager whose
			// UserOptions set it has already filtered by username.
			manager.UserOptions.Reset();
            manager.UserOptions.AppendFilter(uo => uo.UserName, EntitySetFilterConstants.Equal, username);
			var user_options_db = manager.UserOptions.FirstOrDefault();


			// There is no row for this user yet, so one is created with a new Guid and the
			// username and registered with the manager, so it is saved together with the Data set
			// below.
			if(user_options_db == null) {
				user_options_db = new UserOptionsEntity();
                user_options_db.Id = System.Guid.NewGuid();
                user_options_db.UserName = username;
				manager.UserOptions.Add(user_options_db);
			}


			// The whole object, data source included, goes into Data through CryptoSerialize.
			// Loading reverses it with CryptoDeserialize<UserOptionsData>.
			user_options_db.Data = instance.CryptoSerialize();
			manager.Save();
		}

		public static UserOptionsData LoadFromDatabase(ComplyDbManager manager = null)
		{
			return LoadFromDatabase(manager, Shared.Helpers.Utils.GetCurrentUsername());
		}

		/// <summary>
		/// The options of the user named (the web reports' signed-in user); the first read writes the defaults for them.
		/// </summary>
		public static UserOptionsData Load(string username)
		{
			return LoadFromDatabase(null, username);
		}

		/// <summary>
		/// Reads one user's row. A missing row is answered with default options that are written
		/// back before returning, so a second call finds the stored record.
		/// </summary>
		private static UserOptionsData LoadFromDatabase(ComplyDbManager manager, string username)
		{
            manager = manager ?? SqlSettings.GetNewDbManager();
			manager.UserOptions.Reset();
            manager.UserOptions.AppendFilter(uo => uo.UserName, EntitySetFilterConstants.Equal, username);
			var user_options_db = manager.UserOptions.FirstOrDefault();

			if (user_options_db == null)
			{
				var uo = GetDefaultUserOptions();
				SaveToDatabase(GetDefaultUserOptions(), manager, username);
				LogHelper.Log("Written a new user options record with default values.");
				return uo;
			}

            var uo_deserialized = user_options_db.Data.CryptoDeserialize<UserOptionsData>();

			// older records may not hold a Quick Export setting
			if (string.IsNullOrWhiteSpace(uo_deserialized.QuickExportFormat))
			{
				uo_deserialized.QuickExportFormat = DEFAULT_QUICK_EXPORT_FORMAT;
			}

			return uo_deserialized;
		}

        public void Save(ComplyDbManager manager = null)
        {
            manager = manager ?? SqlSettings.GetNewDbManager();
            SaveToDatabase(this, manager);
        }

        /// <summary>
        /// Writes these options under the given username rather than the signed-in user, using a
        /// new manager.
        /// </summary>
        public void Save(string username)
        {
            SaveToDatabase(this, null, username);
        }

		public static ManagerContext GetManagerContext()
		{
			return GetManagerContext(Load(SqlSettings.GetNewDbManager()));
		}

		/// <summary>
		/// The report context (time zone, date format, case) of the options of the user named.
		/// </summary>
		public static ManagerContext GetManagerContext(string username)
		{
			return GetManagerContext(Load(username));
		}

		/// <summary>
		/// Only the UTC flag, date format and case flag reach the context. The data source and
		/// export format are not carried over.
		/// </summary>
		internal static ManagerContext GetManagerContext(UserOptionsData user_options)
		{
			return new ManagerContext
			{
				ShowTimeAsUtc = user_options.ShowTimeAsUtc,
				DateTimeFormatString = user_options.DateTimeFormatString,
				CaseSensitive = user_options.CaseSensitiveSearch
			};
		}

        public static UserOptionsData Load(ComplyDbManager manager = null)
        {
            manager = manager ?? SqlSettings.GetNewDbManager();
            return LoadFromDatabase(manager);
        }

		public static UserOptionsData Load(ComplyDbManager manager, DataSource defaultDataSource = null)
		{
			manager = manager ?? SqlSettings.GetNewDbManager();
			return LoadFromDatabase(manager, defaultDataSource);
		}

		/// <summary>
		/// Uses the same defaults as the parameterless overload, except that a supplied data source
		/// skips the "Current CRD" lookup.
		/// </summary>
		private static UserOptionsData GetDefaultUserOptions(DataSource defaultDataSource = null)
		{
			var dataSource = defaultDataSource ?? GetDefaultDataSource();

			return new UserOptionsData
			{
				ActiveDataSource = dataSource,
				DateTimeFormatString = "MM/dd/yyyy hh:mm:ss.fff tt",
				ShowTimeAsUtc = false,
				CaseSensitiveSearch = DEFAULT_CASE_SENSITIVE_SEARCH,
				QuickExportFormat = DEFAULT_QUICK_EXPORT_FORMAT
			};
		}

		/// <summary>
		/// Filters by the current username whatever the caller. Unlike the username overload, a
		/// stored record is returned exactly as deserialized, with no Quick Export fallback
		/// applied.
		/// </summary>
		public static UserOptionsData LoadFromDatabase(ComplyDbManager manager = null, DataSource defaultDataSource = null)
		{
            manager = manager ?? SqlSettings.GetNewDbManager();
			manager.UserOptions.Reset();
            manager.UserOptions.AppendFilter(uo => uo.UserName, EntitySetFilterConstants.Equal, Shared.Helpers.Utils.GetCurrentUsername());
			var user_options_db = manager.UserOptions.FirstOrDefault();

			if (user_options_db == null)
			{
				var uo = GetDefaultUserOptions(defaultDataSource);
				SaveToDatabase(uo, manager);
				LogHelper.Log("Written a new user options record with default values.");
				return uo;
			}

			return user_options_db.Data.CryptoDeserialize<UserOptionsData>();
		}
	}
}
