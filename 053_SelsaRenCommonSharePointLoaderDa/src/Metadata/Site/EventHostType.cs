/*
 * Host kinds numbered 1 to 8, with Invalid at zero as the default. WorkflowList follows Feature at
 * 8.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Site
{
    public enum EventHostType
    {
        Invalid = 0,
        Site = 1,
        Web = 2,
        List = 3,
        ListItem = 4,
        ContentType = 5,
        Workflow = 6,
        Feature = 7,
        WorkflowList = 8
    }
}
