/*
 * Lists the source control states a mapped object can have, combining checked in, checked out,
 * edited and locked, by self or another user. None is the default.
 */
namespace SelsaRen.SourceControl.SC.Interfaces
{
    #region enums

    public enum MappedStatus
    {
        None,
        CheckedIn,
        CheckedOutOtherUser,
        CheckedOutSelf,
        EditedBySelf,
        EditedByOtherUser,
        LockedAndCheckedOutSelf,
        LockedAndCheckedOutByOtherUser,
        LockedAndCheckedOutAndEditedSelf,
        CheckedOutAndEditedSelf,
        CheckedOutAndEditedOtherUser,
        LockedAndCheckedOutAndEditedOther
    }
    #endregion

}
