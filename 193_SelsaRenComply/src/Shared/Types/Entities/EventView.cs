using System;
using System.ComponentModel;
using System.Reflection;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types.Entities
{
    /// <summary>
    /// A view used in the various screens to display an event to the user
    /// </summary>
    [BindingList(typeof(EventView))]
    [Entity(typeof(SelsaRen.Comply.Shared.Managers.EventManager), typeof(SelsaRen.Comply.Shared.Progresses.EventViewProgressDetail))]
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public partial class EventView : BaseEntity<Guid>
    {
        /// <summary>
        /// Events view name
        /// </summary>
        public const string VIEW_NAME = @"SelsaRen.EventView";

        /// <summary>
        /// Server name
        /// </summary>
        public string ServerName { get; set; }

        /// <summary>
        /// Event start time
        /// </summary>
        public DateTimeOffset StartTime { get; set; }

        /// <summary>
        /// Event duration in milliseconds
        /// </summary>
        [NotReplicated]
        public int? Duration { get; set; }

        /// <summary>
        /// Application name
        /// </summary>
        [NotReplicated]
        public string ApplicationName { get; set; }

        /// <summary>
        /// Client host name
        /// </summary>
        [NotReplicated]
        public string ClientHostName { get; set; }

        /// <summary>
        /// Login name
        /// </summary>
        [NotReplicated]
        public string LoginName { get; set; }

        /// <summary>
        /// Database name
        /// </summary>
        [NotReplicated]
        public string DatabaseName { get; set; }

        /// <summary>
        /// Database ID
        /// </summary>
        [NotReplicated]
        public int? DatabaseId { get; set; }

        /// <summary>
        /// Success flag, true event was called successfully
        /// </summary>
        [NotReplicated]
        public bool? Success { get; set; }

        /// <summary>
        /// Event object type
        /// </summary>
        [NotReplicated]
        public int? ObjectType { get; set; }

        /// <summary>
        /// Event database object id
        /// </summary>
        [NotReplicated]
        public int? ObjectId { get; set; }

        /// <summary>
        /// Event schema name
        /// </summary>
        [NotReplicated]
        public string SchemaName { get; set; }

        /// <summary>
        /// Event object name
        /// </summary>
        [NotReplicated]
        public string ObjectName { get; set; }

        /// <summary>
        /// Transaction ID of the captured event
        /// </summary>
        [NotReplicated]
        public long? TransactionId { get; set; }

        /// <summary>
        /// SQL statement executed, if any
        /// </summary>
        [NotReplicated]
        public string TextData { get; set; }

        /// <summary>
        /// Event operation type, when the captured event is DDL an ALTER, Insert, DELETE, etc
        /// </summary>
        [NotReplicated]
        public int? Operation { get; set; }

        /// <summary>
        /// When the captured event occurs in a transaction, a string containing all objects accessed in the transaction
        /// </summary>
        [NotReplicated]
        public string AccessedObjectsList { get; set; }

        /// <summary>
        /// When a system or user error occurs, this attribute returns the Error number
        /// </summary>
        [NotReplicated]
        public int? Error { get; set; }

        /// <summary>
        /// Row number
        /// </summary>
        [NotReplicated]
        public long RowNumber { get; set; }

        /// <summary>
        /// Internal event flag
        /// </summary>
        [NotReplicated]
        public bool IsInternalEvent { get; set; }

        /// <summary>
        /// Event type id
        /// </summary>
        [NotReplicated]
        public int? EventTypeId { get; set; }

        /// <summary>
        /// Success text value
        /// </summary>
        [NotReplicated]
        public string SuccessText => Success == null ? "N/A" : Success == true ? "Success" : "Failure";

        /// <summary>
        /// Event type
        /// </summary>
        [NotReplicated]
        public AuditEventType EventType => EventTypeId != null ? (AuditEventType)EventTypeId : AuditEventType.None;

        /// <summary>
        /// Event type text value
        /// </summary>
        [NotReplicated]
        public string EventTypeText => Friendly.GetFriendlyEventType(EventType.ToString());

        /// <summary>
        /// Operation type text value
        /// </summary>
        [NotReplicated]
        public string OperationText => Operation == null ? string.Empty : (((OperationType)Operation).ToString()).AddSpaceBetweenWords().ToSentenceCase();

        /// <summary>
        /// Accessed objects list text value
        /// </summary>
        [NotReplicated]
        public string AccessedObjectsListText => IsAccessedObjectsListVisible ? "Accessed objects: " + AccessedObjectsList : null;

        /// <summary>
        /// Get value, if accessed object list should be visible or hidden
        /// </summary>
        [NotReplicated]
        public bool IsAccessedObjectsListVisible => !string.IsNullOrWhiteSpace(AccessedObjectsList) && !IsAccessedListSameAsObjectName();

        /// <summary>
        /// Do not display accessed objects if they are same as an already shown event name
        /// </summary>
        /// <returns>True if name is same as object name</returns>
        private bool IsAccessedListSameAsObjectName()
        {
            // The list is hidden when it only repeats the object already shown: ObjectName alone
            // when there is no schema, or "Schema.Object" when there is one. For example,
            // SchemaName "dbo" and ObjectName "Orders" hide a list of exactly "dbo.Orders" but not
            // "dbo.Orders,dbo.Items". The comparison is ordinal and case sensitive.
            if ((string.IsNullOrWhiteSpace(AccessedObjectsList) && string.IsNullOrWhiteSpace(ObjectName) && string.IsNullOrWhiteSpace(SchemaName)) ||
                (!string.IsNullOrWhiteSpace(AccessedObjectsList) && !string.IsNullOrWhiteSpace(ObjectName) && string.IsNullOrWhiteSpace(SchemaName) && ObjectName == AccessedObjectsList) ||
                (!string.IsNullOrWhiteSpace(AccessedObjectsList) && !string.IsNullOrWhiteSpace(ObjectName) && !string.IsNullOrWhiteSpace(SchemaName) && ((SchemaName + '.' + ObjectName) == AccessedObjectsList)))
                return true;

            // Any other combination, including a list that is present while ObjectName is blank,
            // counts as different and stays visible.
            return false;
        }

        /// <summary>
        /// Row details visibility state
        /// </summary>
        [NotReplicated]
        public bool IsRowDetailsVisible => !string.IsNullOrWhiteSpace(AccessedObjectsList) || !string.IsNullOrWhiteSpace(TextData);

        /// <summary>
        /// Table name that baseentity uses to store to database
        /// </summary>
        public override string TableName => VIEW_NAME;
    }
}
