/*
 * Declares a package loader type whose constructor takes an SsisVersion argument.
 */
namespace SelsaRen.Common.SsisLoader.Loaders {
    public class SsisDbCatalogPackageLoader {
        public SsisDbCatalogPackageLoader(SsisVersion version) { }
    }
}
