using System;
using System.Data;
using System.Reflection;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types.Entities
{
    /// <summary>
    /// Proxy class for SelsaRen.EventProxyView
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class EventView : BaseEntity<Guid>
    {
        public const string VIEW_NAME = "SelsaRen.EventProxyView";

        #region Db fields

        /// <summary>
        /// Gets or sets the name of the server.
        /// </summary>
        /// <value>
        /// The name of the server.
        /// </value>
        public string ServerName { get; set; }

        /// <summary>
        /// Gets or sets the start time.
        /// </summary>
        /// <value>
        /// The start time.
        /// </value>
        public DateTimeOffset StartTime { get; set; }

        /// <summary>
        /// Gets or sets the duration.
        /// </summary>
        /// <value>
        /// The duration.
        /// </value>
        public int? Duration { get; set; }

        /// <summary>
        /// Gets or sets the name of the application.
        /// </summary>
        /// <value>
        /// The name of the application.
        /// </value>
        public string ApplicationName { get; set; }

        /// <summary>
        /// Gets or sets the name of the client host.
        /// </summary>
        /// <value>
        /// The name of the client host.
        /// </value>
        public string ClientHostName { get; set; }

        /// <summary>
        /// Gets or sets the name of the login.
        /// </summary>
        /// <value>
        /// The name of the login.
        /// </value>
        public string LoginName { get; set; }

        /// <summary>
        /// Gets or sets the name of the database.
        /// </summary>
        /// <value>
        /// The name of the database.
        /// </value>
        public string DatabaseName { get; set; }

        /// <summary>
        /// Gets or sets the database identifier.
        /// </summary>
        /// <value>
        /// The database identifier.
        /// </value>
        public int? DatabaseId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this EventView is success.
        /// </summary>
        /// <value>
        ///   <c>true</c> if success; otherwise, <c>false</c>.
        /// </value>
        public bool? Success { get; set; }

        /// <summary>
        /// Gets or sets the type of the object.
        /// </summary>
        /// <value>
        /// The type of the object.
        /// </value>
        public int? ObjectType { get; set; }

        /// <summary>
        /// Gets or sets the object identifier.
        /// </summary>
        /// <value>
        /// The object identifier.
        /// </value>
        public int? ObjectId { get; set; }

        /// <summary>
        /// Gets or sets the name of the schema.
        /// </summary>
        /// <value>
        /// The name of the schema.
        /// </value>
        public string SchemaName { get; set; }

        /// <summary>
        /// Gets or sets the name of the object.
        /// </summary>
        /// <value>
        /// The name of the object.
        /// </value>
        public string ObjectName { get; set; }

        /// <summary>
        /// Gets or sets the transaction identifier.
        /// </summary>
        /// <value>
        /// The transaction identifier.
        /// </value>
        public long? TransactionId { get; set; }

        /// <summary>
        /// Gets or sets the text data.
        /// </summary>
        /// <value>
        /// The text data.
        /// </value>
        public string TextData { get; set; }

        /// <summary>
        /// Gets or sets the operation.
        /// </summary>
        /// <value>
        /// The operation.
        /// </value>
        public int? Operation { get; set; }

        /// <summary>
        /// Gets or sets the accessed objects list.
        /// </summary>
        /// <value>
        /// The accessed objects list.
        /// </value>
        public string AccessedObjectsList { get; set; }

        /// <summary>
        /// Gets or sets the error.
        /// </summary>
        /// <value>
        /// The error.
        /// </value>
        public int? Error { get; set; }

        /// <summary>
        /// Gets or sets the row number.
        /// </summary>
        /// <value>
        /// The row number.
        /// </value>
        public long RowNumber { get; set; }

        /// <summary>
        /// Gets or sets the event source.
        /// </summary>
        /// <value>
        /// The source of the event.
        /// </value>
        public int EventSource { get; set; }

        /// <summary>
        /// Gets or sets the GeneralDB event type identifier.
        /// </summary>
        /// <value>
        /// The event type identifier.
        /// </value>
        public int? EventTypeId { get; set; }

        #endregion //Db fields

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
                // Null means the event did not record an outcome, so neither Success nor Failure
                // is shown.
                if (Success == null)
                {
                    return "N/A";
                }

                if (Success == false)
                {
                    return "Failure";
                }

                return "Success";
            }
        }

        /// <summary>
        /// Gets the event type.
        /// </summary>
        /// <value>
        /// The type of the event.
        /// </value>
        public AuditEventType EventType
        {
            get
            {
                // A missing type id maps to AuditEventType.None rather than casting null; any
                // other id is cast as is, even if the enum has no member for it.
                return EventTypeId != null ? (AuditEventType) EventTypeId.Value : AuditEventType.None;
            }
        }

        #region View properties

        /// <summary>
        /// Gets the event type text.
        /// </summary>
        /// <value>
        /// The event type text.
        /// </value>
        public string EventTypeText
        {
            get
            {
                // The enum name is what gets looked up, so an id with no enum member passes its
                // numeric text here.
                return Friendly.GetFriendlyEventType(EventType.ToString());
            }

        }

        /// <summary>
        /// Gets the operation text.
        /// </summary>
        /// <value>
        /// The operation text.
        /// </value>
        public string OperationText
        {
            get
            {
                if (Operation == null)
                {
                    return string.Empty;
                }

                // The enum name is split into words and sentence-cased for display; a null
                // operation gives an empty string, not null.
                return ((OperationType) Operation.Value).ToString().AddSpaceBetweenWords().ToSentenceCase();
            }

        }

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
                // Returns null, not an empty string, when the list is blank or only repeats the
                // object name.
                if (!IsAccessedObjectsListVisible)
                {
                    return null;
                }

                return "Accessed objects: " + AccessedObjectsList;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this event contains accessed objects list.
        /// </summary>
        /// <value>
        ///   <c>true</c> if event contains accessed objects list; otherwise, <c>false</c>.
        /// </value>
        public bool IsAccessedObjectsListVisible
        {
            // The list is hidden when it adds nothing beyond the object name already shown for the
            // event.
            get { return !string.IsNullOrWhiteSpace(AccessedObjectsList) && !IsAccessedListSameAsObjectName(); }
        }

        /// <summary>
        /// Accessed objects might be shown with schema name + object name or just object name in case of the activity in database.
        /// </summary>
        private bool IsAccessedListSameAsObjectName()
        {
            // All three blank counts as "same", so nothing extra is shown.
            if (string.IsNullOrWhiteSpace(AccessedObjectsList) && string.IsNullOrWhiteSpace(ObjectName) && string.IsNullOrWhiteSpace(SchemaName))
            {
                return true;
            }

            // Matches either a bare object name when there is no schema, or "schema.object" when
            // there is one; the comparison is case-sensitive and exact, so "dbo.T1" matches schema
            // "dbo" and object "T1", but "DBO.T1" does not.
            if ((!string.IsNullOrWhiteSpace(AccessedObjectsList) && !string.IsNullOrWhiteSpace(ObjectName) && string.IsNullOrWhiteSpace(SchemaName) && ObjectName == AccessedObjectsList) ||
                (!string.IsNullOrWhiteSpace(AccessedObjectsList) && !string.IsNullOrWhiteSpace(ObjectName) && !string.IsNullOrWhiteSpace(SchemaName) && (SchemaName + "." + ObjectName == AccessedObjectsList)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the display name of the event source.
        /// </summary>
        public static string GetEventSourceName(EventSources eventSource)
        {
            // The resource key is the enum member name; an unknown key gives null from the
            // resource manager.
            return Properties.Resources.ResourceManager.GetString(eventSource.ToString());
        }

        /// <summary>
        /// Gets a value indicating whether this event contains something to show in the additional data panel.
        /// </summary>
        /// <value>
        ///   <c>true</c> if event contains something to show in the additional data panel; otherwise, <c>false</c>.
        /// </value>
        public bool IsRowDetailsVisible
        {
            // Details are shown when either the accessed list or the statement text has content,
            // even if the list alone would be hidden by IsAccessedObjectsListVisible.
            get { return !string.IsNullOrWhiteSpace(AccessedObjectsList) || !string.IsNullOrWhiteSpace(TextData); }
        }

        #endregion //View properties

        /// <summary>
        /// Gets the source of the event.
        /// </summary>
        /// <value>
        /// The source of the event.
        /// </value>
        public string EventSourceText
        {
            get
            {
                // An int with no matching EventSources member yields its numeric text as the
                // resource key.
                return GetEventSourceName((EventSources)EventSource);
            }
        }

        #region Class properties

        /// <summary>
        /// Must be set before BeforeAfterChanges or GetRowDetailsAsString is used on a DML event;
        /// both dereference it.
        /// </summary>
        public BeforeAfterDataSource BeforeAfterDataSource { get; set; }

        /// <summary>
        /// Gets a value indicating whether this event contains before/after data changes
        /// </summary>
        /// <value>
        ///   <c>true</c> if event contains before/after values; otherwise, <c>false</c>.
        /// </value>
        public bool IsBeforeAfterDetailsVisible
        {
            // Before/after data is tied to the DML source only, whatever the operation.
            get { return EventSource == (int)EventSources.DML; }
        }

        /// <summary>
        /// Gets the before after changes.
        /// </summary>
        /// <value>
        /// The before after changes.
        /// </value>
        public DataTable BeforeAfterChanges
        {
            get
            {
                if (IsBeforeAfterDetailsVisible)
                {
                    // For DML events Operation must be non-null, since its Value is read directly
                    // here.
                    return BeforeAfterDataSource.GetReportAfterData(Id, (OperationType)Operation.Value);
                }

                return null;
            }
        }

        /// <summary>
        /// Entities built from this view point at the view, not a table.
        /// </summary>
        public override string TableName
        {
            get
            {
                return VIEW_NAME;
            }
        }

        #endregion //Class properties


        public string GetRowDetailsAsString()
        {
            if (IsBeforeAfterDetailsVisible)
            {
                // DML events show before/after values in place of the statement text and accessed
                // objects.
                return BeforeAfterDataSource.GetBeforeAfterDataAsString();
            }

            // The accessed list goes on its own line after TextData only when it is visible; a
            // null TextData gives just the appended part.
            return TextData + (IsAccessedObjectsListVisible ? Environment.NewLine + AccessedObjectsListText : "");
        }
        
    }
}
