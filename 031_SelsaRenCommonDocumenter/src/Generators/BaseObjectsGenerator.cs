/*
 * Abstract base that requires derived generators to supply a database context and the datasource
 * they document.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.Generators
{
    internal abstract class BaseObjectsGenerator : Generator
    {
        protected abstract IDatabaseContext<IDatabaseDatasource> Context { get; }

        public abstract IDatabaseDatasource Database { get; }

        protected BaseObjectsGenerator()
        {
        }
    }
}
