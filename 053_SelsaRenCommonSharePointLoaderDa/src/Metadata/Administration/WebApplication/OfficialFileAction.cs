/*
 * File actions: Copy is 0 and the default, Move is 1 and Link is 2.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.WebApplication
{
    public enum OfficialFileAction
    {
        Copy = 0,
        Move = 1,
        Link = 2
    }
}
