/*
 * Holds a cluster's identity, name and quorum settings as plain auto-properties, none of which
 * call the inherited Notify.
 */
using System;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;

namespace SelsaRen.Monitor.Wpf.ViewModels.Dashboard.AlwaysOnData
{
    public class WsfcClustersData : NotifyPropertyChanged
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public QuorumType QuorumType { get; set; }
        public QuorumState QuorumState { get; set; }
    }
}
