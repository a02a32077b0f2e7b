using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.SsasGenerators
{
    /// <summary>
    /// Class representing base object for datasource objects generation
    /// </summary>
    internal abstract class BaseObjectsGenerator : Generator
    {
        #region Fields

        /// <summary>
        /// Contains SsasDatabaseContext value
        /// </summary>
        protected abstract SsasDatabaseContext Context { get; }

        /// <summary>
        /// Contains the SsasDatabaseDatasource 
        /// </summary>
        public abstract SsasDatabaseDatasource Database { get; }

        /// <summary>
        ///  Contains the SsasServerDatasource
        /// </summary>
        public abstract SsasServerDatasource Server { get; }

        #endregion
    }
}
