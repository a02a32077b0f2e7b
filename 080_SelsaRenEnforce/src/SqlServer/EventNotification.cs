/*
 * Wraps a scripted event notification whose owner is either a database or a service queue. Events
 * is built lazily by parsing each scripted event type name into a DatabaseEventSet, and names that
 * do not parse are skipped by Parse. The other values are read straight from the scripted object.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlServer
{
	public sealed class EventNotification : SqlServerSubObject, IScriptable
	{
		private readonly Sql2005EventNotification scripterEN;
		private DatabaseEventSet events;
		private ExtendedPropertyCollection extendedProperties;

		internal EventNotification(Sql2005EventNotification en, SqlServerSubObject p) : base(p.Server, en)
		{
			scripterEN = en;
			Parent = p;
		}

		public string BrokerInstance => scripterEN.BrokerInstance;

		public System.DateTime CreateDate
		{
			get { return scripterEN.CreateDate; }
		}

		public System.DateTime DateLastModified
		{
			get { return scripterEN.CreateDate; } //workaround - a quick and dirty solutiuon to obtain a persistant value
		}

		public DatabaseEventSet Events
		{
			get
			{
				// The set is built once and cached, so later reads return the same instance.
				if (events == null)
				{
					events = new DatabaseEventSet();
					foreach (Sql2005EventType type in scripterEN.EventTypes)
					{
						events.Parse(type.Name);
					}
				}
				return events;
			}
		}

		public ExtendedPropertyCollection ExtendedProperties
		{
			get
			{
				if (extendedProperties == null)
				{
					// Parent, rather than this notification, is passed as the owner of the
					// extended properties.
					extendedProperties = new ExtendedPropertyCollection(scripterEN, Parent);
				}
				return extendedProperties;
			}
		}

		public int ID => scripterEN.Id;

		/// <summary>
		/// gets a parent object
		/// </summary>
		public SqlServerSubObject Parent {get;}

		protected override RuledObjectBase ParentSqlObject => Parent;

		public string Service => scripterEN.ServiceName;

		/// <summary>
		/// Returns the SqlObjectType of the object
		/// </summary>
		public override SqlObjectTypeScope SqlObjectType
		{
			get { return SqlObjectTypeScope.EventNotification; }
		}

		public bool WithFanIn => scripterEN.IsFanIn;

		/// <summary>
		/// The script is the DDL produced by the base class's GetDdlScript for the scripted object.
		/// </summary>
		public string Script()
		{
			return GetDdlScript(scripterEN);
		}
	}
}
