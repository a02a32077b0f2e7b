/*
 * Declares what an element must expose so it can be collapsed, expanded, hidden, shaded or
 * colour-scaled, along with its name and description; no behaviour lives here.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace SelsaRen.QueryExecutionPlan.Deadlocks
{
    public interface ICollabsable
    {
        bool CanCollapse { get; }
        bool CanExpand { get; }
        bool ColorScaleEnabled { get; set; }

        string Description { get; }

        bool IsExpanded { get; set; }
        bool IsVisible { get; set; } 
        bool IsShaded { get; set; }
        
        string Name { get; }
        
        void CollapseSubNodes();
        void ExpandSubNodes();
    }
}
