namespace SelsaRen.Common.DependencyExplorer.Model.yFiles_Model
{
    public class ModelItem
    {
        /// <summary>
        /// Gets/Sets db name
        /// </summary>
        public string Database { get; set; }

        /// <summary>
        /// Gets/Sets server name
        /// </summary>
        public string Server { get; set; }
    }
}
