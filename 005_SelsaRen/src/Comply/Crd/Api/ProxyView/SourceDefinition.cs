namespace SelsaRen.Comply.Crd.Api.ProxyView
{
    using System;
    using SelsaRen.Comply.Shared;
    using SelsaRen.Comply.Shared.Types;

    /// <summary>
    /// Instructions on how to locate source objects
    /// </summary>
    public class SourceDefinition
    {
        /// <summary>
        /// Source server name
        /// </summary>
        public string ServerName { get; set; }
        /// <summary>
        /// Source database name
        /// </summary>
        public string DatabaseName { get; set; }

        /// <summary>
        /// Gets a fully qualified source name
        /// </summary>
        /// <param name="sourceName">Object name</param>
        /// <returns>A fully qualified source name</returns>
        public string GetFullyQualifiedSourceName(string sourceName)
        {
            // With no database name, the object is looked up in the current database under the
            // SelsaRen schema.
            if (!DatabaseName.IsNotNullOrWhitespace())
            {
                return "{0}.{1}".With("SelsaRen", sourceName);
            }

            // With a database but no server, a three-part name on the local instance is used.
            if (!ServerName.IsNotNullOrWhitespace())
            {
                return "[{0}].{1}.{2}".With(DatabaseName, "SelsaRen", sourceName);
            }

            // The full case gives a four-part name, for example [srv].[db].SelsaRen.EventView.
            return "[{0}].[{1}].{2}.{3}".With(ServerName, DatabaseName, "SelsaRen", sourceName);
        }

        /// <summary>
        /// Creates source definition based on a data source
        /// </summary>
        /// <param name="dataSource">Data source</param>
        /// <param name="centralInstanceName">Central instance name</param>
        /// <returns>A source definition</returns>
        public static SourceDefinition GetSourceDefinition(DataSource dataSource, InstanceName centralInstanceName)
        {
            var parameters = new SqlConnectionParameters(dataSource.ConnectionString);
            var sourceDefinition = new SourceDefinition();
            // The data source named "Current CRD" gets an empty definition, so its objects resolve
            // in the database that holds the view.
            if (dataSource.Name == "Current CRD")
            {
                return sourceDefinition;
            }

            // The server name is kept only when the source is on a different instance from the
            // central one; otherwise a three-part name is enough.
            if (new InstanceName(parameters.Server) != centralInstanceName)
            {
                sourceDefinition.ServerName = new InstanceName(parameters.Server).AccessName;
            }
            sourceDefinition.DatabaseName = parameters.Database;

            return sourceDefinition;
        }
    }
}
