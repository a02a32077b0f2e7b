/*
 * Document library metadata that adds the library's checked-out files to the common list metadata.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Web.Lists
{
    public class DocumentLibrary : ListMetadata
    {
        public DocumentLibrary(object spObject) : base(spObject)
        {
        }
        public List<CheckedOutFile> CheckedOutFiles { get; internal set; }
    }
}
