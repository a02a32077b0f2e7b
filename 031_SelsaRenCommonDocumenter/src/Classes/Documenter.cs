using SelsaRen.Common.Documenter.Classes.Objects;

namespace SelsaRen.Common.Documenter.Classes
{
    /// <summary>
    /// Exposes the documenter instance methods and properties.
    /// </summary>
    public interface Documenter
    {
        /// <summary>
        /// Get documentation command run mode state
        /// </summary>
        bool DocumentAutomatically { get; }
        /// <summary>
        /// Unlike the package methods below, this receives no PackageContainer, only the package
        /// itself.
        /// </summary>
        void DocumentFileSystemPackage(Package package);
        /// <summary>
        /// Documents database objects manually. 
        /// </summary>
        /// <param name="project">Project file contains documentation setup</param>
        /// <returns>Document generation state</returns>
        bool DocumentManually(DocProject project);

        /// <summary>
        /// Document server & databases in it.
        /// Including dependencies, extended properties and
        /// other esential data.
        /// </summary>
        void DocumentServerAndDatabases(Instance server);
        /// <summary>
        /// Each of these four methods takes the container along with the package. The containing
        /// source decides which one is called.
        /// </summary>
        void DocumentSqlServerStoragePackage(PackageContainer packageContainer, Package package);
        void DocumentSsisDbCatalogPackage(PackageContainer packageContainer, Package package);
        void DocumentSsisProjectPackage(PackageContainer packageContainer, Package package);
        void DocumentSSISServicePackage(PackageContainer packageContainer, Package package);
        /// <summary>
        /// Finalize documenter after successful database objects documenting
        /// </summary>
        void FinalizeDocumenting(DocProject project);
        /// <summary>
        /// Publicly exposes OverallSteps increment. 
        /// This way custom implementers of this interface can implement their own countint implementatation and increasing 
        /// OverallSteps counter.
        /// </summary>
        /// <param name="overallSteps">Reference to allSteps variable, which counts progress steps</param>
        void IncreaseOverallStepsRequired(ref int overallSteps);
        /// <summary>
        /// Sets empty arrays, vars, runs prechecks & onsetups etc.
        /// </summary>
        void InitializeDocumenting(DocProject project);
    }
}
