namespace SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces
{
    /// <summary>
    /// Trigger metadata read from a script; the event, ordering and replication flags are
    /// independent settable booleans, so nothing here stops a trigger being both first and last for
    /// an event, or marked first for an event it does not fire on. Callers that script or compare
    /// triggers must check those combinations themselves, and should keep ParentId and
    /// ParentQualifiedName pointing at the same parent object.
    /// </summary>
    internal interface ITrigger : IParentedNameObject
    {
        /// <summary>
        /// Trigger ID.
        /// </summary>
        int Id { get; set; }
        /// <summary>
        /// Is the trigger an insert trigger.
        /// </summary>
        bool IsInsertTrigger { get; set; }
        /// <summary>
        /// Is the trigger an update trigger.
        /// </summary>
        bool IsUpdateTrigger { get; set; }
        /// <summary>
        /// Is the trigger an delete trigger.
        /// </summary>
        bool IsDeleteTrigger { get; set; }
        /// <summary>
        /// Is the trigger disabled.
        /// </summary>
        bool IsDisabled { get; set; }
        /// <summary>
        /// Is the trigger an instead of trigger.
        /// </summary>
        bool IsInsteadOfTrigger { get; set; }
        /// <summary>
        /// Parent ID.
        /// </summary>
        int ParentId { get; set; }
        /// <summary>
        /// Parent qualified name.
        /// </summary>
        string ParentQualifiedName { get; set; }
        /// <summary>
        /// Is it first delete trigger.
        /// </summary>
        bool IsFirstDelete { get; set; }
        /// <summary>
        /// Is it last delete trigger.
        /// </summary>
        bool IsLastDelete { get; set; }
        /// <summary>
        /// Is it first insert trigger.
        /// </summary>
        bool IsFirstInsert { get; set; }
        /// <summary>
        /// Is it last insert trigger.
        /// </summary>
        bool IsLastInsert { get; set; }
        /// <summary>
        /// Is it first update trigger.
        /// </summary>
        bool IsFirstUpdate { get; set; }
        /// <summary>
        /// Is it last update trigger.
        /// </summary>
        bool IsLastUpdate { get; set; }
        /// <summary>
        /// Is the trigger script published as not-for-replication.
        /// </summary>
        bool IsNotForReplication { get; set; }
    }
}
