/*
 * Resets a documentation project to an empty, default state and serializes its options as XML. New
 * first lets the base class reset, then recreates every server, package, selection and source
 * collection, clears the shared data-source registry and applies defaults. OptionsExportToXml
 * wraps whatever OptionsToXml writes in a single root element.
 */
using SelsaRen.Common.Documenter.Classes.DataSources;
using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Classes.Objects.SqlServer;
using SelsaRen.Common.Documenter.Classes.Objects.Ssas;
using SelsaRen.Common.Documenter.Classes.Objects.TableauServer;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Classes.Shared;
using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes
{
    /// <summary>
    /// Exposes documentation project related functionality
    /// </summary>
    public partial class DocProject : Project, IProjectFactory2
    {
        #region - PUBLIC METHODS -

        /// <summary>
        /// creates a new project with some default values
        /// </summary>
        public override void New()
        {
            // The base reset runs before anything here, so this class's own state is rebuilt on
            // top of it.
            base.New();

            // When this flag is false, only the base reset happens and all the collections below
            // keep their current contents.
            if (m_notUsedByProjectDefault)
            {
                // Clears the singleton registry, so the reset reaches beyond this project
                // instance.
                DataSourceManager.Instance.ClearDataSources();
                m_servers = new List<Objects.Instance>();
                m_sqlServers = new List<SqlServerInstance>();
                m_ssasServers = new List<SsasInstance>();
                m_tableauServers = new List<TableauInstance>();
                m_ssisservices = new List<PackageContainer>();
                m_sqlServersForPackages = new List<PackageContainer>();
                Packages = new DatabaseSelection<Package>(false);
                // Server keys are case-insensitive, so "SRV1" and "srv1" share one selection
                // entry; the two package dictionaries below do the same.
                m_tempServersDatabaseSelection = new Dictionary<string, DatabaseSelection<string>>(StringComparer.OrdinalIgnoreCase);
                TempSsisPackages = new Dictionary<string, DatabaseSelection<ShortPackageInfo>>(StringComparer.OrdinalIgnoreCase);
                TempSqlServerPackages = new Dictionary<string, DatabaseSelection<ShortPackageInfo>>(StringComparer.OrdinalIgnoreCase);
                TempPackages = new DatabaseSelection<ShortPackageInfo>(false);
                m_dbSelectedTemplateColl = new Dictionary<string, Dictionary<string, ObjectSelection>>();
                m_srvSelectedTemplateColl = new Dictionary<string, ObjectSelection>();
                TsqlSourceFileNames = new Dictionary<string, Dictionary<string, System.Collections.Specialized.StringCollection>>();
                m_sources = new List<DocConnectionInfo>();
                // Runs only after all collections exist again, and before the name, comments and
                // file name are overwritten.
                SetDefaults();

                Name = string.Empty;
                Comments = string.Empty;
                FileName = DEFAULT_PROJECT_NAME;
                // Clearing both flags marks the fresh project as using the current project and
                // output formats.
                m_oldProjectFormat = false;
                m_oldOutputFormat = false;
            }
        }

        /// <summary>
        /// Exports apex documentation options to xml object
        /// </summary>
        /// <returns>Xml containing documentor options</returns>
        public string OptionsExportToXml()
        {
            // OptionsToXml appends into this same builder, giving "<SelsaRenDocOptions>…" +
            // Environment.NewLine + "</SelsaRenDocOptions>", with no XML declaration.
            StringBuilder xml = new StringBuilder();
            xml.Append("<");
            xml.Append("SelsaRenDocOptions");
            xml.Append(">");
            OptionsToXml(xml);
            xml.Append(Environment.NewLine + "</");
            xml.Append("SelsaRenDocOptions");
            xml.Append(">");
            return xml.ToString();
        }

        #endregion - PUBLIC METHODS -
    }
}
