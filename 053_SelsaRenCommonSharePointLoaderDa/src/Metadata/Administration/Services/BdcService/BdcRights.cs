/*
 * 64-bit rights in which each named right is its own power of two, from Execute (1) to
 * SelectableInClients (16). Execute | Edit gives 3, which has no name.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.BdcService
{
    public enum BdcRights : ulong
    {
        None = 0,
        Execute = 1,
        Edit = 2,
        SetPermissions = 4,
        UseInBusinessDataInLists = 8,
        SelectableInClients = 16
    }
}
