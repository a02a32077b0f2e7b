/*
 * Item kinds numbered 1 to 10, with Invalid at zero as the default. Web (10) comes after
 * CascadeParent.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Site
{
    public enum RecycleBinItemType
    {
        Invalid = 0,

        File = 1,

        FileVersion = 2,

        ListItem = 3,

        List = 4,

        Folder = 5,

        FolderWithLists = 6,

        Attachment = 7,

        ListItemVersion = 8,

        CascadeParent = 9,

        Web = 10
    }

}
