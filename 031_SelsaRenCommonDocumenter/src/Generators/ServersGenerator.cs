/*
 * Writes the top-level server index: a heading, a bookmark and a table with one hyperlinked row
 * per server data source. SetServers must be called first; when the list is unset or empty,
 * Generate writes nothing at all.
 */
using System.Collections.Generic;


using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Contexts;


namespace SelsaRen.Common.Documenter.Generators
{
    /// <summary>
    /// Functionality for generating server index
    /// </summary>
    internal class ServersGenerator : Generator
    {
        /// <summary>
        /// Assigned only through SetServers and null until then.
        /// </summary>
        private List<ServerDataSource> servers;

        internal override void Generate(DocumentGenerator generator)
        {
            // An unset or empty list produces no heading and no table.
            if(this.servers == null || this.servers.Count == 0)
            {
                return;
            }
            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark("SQLServers");
            generator.WriteLine(@"SQL Servers");
            generator.EndBookmark();
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine(Resources.SERVER_INDEX);
            // write table caption
            WidthDescription[] headerWidths = { new WidthDescription(180), null };
            generator.StartTable(headerWidths, new WidthDescription(95, true));
            generator.SetStyle(StyleTypes.TableCaption);
            generator.InsertCell();
            generator.Write(@"Server");
            generator.EndRow();

            generator.SetStyle(StyleTypes.Table);
            // write table data
            if (this.servers != null)
                foreach (ServerDataSource server in this.servers)
                {
                    // Each row forces the table style for the cell, then restores the saved style
                    // before writing the server link.
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(server.Server, new ServerContext(server)); ;
                    generator.EndRow();
                }                                        
            generator.EndTable();
        }

        /// <summary>
        /// Stores the list reference as given; Generate reads it at call time.
        /// </summary>
        internal void SetServers(List<ServerDataSource> value)
        {
            this.servers = value;
        }
    }
}
