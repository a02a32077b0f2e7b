/*
 * Three file operation settings, with UseWebSetting at zero as the default.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public enum FileOperationSetting
    {
        UseWebSetting = 0,
        AlwaysDirectToShredded = 1,
        NeverDirectToShredded = 2
    }
}
