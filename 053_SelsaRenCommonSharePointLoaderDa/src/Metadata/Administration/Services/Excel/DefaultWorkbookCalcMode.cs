/*
 * Four calculation modes numbered 0 to 3, with File at zero as the default.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Excel
{
    public enum DefaultWorkbookCalcMode
    {
        File,
        Manual,
        Auto,
        AutoDataTables
    }
}
