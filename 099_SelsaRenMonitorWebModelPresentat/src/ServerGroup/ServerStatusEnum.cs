/*
 * Server states carry display text in Description, such as "N/A" for NA. Available and Disabled
 * alias Online and MonitoringDisabled. NoCommunication is 5 and has no Description.
 */
using System.ComponentModel;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.ServerGroup
{
    public enum ServerStatusEnum
    {
        [Description("N/A")]
        NA      = 0,

        [Description("Online")]
        Online  = 1,

        [Description("Offline")]
        Offline = 2,

        [Description("Maintenance")]
        Maintenance = 3,

        [Description("Monitoring disabled")]
        MonitoringDisabled = 4,
        Available = Online,
        Disabled = MonitoringDisabled,
        NoCommunication = 5
    }
}
