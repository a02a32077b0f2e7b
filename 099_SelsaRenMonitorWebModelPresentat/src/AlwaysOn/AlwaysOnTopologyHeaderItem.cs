namespace SelsaRen.Monitor.Web.Model.PresentationModel.AlwaysOn
{

    /// <summary>
    /// Item shown on header (page top) AlwaysOn notification bar.
    /// </summary>
    public class AlwaysOnTopologyHeaderItem
    {
        /// <summary>
        /// AlwaysOn availability group name.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Quorum votes of the AlwaysOn availability group
        /// </summary>
        public int QuorumVotes { get; set; }
    }
}
