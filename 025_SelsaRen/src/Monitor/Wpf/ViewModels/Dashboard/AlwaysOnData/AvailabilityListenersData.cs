/*
 * Describes one listener of an availability group. Its address details are plain auto-properties,
 * and only State calls Notify when set.
 */
using System;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;

namespace SelsaRen.Monitor.Wpf.ViewModels.Dashboard.AlwaysOnData
{
    public class AvailabilityListenersData : NotifyPropertyChanged
    {
        public Guid Id { get; set; }
        public string ListenerId { get; set; }
        public Guid AvailabilityGroupId { get; set; }
        public string DnsName { get; set; }
        public string IpAddress { get; set; }
        public int Port { get; set; }

        /// <summary>
        /// Starts at ListenerState.Unknown, so a new object reports Unknown until State is
        /// assigned.
        /// </summary>
        private ListenerState m_listenerState = ListenerState.Unknown;
        public ListenerState State
        {
            get => m_listenerState;
            set
            {
                m_listenerState = value;
                Notify(() => State);
            }
        }
    }
}
