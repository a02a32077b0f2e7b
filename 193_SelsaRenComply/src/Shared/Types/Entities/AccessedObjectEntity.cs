using System;
using System.Collections.Generic;
using System.Reflection;

using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types.Entities
{
	/// <summary>
	/// Table entity containing the objects accessed by an event.
	/// </summary>
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class AccessedObjectEntity : BaseEntity<int>
	{
		/// <summary>
		/// Offical name of this table in the database.
		/// </summary>
		public const string TABLE_NAME = "SelsaRen.AccessedObject";

		/// <summary>
		/// Setters below set IsDirty only when the value changes and never clear it.
		/// </summary>
		private Guid m_eventId;
		private int? m_schemaNameId;
		private int m_objectNameId;

		/// <summary>
		/// Gets the table name.
		/// </summary>
		/// <value>
		/// The table name.
		/// </value>
		[Obfuscation(Exclude = true)]
		public override string TableName
		{
			get { return TABLE_NAME; }
		}

		/// <summary>
		/// Gets or sets the event ID.
		/// </summary>
		/// <value>
		/// The event ID.
		/// </value>
		[Obfuscation(Exclude = true)]
		public Guid EventId
		{
			get { return m_eventId; }
			set
			{
				if (m_eventId != value)
				{
					IsDirty = true; 
				} // if (m_eventId != value)

				m_eventId = value;
			}
		}

		/// <summary>
		/// Gets or sets the Schema Name.
		/// </summary>
		/// <value>
		/// The Schema Name.
		/// </value>
		[Obfuscation(Exclude = true)]
		public int? SchemaNameId
		{
			get { return m_schemaNameId; }
			set
			{
				// Lifted comparison: going from null to 5 marks dirty, while null to null does
				// not.
				if (m_schemaNameId != value)
				{
					IsDirty = true;
				} // if (m_schemaNameId != value)

				m_schemaNameId = value;
			}
		}


		/// <summary>
		/// Gets or sets the Object Name.
		/// </summary>
		/// <value>
		/// The Object Name.
		/// </value>
		[Obfuscation(Exclude = true)]
		public int ObjectNameId
		{
			get { return m_objectNameId; }
			set
			{
				if (m_objectNameId != value)
				{
					IsDirty = true;
				} // if (m_objectNameId != value)

				m_objectNameId = value;
			}
		}

		/// <summary>
		/// Id, SurrogateId and Deleted are left out of this list.
		/// </summary>
		public override List<ComplyValue> GetProperties()
		{
			return new List<ComplyValue>
						 {
							new ComplyValue("EventId", EventId),
							new ComplyValue("SchemaNameId", SchemaNameId),
							new ComplyValue("ObjectNameId", ObjectNameId),
							new ComplyValue("RowTime", RowTime)
						 };
		}

		/// <summary>
		/// Only EventId is in the short list.
		/// </summary>
		public override List<ComplyValue> GetShortListProperties()
		{
			return new List<ComplyValue>
			{
				new ComplyValue("EventId", EventId)
			};
		}
	} // class AccessedObjectEntity
}
