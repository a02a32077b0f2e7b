/*
 * Lists three period granularities: Minute 0, Hour 1, Day 2.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.QueryWaits
{
    public enum QueryWaitsPeriodEnum
    {
        Minute,
        Hour,
        Day
    }
}
