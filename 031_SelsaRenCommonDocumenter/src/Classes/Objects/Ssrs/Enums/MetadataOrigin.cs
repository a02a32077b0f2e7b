/*
 * Says where SSRS metadata is read from: a local source, native web or SharePoint.
 */
namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums
{
    public enum MetadataOrigin
    {
        Local,
        NativeWeb,
        SharePoint
    }
}
