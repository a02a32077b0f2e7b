namespace SelsaRen.QueryExecutionPlan.Deadlocks.Model
{
    public partial class Keylock
    {
        public bool CanCollapse => false;

        public bool CanExpand => false;

        public bool ColorScaleEnabled { get; set; }

        public bool IsExpanded { get; set; }

        public bool IsShaded { get; set; }

        public void CollapseSubNodes()
        {
        }

        public void ExpandSubNodes()
        {
        }
    }
}
