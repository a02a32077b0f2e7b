using System;
using Microsoft.SqlServer.Management.Smo.Broker;
using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlServer.Broker
{
	/// <summary>
	/// Represents the service queue of the service broker
	/// </summary>
	public sealed class ServiceQueue : SchemaSqlObject, IScriptable
	{
		/// <summary>
		/// Scripter values cover most properties; smoQueue is filled only when a property needs
		/// data found solely in SMO.
		/// </summary>
		private readonly Sql2005Queue scripterQueue;
		private EventNotificationCollection eventNotifications;
		private ExtendedPropertyCollection extendedProperties;
		private Microsoft.SqlServer.Management.Smo.Broker.ServiceQueue smoQueue;

		/// <summary>
		/// Unlike the other broker objects, a queue is schema-scoped and is built on the database,
		/// not the server.
		/// </summary>
		internal ServiceQueue(Sql2005Queue q, ServiceBroker b) : base(b.Database,q)
		{
			scripterQueue = q;
			Parent = b;
		}

		/// <summary>
		/// Gets the activation context of the service queue
		/// </summary>
		public ActivationExecutionContext ActivationExecutionContext => (ActivationExecutionContext)SmoQueue.ActivationExecutionContext;

		/// <summary>
		/// Gets the create date of the service queue
		/// </summary>
		public DateTime CreateDate => scripterQueue.CreateDate;

		/// <summary>
		/// Gets the date the service queue was last modified
		/// </summary>
		public DateTime DateLastModified => SmoQueue.DateLastModified;

		/// <summary>
		/// Gets the event notification
		/// </summary>
		public EventNotificationCollection EventNotifications
		{
			get
			{
				// Built on first read and then reused.
				if (eventNotifications == null)
					eventNotifications = new EventNotificationCollection(this);
				return eventNotifications;
			}
		}

		/// <summary>
		/// Gets the execution context of the service queue
		/// </summary>
		public string ExecutionContextPrincipal => scripterQueue.ExecuteAsPrincipal == null ? string.Empty : scripterQueue.ExecuteAsPrincipal.Name;

		/// <summary>
		/// Gets the extended properties of the queue
		/// </summary>
		public ExtendedPropertyCollection ExtendedProperties
		{
			get
			{
				// Built on first read and then reused.
				if (extendedProperties == null)
					extendedProperties = new ExtendedPropertyCollection(scripterQueue, this);
				return extendedProperties;
			}
		}

		/// <summary>
		/// Gets the filegroup of the queue
		/// </summary>
		public string FileGroup => scripterQueue.FileGroup == null ? string.Empty : scripterQueue.FileGroup.Name;

		
		/// <summary>
		/// Gets the ID of the service queue
		/// </summary>
		public int ID => scripterQueue.Id;

		/// <summary>
		/// Gets a value indicating if the queue is enabled for activation
		/// </summary>
		public bool IsActivationEnabled => scripterQueue.IsActivationEnabled;

		/// <summary>
		/// Gets a value indicating if the queue is enabled for enqueuing
		/// </summary>
		public bool IsEnqueueEnabled => scripterQueue.IsEnqueueEnabled;

		/// <summary>
		/// Gets a value indicating if retention is enabled for the queue
		/// </summary>
		public bool IsRetentionEnabled => scripterQueue.IsRetentionEnabled;

		/// <summary>
		/// Gets a value indicating whether the queue is a system object
		/// </summary>
		public bool IsSystemObject => scripterQueue.IsSystemObject;

		/// <summary>
		/// Gets the maximal number of concurrent receives that can take place
		/// </summary>
		public short MaxReaders => (short) scripterQueue.MaxReaders;

		/// <summary>
		/// Gets the service broker that queue belongs to
		/// </summary>
		public ServiceBroker Parent { get; }

		/// <summary>
		/// Gets the parent SqlObject if any, null for top-level objects
		/// </summary>
		protected override RuledObjectBase ParentSqlObject => Parent.Parent;

		/// <summary>
		/// Gets the database of the procedure
		/// </summary>
		public string ProcedureDatabase => SmoQueue.ProcedureDatabase;

		/// <summary>
		/// Gets the name of the procedure
		/// </summary>
		public string ProcedureName => SmoQueue.ProcedureName;

		/// <summary>
		/// Gets the schema of the procedure
		/// </summary>
		public string ProcedureSchema => SmoQueue.ProcedureSchema;

		/// <summary>
		/// Gets the number of rows in the queue
		/// </summary>
		public long RowCount => SmoQueue.RowCount;

		/// <summary>
		/// Gets the number of rows in the queue as a double
		/// </summary>
		public double RowCountAsDouble => SmoQueue.RowCountAsDouble;

		/// <summary>
		/// Looked up by name and schema in the SMO database on first use, then cached. Every
		/// SMO-backed property, including the activation procedure values and row counts, goes
		/// through this lookup.
		/// </summary>
		private Microsoft.SqlServer.Management.Smo.Broker.ServiceQueue SmoQueue {
			get {
				if (smoQueue == null)
					smoQueue = Parent.Parent.SmoDatabase.ServiceBroker.Queues[Name,Schema];
				return smoQueue;
			}
		}

		/// <summary>
		/// Gets the type of the Sql object
		/// </summary>
		public override SqlObjectTypeScope SqlObjectType => SqlObjectTypeScope.Queue;

		/// <summary>
		/// Returns script for broker queue
		/// </summary>
		public string Script()
		{
			// The create script comes from the scripter, not from SMO, so scripting does not
			// trigger the SMO lookup.
			string script;
			scripterQueue.ScriptCreate(out script);
			return script;
		}
	}
}
