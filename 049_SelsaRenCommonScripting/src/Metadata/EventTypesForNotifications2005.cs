using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// Provides 'EventTypesForNotifications2005' metadata which can be used to build 'EventTypesForNotifications2005' SQL statement for SQL Server 2005 and later
	/// </summary>
	public class EventTypesForNotifications2005
	{
		/// <summary>
		/// Layout listing the event types for each event notification.
		/// </summary>
		internal const string TABLE_NAME = "EventTypesForNotifications2005";
		internal const string FILE_NAME = "event_types_for_notifications2005.sql";

		internal const int EVENT_NOTIFICATION_ID = 0;
		internal const int EVENT_TYPE = 1;
		internal const int EVENT_TYPE_NAME = 2;

		private readonly MetadataColumn[] columns;

		/// <summary>
		/// Returns list of 'EventTypesForNotifications2005' metadata columns
		/// </summary>
		public ReadOnlyCollection<MetadataColumn> Columns
		{
			get { return Array.AsReadOnly(this.columns); }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:EventTypesForNotifications2005"/> class.
		/// </summary>
		public EventTypesForNotifications2005()
		{
			// Three slots, one for each of indexes 0 to 2.
			this.columns = new MetadataColumn[3];
			this.columns[EventTypesForNotifications2005.EVENT_NOTIFICATION_ID] = new MetadataColumn(EventTypesForNotifications2005.EVENT_NOTIFICATION_ID, "event_notification_id", typeof(int));
			this.columns[EventTypesForNotifications2005.EVENT_TYPE] = new MetadataColumn(EventTypesForNotifications2005.EVENT_TYPE, "event_type", typeof(int));
			this.columns[EventTypesForNotifications2005.EVENT_TYPE_NAME] = new MetadataColumn(EventTypesForNotifications2005.EVENT_TYPE_NAME, "event_type_name", typeof(string));
		}

		/// <summary>
		/// Creates a new empty instance of <see cref="T:System.Data.DataTable"/> with 'EventTypesForNotifications2005' columns
		/// </summary>
		/// <returns></returns>
		public static DataTable CreateDataTable()
		{
			return new DataTable(EventTypesForNotifications2005.TABLE_NAME)
			{
				Columns =
				{
					{ "event_notification_id", typeof(Int32) },
					{ "event_type", typeof(Int32) },
					{ "event_type_name", typeof(string) }
				}
			};
		}

		/// <summary>
		/// Returns 'EventTypesForNotifications2005' SQL statement
		/// </summary>
		/// <returns></returns>
		public static string GetQuery()
		{
			// Loaded from the Queries2005 resource folder.
			StreamReader reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.event_types_for_notifications2005.sql"));
			string query = reader.ReadToEnd();
			reader.Close();
			return query;
		}

		/// <summary>
		/// Adds AND on t1.object_id, so the embedded query must already end with a WHERE clause.
		/// For example, id 5 adds "AND t1.object_id=5".
		/// </summary>
		public static string GetQueryById(int id)
		{
			return String.Format(CultureInfo.InvariantCulture, "{0}\r\nAND t1.object_id={1}", EventTypesForNotifications2005.GetQuery(), id);
		}
	}
}
