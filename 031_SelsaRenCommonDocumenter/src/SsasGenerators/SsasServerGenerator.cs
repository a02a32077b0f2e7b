/*
 * Renders the documentation for one SSAS server into a DocumentGenerator and logs the server's
 * settings along the way. Generate loads the server metadata into a static field, logs it, writes
 * the server heading and an index table of all databases, and then runs a DatabaseGenerator for
 * each database that the data source selects. It then writes the server properties table and
 * splits the server's properties into basic and advanced lists, each rendered as its own sorted
 * table. The static getters supply column values to the properties table, and the static methods
 * share m_serverMetadata and the two property lists, so Generate has to set them first.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Logging;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataModels.Server.ServerProperty;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.Documenter.SsasGenerators
{
    /// <summary>
    /// Generator for a single server, driven by Generate; the Server property must be assigned
    /// first because the connection strings and contexts built later read m_server.
    /// </summary>
    class SsasServerGenerator : Generator
    {
        /// <summary>
        /// Write-only; the value is kept in m_server and passed on to the database data sources and
        /// to SsasServerContext.
        /// </summary>
        internal Internal.DataSources.SsasServerDatasource Server
        {
            set { m_server = value; }
        }

        /// <summary>
        /// Writes the whole server section in a fixed order: heading, database index, per-database
        /// sections, server properties, then the basic and advanced property tables.
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            // Stored in a static field because the static logging, classifying and property-table
            // methods read the metadata from there rather than taking it as a parameter.
            m_serverMetadata = SsasServerConnection.GetSsasServerMetadata();

            Logger.Info("SSAS server '{0}' generation started", m_serverMetadata.Name);

            // Runs before any output is written, so the log shows the server settings even if
            // document generation fails later.
            ServerLoggerInfo();

            generator.SetStyle(StyleTypes.Header);
            // The server name is formatted through the SERVER_NAME resource and inserted as raw
            // HTML rather than plain text.
            generator.InsertHtml("<h1>" + string.Format(Resources.SERVER_NAME, m_serverMetadata.Name + "</h1>"));

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Database index");

            generator.SetStyle(StyleTypes.TableCaption);
            // Six column widths (30+20+10+20+10+10 = 100) match the six header cells below; the
            // table as a whole is given 95.
            generator.StartTable(new WidthDescription[] { new WidthDescription(30d, true), new WidthDescription(20d, true), new WidthDescription(10d, true), new WidthDescription(20d, true), new WidthDescription(10d, true), new WidthDescription(10d, true) }, new WidthDescription(95d, true));

            // The first cell is opened between SaveStyle and RestoreStyle, so the caption style
            // set above stays current for the header texts.
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();

            generator.Write("Name");
            generator.InsertCell();
            generator.Write("State");
            generator.InsertCell();
            generator.Write("Estimated size (Bytes)");
            generator.InsertCell();
            generator.Write("Description");
            generator.InsertCell();
            generator.Write("Last processed");
            generator.InsertCell();
            generator.Write("Last update");
            generator.EndRow();

            // Switches from caption to table style after the header row, so every data row uses
            // table style.
            generator.SetStyle(StyleTypes.Table);

            // Every database on the server gets an index row, including those that receive no
            // detailed section later.
            foreach (DatabaseMetadata database in m_serverMetadata.Databases)
            {
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                generator.InsertCell();
                generator.RestoreStyle();

                generator.InsertHyperlink(database.Name);
                generator.InsertCell();
                generator.InsertHyperlink(database.State.ToString());
                generator.InsertCell();
                generator.InsertHyperlink(database.EstimatedSize.ToString());
                generator.InsertCell();
                generator.InsertHyperlink(database.Description);
                generator.InsertCell();
                // Invariant culture keeps the timestamp format the same whatever culture the
                // documenter runs under.
                generator.InsertHyperlink(database.LastProcessed.ToString(System.Globalization.CultureInfo.InvariantCulture));
                generator.InsertCell();
                generator.InsertHyperlink(database.LastUpdate.ToString(System.Globalization.CultureInfo.InvariantCulture));
                generator.EndRow();
            }

            generator.EndTable();

            // Second pass over the same databases, run only after the index table is closed so the
            // detailed sections follow it.
            foreach (DatabaseMetadata database in m_serverMetadata.Databases)
            {
                // A database is documented only when at least one entry returned by Databases()
                // contains its name; a database that matches no entry appears only in the index.
                if (Internal.DataSources.SsasServerDatasource.Databases().Any(lst => lst.Contains(database.Name)))
                {
                    // The database data source is disposed as soon as its section is written, so
                    // at most one per-database data source from this loop is open at a time.
                    using (var db = new Internal.DataSources.SsasDatabaseDatasource(database, GeneralHelper.GetConnectionString(m_server, database.Name)))
                    {
                        var databaseGenerator = new DatabaseGenerator(new SsasDatabaseContext(m_server, db));
                        databaseGenerator.Generate(generator);
                    }
                }
            }

            // Server properties are written after all database sections, so they appear at the end
            // of the server documentation.
            GenerateProperties(generator);

            // Must run before the two calls below, which only read the lists it fills; without it
            // they would render stale or empty lists.
            ClasifyServerProperties();
            GenerateBasicServerProperties(generator);
            GenerateAdvancedServerProperties(generator);

            Logger.Info("SSAS server generation finished");
        }

        /// <summary>
        /// Used as a column delegate by GenerateProperties; invariant culture gives a
        /// culture-independent date string.
        /// </summary>
        internal static string GetDateCreated(ServerMetadata serverProperties)
        {
            return serverProperties.CreatedTimestamp.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static string GetDateLastSchemaUpdate(ServerMetadata serverProperties)
        {
            return serverProperties.LastSchemaUpdate.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts the compatibility level with ToString so it fits the string column delegate.
        /// </summary>
        internal static string GetDefaultCompatibilityLevel(ServerMetadata serverProperties)
        {
            return serverProperties.DefaultCompatibilityLevel.ToString();
        }

        /// <summary>
        /// Returns a bool so a Yes/No column can render it instead of a string.
        /// </summary>
        internal static bool GetIsLoaded(ServerMetadata serverProperties)
        {
            return serverProperties.IsLoaded;
        }

        /// <summary>
        /// Supplies the "Log XML messages" column from the CaptureXml property.
        /// </summary>
        internal static bool GetLogXmlMessages(ServerMetadata serverProperties)
        {
            return serverProperties.CaptureXml;
        }

        internal static string GetProduct(ServerMetadata serverProperties)
        {
            return serverProperties.ProductName;
        }

        internal static string GetServerLocation(ServerMetadata serverProperties)
        {
            return serverProperties.ServerLocation;
        }

        internal static string GetServerMode(ServerMetadata serverProperties)
        {
            return serverProperties.ServerMode.ToString();
        }

        internal static string GetVersionString(ServerMetadata serverProperties)
        {
            return serverProperties.Version;
        }

        /// <summary>
        /// Splits the server properties in two: those whose category is Basic go to the basic list,
        /// and every other category goes to the advanced list.
        /// </summary>
        static void ClasifyServerProperties()
        {
            // The lists are static and shared, so clearing them stops properties from an earlier
            // Generate call from being listed again.
            m_basicPropertyMetadatas.Clear();
            m_advancedPropertyMetadatas.Clear();

            foreach (ServerPropertyMetadata serverProperty in m_serverMetadata.ServerProperties)
            {
                if (serverProperty.Category == SSASLoader.MetadataEnums.ServerPropertyCategoryMetadata.Basic)
                    m_basicPropertyMetadatas.Add(serverProperty);
                else
                    m_advancedPropertyMetadatas.Add(serverProperty);
            }
        }

        /// <summary>
        /// Renders the advanced list as a five-column table; it writes nothing at all, not even the
        /// heading, when the list is empty.
        /// </summary>
        static void GenerateAdvancedServerProperties(DocumentGenerator generator)
        {
            if (m_advancedPropertyMetadatas.Count <= 0)
                return;

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Advanced server properties");

            generator.SetStyle(StyleTypes.TableCaption);
            // Five widths (30+20+20+20+10 = 100) for Name, Value, Pending value, Default value and
            // Units.
            generator.StartTable(new WidthDescription[] { new WidthDescription(30d, true), new WidthDescription(20d, true), new WidthDescription(20d, true), new WidthDescription(20d, true), new WidthDescription(10d, true) }, new WidthDescription(95d, true));

            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();

            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Value");
            generator.InsertCell();
            generator.Write("Pending value (if different)");
            generator.InsertCell();
            generator.Write("Default value");
            generator.InsertCell();
            generator.Write("Units");
            generator.EndRow();
            generator.SaveStyle();

            generator.SetStyle(StyleTypes.Table);

            // Rows are ordered by property name, so the table order does not depend on the order
            // in which the server returned the properties.
            foreach (var serverProperty in from sp in m_advancedPropertyMetadatas
                                           orderby sp.Name
                                           select sp)
            {
                generator.InsertCell();
                generator.InsertHyperlink(serverProperty.Name);
                generator.InsertCell();
                generator.InsertHyperlink(serverProperty.Value);
                generator.InsertCell();
                // The cell is always inserted so the columns stay aligned; it is filled only when
                // the pending value differs, e.g. Value "10" with PendingValue "20" shows 20,
                // while equal values leave the cell empty.
                if (IsPendingChangeDifferent(serverProperty))
                    generator.InsertHyperlink(serverProperty.PendingValue);
                generator.InsertCell();
                generator.InsertHyperlink(serverProperty.DefaultValue);
                generator.InsertCell();
                generator.InsertHyperlink(serverProperty.Units);
                generator.EndRow();
            }

            generator.EndTable();
        }

        /// <summary>
        /// Same layout and rules as the advanced table, fed from the basic list; it writes nothing
        /// when that list is empty.
        /// </summary>
        static void GenerateBasicServerProperties(DocumentGenerator generator)
        {
            if (m_basicPropertyMetadatas.Count <= 0)
                return;

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Basic server properties");

            generator.SetStyle(StyleTypes.TableCaption);
            generator.StartTable(new WidthDescription[] { new WidthDescription(30d, true), new WidthDescription(20d, true), new WidthDescription(20d, true), new WidthDescription(20d, true), new WidthDescription(10d, true) }, new WidthDescription(95d, true));

            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();

            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Value");
            generator.InsertCell();
            generator.Write("Pending value (if different)");
            generator.InsertCell();
            generator.Write("Default value");
            generator.InsertCell();
            generator.Write("Units");
            generator.EndRow();
            generator.SaveStyle();

            generator.SetStyle(StyleTypes.Table);

            // Sorted by name, as in the advanced table.
            foreach (var serverProperty in from sp in m_basicPropertyMetadatas
                                           orderby sp.Name
                                           select sp)
            {
                generator.InsertCell();
                generator.InsertHyperlink(serverProperty.Name);
                generator.InsertCell();
                generator.InsertHyperlink(serverProperty.Value);
                generator.InsertCell();
                if (IsPendingChangeDifferent(serverProperty))
                    generator.InsertHyperlink(serverProperty.PendingValue);
                generator.InsertCell();
                generator.InsertHyperlink(serverProperty.DefaultValue);
                generator.InsertCell();
                generator.InsertHyperlink(serverProperty.Units);
                generator.EndRow();
            }

            generator.EndTable();
        }

        /// <summary>
        /// Builds a nine-row description of server-level facts and hands it to TableGenerator,
        /// which calls each getter with the server metadata.
        /// </summary>
        void GenerateProperties(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Server properties");

            // Each column pairs a static getter with its label; the order of the Add calls is the
            // order of the output.
            var tableDescription = new TableDescription<SsasServerContext, ServerMetadata>();
            tableDescription.Columns.Add(new TableColumnDataGenerator<SsasServerContext, ServerMetadata>(new TableColumnDataGenerator<SsasServerContext, ServerMetadata>.GetStringDataSimple(GetDateCreated), "Date created"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<SsasServerContext, ServerMetadata>(new TableColumnDataGenerator<SsasServerContext, ServerMetadata>.GetStringDataSimple(GetDateLastSchemaUpdate), "Last schema update"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<SsasServerContext, ServerMetadata>(new TableColumnDataGenerator<SsasServerContext, ServerMetadata>.GetStringDataSimple(GetDefaultCompatibilityLevel), "Default compatibility level"));
            // Boolean values use the Yes/No column type instead of plain text.
            tableDescription.Columns.Add(new TableColumnYesNoGenerator<SsasServerContext, ServerMetadata>(new TableColumnYesNoGenerator<SsasServerContext, ServerMetadata>.GetBooleanValueSimple(GetIsLoaded), "Is loaded"));
            tableDescription.Columns.Add(new TableColumnYesNoGenerator<SsasServerContext, ServerMetadata>(new TableColumnYesNoGenerator<SsasServerContext, ServerMetadata>.GetBooleanValueSimple(GetLogXmlMessages), "Log XML messages"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<SsasServerContext, ServerMetadata>(new TableColumnDataGenerator<SsasServerContext, ServerMetadata>.GetStringDataSimple(GetProduct), "Product"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<SsasServerContext, ServerMetadata>(new TableColumnDataGenerator<SsasServerContext, ServerMetadata>.GetStringDataSimple(GetServerLocation), "Server location"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<SsasServerContext, ServerMetadata>(new TableColumnDataGenerator<SsasServerContext, ServerMetadata>.GetStringDataSimple(GetServerMode), "Server mode"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<SsasServerContext, ServerMetadata>(new TableColumnDataGenerator<SsasServerContext, ServerMetadata>.GetStringDataSimple(GetVersionString), "Version string"));

            // A new SsasServerContext is built from m_server for this table, and m_serverMetadata
            // is the object the getters read from.
            Helpers.TableGenerator<SsasServerContext, ServerMetadata>.GeneratePropertyTable(generator, new SsasServerContext(m_server), m_serverMetadata, tableDescription);
        }

        /// <summary>
        /// Compares Value with PendingValue using !=, which decides whether the pending column is
        /// filled.
        /// </summary>
        static bool IsPendingChangeDifferent(ServerPropertyMetadata property)
        {
            return property.Value != property.PendingValue;
        }

        /// <summary>
        /// Hides passwords in a connection string before it is logged.
        /// </summary>
        static string MaskConnectionString(string connectionString)
        {
            // Null or empty input is returned unchanged, because there is nothing to mask.
            if (string.IsNullOrEmpty(connectionString))
                return connectionString;

            try
            {
                // The builder parses the key/value pairs and throws ArgumentException on a
                // malformed string, which the catch below handles.
                var builder = new System.Data.Common.DbConnectionStringBuilder { ConnectionString = connectionString };
                // Both common password keys are checked; DbConnectionStringBuilder matches keys
                // case-insensitively, so "PASSWORD=abc" is masked as well.
                foreach (var key in new[] { "Password", "Pwd" })
                    if (builder.ContainsKey(key))
                        builder[key] = "*****";
                return builder.ConnectionString;
            }
            catch (ArgumentException)
            {
                // When the string cannot be parsed, all of it is replaced, so no unparsed text
                // that might hold a password reaches the log.
                return "*****";
            }
        }

        /// <summary>
        /// Writes the server's identity and settings to the log between two separator lines, with
        /// the connection string masked.
        /// </summary>
        static void ServerLoggerInfo()
        {
            Logger.Info("--------------------------------------------");
            Logger.Info("SSAS server name - '{0}'", m_serverMetadata.Name);
            Logger.Info("Connected - '{0}'", m_serverMetadata.Connected);
            Logger.Info("ServerMode - '{0}'", m_serverMetadata.ServerMode);
            // Passed through MaskConnectionString so the log shows the connection details with
            // password values replaced by *****.
            Logger.Info("ConnectionString - '{0}'", MaskConnectionString(m_serverMetadata.ConnectionString));
            Logger.Info("DefaultCompatibilityLevel - '{0}'", m_serverMetadata.DefaultCompatibilityLevel);
            Logger.Info("Edition - '{0}'", m_serverMetadata.Edition);
            Logger.Info("EditionId - '{0}'", m_serverMetadata.EditionId);
            Logger.Info("ProductLevel - '{0}'", m_serverMetadata.ProductLevel);
            Logger.Info("ProductName - '{0}'", m_serverMetadata.ProductName);
            Logger.Info("ServerLocation - '{0}'", m_serverMetadata.ServerLocation);
            Logger.Info("Version - '{0}'", m_serverMetadata.Version);
            Logger.Info("--------------------------------------------");
        }

        /// <summary>
        /// Set only through the Server property and read when building connection strings and
        /// contexts.
        /// </summary>
        Internal.DataSources.SsasServerDatasource m_server;

        /// <summary>
        /// Public and static, so every instance shares one value and the most recent Generate call
        /// determines what the static methods read.
        /// </summary>
        public static ServerMetadata m_serverMetadata;

        /// <summary>
        /// Static and readonly: the list objects are never replaced, only cleared and refilled by
        /// ClasifyServerProperties.
        /// </summary>
        static readonly List<ServerPropertyMetadata> m_advancedPropertyMetadatas = new List<ServerPropertyMetadata>();
        static readonly List<ServerPropertyMetadata> m_basicPropertyMetadatas = new List<ServerPropertyMetadata>();
    }
}
