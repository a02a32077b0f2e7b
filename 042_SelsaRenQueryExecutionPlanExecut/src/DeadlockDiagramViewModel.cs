using System.Collections.Generic;
using System.Linq;
using SelsaRen.QueryExecutionPlan.Deadlocks.Interop.Diagram;
using SelsaRen.QueryExecutionPlan.Deadlocks.Model;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel
{
    /// <summary>
    /// Deadlock graph as diagram nodes (processes and the locks between them) and arrows.
    /// </summary>
    public class DeadlockDiagramViewModel
    {
        public DeadlockDiagramViewModel()
        {
            Nodes = new ImpObservableCollection<NodeViewModel>();
            Connections = new ImpObservableCollection<IConnectionViewModel>();
        }

        public ImpObservableCollection<NodeViewModel> Nodes { get; private set; }

        public ImpObservableCollection<IConnectionViewModel> Connections { get; private set; }
    }

    /// <summary>
    /// Arrow of a deadlock graph between a lock and a process that owns it or waits for it.
    /// </summary>
    public class DeadlockConnectionViewModel : AbstractModelBase, IConnectionViewModel, IHasProperties
    {
        private ConnectorViewModel sourceConnector;
        private ConnectorViewModel destConnector;

        public DeadlockConnectionViewModel(ProcessHolder connection)
        {
            Connection = connection;
        }

        /// <summary>
        /// The process, with the lock mode it owns or requests.
        /// </summary>
        public ProcessHolder Connection { get; private set; }

        public string Name => Connection.ModeWithOrder;

        public double Thickness => 1;

        /// <summary>
        /// A straight arrow from the source connector's hotspot to the destination's.
        /// </summary>
        public IList<System.Windows.Point> Points => new[] { SourceConnector?.Hotspot ?? default(System.Windows.Point), DestConnector?.Hotspot ?? default(System.Windows.Point) };

        public IEnumerable<DiagramProperty> Properties => Connection.Properties;

        /// <summary>
        /// Setting an end moves this connection from the old connector to the new one.
        /// </summary>
        public ConnectorViewModel SourceConnector
        {
            get { return sourceConnector; }
            set
            {
                sourceConnector?.AttachedConnections.Remove(this);
                sourceConnector = value;
                sourceConnector?.AttachedConnections.Add(this);
                OnPropertyChanged("SourceConnector");
            }
        }

        public ConnectorViewModel DestConnector
        {
            get { return destConnector; }
            set
            {
                destConnector?.AttachedConnections.Remove(this);
                destConnector = value;
                destConnector?.AttachedConnections.Add(this);
                OnPropertyChanged("DestConnector");
            }
        }
    }

    /// <summary>
    /// Builds the diagram of one deadlock.
    /// </summary>
    public static class DeadlockDiagramViewModelManager
    {
        /// <summary>
        /// One node for each process that owns or waits for a lock, then one for each lock. An owner
        /// gets an arrow from the lock to the process, a waiter an arrow from the process to the lock.
        /// </summary>
        public static DeadlockDiagramViewModel CreateDeadlockDiagramViewModel(Victim victim)
        {
            var result = new DeadlockDiagramViewModel();
            var processNodes = new Dictionary<string, NodeViewModel>();

            foreach (Process process in victim.Keylocks.SelectMany(k => k.Owners.Concat(k.Waiters)).Select(h => h.Process).Where(p => p != null))
            {
                if (!processNodes.ContainsKey(process.Id))
                {
                    processNodes.Add(process.Id, CreateNode(process.Name, process));
                }
            }
            result.Nodes.AddRange(processNodes.Values);

            foreach (Keylock keylock in victim.Keylocks)
            {
                NodeViewModel lockNode = CreateNode(keylock.Name, keylock);
                result.Nodes.Add(lockNode);

                foreach (ProcessHolder owner in keylock.Owners.Where(o => o.Process != null))
                {
                    result.Connections.Add(new DeadlockConnectionViewModel(owner)
                    {
                        SourceConnector = lockNode.OutputConnectors[0],
                        DestConnector = processNodes[owner.Process.Id].InputConnectors[0]
                    });
                }

                foreach (ProcessHolder waiter in keylock.Waiters.Where(w => w.Process != null))
                {
                    result.Connections.Add(new DeadlockConnectionViewModel(waiter)
                    {
                        SourceConnector = processNodes[waiter.Process.Id].OutputConnectors[0],
                        DestConnector = lockNode.InputConnectors[0]
                    });
                }
            }

            return result;
        }

        private static NodeViewModel CreateNode(string name, Deadlocks.ICollabsable item)
        {
            var node = new NodeViewModel(name, item);
            node.InputConnectors.Add(new ConnectorViewModel("In1", 0));
            node.OutputConnectors.Add(new ConnectorViewModel("Out1", 0));
            return node;
        }
    }
}
