using System;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Represents a SQL Server 2005 Event Notification.
	/// </summary>
	public class Sql2005EventNotification: Sql2005ServerScopedObject
	{
		#region Constructors

		/// <summary>
		/// This constructor is not intended for public usage.
		/// </summary>
		internal Sql2005EventNotification()
		{
			// The collection handler is attached before InitOrder, so event types read from XML go
			// through AddToEventTypes.
			this.objectClass = SqlObjClass.EventNotification;
			this.EventTypes.OnAddToCollection2 +=new OnAddToCollectionDelegate2(AddToEventTypes);
			InitOrder();
		}
		#region Overidding of some column, storing and sequencing

		public virtual object AddToEventTypes(object objectToAdd,XmlReader xmlReader)
		{
			// When the collection passes no Sql2005EventType, a new one is created through the
			// overridable factory and filled from the XML reader.
			Sql2005EventType evntType = objectToAdd as Sql2005EventType
				??CreateEventType();
			// Formater is set before FromXml so the event type reads with the parent's formatting
			// options.
			evntType.Formater = this.Formater;
			evntType.FromXml(xmlReader);
			this.AddEventType(evntType);
			return evntType;
		}
		internal virtual Sql2005EventType CreateEventType()
		{
			return new Sql2005EventType();
		}
		#endregion

		#endregion

		#region Metadata Properties
		
		/// <summary>
		/// The schema name of the object parent (if it is not a DataBase scope EVENT)
		/// </summary>
		/// <value></value>
		public string ParentSchemaName
		{
			get
			{
				// A ParentId of 0 or less means a database-scoped notification, which has no
				// parent schema.
				if (ParentId<=0)
					return string.Empty;
				if (Parent!=null)
				{
					// Only a queue parent supplies a schema; any other parent type falls back to
					// the stored name.
					Sql2005Queue queue = Parent as Sql2005Queue;
					if (queue!=null)
						return queue.SchemaName;
				}
				return this.parentSchemaName;
			}
			set
			{
				// The stored name is kept only when there is an object parent id and no parent
				// object is attached.
				if (Parent==null && ParentId>0)
				{
					parentSchemaName = value;
				}
			}
		}
		[XmlSerializable]
		private string parentSchemaName;
		
		/// <summary>
		/// The name of the object parent (if it is not a DataBase scope EVENT)
		/// </summary>
		/// <value></value>
		public string ParentName
		{
			get
			{
				if (Parent==null)
				{
					// A null stored name gives an empty string, so ParentQualifiedName treats the
					// parent as missing.
					if (ParentId<=0 || this.parentName==null)
						return string.Empty;
					else
						return this.parentName;
				}
				else return Parent.Name;
			}
			set
			{
				if (Parent==null && ParentId>0)
				{
					this.parentName = value;
				}
			}
		}
		private string serviceName = String.Empty;
		[XmlSerializable]
		private string parentName;

		/// <summary>
		/// Gets the fully qualified name of the Sql object parent
		/// </summary>
		/// <value></value>
		internal string ParentQualifiedName
		{
			get
			{
				// Returns empty when there is no parent name; with no schema the name is qualified
				// by the name alone.
				if (string.IsNullOrEmpty(this.ParentName))
					return string.Empty;
				if(string.IsNullOrEmpty(this.ParentSchemaName))
					return Formater.BuildQualifiedName(this.ParentName);
				return Formater.BuildQualifiedName(this.ParentSchemaName,this.ParentName);
			}
		}
		private int parentClass = 0;
		/// <summary>
		/// The class identifier of the owner (0 = DataBase, 1 = Object
		/// </summary>
		[XmlSerializable]
		public int ParentClass
		{
			get
			{
				return this.parentClass;
			}
			set
			{
				parentClass = value;
			}
		}
		
		private int parentId = 0;

		/// <summary>
		/// The unique identifier of the object parent database or object (0=database)
		/// </summary>
		/// <value></value>
		[XmlSerializable]
		public int ParentId
		{
			get
			{
				return parentId;
			}
			set
			{
				parentId = value;
			}
		}
		
		private ISqlObject parent = null;
		/// <summary>
		/// The SQL object of the event notification object.
		/// </summary>
		/// <value></value>
		public ISqlObject Parent
		{
			get
			{
				return this.parent;
			}
			set
			{
				this.parent = value;
			}
		}
		/// <summary>
		/// The service name
		/// </summary>
		[XmlSerializable]
		public string ServiceName
		{
			get
			{
				return this.serviceName;
			}
			set
			{
				this.serviceName = value;
			}
		}
		/// <summary>
		/// The broker instance
		/// </summary>
		[XmlSerializable]
		public string BrokerInstance
		{
			get
			{
				return this.brokerInstance;
			}
			set
			{
				this.brokerInstance = value;
			}
		}
		private string brokerInstance = String.Empty;

		private bool isFanIn = false;

		/// <summary>
		/// Is the event notification supporting FAN-IN.
		/// </summary>
		/// <value></value>
		[XmlSerializable]
		public bool IsFanIn
		{
			get
			{
				return isFanIn;
			}
			set
			{
				isFanIn = value;
			}
		}
		
		private readonly ColumnsCollection eventTypes = new ColumnsCollection();

		/// <summary>
		/// Collection of the event notificatio event types.
		/// </summary>
		/// <value></value>
		[XmlSerializableMember]
		public ColumnsCollection EventTypes
		{
			get
			{
				return this.eventTypes;
			}
		}

		/// <summary>
		/// Add an event type to the event notification
		/// </summary>
		/// <param name="eventType"></param>
		public void AddEventType(Sql2005EventType eventType)
		{
			eventTypes.Add(eventType.ColumnId,eventType);
		}
		
		#endregion

		#region ISqlObject Members

		/// <summary>
		/// The object class name
		/// </summary>
		/// <value></value>
		public override string ObjectClassName
		{
			get
			{
				return "Event Notification";
			}
		}

		/// <summary>
		/// The object class
		/// </summary>
		/// <value></value>
		public override SqlObjClass ObjectClass
		{
			get
			{
				return SqlObjClass.EventNotification;
			}
		}
		/// <summary>
		/// Override of the owner property getter and setter
		/// </summary>
		/// <remarks>
		/// Return parentschema.parent if the ParentId and the parentName are valid
		/// </remarks>
		public override string Owner
		{
			get
			{
				// For a queue-scoped notification the owner is "schema.queue", e.g. "dbo.MyQueue";
				// otherwise the base owner is used.
				if (this.ParentId>0 && !string.IsNullOrEmpty(this.ParentSchemaName) && !string.IsNullOrEmpty(this.ParentName))
					return string.Format(CultureInfo.InvariantCulture,"{0}.{1}",this.ParentSchemaName,this.ParentName);
				return base.Owner;
			}
			set
			{
				base.Owner = value;
			}
		}
		/// <summary>
		/// The exist statement
		/// </summary>
		/// <value></value>
		public override string ExistsStatement
		{
			get
			{
				// Object-scoped notifications are matched by name together with the parent object
				// id (parent_class 1); database-scoped ones by name with parent_class 0.
				if (this.ParentId>0)
					return string.Format("EXISTS(SELECT * FROM sys.event_notifications WHERE [name] = N{0} AND [parent_class]=1 AND [parent_id]=OBJECT_ID(N{1}))",
						this.Formater.SqlQuoted(this.Name),
						this.Formater.SqlQuoted(this.ParentQualifiedName));
				else
					return string.Format("EXISTS(SELECT * FROM sys.event_notifications WHERE [name] = N{0} AND [parent_class]=0)",
						this.Formater.SqlQuoted(this.Name));
			}
		}
		/// <summary>
		/// Script create
		/// </summary>
		/// <param name="script"></param>
		/// <returns></returns>
		public override bool ScriptCreate(StreamWriter script)
		{
			// Nothing is written for parser-type scripts, for targets below SQL Server 2005, or
			// for system objects.
			if(this.Formater.Options.ScriptType==ObjectScriptType.Parser)
				return true;
			if (this.Formater.Options.ScriptCompatibility<ScriptCompatibilityLevel.Sql2005)
				return true;
			if (StopScriptSystemObject)
				return true;

			script.Write(Formater.ProcessSummary(ScriptActionType.Create,this));
			ScriptCheckBeforeCreate(script);
			script.Write("CREATE EVENT NOTIFICATION {0}",
				this.QualifiedName);
			// ParentClass 0 means database scope; any other value is scripted as a queue parent.
			if (this.ParentClass == 0)
				script.Write("{0}{1}ON DATABASE",this.Formater.Cr,this.Formater.Tab);
			else
				script.Write("{0}{1}ON QUEUE {2}",this.Formater.Cr,this.Formater.Tab,this.ParentQualifiedName);
			if (this.IsFanIn)
				script.Write("{0}{1}WITH FAN_IN",this.Formater.Cr,this.Formater.Tab);
			// ColList gives the FOR list; an empty EventTypes collection leaves FOR with no event
			// types.
			script.Write("{0}{1}FOR {2}",this.Formater.Cr,this.Formater.Tab,this.EventTypes.ColList);
			script.Write("{0}{1}TO SERVICE {2}",this.Formater.Cr,this.Formater.Tab,this.Formater.SqlQuoted(this.ServiceName));
			// The broker instance is written only when it is non-empty, after the service name and
			// separated by a comma.
			if (this.BrokerInstance.Length>0)
				script.Write(", {0}",this.Formater.SqlQuoted(this.BrokerInstance));
			//Finish
			script.Write(Formater.Delimiter);
			script.Flush();
			// The base class runs its create steps only after the CREATE statement has been
			// written and flushed.
			return base.ScriptCreate(script);
		}
		
		/// <summary>
		/// Script drop
		/// </summary>
		/// <param name="script"></param>
		/// <returns></returns>
		public override bool ScriptDrop(StreamWriter script)
		{
			if (this.Formater.Options.ScriptCompatibility<ScriptCompatibilityLevel.Sql2005)
				return true;
			// Base drop steps run first; if they fail, no DROP is written.
			if (!base.ScriptDrop(script))
				return false;
			if(this.IsSystemObject)
				return true;

			script.Write(Formater.ProcessSummary(ScriptActionType.Drop,this));
			ScriptCheckBeforeDrop(script);
			script.Write("DROP EVENT NOTIFICATION {0}",
				this.QualifiedName);
			// The ON clause has to name the same scope used at creation, or SQL Server cannot find
			// the notification.
			if (this.ParentClass==0)
				script.Write("{0}{1}ON DATABASE",this.Formater.Cr,this.Formater.Tab);
			else
				script.Write("{0}{1}ON QUEUE {2}",this.Formater.Cr,this.Formater.Tab,this.ParentQualifiedName);
			//Finish
			script.Write(Formater.Delimiter);
			script.Flush();
			return true;
		}
		#endregion
	}
}
