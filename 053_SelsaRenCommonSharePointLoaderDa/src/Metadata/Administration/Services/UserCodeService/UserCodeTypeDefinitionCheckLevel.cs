/*
 * Check levels numbered 0 to 3, rising from Off through the two diagnose levels to Block.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UserCodeService
{
    public enum UserCodeTypeDefinitionCheckLevel
    {
        Off = 0,
        DiagnoseType = 1,
        DiagnoseAll = 2,
        Block = 3
    }
}
