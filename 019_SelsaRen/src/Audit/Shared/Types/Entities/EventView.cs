namespace SelsaRen.Audit.Shared.Types.Entities
{
    using System;
    using System.Data;
    using Audit.Shared;
    using Event;

    /// <summary>
    /// Read model of one audited event, taken from a view; names arrive already resolved, so it
    /// holds no dirty tracking of its own.
    /// </summary>
    [Serializable]
    public class EventView : BaseEntity<Guid>
    {
        public const string VIEW_NAME = @"SelsaRen.EventProxyView";

        /// <summary>
        /// Gets or sets the accessed objects list.
        /// </summary>
        /// <value>
        /// The accessed objects list.
        /// </value>
        public string AccessedObjectsList { get; set; }

        /// <summary>
        /// Gets the accessed objects list text.
        /// </summary>
        /// <value>
        /// The accessed objects list text.
        /// </value>
        public string AccessedObjectsListText
        {
            get 
            {
                // Returns null rather than text when the list is hidden, so callers can skip the
                // line entirely.
                if (!IsAccessedObjectsListVisible)
                    return null;

                return "Accessed objects: " + AccessedObjectsList; 
            }
        }

        /// <summary>
        /// Gets or sets the application.
        /// </summary>
        /// <value>The application.</value>
        public string ApplicationName { get; set; }

        /// <summary>
        /// Gets the before and after changes.
        /// </summary>
        /// <value>
        /// The before and after changes.
        /// </value>
        public DataTable BeforeAfterChanges
        {
            get
            {
                // Only events from data changes have before and after rows; BeforeAfterDataSource
                // must be set for those, and Operation must have a value, since it is cast
                // straight to OperationType.
                if (IsBeforeAfterDetailsVisible)
                    return BeforeAfterDataSource.GetReportAfterData(Id, (OperationType)Operation);

                return null;
            }
        }

        /// <summary>
        /// Gets or sets the before after data source.
        /// </summary>
        /// <value>
        /// The before after data source.
        /// </value>
        public BeforeAfterDataSource BeforeAfterDataSource { get; set; }

        /// <summary>
        /// Gets or sets the name of the client host.
        /// </summary>
        /// <value>The name of the client host.</value>
        public string ClientHostName { get; set; }

        /// <summary>
        /// Gets or sets the database identifier.
        /// </summary>
        /// <value>The database id.</value>
        public int? DatabaseId { get; set; }

        /// <summary>
        /// Gets or sets the name of the database.
        /// </summary>
        /// <value>The name of the database.</value>
        public string DatabaseName { get; set; }

        /// <summary>
        /// Gets or sets the duration.
        /// </summary>
        /// <value>The duration.</value>
        public int? Duration { get; set; }

        /// <summary>
        /// Gets or sets the error.
        /// </summary>
        /// <value>The error.</value>
        public int? Error { get; set; }

        /// <summary>
        /// Gets or sets the event source.
        /// </summary>
        /// <value>The event source.</value>
        public int EventSource { get; set; }

        /// <summary>
        /// Gets the event source text.
        /// </summary>
        /// <value>The event source text.</value>
        public string EventSourceText
        {
            // EventSource is cast to the enum without a range check, so an unknown number gives a
            // key that may have no resource and yield null.
            get { return GetEventSourceName((EventSources)EventSource); }
        }

        /// <summary>
        /// Gets the type of the event.
        /// </summary>
        /// <value>The type of the event.</value>
        public AuditEventType EventType
        {
            get
            {
                // A missing type id maps to AuditEventType.None instead of failing.
                if (EventTypeId.HasValue)
                    return (AuditEventType)EventTypeId.Value;

                return AuditEventType.None;
            }
        }

        /// <summary>
        /// Gets or sets the event type id.
        /// </summary>
        /// <value>The event type id.</value>
        public int? EventTypeId { get; set; }

        /// <summary>
        /// Gets the event type text.
        /// </summary>
        /// <value>The event type text.</value>
        public string EventTypeText
        {
            get
            {
                var key = EventType.ToString();
                var result = Properties.EventTypes.ResourceManager.GetString(key);

                // Falls back to the enum name when no resource text exists, so new event types
                // still show something.
                return result ?? key;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is accessed objects list visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is accessed objects list visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsAccessedObjectsListVisible
        {
            get 
            {
                // Hidden when empty, or when the list just repeats the object name shown
                // elsewhere; for example ObjectName "Orders", SchemaName "dbo", list "dbo.Orders"
                // is hidden.
                return !string.IsNullOrWhiteSpace(AccessedObjectsList) && !IsAccessedListSameAsObjectName();
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is before after details visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is before after details visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsBeforeAfterDetailsVisible
        {
            get {  return EventSource == (int)EventSources.BeforeAfter; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is row details visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is row details visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsRowDetailsVisible
        {
            get
            {
                // Row details exist when there is either an accessed objects list or text data,
                // even if the list itself is later hidden.
                return !string.IsNullOrWhiteSpace(AccessedObjectsList) || !string.IsNullOrWhiteSpace(TextData);
            }
        }

        /// <summary>
        /// Gets or sets the login.
        /// </summary>
        /// <value>The login.</value>
        public string LoginName { get; set; }

        /// <summary>
        /// Gets or sets the object identifier.
        /// </summary>
        /// <value>The object id.</value>
        public int? ObjectId { get; set; }

        /// <summary>
        /// Gets or sets the name of the object.
        /// </summary>
        /// <value>The name of the object.</value>
        public string ObjectName { get; set; }

        /// <summary>
        /// Gets or sets the object type.
        /// </summary>
        /// <value>The object type.</value>
        public int? ObjectType { get; set; }

        /// <summary>
        /// Gets or sets the operation.
        /// </summary>
        /// <value>The operation.</value>
        public int? Operation { get; set; }

        /// <summary>
        /// Gets the operation text.
        /// </summary>
        /// <value>The operation text.</value>
        public string OperationText
        {
            get 
            {
                if (!Operation.HasValue)
                    return string.Empty;

                // The enum name is split into words and sentence cased for display; an empty
                // string, not null, is returned when there is no operation.
                return ((OperationType) Operation).ToString().AddSpaceBetweenWords().ToSentenceCase();
            }
        }

        /// <summary>
        /// Gets or sets the row number.
        /// </summary>
        /// <value>The row number.</value>
        public long RowNumber { get; set; }

        /// <summary>
        /// Gets or sets the name of the schema.
        /// </summary>
        /// <value>The name of the schema.</value>
        public string SchemaName { get; set; }

        /// <summary>
        /// Gets or sets the name of the server.
        /// </summary>
        /// <value>The name of the server.</value>
        public string ServerName { get; set; }

        /// <summary>
        /// Gets or sets the start dateTimeOffset.
        /// </summary>
        /// <value>The start dateTimeOffset.</value>
        public DateTimeOffset StartTime { get; set; }

        /// <summary>
        /// Gets the start dateTimeOffset as date time.
        /// </summary>
        /// <value>
        /// The start dateTimeOffset as date time.
        /// </value>
        public string StartTimeAsDateTime
        {
            get
            {
                var value = StartTime;
                // Formatting goes through ManagerContext so dates follow its display rules.
                return ManagerContext.FormatDate(value);
            }
        }

        /// <summary>
        /// Gets or sets the success.
        /// </summary>
        /// <value>The success.</value>
        public bool? Success
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the success text.
        /// </summary>
        /// <value>
        /// The success text.
        /// </value>
        public string SuccessText
        {
            get 
            {
                // Null means the outcome was not recorded, shown as "N/A" rather than as a
                // failure.
                if (Success == null)
                    return "N/A";

                return (Success.Value ? "Success" : "Failure");
            }
        }

        /// <summary>
        /// Gets the name of the table.
        /// </summary>
        /// <value>The name of the table.</value>
        public override string TableName
        {
            get
            {
                return VIEW_NAME;
            }
        }

        /// <summary>
        /// Gets or sets the text data.
        /// </summary>
        /// <value>The text data.</value>
        public string TextData
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the transaction id.
        /// </summary>
        /// <value>The transaction id.</value>
        public long? TransactionId { get; set; }

        /// <summary>
        /// Gets the name of the event source.
        /// </summary>
        /// <param name="eventSource">The event source.</param>
        /// <returns></returns>
        public static string GetEventSourceName(EventSources eventSource)
        {
            // Returns null when no resource exists for the source name.
            return Properties.Resources.ResourceManager.GetString(eventSource.ToString());
        }

        /// <summary>
        /// Gets the row details as string.
        /// </summary>
        /// <returns></returns>
        public string GetRowDetailsAsString()
        {
            // Data change events show before and after values instead of TextData.
            if (IsBeforeAfterDetailsVisible)
                return BeforeAfterDataSource.GetBeforeAfterDataAsString();

            // The accessed objects line is added on a new line only when visible; a null TextData
            // becomes an empty start.
            return TextData +
                   (IsAccessedObjectsListVisible ? Environment.NewLine + AccessedObjectsListText : "");
        }

        /// <summary>
        /// True when the list adds nothing over the object name: all three empty; no schema and the
        /// list equals the object name; or the list equals schema dot object, such as "dbo.Orders".
        /// Comparisons are exact and case sensitive.
        /// </summary>
        private bool IsAccessedListSameAsObjectName()
        {
            if ((string.IsNullOrWhiteSpace(AccessedObjectsList) && 
                string.IsNullOrWhiteSpace(ObjectName) && 
                string.IsNullOrWhiteSpace(SchemaName)) ||
                (!string.IsNullOrWhiteSpace(AccessedObjectsList) && 
                !string.IsNullOrWhiteSpace(ObjectName) && 
                string.IsNullOrWhiteSpace(SchemaName) && 
                ObjectName == AccessedObjectsList) ||
                (!string.IsNullOrWhiteSpace(AccessedObjectsList) && 
                !string.IsNullOrWhiteSpace(ObjectName) && 
                !string.IsNullOrWhiteSpace(SchemaName) && 
                (SchemaName + "." + ObjectName) == AccessedObjectsList))
            {
                return true;
            }

            return false;
        }
    }
}
