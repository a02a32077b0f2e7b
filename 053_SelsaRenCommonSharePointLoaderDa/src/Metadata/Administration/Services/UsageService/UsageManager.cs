/*
 * Persisted item listing the registered usage definitions. The list is assigned from outside and
 * is null until then.
 */
using SelsaRen.Common.SharePointLoader.Code.Helper;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UsageService
{
    public class UsageManager : PersistedBaseItem
    {
        public UsageManager(object spObject)
            : base(spObject)
        {
        }

        public List<UsageDefinition> RegisteredUsageDefinitions { get; internal set; }
    }
}
