/*
 * Base class for the SSAS section generators. It keeps the database context given at construction
 * and exposes the context, its database and its server to subclasses. It also offers two small
 * helpers that turn a possibly null value into text.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.SsasGenerators
{
    internal abstract class ObjectsGenerator : BaseObjectsGenerator
    {
        private readonly SsasDatabaseContext m_context;

        internal ObjectsGenerator(SsasDatabaseContext context)
        {
            m_context = context;
        }

        protected override SsasDatabaseContext Context => m_context;

        public override SsasDatabaseDatasource Database => m_context.Database;

        public override SsasServerDatasource Server => m_context.Server;

        public void InsertHyperlinkIfNotNullOrEmpty<T>(DocumentGenerator generator, T parameter)
        {
            // Only null is skipped; any other value, including an empty string, is passed on.
            if (parameter == null) return;
            generator.InsertHyperlink(parameter.ToString());
        }

        public string ParameterToStringIfNotNullOrEmpty<T>(T parameter)
        {
            return parameter == null ? string.Empty : parameter.ToString();
        }
    }
}
