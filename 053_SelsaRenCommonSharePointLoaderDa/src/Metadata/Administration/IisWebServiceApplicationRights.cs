/*
 * Uses the same 64-bit layout as CentralAdministrationRights: Read and Write in the top byte,
 * ChangePermissions in the top bit, and FullControl as all ones.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public enum IisWebServiceApplicationRights : ulong
    {
        None = 0,
        Read = 0x0100000000000000,
        Write = 0x0200000000000000,
        ChangePermissions = 0x8000000000000000,
        FullControl = 0xFFFFFFFFFFFFFFFF
    }
}
