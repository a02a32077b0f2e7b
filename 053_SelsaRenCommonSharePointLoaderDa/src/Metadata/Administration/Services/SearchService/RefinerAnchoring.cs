/*
 * Anchoring modes numbered 0 to 4, with Auto at zero as the default.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
    public enum RefinerAnchoring
    {
        Auto=0,
        None=1,
        Complete=2,
        Prefix=3,
        Suffix=4
    }
}
