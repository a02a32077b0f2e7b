/*
 * Two scopes: Web is 0 and the default, and List is 1.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Site
{
    public enum ResourceScope
    {
        Web = 0,
        List = 1
    }
}
