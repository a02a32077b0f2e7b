/*
 * Rebuilds every proxy view in the configuration database from the current list of data sources.
 * The static RecreateProxyViews is the only way in: it builds a generator that reads the data
 * sources once, then runs all drop statements followed by all create statements through SqlHelper.
 */
using SelsaRen.Audit.Shared.Types;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace SelsaRen.Audit.Crd.Api.ProxyView
{
    public class ProxyViewGenerator
    {
        private string m_crdConnectionString;
        private List<SourceDefinition> m_sources;
        private List<ProxyViewDefinition> m_views;

        /// <summary>
        /// Each data source known to the DatabaseManager becomes one SourceDefinition, so each
        /// created view has one SELECT per data source.
        /// </summary>
        private ProxyViewGenerator(string crdConnectionString, InstanceName centralInstanceName)
        {
            m_crdConnectionString = crdConnectionString;
            m_views = ProxyViewDefinition.List;

            var dm = new DatabaseManager(crdConnectionString, true, null);

            m_sources = dm.DataSources.Select((ds) => SourceDefinition.GetSourceDefinition(ds.GetDataSourceData(), centralInstanceName)).ToList();
        }

        public static void RecreateProxyViews(string crdConnectionString, InstanceName centralInstanceName)
        {
            var generator = new ProxyViewGenerator(crdConnectionString, centralInstanceName);

            generator.RecreateProxyViews();
        }

        private void CreateProxyViews()
        {
            SqlHelper.ExecuteQueries(m_crdConnectionString, GetCreateViewCommands(), 120);
        }

        private void DropProxyViews()
        {
            SqlHelper.ExecuteQueries(m_crdConnectionString, GetDropViewCommands(), 120);
        }

        private IEnumerable<string> GetCreateViewCommands()
        {
            return m_views.Select((v) => v.GetCreateViewCommand(m_sources));
        }

        private IEnumerable<string> GetDropViewCommands()
        {
            return m_views.Select((v) => v.GetDropViewCommand());
        }

        /// <summary>
        /// Dropping first is required because CREATE VIEW fails when a view of that name already
        /// exists.
        /// </summary>
        private void RecreateProxyViews()
        {
            DropProxyViews();
            CreateProxyViews();
        }
    }
}
