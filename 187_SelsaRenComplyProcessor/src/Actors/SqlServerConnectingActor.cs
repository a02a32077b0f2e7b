/*
 * Base for actors that connect to SQL Server. It builds the CRD connection string, which only a
 * central instance may read. It opens connections with the subclass's configured string first; if
 * that fails, it uses a string that SqlConnectionTester finds for the instance and the subclass's
 * default database. Subclasses supply both values through the two abstract properties.
 */
using SelsaRen.Comply.Shared;
using SelsaRen.Shared.Engine;
using SelsaRen.Common.Logging;
using System.Data.SqlClient;
using SelsaRen.Comply.Shared.Versioning;
using System;
using System.Data.Common;
using SelsaRen.Common.Misc;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Processor.Actors
{
    abstract class SqlServerConnectingActor : ManagedActor
    {
        protected abstract string ConfiguredConnectionString { get; }
        protected abstract string DefaultDatabaseName { get; }

        internal SqlServerConnectingActor(ComplyProcessor processor, ActorType type, ActorCategory category,
            Configuration config)
            : base(processor, type, category, config)
        {

        }

        #region connection stuff

        /// <summary>
        /// Built from the instance's full name with integrated security and the SelsaRenCrd
        /// catalog. Reading it on a non-central instance throws ArgumentException.
        /// </summary>
        public string CrdConnectionString
        {
            get
            {
                if(Parent.IsCentralInstance)
                {
                    SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder
                    {
                        DataSource = Parent.FullInstanceName.FullName,
                        InitialCatalog = "SelsaRenCrd",
                        IntegratedSecurity = true,
                        ApplicationName = SelsaRenProductId.Audit.ProductName()
                    };

                    return csb.ToString();
                }

                throw new ArgumentException("CrdConnection connection string is only valid on Central Instance.");
            }
        }

        /// <summary>
        /// The returned connection is already open, and disposing it is left to the caller. If the
        /// configured attempt throws and the tester finds no working string, the first exception is
        /// rethrown.
        /// </summary>
        protected SqlConnection OpenConnection()
        {
            try
            {
                return OpenConfiguredConnection();
            }
            catch(Exception ex)
            {
                SqlConnection connection = OpenConnectionThroughTesting();

                if(connection != null)
                {
                    return connection;
                }

                throw ex;
            }
        }

        private SqlConnection OpenConfiguredConnection()
        {
            // The application name joins the product name and the version string, and it replaces
            // any ApplicationName in the configured string.
            string appWithVersion = SelsaRenProductId.Audit.ProductName() + VersionHistory.Current.GetVersionString();
            SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder(ConfiguredConnectionString);
            csb.ApplicationName = appWithVersion;

            SqlConnection connection = new SqlConnection(csb.ConnectionString);
            connection.Open();

            return connection;
        }

        /// <summary>
        /// Returns null when the test fails, so that OpenConnection rethrows its original
        /// exception. An exception from Open here is not caught and replaces that original
        /// exception.
        /// </summary>
        private SqlConnection OpenConnectionThroughTesting()
        {
            SqlConnectionTester tester = new SqlConnectionTester(
                Parent.FullInstanceName.FullName,
                DefaultDatabaseName);

            if (tester.TestConnection())
            {
                SqlConnection connection = new SqlConnection(tester.SuccessfulTestConnectionString);
                connection.Open();
                return connection;
            }

            return null;
        }

        #endregion
    }
}
