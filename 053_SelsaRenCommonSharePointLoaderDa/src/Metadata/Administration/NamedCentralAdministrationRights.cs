/*
 * Carries the name of a named set of Central Administration rights, on top of the base metadata
 * for the wrapped object.
 */
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public class NamedCentralAdministrationRights : BaseMetadata
    {
        internal NamedCentralAdministrationRights(object spObject) : base(spObject)
        {
        }

        [ExcludeFromCodeCoverage]
        public string Name
        {
            get;
            internal set;
        }
    }
}
