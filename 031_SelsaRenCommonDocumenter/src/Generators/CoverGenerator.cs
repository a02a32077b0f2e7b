using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Globalization;
using System.Text;
using Aspose.Words;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Internal.Options;

namespace SelsaRen.Common.Documenter.Generators
{
    /// <summary>
    /// The class generates a cover page of the target database document with Aspose.Words document builder
    /// </summary>
    internal class CoverGenerator : Generator
    {
        #region Variables

        private DocumentGenerator m_generator;
        private readonly DocumentBuilder m_builder;
        private readonly DocOptions m_options;
        private readonly List<ServerDataSource> m_servers = new List<ServerDataSource>();
        private readonly List<SharePointServerDatasource> m_sharePointServers = new List<SharePointServerDatasource>();
        private readonly List<SsisDataSource> m_ssisDataSources = new List<SsisDataSource>();
        private readonly List<TableauServerDatasource> m_tableauServers = new List<TableauServerDatasource>();
        private const string DOTS = "...";
        private const int MAX_LENGHT_DATABASE = 40;
        private const int MAX_LENGHT_DATASOURCE = 32;
        private const int MAX_LENGHT_SINGLE_DATABASE = 75;
        #endregion

        /// <summary>
        /// Creates a new instance of the <see cref="CoverGenerator"/> class according to the target cover instruction
        /// </summary>
        /// <param name="builder">An Aspose.Words document builder</param>
        /// <param name="options">Documentation custom options</param>
        /// <param name="servers">List of SQL Servers to which documented databases belongs to</param>
        /// <param name="ssisDataSources">Contains metadata about SSIS catalog databases or SSIS packages deployed to file system</param>
        /// <param name="tableauDatasources">Contains metadata about Tableau server artifacts</param>
        /// <param name="sharePointDatasources">Contains metadata about SharePoint server artifacts</param>
        public CoverGenerator(DocumentBuilder builder, DocOptions options, List<ServerDataSource> servers,
            List<SsisDataSource> ssisDataSources, List<TableauServerDatasource> tableauDatasources, List<SharePointServerDatasource> sharePointDatasources)
        {
            m_options = options;
            m_servers = servers;
            m_ssisDataSources = ssisDataSources;
            m_builder = builder;
            m_tableauServers = tableauDatasources;
            m_sharePointServers = sharePointDatasources;
        }

        /// <summary>
        /// Builds the documentation title with the provided values
        /// </summary>
        /// <param name="str">Documentation title, possibly with placeholders</param>
        /// <param name="generator">A generator for document context</param>
        public string BuildDocTitle(string str,DocumentGenerator generator)
        {
            // This date uses the current culture's default format, unlike the cover date, which
            // uses GeneralHelper.DateFormat.
            var date = DateTime.Now.ToString();

            var sb = new StringBuilder(str);

            // Every occurrence of each placeholder is replaced; a template with no placeholders
            // comes back unchanged.
            sb.Replace("%server%", serversList(generator));
            sb.Replace("%database%", databasesList(generator));            
            sb.Replace("%date%", date);

            return sb.ToString();
        }

