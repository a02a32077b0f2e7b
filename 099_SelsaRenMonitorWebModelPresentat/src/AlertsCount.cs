/*
 * Holds three alert counts, one each for high, medium and low severity.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel
{
   public class AlertsCount
    {
        public int HighAlertCount { get; set; }
        public int MediumAlertCount { get; set; }
        public int LowAlertCount { get; set; }
    }
}
