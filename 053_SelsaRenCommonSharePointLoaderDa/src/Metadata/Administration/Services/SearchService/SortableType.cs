/*
 * Two sortable kinds: Enabled is zero and the default, and Latent is one.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
    public enum SortableType
    {
        Enabled = 0,
        Latent=1
    }
}
