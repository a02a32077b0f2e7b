using System;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;

namespace SelsaRen.Comply.Processor.Distributed.Trace
{
	/// <summary>
	/// Class containing a trace event info
	/// </summary>
	public class TraceEvent
	{
		/// <summary>
		/// Gets or sets an event class id
		/// </summary>
		public TraceEventId? EventClass { get; set; }

		/// <summary>
		/// Gets or sets an event subclass id
		/// </summary>
		public int EventSubClass { get; set; }

		/// <summary>
		/// Gets or sets a server name
		/// </summary>
		public string ServerName { get; set; }

		/// <summary>
		/// Gets or sets a application name
		/// </summary>
		public string ApplicationName { get; set; }

		/// <summary>
		/// Gets or sets a host name
		/// </summary>
		public string HostName { get; set; }

		/// <summary>
		/// Gets or sets a login name
		/// </summary>
		public string LoginName { get; set; }

		/// <summary>
		/// Gets or sets a database name
		/// </summary>
		public string DatabaseName { get; set; }

		/// <summary>
		/// Gets or sets a database id
		/// </summary>
		public int? DatabaseId { get; set; }

		/// <summary>
		/// Gets or sets an object id
		/// </summary>
		public int? ObjectId { get; set; }

		/// <summary>
		/// Gets or sets an object type
		/// </summary>
		public SqlObjectType ObjectType { get; set; }
		
		/// <summary>
		/// Gets or sets an object parent name
		/// </summary>
		public string ParentName { get; set; }

		/// <summary>
		/// Gets or sets an object name
		/// </summary>
		public string ObjectName { get; set; }

		/// <summary>
		/// Gets or sets an object owner name
		/// </summary>
		public string OwnerName { get; set; }

		/// <summary>
		/// Gets or sets a transaction id
		/// </summary>
		public long? TransactionId { get; set; }

		/// <summary>
		/// Gets or sets a text data
		/// </summary>
		public string TextData { get; set; }

		/// <summary>
		/// Gets or sets a datetime when trace event started
		/// </summary>
		public DateTimeOffset? StartTime { get; set; }

		/// <summary>
		/// Gets or sets a duration of a trace event
		/// </summary>
		public int? Duration { get; set; }

		/// <summary>
		/// Gets or sets a error code if trace event has an error 
		/// </summary>
		public int? Error { get; set; }
	}
}
