/*
 * Bundles the node, group and topology node shown together in one view; none of the three is
 * created by default, so each may be null.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.AlwaysOn
{
    public class AlwaysOnTopologyViewModel
    {
        public AlwaysOnNode AlwaysOnNode { get; set; }      
        public AlwaysOnGroup AlwaysOnGroup { get; set; }
        public AlwaysOnTopologyNode Node { get; set; }
    }
}