        /// <summary>
        /// Generates a cover page against Aspose.Words document builder
        /// </summary>
        /// <param name="generator">A generator for document context</param>
        internal override void Generate(DocumentGenerator generator)
        {
            // The generator is kept in a field so that the helper methods called during this pass
            // can use it.
            m_generator = generator;
            
            // An outer one-row table with a 660.5 wide spacer cell and a 135 wide cell; the inner
            // table that holds the date is nested in the second cell so the date sits at the right
            // edge.
            m_builder.StartTable();
            m_builder.InsertCell();
            m_builder.CellFormat.Width = 660.5;
            m_builder.InsertCell();
            m_builder.CellFormat.Width = 135D;
            m_builder.InsertParagraph();
            m_builder.StartTable();

            //Date
            m_generator.SetStyle(StyleTypes.TableCaption);
            m_builder.InsertCell();
            m_builder.Font.Size = 18;
            m_builder.ParagraphFormat.Alignment = ParagraphAlignment.Right;
            m_builder.InsertParagraph();
            m_builder.Write(DateTime.Now.ToString(GeneralHelper.DateFormat, CultureInfo.InvariantCulture));
            m_builder.EndRow();

            m_builder.EndTable();
            m_builder.EndRow();
            // The outer table is closed through the generator rather than the builder, so any
            // end-of-table handling the generator does also runs here.
            m_generator.EndTable();

            // Only the exact default template text gets the structured cover with a bold type
            // title, a server line and a bulleted database list; any other template is rendered as
            // a single expanded title.
            if (m_options.DocTitleTemplate.Equals("Database documentation: %server%.%database%"))
            {
                // The loop runs while i is 0 through 7, so it writes eight blank lines to push the
                // title down the page.
                for (var i = 0; i <= 7; i++)
                {
                    m_builder.Writeln();
                }

                m_builder.Font.ClearFormatting();
                m_generator.SetStyle(StyleTypes.Header);
                m_builder.Font.Size = 32;
                m_builder.Font.Bold = true;
                m_builder.Writeln(FormatCoverTitle());
                m_builder.Font.Bold = false;
                m_builder.Font.Size = 28;
                m_builder.Write(FormatServersTitle(generator));
                m_builder.Font.ClearFormatting();
                m_generator.SetStyle(StyleTypes.Body);
                m_builder.Font.Color = Color.FromArgb(38, 38, 38);
                m_builder.Font.Size = 24;
                m_builder.Writeln();
                m_builder.ListFormat.ApplyBulletDefault();
                // At most five entries come back, so the bulleted list never holds more than five
                // databases.
                var dbList = FormatDbsTitle(generator);
                foreach (string db in dbList)
                {
                    m_builder.Writeln(db);
                }
                // Bullets are turned off again so the spacing lines that follow are not written as
                // list items.
                m_builder.ListFormat.RemoveNumbers();
                //if there is no 5 databases in documentation, then write more spaces
                //so cover page look more fitting
                FormatSpaces(dbList.Count);
            }
            else
            {
                for (var i = 0; i <= 7; i++)
                {
                    m_builder.Writeln();
                }                

                m_builder.Font.ClearFormatting();
                m_generator.SetStyle(StyleTypes.Header);
                m_builder.Font.Size = 28;
                m_builder.Font.Bold = true;
                m_builder.Write(FormatCoverTitle(generator));

                // This loop writes seven blank lines (i from 0 to 6), one fewer than the loop
                // above the title.
                for (var i = 0; i < 7; i++)
                {
                    m_builder.Writeln();
                }
            }           

            m_builder.Font.ClearFormatting();

            // This mirrors the date table at the top: a 570.5 wide spacer cell and a 225 wide cell
            // that holds the author aligned right.
            m_builder.StartTable();
            m_builder.InsertCell();
            m_builder.CellFormat.Width = 570.5;
            m_builder.InsertCell();
            m_builder.CellFormat.Width = 225D;
            m_builder.InsertParagraph();
            m_builder.StartTable();

            //Author
            m_generator.SetStyle(StyleTypes.Body);
            m_builder.InsertCell();
            m_builder.Font.Color = Color.FromArgb(38, 38, 38);
            m_builder.Font.Size = 18;
            m_builder.ParagraphFormat.Alignment = ParagraphAlignment.Right;
            m_builder.InsertParagraph();
            m_builder.Write(m_options.CopyrightAuthor);
            m_builder.EndRow();

            m_builder.EndTable();
            m_builder.EndRow();
            m_generator.EndTable();
            // The page break ends the cover so the next section starts on a new page.
            m_builder.InsertBreak(BreakType.PageBreak);
            m_builder.Font.ClearFormatting();
        }

