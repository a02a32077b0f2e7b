namespace SelsaRen.Comply.Crd.Api.ProxyView
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Proxy view object generator
    /// </summary>
    public class ProxyViewGenerator
    {
        /// <summary>
        /// List all proxy views
        /// </summary>
        public List<ProxyViewDefinition> Views { get; set; }
        /// <summary>
        /// List of all CRD data sources
        /// </summary>
        public List<SourceDefinition> Sources { get; set; }

        /// <summary>
        /// Initializes instance of proxy view generator
        /// </summary>
        public ProxyViewGenerator()
        {
            // Shares the static list, so changes made to Views also change
            // ProxyViewDefinition.List for every other generator.
            Views = ProxyViewDefinition.List;
        }

        /// <summary>
        /// Generates create view commands
        /// </summary>
        /// <returns>list of create view command strings</returns>
        public IEnumerable<string> GetCreateViewCommands()
        {
            // The commands are built lazily, so Sources is read only when the sequence is
            // enumerated and must be set before then.
            return Views.Select(v => v.GetCreateViewCommand(Sources));
        }

        /// <summary>
        /// Generates drop view commands
        /// </summary>
        /// <returns>list of drop view commands</returns>
        public IEnumerable<string> GetDropViewCommands()
        {
            return Views.Select(v => v.GetDropViewCommand());
        }

        /// <summary>
        /// Creates proxy views to the target connection string
        /// </summary>
        /// <param name="connectionString">Target connection string</param>
        public void CreateProxyViews(string connectionString)
        {
            // Each command runs with a 120 second timeout.
            SqlHelper.ExecuteQueries(connectionString, GetCreateViewCommands(), 120);
        }

        /// <summary>
        /// Drops proxy views to the target connection string
        /// </summary>
        /// <param name="connectionStringCrd">Target connection string</param>
        public void DropProxyViews(string connectionStringCrd)
        {
            SqlHelper.ExecuteQueries(connectionStringCrd, GetDropViewCommands(), 120);
        }

        /// <summary>
        /// (Re)creates proxy views to the target connection string
        /// </summary>
        /// <param name="connectionStringCrd">Target connection string</param>
        public void RecreateProxyViews(string connectionStringCrd)
        {
            // Drops run before creates, because CREATE VIEW fails when a view of that name already
            // exists.
            DropProxyViews(connectionStringCrd);
            CreateProxyViews(connectionStringCrd);
        }

        /// <summary>
        /// Recreates proxy views to the target instance name
        /// </summary>
        /// <param name="crdConnectionString">Target CRD connection string</param>
        /// <param name="centralInstanceName">Central server instance where the proxy view definition is created</param>
        public static void RecreateProxyViews(string crdConnectionString, InstanceName centralInstanceName)
        {
            // Static entry point that reads the data sources from the CRD and rebuilds every proxy
            // view in that same database.
            LogHelper.Log("Recreating proxy views");

            // load sources
            var crdDbManager = new ComplyDbManager(crdConnectionString);

            new ProxyViewGenerator()
                {
                    // Sources come from every data source known to the CRD manager, with names
                    // resolved relative to the central instance.
                    Sources = crdDbManager.DataSources
                                          .Select(ds => SourceDefinition.GetSourceDefinition(ds.GetDataSourceData(), centralInstanceName))
                                          .ToList()
                }
            .RecreateProxyViews(crdConnectionString);
        }
    }
    
}
