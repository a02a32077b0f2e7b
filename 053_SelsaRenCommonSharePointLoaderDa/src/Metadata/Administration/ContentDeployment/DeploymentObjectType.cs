/*
 * Object kinds numbered 0 to 5, from Site to File, with Invalid set apart at 99.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.ContentDeployment
{
    public enum DeploymentObjectType
    {
        Site = 0,
        Web = 1,
        Folder = 2,
        List = 3,
        ListItem = 4,
        File = 5,
        Invalid = 99
    }
}
