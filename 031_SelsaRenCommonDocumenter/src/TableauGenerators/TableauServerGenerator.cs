/*
 * Writes the top-level document for a Tableau server. It produces an h1 with the server name, a
 * summary table of every site in the loaded metadata, a full section for each selected site, and a
 * short server properties table. The metadata comes from TableauServerConnection and must already
 * be loaded, because Generate reads Sites and SiteCount from it directly. The datasource set
 * through Server is paired with a per-site datasource to build each SiteGenerator's context.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Logging;
using SelsaRen.Common.TableauLoader.AppLogic;
using System.Linq;

namespace SelsaRen.Common.Documenter.TableauGenerators
{
    internal class TableauServerGenerator : Generator
    {
        /// <summary>
        /// Static and shared by all instances, refreshed at the start of each Generate call.
        /// </summary>
        public static TableauMetadataLoader m_serverMetadata = null;

        private TableauServerDatasource m_server = null;

        /// <summary>
        /// Write-only; the stored value goes unchanged into every site context built by Generate.
        /// </summary>
        internal TableauServerDatasource Server
        {
            set
            {
                m_server = value;
            }
        }

        internal override void Generate(DocumentGenerator generator)
        {
            // If no connection has been made yet this is null, and the Sites loop below throws a
            // NullReferenceException.
            m_serverMetadata = TableauServerConnection.GetTableauServerMetadata();

            Logger.Info("Tableau server generation started");

            ServerLoggerInfo();


            generator.SetStyle(StyleTypes.Header);

            generator.InsertHtml("<h1>Tableau server: " + DocumentGenerator.CurrentTableauServer + "</h1>");

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Sites");
            generator.SetStyle(StyleTypes.TableCaption);
            // Five columns of 20.0 each inside a table of 95.0.
            generator.StartTable(new WidthDescription[] { new WidthDescription(20.0, true), new WidthDescription(20.0, true), new WidthDescription(20.0, true), new WidthDescription(20.0, true), new WidthDescription(20.0, true) }, new WidthDescription(95.0, true));
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Site name");
            generator.InsertCell();
            generator.Write("State");
            generator.InsertCell();
            generator.Write("Project cout");
            generator.InsertCell();
            generator.Write("Group count");
            generator.InsertCell();
            generator.Write("User count");
            generator.EndRow();
            generator.SetStyle(StyleTypes.Table);
            // Lists every site in the metadata, whether or not that site is documented in detail
            // below.
            foreach (var site in m_serverMetadata.Sites)
            {
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                generator.InsertCell();
                generator.RestoreStyle();
                generator.InsertHyperlink(site.Name);
                generator.InsertCell();
                generator.InsertHyperlink(site.State);
                generator.InsertCell();
                generator.InsertHyperlink(site.ProjectCount);
                generator.InsertCell();
                generator.InsertHyperlink(site.GroupCount);
                generator.InsertCell();
                generator.InsertHyperlink(site.UserCount);
                generator.EndRow();
            }
            generator.EndTable();

            // Second pass over the same sites. A detailed section is written only for a site whose
            // name is matched by Contains in at least one entry returned by
            // TableauServerDatasource.Sites().
            foreach (var site in m_serverMetadata.Sites)
            {
                if (TableauServerDatasource.Sites().Any(lst => lst.Contains(site.Name)))
                {
                    // The using block disposes the site datasource once its SiteGenerator
                    // finishes, even if Generate throws.
                    using (TableauSiteDatasource siteDatasource = new TableauSiteDatasource(site))
                    {
                        new SiteGenerator(new TableauServerContex(m_server, siteDatasource)).Generate(generator);
                    }
                }
            }
            // Server properties are written last, after all site sections.
            GenerateProperties(generator);
            Logger.Info("Tableau server generation finished");
        }
        private static  void AddPropertyRow(DocumentGenerator generator, string property, string value)
        {
            generator.InsertCell();
            generator.Write(property);
            generator.InsertCell();
            generator.Write(value);
            generator.EndRow();
        }
        /// <summary>
        /// Uses the same caption, header and property layout as the site table, with a single row
        /// for the site count.
        /// </summary>
        private void GenerateProperties(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.TableCaption);
            generator.StartTable(new WidthDescription[] { new WidthDescription(50.0, true), new WidthDescription(50.0, true) }, new WidthDescription(95.0, true));
            generator.SaveStyle();
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h2>Server properties</h2>");
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Property");
            generator.InsertCell();
            generator.Write("Value");
            generator.EndRow();
            generator.SaveStyle();
            generator.SetStyle(StyleTypes.Table);

            AddPropertyRow(generator, "Site count", m_serverMetadata.SiteCount);

            generator.EndTable();
        }
        private static void ServerLoggerInfo()
        {
           
        }
    }
}
