/*
 * Lists four query-waits display modes, from Grouped 0 to BlockingChain 3.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.QueryWaits
{
    public enum QueryWaitsOption
    {
        Grouped,
        Single,
        Blocked,
        BlockingChain
    }
}
