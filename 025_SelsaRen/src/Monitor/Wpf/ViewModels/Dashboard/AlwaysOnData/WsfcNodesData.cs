/*
 * Describes one cluster node. Its keys, names and member type are plain auto-properties, while
 * State and QuorumVotes call Notify when set.
 */
using System;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;

namespace SelsaRen.Monitor.Wpf.ViewModels.Dashboard.AlwaysOnData
{
    public class WsfcNodesData : NotifyPropertyChanged
    {
        public Guid Id { get; set; }
        public Guid ParentId { get; set; }
        public Guid WsfcClusterParent { get; set; }
        public string ClusterName { get; set; }
        public string Name { get; set; }
        public ClusterMemberType Type { get; set; }

        /// <summary>
        /// Starts at Online, so a new node reads as online until a state is assigned.
        /// </summary>
        private ServerAvailability m_state = ServerAvailability.Online;
        public ServerAvailability State
        {
            get => m_state;
            set
            {
                m_state = value;
                Notify(() => State);
            }
        }

        /// <summary>
        /// Starts at one vote. The setter accepts any int, with no range check.
        /// </summary>
        private int m_quorumVotes = 1;
        public int QuorumVotes
        {
            get => m_quorumVotes;
            set
            {
                m_quorumVotes = value;
                Notify(() => QuorumVotes);
            }
        }
    }
}
