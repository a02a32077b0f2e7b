/*
 * Abstract Generator base whose subclasses must supply a TableauServerContex plus server and site
 * data sources; the context stays protected while server and site are public.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.TableauGenerators
{
    internal abstract class BaseObjectsGenerator : Generator
    {
        protected BaseObjectsGenerator()
        {
        }

        protected abstract TableauServerContex Context { get; }

        public abstract TableauServerDatasource Server { get; }

        public abstract TableauSiteDatasource Site { get; }
    }
}
