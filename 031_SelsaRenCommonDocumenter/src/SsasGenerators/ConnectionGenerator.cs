/*
 * Documents one SSAS data source connection. SetConnection stores the DataSourceMetadata in
 * m_connection, and Generate then logs, writes the connection name as an h4 heading and adds a
 * property table. It must be called before Generate, since Generate reads m_connection.Name
 * immediately. The static Get* accessors each read one metadata property and are wrapped as
 * delegates for the table columns. Most of them turn the value into a string, the two dates with
 * the invariant culture, and GetIsLoaded returns a bool for a yes/no column. The same instance can
 * document several connections by calling SetConnection again before each Generate.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using System.Globalization;
using SSASLoader.MetadataModels.Server.Database.DataSource;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Documenter.SsasGenerators
{
    /// <summary>
    /// Class which generates connections
    /// </summary>
    internal class ConnectionGenerator : ObjectsGenerator
    {
        #region Fields

        /// <summary>
        /// Datasource table connection
        /// </summary>
        private DataSourceMetadata m_connection;

        #endregion
        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see>ConnectionGenerator</see> class.
        /// </summary>
        /// <param name="context">Context used to generate connections</param>
        public ConnectionGenerator(SsasDatabaseContext context) : base(context)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Method for calling Connection method
        /// </summary>
        /// <param name="connection">Datasource connection</param>
        public void SetConnection(DataSourceMetadata connection)
        {
            // Only forwards to the private Connection method, which assigns m_connection and does
            // nothing else.
            Connection(connection);
        }

        /// <summary>
        /// Abstract method of <see>Generator</see> is used to generate connection
        /// </summary>
        /// <param name="generator">Generator which is used to book connections section on document.</param>
        internal override void Generate(DocumentGenerator generator)
        {
            // The start message already dereferences m_connection, so a generator with no
            // connection set fails here before any output is written.
            Logger.Info("Connection '{0}' generation started", m_connection.Name);

            generator.SetStyle(StyleTypes.Header);
            // The header style is set first, and then the connection name is inserted directly as
            // raw h4 HTML.
            generator.InsertHtml("<h4>" + m_connection.Name + "</h4>");
            // The properties heading and table follow the name heading, and a final " " line is
            // added after them.
            GenerateProperties(generator);
            Logger.Info("Connection generation finished");
        }

        /// <summary>
        /// Connection string
        /// </summary>
        /// <param name="connection">Datasource connection</param>
        internal static string GetConnectionString(DataSourceMetadata connection)
        {
            // The connection string is returned as stored, with no formatting.
            return connection.ConnectionString;
        }

        /// <summary>
        /// Connection string security
        /// </summary>
        /// <param name="connection">Datasource connection</param>
        internal static string GetConnectionStringSecurity(DataSourceMetadata connection)
        {
            // The text comes from ConnectionStringSecurity.ToString().
            return connection.ConnectionStringSecurity.ToString();
        }

        /// <summary>
        /// Date created
        /// </summary>
        /// <param name="connection">Datasource connection</param>
        internal static string GetDateCreated(DataSourceMetadata connection)
        {
            // InvariantCulture makes the date text the same on every machine, independent of the
            // current culture.
            return connection.CreatedTimestamp.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Impersonation account name
        /// </summary>
        /// <param name="connection">Datasource connection</param>
        internal static string GetImpersonationAccountName(DataSourceMetadata connection)
        {
            // The account is read through ImpersonationInfo, and ImpersonationMode below comes
            // from the same object.
            return connection.ImpersonationInfo.Account;
        }

        /// <summary>
        /// Impersonation type
        /// </summary>
        /// <param name="connection">Datasource connection</param>
        internal static string GetImpersonationType(DataSourceMetadata connection)
        {
            // The text comes from ImpersonationMode.ToString().
            return connection.ImpersonationInfo.ImpersonationMode.ToString();
        }

        /// <summary>
        /// Is loaded value
        /// </summary>
        /// <param name="connection">Datasource connection</param>
        internal static bool GetIsLoaded(DataSourceMetadata connection)
        {
            // This is the only accessor returning bool, because it feeds the "Is loaded" yes/no
            // column through GetBooleanValueSimple.
            return connection.IsLoaded;
        }

        /// <summary>
        /// Isolation value
        /// </summary>
        /// <param name="connection">Datasource connection</param>
        internal static string GetIsolation(DataSourceMetadata connection)
        {
            // The text comes from Isolation.ToString().
            return connection.Isolation.ToString();
        }

        /// <summary>
        /// Last schema update
        /// </summary>
        /// <param name="connection">Datasource connection</param>
        internal static string GetLastSchemaUpdate(DataSourceMetadata connection)
        {
            // Formatted with InvariantCulture, like the creation date.
            return connection.LastSchemaUpdate.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Maximum active connections
        /// </summary>
        /// <param name="connection">Datasource connection</param>
        internal static string GetMaxActiveConnections(DataSourceMetadata connection)
        {
            // ToString() is called with no culture argument, unlike the two date accessors.
            return connection.MaxActiveConnections.ToString();
        }

        /// <summary>
        /// Timeout
        /// </summary>
        /// <param name="connection">Datasource connection</param>
        internal static string GetTimeout(DataSourceMetadata connection)
        {
            // Like the maximum-connections count, the timeout uses ToString() with no culture
            // argument.
            return connection.Timeout.ToString();
        }

        #endregion
        #region Private methods

        /// <summary>
        /// Sets the connection
        /// </summary>
        /// <param name="connection">Connection</param>
        private void Connection (DataSourceMetadata connection)
        {
            // m_connection is read later by Generate for the heading and log text, and by
            // GenerateProperties as the table's object.
            m_connection = connection;
        }

        /// <summary>
        /// Generates connection properties
        /// </summary>
        /// <param name="generator">Generator for table generating</param>
        private void GenerateProperties(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Connection properties");

            // The table has no header, empty-list text or counter setting. Only its columns are
            // filled in.
            TableDescription<SsasDatabaseContext, DataSourceMetadata> connectionsProperties = new TableDescription<SsasDatabaseContext, DataSourceMetadata>();

            // The ten columns follow the order of the static accessors above. Nine use
            // GetStringDataSimple, and only "Is loaded" is a yes/no column.
            connectionsProperties.Columns.Add(new TableColumnDataGenerator<SsasDatabaseContext, DataSourceMetadata>(new TableColumnDataGenerator<SsasDatabaseContext, DataSourceMetadata>.GetStringDataSimple(GetConnectionString), "Connection string"));
            connectionsProperties.Columns.Add(new TableColumnDataGenerator<SsasDatabaseContext, DataSourceMetadata>(new TableColumnDataGenerator<SsasDatabaseContext, DataSourceMetadata>.GetStringDataSimple(GetConnectionStringSecurity), "Connection string security"));
            connectionsProperties.Columns.Add(new TableColumnDataGenerator<SsasDatabaseContext, DataSourceMetadata>(new TableColumnDataGenerator<SsasDatabaseContext, DataSourceMetadata>.GetStringDataSimple(GetDateCreated), "Date created"));
            connectionsProperties.Columns.Add(new TableColumnDataGenerator<SsasDatabaseContext, DataSourceMetadata>(new TableColumnDataGenerator<SsasDatabaseContext, DataSourceMetadata>.GetStringDataSimple(GetImpersonationAccountName), "Impersonation account name"));
            connectionsProperties.Columns.Add(new TableColumnDataGenerator<SsasDatabaseContext, DataSourceMetadata>(new TableColumnDataGenerator<SsasDatabaseContext, DataSourceMetadata>.GetStringDataSimple(GetImpersonationType), "Impersonation type"));
            connectionsProperties.Columns.Add(new TableColumnYesNoGenerator<SsasDatabaseContext, DataSourceMetadata>(new TableColumnYesNoGenerator<SsasDatabaseContext, DataSourceMetadata>.GetBooleanValueSimple(GetIsLoaded), "Is loaded"));
            connectionsProperties.Columns.Add(new TableColumnDataGenerator<SsasDatabaseContext, DataSourceMetadata>(new TableColumnDataGenerator<SsasDatabaseContext, DataSourceMetadata>.GetStringDataSimple(GetIsolation), "Isolation"));
            connectionsProperties.Columns.Add(new TableColumnDataGenerator<SsasDatabaseContext, DataSourceMetadata>(new TableColumnDataGenerator<SsasDatabaseContext, DataSourceMetadata>.GetStringDataSimple(GetLastSchemaUpdate), "Last schema update"));
            connectionsProperties.Columns.Add(new TableColumnDataGenerator<SsasDatabaseContext, DataSourceMetadata>(new TableColumnDataGenerator<SsasDatabaseContext, DataSourceMetadata>.GetStringDataSimple(GetMaxActiveConnections), "Maximum active connections"));
            connectionsProperties.Columns.Add(new TableColumnDataGenerator<SsasDatabaseContext, DataSourceMetadata>(new TableColumnDataGenerator<SsasDatabaseContext, DataSourceMetadata>.GetStringDataSimple(GetTimeout), "Timeout"));

            // A new SsasDatabaseContext is built from Context.Server and Context.Database instead
            // of passing Context itself, and m_connection is the single object described.
            TableGenerator<SsasDatabaseContext, DataSourceMetadata>.GeneratePropertyTable(generator, new SsasDatabaseContext(Context.Server, Context.Database), m_connection, connectionsProperties);

            generator.WriteLine(" ");
        }
        #endregion
    }
}
