/*
 * Lists base permission names as consecutive 64-bit numbers, from EmptyMask at 0 to FullMask at
 * 36.
 */
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    /// <summary>
    /// These values are ordinals, not bits: ORing ViewListItems (1) with AddListItems (2) gives 3,
    /// which is EditListItems, so one value of this type cannot hold a set of permissions.
    /// </summary>
    public enum BasePermissions : Int64
    {
        EmptyMask = 0,

        ViewListItems = 1,

        AddListItems = 2,

        EditListItems = 3,

        DeleteListItems = 4,

        ApproveItems = 5,

        OpenItems = 6,

        ViewVersions = 7,

        DeleteVersions = 8,

        CancelCheckout = 9,

        ManagePersonalViews = 10,

        ManageLists = 11,

        ViewFormPages = 12,

        AnonymousSearchAccessList = 13,

        Open = 14,

        ViewPages = 15,

        AddAndCustomizePages = 16,

        ApplyThemeAndBorder = 17,

        ApplyStyleSheets = 18,

        ViewUsageData = 19,

        CreateSSCSite = 20,

        ManageSubwebs = 21,

        CreateGroups = 22,

        ManagePermissions = 23,

        BrowseDirectories = 24,

        BrowseUserInfo = 25,

        AddDelPrivateWebParts = 26,

        UpdatePersonalWebParts = 27,

        ManageWeb = 28,

        AnonymousSearchAccessWebLists = 29,

        UseClientIntegration = 30,

        UseRemoteAPIs = 31,

        ManageAlerts = 32,

        CreateAlerts = 33,

        EditMyUserInfo = 34,

        EnumeratePermissions = 35,

        /// <summary>
        /// FullMask is simply the last ordinal, 36. Bitwise it equals ManageAlerts (32) |
        /// DeleteListItems (4), so masking with it does not test for every permission.
        /// </summary>
        FullMask = 36
    }
}
