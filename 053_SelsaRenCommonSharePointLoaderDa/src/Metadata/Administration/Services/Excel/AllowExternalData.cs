/*
 * External data settings numbered 0 to 2, with None as the default.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Excel
{
    public enum AllowExternalData
    {
        None = 0,
        Dcl = 1,
        DclAndEmbedded = 2
    }
}
