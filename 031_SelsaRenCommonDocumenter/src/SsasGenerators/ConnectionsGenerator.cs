/*
 * Writes the connections section of a database document: a header, a five-column summary table
 * with one row per data source of the context's database, then a detailed section for each data
 * source. Generate drives the given DocumentGenerator in a fixed order of style, table, cell, row
 * and table-end calls. One ConnectionGenerator is reused for the detail sections.
 */
namespace SelsaRen.Common.Documenter.SsasGenerators
{
    using System.Globalization;

    using SelsaRen.Common.Documenter.Contexts;
    using SelsaRen.Common.Documenter.Helpers;
    using SelsaRen.Common.Logging;

    using SSASLoader.MetadataModels.Server.Database.DataSource;

    internal class ConnectionsGenerator : ObjectsGenerator
    {
        public ConnectionsGenerator(SsasDatabaseContext context) : base(context)
        { }

        internal override void Generate(DocumentGenerator generator)
        {
            Logger.Info("Connections generation started");
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h3>Connections</h3>");
            generator.WriteLine("List of connections");

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Connections");

            generator.SetStyle(StyleTypes.TableCaption);
            // Five column widths of 20 match the five header cells and five row cells below, so
            // adding a column needs a width here, a header cell and a row cell.
            generator.StartTable(
                new []
                {
                    new WidthDescription(20),
                    new WidthDescription(20),
                    new WidthDescription(20),
                    new WidthDescription(20),
                    new WidthDescription(20)
                },
                new WidthDescription(95));

            // The caption style is saved and restored around the first cell insertion, so the
            // header text is written in the caption style.
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Source");
            generator.InsertCell();
            generator.Write("Impersonation type");
            generator.InsertCell();
            generator.Write("Last schema update");
            generator.InsertCell();
            generator.Write("Date created");
            generator.EndRow();
            // The caption style is saved before data rows switch to the table style.
            generator.SaveStyle();
            generator.SetStyle(StyleTypes.Table);
            // Each data source adds one row, with its five values in header order and each
            // inserted as a hyperlink.
            foreach (DataSourceMetadata connection in Context.Database.DataSources)
            {
                generator.InsertCell();
                generator.InsertHyperlink(connection.Name);
                generator.InsertCell();
                generator.InsertHyperlink(connection.ParentServer.Name);
                generator.InsertCell();
                generator.InsertHyperlink(connection.ImpersonationInfo.ImpersonationMode.ToString());
                generator.InsertCell();
                // Invariant culture keeps timestamp text the same whatever the machine's locale.
                generator.InsertHyperlink(connection.LastSchemaUpdate.ToString(CultureInfo.InvariantCulture));
                generator.InsertCell();
                generator.InsertHyperlink(connection.CreatedTimestamp.ToString(CultureInfo.InvariantCulture));
                generator.EndRow();
            }

            generator.EndTable();
            generator.WriteLine(" ");

            ConnectionGenerator connectionGenerator = new ConnectionGenerator(Context);
            foreach (DataSourceMetadata connection in Context.Database.DataSources)
            {
                // SetConnection must come before each Generate call, because the same instance
                // serves every data source.
                connectionGenerator.SetConnection(connection);
                connectionGenerator.Generate(generator);
            }

            Logger.Info("Connections generation finished");
        }
    }
}