        /// <summary>
        /// Formats SQL Server database list text
        /// </summary>
        private string databasesList(DocumentGenerator generator)
        {
            // Names are joined with " ," between them and no separator after the last one; for a,
            // b, c the result is "a ,b ,c".
            StringCollection dbsList = generator.DbsList;

            var sb = new StringBuilder();
            var positionCounter = dbsList.Count;

            foreach (string dbName in dbsList)
            {
                // The name is appended as plain text, so braces in a database name are kept as
                // written.
                sb.Append(dbName);
                positionCounter--;

                if (positionCounter > 0)
                {
                    sb.Append(" ,");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Format cover title for plain database documentation
        /// </summary>
        private string FormatCoverTitle()
        {
            //Database and ssis documentation
            if (m_servers.Count > 0 && m_ssisDataSources.Count > 0)
            {
                return Resources.DATABASE_AND_SSIS_DOCUMENTATION;
            }
            //Ssis documentation
            if (m_ssisDataSources.Count > 0)
            {
                return Resources.SSIS_DOCUMENTATION;
            }
            //Tableau documentation
            if (m_tableauServers.Count > 0)
            {
                //currently this string is the same for tableau and sp
                return Resources.SITE_DOCUMENTATION;
            }
            //SharePoint documentation
            if (m_sharePointServers.Count > 0)
            {
                //currently this string is the same for tableau and sp
                return Resources.SITE_DOCUMENTATION;
            }
            //Database documentation
            return Resources.DATABASE_DOCUMENTATION;

        }

        /// <summary>
        /// Format and build cover title based on values that user provides
        /// </summary>
        private string FormatCoverTitle(DocumentGenerator generator)
        {
            return BuildDocTitle(m_options.DocTitleTemplate, generator);
        }

        /// <summary>
        /// Format databases title and prepare database list: one - truncate to the longer length, up to 5 - truncate, more than 5 - first 5
        /// </summary>
        private List<string> FormatDbsTitle(DocumentGenerator generator)
        {
            var dbsList = new List<string>();
            StringCollection dbsCollection = generator.DbsList;

            // An empty collection yields an empty list, and then FormatSpaces writes five filler
            // lines.
            if (dbsCollection.Count > 0)
            {
                if (dbsCollection.Count == 1)
                {
                    // A single database is allowed 75 characters; with two or more, each is cut to
                    // 40.
                    dbsList.Add(Truncate(dbsCollection[0], MAX_LENGHT_SINGLE_DATABASE));
                }
                if (dbsCollection.Count >= 2 && dbsCollection.Count <= 5)
                {
                    foreach (string dbName in dbsCollection)
                    {
                        dbsList.Add(Truncate(dbName, MAX_LENGHT_DATABASE));
                    }
                }
                if (dbsCollection.Count > 5)
                {
                    // Only the first five names are shown; the rest are dropped from the cover.
                    for (var i = 0; i < 5; i++)
                    {
                        dbsList.Add(Truncate(dbsCollection[i], MAX_LENGHT_DATABASE));
                    }
                }
            }

            return dbsList;
        }

        /// <summary>
        /// Format servers title
        /// </summary>
        private static string FormatServersTitle(DocumentGenerator generator)
        {
            var serversTitle = String.Empty;
            List<string> serversList = generator.ServersList;

            // With more than two servers only the first and the last are shown, for example "s1,
            // s5" for five servers.
            if (serversList.Count > 0)
            {
                if (serversList.Count == 1)
                {
                    serversTitle = Truncate(serversList[0], MAX_LENGHT_DATASOURCE);
                }
                if (serversList.Count == 2)
                {
                    serversTitle = String.Format(CultureInfo.InvariantCulture, "{0}, {1}",
                        Truncate(serversList[0], MAX_LENGHT_DATASOURCE),
                        Truncate(serversList[1], MAX_LENGHT_DATASOURCE));
                }


                if (serversList.Count > 2)
                {
                    serversTitle = String.Format(CultureInfo.InvariantCulture, "{0}, {1}",
                        Truncate(serversList[0], MAX_LENGHT_DATASOURCE),
                        Truncate(serversList[serversList.Count - 1], MAX_LENGHT_DATASOURCE));
                }
            }

            return serversTitle;
        }

        /// <summary>
        /// If there is four, three, two, one or zero databases selected for documentation, then we need to implament more whitespaces
        /// to make cover look better
        /// In last part checks if user is documenting one server or one SSIS catalog and if
        /// true, implements white spaaces
        /// </summary>
        private void FormatSpaces(int dbsCount)
        {
            // Pads the database list up to five lines; with three databases this writes two blank
            // lines.
            var numberOfSpaces = 5 - dbsCount;
            for (var i = 0; i < numberOfSpaces; i++)
            {
                m_builder.Writeln();
            }
            //If checks if user is documenting one server or one SSIS catalog and if
            // true, implements white spaaces            
            if (m_servers.Count == 0 || m_ssisDataSources.Count == 0)
            {
                if (m_servers.Count < 2 || m_ssisDataSources.Count < 2)
                {
                    m_builder.Writeln();
                }
            }
            m_builder.Writeln();
            m_builder.Writeln();
        }

        /// <summary>
        /// Format servers list
        /// </summary>
        private string serversList(DocumentGenerator generator)
        {           
            List<string> serversList = generator.ServersList;
            var sb = new StringBuilder();
            var positionCounter = serversList.Count;

            foreach (string serverName in serversList)
            {                
                // The name is appended as plain text, so braces in a server name are kept as
                // written.
                sb.Append(serverName);
                positionCounter--;

                if (positionCounter > 0)
                {
                    sb.Append(" ,");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Truncates provided string
        /// </summary>
        private static string Truncate(string source, int length)
        {
            if (source.Length > length)
            {
                // Truncation adds "..." after the cut, so the result is three characters longer
                // than the limit; a limit of 32 gives up to 35 characters.
                return source.Substring(0, length) + DOTS;
            }

            return source;
        }
    }
}
