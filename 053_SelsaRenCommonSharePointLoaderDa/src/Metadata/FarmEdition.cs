/*
 * Lists eleven farm editions; each trial edition sits right after its full edition, and Foundation
 * is the zero value.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata
{
    public enum FarmEdition
    {
        Foundation,

        Standard,

        StandardTrial,

        Enterprise,

        EnterpriseTrial,

        ProjectServer,

        ProjectServerTrial,

        SearchServer,

        SearchServerTrial,

        OfficeWebApp,

        OfficeOnlineServer
    }
}
