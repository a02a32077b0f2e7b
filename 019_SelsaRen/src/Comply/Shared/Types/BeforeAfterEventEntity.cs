using System;
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Comply.Shared.Security;


namespace SelsaRen.Comply.Shared.Types
{
    /// <summary>
    /// Clas represents one record of [BeforeAfterEvent] table.
    /// </summary>
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class BeforeAfterEventEntity : BaseEntity<Guid>
    {
		#region Properties	

		/// <summary>
		/// StartTime <br>
		/// Nullable         
		/// </summary>
		public DateTimeOffset? StartTime { get; set; }

		/// <summary>
		/// ApplicationNameId <br>
		/// Nullable
		/// </summary>
		public int? ApplicationNameId { get; set; }
        /// <summary>
        /// ClientHostNameId <br>
		/// Nullable
		/// </summary>
		public int? ClientHostNameId { get; set; }
        /// <summary>
        /// DatabaseNameId <br>
		/// Nullable
		/// </summary>
		public int? DatabaseNameId { get; set; }
		/// <summary>
		/// LoginNameId <br>
		/// Nullable
		/// </summary>
		public int? LoginNameId { get; set; }
        /// <summary>
        /// ObjectNameId <br>
		/// Nullable
		/// </summary>
		public int? ObjectNameId { get; set; }
        /// <summary>
        /// SchemaNameId <br>
		/// Nullable
		/// </summary>
		public int? SchemaNameId { get; set; }
        /// <summary>
        /// ServerNameId <br>
		/// Nullable
		/// </summary>
		public int? ServerNameId { get; set; }
        /// <summary>
        /// Operation <br>
		/// Not nullable
		/// </summary>
		public int Operation { get; set; }
		/// <summary>
		/// TransactionId <br>
		/// Not nullable
		/// </summary>
		public long? TransactionId { get; set; }

		#endregion

		/// <summary>
		/// Table name
		/// </summary>
        public const string TABLE_NAME = "SelsaRen.BeforeAfterEvent";

        /// <summary>
        /// Name of corresponding SQL table
        /// </summary>
        public override string TableName { get { return TABLE_NAME; } }

        /// <summary>
        /// The name fields are int ids into lookup tables such as ApplicationName, ClientHostName
        /// and ColumnName, not the names themselves. These properties are auto-properties, so
        /// setting them never changes IsDirty.
        /// </summary>
        public override List<ComplyValue> GetProperties()
        {
            // The order here is the column order returned to callers. The Id of this event matches
            // BeforeAfterChangeView.BeforeAfterEventId for its change rows.
            return new List<ComplyValue>
				       {
		                new ComplyValue("Id", Id),
		                new ComplyValue("RowTime", RowTime),
						
		                new ComplyValue("ServerNameId", ServerNameId),
		                new ComplyValue("StartTime", StartTime),
		                new ComplyValue("ApplicationNameId", ApplicationNameId),
		                new ComplyValue("ClientHostNameId", ClientHostNameId),
		                new ComplyValue("LoginNameId", LoginNameId),
		                new ComplyValue("DatabaseNameId", DatabaseNameId),
		                new ComplyValue("SchemaNameId", SchemaNameId),
		                new ComplyValue("ObjectNameId", ObjectNameId),
		                new ComplyValue("TransactionId", TransactionId),
		                new ComplyValue("Operation", Operation),
						
				       };
        }

        /// <summary>
        /// Returns a list of column for list view in client
        /// </summary>
        /// <returns></returns>
        public override List<ComplyValue> GetShortListProperties()
        {
			// The list view shows raw lookup ids and the Operation integer. Resolving names is
			// left to the caller.
			return new List<ComplyValue>
				       {
						new ComplyValue("TransactionId", TransactionId),
						new ComplyValue("ApplicationNameId", ApplicationNameId),
						new ComplyValue("LoginNameId", LoginNameId),
						new ComplyValue("SchemaNameId", SchemaNameId),
						new ComplyValue("ObjectNameId", ObjectNameId),
						new ComplyValue("Operation", Operation),
				       };

        }
    }
}
