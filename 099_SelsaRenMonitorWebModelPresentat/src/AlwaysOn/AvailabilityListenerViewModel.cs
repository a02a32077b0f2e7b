/*
 * Describes an availability group listener by its DNS name, address, port and state.
 */
using System;
using SelsaRen.Monitor.Shared.Properties;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.AlwaysOn
{
    public class AvailabilityListenerViewModel
    {
        public AvailabilityListenerViewModel()
        {
            // State is set to GuiStrings.NA both here and by its initializer, so it is not null
            // right after construction.
            State = GuiStrings.NA;
        }

        public Guid Id { get; set; }
        public string ListenerId { get; set; }
        public Guid AvailabilityGroupId { get; set; }
        public string DnsName { get; set; }
        public string IpAddress { get; set; }
        public int Port { get; set; }
        public string State { get; set; } = GuiStrings.NA;
    }
}
