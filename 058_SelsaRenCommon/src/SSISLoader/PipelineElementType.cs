namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Contains pipeline objects names constants
    /// </summary>
    public class PipelineElementType : ElementType
    {
        #region Data Flow pipeline constants

        /// <summary>
        /// This is the name of the XML collection that holds the data-flow components, used as a
        /// lookup key.
        /// </summary>
        internal const string Components = "ComponentMetaDataCollection";
        /// <summary>
        /// This is the name of the XML collection that holds the data-flow paths between
        /// components.
        /// </summary>
        internal const string Paths = "PathCollection";

        #endregion
    }
}
