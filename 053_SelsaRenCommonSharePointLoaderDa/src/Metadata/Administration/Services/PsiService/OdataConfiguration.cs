/*
 * Persisted item holding the names of entity sets that have a maximum page size override. The list
 * is assigned from outside and is null until then.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.PsiService
{
    public class OdataConfiguration : PersistedBaseItem
    {
        public OdataConfiguration(object spObject)
            : base(spObject)
        {
        }

        public List<string> EntitySetsWithMaxPageSizeOverride { get; internal set; }
    }
}
