/*
 * Receiver event kinds numbered 0 to 75 without gaps. InvalidReceiver is zero, so any unset field
 * of this type reads as InvalidReceiver. Every name from 1 to 32 ends in -ing, every name from 33
 * to 67 is past tense, and 68 to 75 mix both forms.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Site
{
    public enum EventReceiverType
    {
        InvalidReceiver = 0,
        ItemAdding = 1,
        ItemUpdating = 2,
        ItemDeleting = 3,
        ItemCheckingIn = 4,
        ItemCheckingOut = 5,
        ItemUncheckingOut = 6,
        ItemAttachmentAdding = 7,
        ItemAttachmentDeleting = 8,
        ItemFileMoving = 9,
        ItemVersionDeleting = 10,
        FieldAdding = 11,
        FieldUpdating = 12,
        FieldDeleting = 13,
        ListAdding = 14,
        ListDeleting = 15,
        SiteDeleting = 16,
        WebDeleting = 17,
        WebMoving = 18,
        WebAdding = 19,
        GroupAdding = 20,
        GroupUpdating = 21,
        GroupDeleting = 22,
        GroupUserAdding = 23,
        GroupUserDeleting = 24,
        RoleDefinitionAdding = 25,
        RoleDefinitionUpdating = 26,
        RoleDefinitionDeleting = 27,
        RoleAssignmentAdding = 28,
        RoleAssignmentDeleting = 29,
        InheritanceBreaking = 30,
        InheritanceResetting = 31,
        WorkflowStarting = 32,
        /// <summary>
        /// No fixed offset links an -ing value to its past-tense partner. ItemAdding (1) and
        /// ItemAdded (33) differ by 32, but ItemVersionDeleting (10) and ItemVersionDeleted (43)
        /// differ by 33, because ItemFileConverted (42) has no -ing partner.
        /// </summary>
        ItemAdded = 33,
        ItemUpdated = 34,
        ItemDeleted = 35,
        ItemCheckedIn = 36,
        ItemCheckedOut = 37,
        ItemUncheckedOut = 38,
        ItemAttachmentAdded = 39,
        ItemAttachmentDeleted = 40,
        ItemFileMoved = 41,
        ItemFileConverted = 42,
        ItemVersionDeleted = 43,
        FieldAdded = 44,
        FieldUpdated = 45,
        FieldDeleted = 46,
        ListAdded = 47,
        ListDeleted = 48,
        SiteDeleted = 49,
        WebDeleted = 50,
        WebMoved = 51,
        WebProvisioned = 52,
        GroupAdded = 53,
        GroupUpdated = 54,
        GroupDeleted = 55,
        GroupUserAdded = 56,
        GroupUserDeleted = 57,
        RoleDefinitionAdded = 58,
        RoleDefinitionUpdated = 59,
        RoleDefinitionDeleted = 60,
        RoleAssignmentAdded = 61,
        RoleAssignmentDeleted = 62,
        InheritanceBroken = 63,
        InheritanceReset = 64,
        WorkflowStarted = 65,
        WorkflowPostponed = 66,
        WorkflowCompleted = 67,
        EntityInstanceAdded = 68,
        EntityInstanceUpdated = 69,
        EntityInstanceDeleted = 70,
        AppInstalled = 71,
        AppUpgraded = 72,
        /// <summary>
        /// AppUninstalling (73) is the only -ing name above 32.
        /// </summary>
        AppUninstalling = 73,
        EmailReceived = 74,
        ContextEvent = 75
    }
}
