using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// Provides 'EventNotifications2005' metadata which can be used to build 'EventNotifications2005' SQL statement for SQL Server 2005 and later
	/// </summary>
	public class EventNotifications2005
	{
		/// <summary>
		/// Layout for event notifications from the Queries2005 resources.
		/// </summary>
		internal const string TABLE_NAME = "EventNotifications2005";
		internal const string FILE_NAME = "event_notifications2005.sql";

		/// <summary>
		/// Twelve indexes, 0 to 11, used as both array slots and DataTable column positions.
		/// </summary>
		internal const int NOTIFICATION_ID = 0;
		internal const int NOTIFICATION_NAME = 1;
		internal const int PARENT_CLASS = 2;
		internal const int PARENT_ID = 3;
		internal const int SERVICE_NAME = 4;
		internal const int BROKER_INSTANCE = 5;
		internal const int PRINCIPAL_ID = 6;
		internal const int CREATE_DATE = 7;
		internal const int IS_FAN_IN = 8;
		internal const int PARENT_SCHEMA_NAME = 9;
		internal const int PARENT_NAME = 10;
		internal const int PRINCIPAL_NAME = 11;

		private readonly MetadataColumn[] columns;

		/// <summary>
		/// Returns list of 'EventNotifications2005' metadata columns
		/// </summary>
		public ReadOnlyCollection<MetadataColumn> Columns
		{
			get { return Array.AsReadOnly(this.columns); }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:EventNotifications2005"/> class.
		/// </summary>
		public EventNotifications2005()
		{
			// Length 12 must match the highest index plus one.
			this.columns = new MetadataColumn[12];
			this.columns[EventNotifications2005.NOTIFICATION_ID] = new MetadataColumn(EventNotifications2005.NOTIFICATION_ID, "notification_id", typeof(int));
			this.columns[EventNotifications2005.NOTIFICATION_NAME] = new MetadataColumn(EventNotifications2005.NOTIFICATION_NAME, "notification_name", typeof(string));
			// parent_class is held as byte, so values outside 0 to 255 cannot be stored.
			this.columns[EventNotifications2005.PARENT_CLASS] = new MetadataColumn(EventNotifications2005.PARENT_CLASS, "parent_class", typeof(byte));
			this.columns[EventNotifications2005.PARENT_ID] = new MetadataColumn(EventNotifications2005.PARENT_ID, "parent_id", typeof(int));
			this.columns[EventNotifications2005.SERVICE_NAME] = new MetadataColumn(EventNotifications2005.SERVICE_NAME, "service_name", typeof(string));
			// broker_instance is held as a string, not as a Guid.
			this.columns[EventNotifications2005.BROKER_INSTANCE] = new MetadataColumn(EventNotifications2005.BROKER_INSTANCE, "broker_instance", typeof(string));
			this.columns[EventNotifications2005.PRINCIPAL_ID] = new MetadataColumn(EventNotifications2005.PRINCIPAL_ID, "principal_id", typeof(int));
			this.columns[EventNotifications2005.CREATE_DATE] = new MetadataColumn(EventNotifications2005.CREATE_DATE, "create_date", typeof(DateTime));
			// is_fan_in is held as int, not bool, unlike the other flag columns.
			this.columns[EventNotifications2005.IS_FAN_IN] = new MetadataColumn(EventNotifications2005.IS_FAN_IN, "is_fan_in", typeof(int));
			this.columns[EventNotifications2005.PARENT_SCHEMA_NAME] = new MetadataColumn(EventNotifications2005.PARENT_SCHEMA_NAME, "parent_schema_name", typeof(string));
			this.columns[EventNotifications2005.PARENT_NAME] = new MetadataColumn(EventNotifications2005.PARENT_NAME, "parent_name", typeof(string));
			this.columns[EventNotifications2005.PRINCIPAL_NAME] = new MetadataColumn(EventNotifications2005.PRINCIPAL_NAME, "principal_name", typeof(string));
		}

		/// <summary>
		/// Creates a new empty instance of <see cref="T:System.Data.DataTable"/> with 'EventNotifications2005' columns
		/// </summary>
		/// <returns></returns>
		public static DataTable CreateDataTable()
		{
			// Names and types must match the constructor one for one, including Int32 for
			// is_fan_in.
			return new DataTable(EventNotifications2005.TABLE_NAME)
			{
				Columns =
				{
					{ "notification_id", typeof(Int32) },
					{ "notification_name", typeof(string) },
					{ "parent_class", typeof(byte) },
					{ "parent_id", typeof(Int32) },
					{ "service_name", typeof(string) },
					{ "broker_instance", typeof(string) },
					{ "principal_id", typeof(Int32) },
					{ "create_date", typeof(DateTime) },
					{ "is_fan_in", typeof(Int32) },
					{ "parent_schema_name", typeof(string) },
					{ "parent_name", typeof(string) },
					{ "principal_name", typeof(string) }
				}
			};
		}

		/// <summary>
		/// Returns 'EventNotifications2005' SQL statement
		/// </summary>
		/// <returns></returns>
		public static string GetQuery()
		{
			StreamReader reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.event_notifications2005.sql"));
			string query = reader.ReadToEnd();
			reader.Close();
			return query;
		}

		/// <summary>
		/// Returns 'EventNotifications2005' SQL statement
		/// </summary>
		/// <returns></returns>
		public static string GetQuery(string id)
		{
			// Adds a WHERE clause, so the embedded query must not have one. The id text is
			// parsed as an integer before it goes into the SQL.
			return String.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.object_id={1}", EventNotifications2005.GetQuery(), int.Parse(id, NumberStyles.Integer, CultureInfo.InvariantCulture));
		}
	}
}
