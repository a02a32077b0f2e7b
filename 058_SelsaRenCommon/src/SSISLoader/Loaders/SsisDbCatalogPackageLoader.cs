using SelsaRen.Common.SsisLoader.Common;

namespace SelsaRen.Common.SsisLoader.Loaders
{
    /// <summary>
    /// The version argument is accepted but not stored.
    /// </summary>
    public class SsisDbCatalogPackageLoader
    {
        /// <summary>
        /// The constructor for loader
        /// </summary>
        public SsisDbCatalogPackageLoader(SsisVersion version)
        {}
    }
}
