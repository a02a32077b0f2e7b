using SelsaRen.QueryExecutionPlan.Deadlocks.Model;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
using SelsaRen.QueryExecutionPlan.ViewModel.Layout;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    /// <summary>
    /// The deadlock pane of a deadlock document: the victim's graph as a laid-out diagram.
    /// </summary>
    public class DeadlocksControlViewModel : ViewModelBase
    {
        public DeadlocksControlViewModel(Victim victim)
        {
            Victim = victim;
            DeadlockDiagram = DeadlockDiagramViewModelManager.CreateDeadlockDiagramViewModel(victim);
            DeadlockDiagramLayoutProvider.LayoutNodes(DeadlockDiagram.Nodes);
        }

        public Victim Victim { get; }

        public DeadlockDiagramViewModel DeadlockDiagram { get; }
    }
}
