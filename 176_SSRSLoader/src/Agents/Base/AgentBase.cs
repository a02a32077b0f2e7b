/*
 * Base for agents. The constructor validates the configuration, builds a data origin from it
 * through DataOriginFactory and keeps it in a Context. The catalog properties read from that
 * origin, and path lookup is left to each subclass.
 */
using SSRSLoader.Factories;
using SSRSLoader.Interfaces;
using System.Linq;

namespace SSRSLoader.Agents.Base
{
    public abstract class AgentBase : IAgent
    {
        private Context Context { get; }
        private IDataOrigin DataOrigin => Context.DataOrigin;

        protected AgentBase(AgentConfiguration config)
        {
            config.Validate();

            var dataOrigin = DataOriginFactory.Construct(config);
            var context = new Context(dataOrigin);

            Context = context;
        }

        /// <summary>
        /// Each read builds a new set from a fresh ToArray, so the data origin is queried again on
        /// every access.
        /// </summary>
        public ICatalogItemSet AllCatalogItems => new CatalogItemSet(DataOrigin.GetAllCatalogItems().ToArray());
        public ICatalogItemSet RootCatalogItems => new CatalogItemSet(DataOrigin.GetRootCatalogItems().ToArray());
        public abstract ICatalogItemSet GetCatalogItemsByPath(string path);
    }
}
