/*
 * Extends the server row with a list of cluster node names and checks derived from the inherited
 * Instances list. The two all-nodes flags compare instance check states or host names against
 * those node names, and NodeList formats the names as a multi-line block. Only ShowClusterWarning
 * raises a change notice; the other properties are computed on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRen.Comply.Annotations;

namespace SelsaRen.Comply.Gui.InstanceManager
{
    public class ClusterWrapper : ServerWrapper
    {
        public ClusterWrapper(string serverName) : base(serverName){ ClusterNodeNames = new List<string>(); }

        public List<string> ClusterNodeNames { get; private set; }

		private bool _showClusterWarning;
		public override bool ShowClusterWarning
		{
			get { return _showClusterWarning; }
			set
			{
				if (_showClusterWarning != value)
				{
					_showClusterWarning = value;
					OnPropertyChanged(p => p.ShowClusterWarning);
				}
			}
		}
        public bool IsComplyInstalledOnAllClusterNodes
        {
            get
            {
                // True when no instance is checked or every one is, and also for an empty list;
                // only a mix such as 2 of 3 checked gives false.
                return Instances.Any(p => p.Checked) ? Instances.All(p => p.Checked) : true;
            }
        }

        public bool IsComplyDeployedOnAllClusterNodes
        {
            // Each node name must match some instance host name, ignoring case; an empty node list
            // gives true.
            get { return ClusterNodeNames.All(s => Instances.Any(p => p.InstanceName.HostName.Equals(s, StringComparison.CurrentCultureIgnoreCase))); }
        }
        
		public string NodeList
		{
			get
			{
				// No names gives an empty string; otherwise the result is a header line followed
				// by one indented line per node.
				if (ClusterNodeNames != null && ClusterNodeNames.Count() > 0)
				{
					StringBuilder sb = new StringBuilder();
					sb.AppendLine("Following nodes are detected:");
					ClusterNodeNames.ForEach(s => sb.AppendLine(System.MiscFormatting.With(@"   {0}", s)));
					return sb.ToString();
				}

				return string.Empty;
			}
		}    
    }
}
