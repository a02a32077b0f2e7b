/*
 * Defines the command line switches for the SQL Server documenter on top of the shared
 * DocCliSwitches set, and maps the ones it owns onto DocOptions. The constructor builds string and
 * multi-string switches that select server engines, integration services packages and project
 * files, reporting services items, analysis services databases, SQL Server packages and database
 * snapshots to include or exclude. CreateSwitches adds three enum switches for the SSIS, SSAS and
 * SSRS detail levels. UpdateDocOptions lets the base class apply its switches first, then copies
 * each applied detail level into the matching options object.
 */
using System.Windows.Forms;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Console;

namespace SelsaRen.Common.Documenter.Classes.Console
{
	/// <summary>
	/// DocCliSwitchs for the SqlApp application.
	/// </summary>
	internal class DocSqlSwitches : DocCliSwitches
    {
        /// <summary>
        /// Enum switches for the detail levels. They stay null until CreateSwitches assigns them,
        /// and UpdateDocOptions dereferences all three, so CreateSwitches must run before
        /// UpdateDocOptions.
        /// </summary>
        CliEnumSwitch m_switchSsasDetails;
        CliEnumSwitch m_switchSsisDetails;
        CliEnumSwitch m_switchSsrsDetails;

		#region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="DocSqlSwitches"/> class.
        /// </summary>
        public DocSqlSwitches()
		{
            // Each switch is built from two name strings and a help text, mostly taken from the
            // CliStrings resources.
            SwitchBitwiseSqlServerEngine = new CliStringSwitch( "set",
                "server_engine_object_types",
                Properties.CliStrings.ServerEngineBitwiseDescr );
            // This is the only switch the constructor places in m_specificSwitches; every other
            // switch it creates goes into m_connectionSwitches.
            m_specificSwitches.Add( SwitchBitwiseSqlServerEngine );

            SwitchIncludeSsisPackages = new CliMultiStringSwitch( "isps",
                "integration_services_packages",
                Properties.CliStrings.ISIncludeDescr );
            // The include and exclude switches for the same kind of item are separate objects,
            // each registered on its own in m_connectionSwitches.
            m_connectionSwitches.Add( SwitchIncludeSsisPackages );

            SwitchIncludeSqlServerEngine = new CliMultiStringSwitch( "sees",
                "server_engines",
                Properties.CliStrings.SSEIncludeDescr );
            m_connectionSwitches.Add( SwitchIncludeSqlServerEngine );

            SwitchIncludeSsisProjectFile = new CliMultiStringSwitch( "ispf",
                "integration_services_project_file",
                Properties.CliStrings.ISPFIncludeDescr );
            m_connectionSwitches.Add( SwitchIncludeSsisProjectFile );

            SwitchIncludeSsisPackagesFromSsisdbCatalog = new CliMultiStringSwitch( "isdbc",
                "integration_service_packages_ssisdb_catalog",
                Properties.CliStrings.ISISDBCIncludeDescr );
            m_connectionSwitches.Add( SwitchIncludeSsisPackagesFromSsisdbCatalog );

            SwitchIncludeSsrsItemsFromFile = new CliMultiStringSwitch( "rsff",
                "reporting_services_items_from_file",
                Properties.CliStrings.RSIncludeDescr );
            m_connectionSwitches.Add( SwitchIncludeSsrsItemsFromFile );

            // The exclude switches use the include switch's short name with an "e" in front, so
            // "rsff" pairs with "ersff".
            SwitchExcludeSsrsItemsFromFile = new CliMultiStringSwitch( "ersff",
                "exclude_reporting_services_items_from_file",
                Properties.CliStrings.RSExcludeDescr );
            m_connectionSwitches.Add( SwitchExcludeSsrsItemsFromFile );

            SwitchIncludeSsrsItemsFromNative = new CliMultiStringSwitch( "rsfn",
                "reporting_services_items_from_native",
                Properties.CliStrings.RSNIncludeDescr );
            m_connectionSwitches.Add( SwitchIncludeSsrsItemsFromNative );

            SwitchExcludeSsrsItemsFromNative = new CliMultiStringSwitch( "ersfn",
                "exclude_reporting_services_items_from_native",
                Properties.CliStrings.RSNExcludeDescr );
            m_connectionSwitches.Add( SwitchExcludeSsrsItemsFromNative );

            SwitchIncludeSsrsItemsFromSharepoint = new CliMultiStringSwitch( "rsfs",
                "reporting_services_items_from_sharepoint",
                Properties.CliStrings.RSSIncludeDescr );
            m_connectionSwitches.Add( SwitchIncludeSsrsItemsFromSharepoint );

            SwitchExcludeSsrsItemsFromSharepoint = new CliMultiStringSwitch( "ersfs",
                "exclude_reporting_services_items_from_share_pt",
                Properties.CliStrings.RSSExcludeDescr );
            m_connectionSwitches.Add( SwitchExcludeSsrsItemsFromSharepoint );

            SwitchIncludeSsasDatabases = new CliMultiStringSwitch( "asdb",
                "analysis_services_databases",
                Properties.CliStrings.SsasDBIncludeDescr );
            m_connectionSwitches.Add( SwitchIncludeSsasDatabases );

            SwitchExcludeSsisPackages = new CliMultiStringSwitch( "eisps",
                "exclude_integration_services_packages",
                Properties.CliStrings.ISExcludeDescr );
            m_connectionSwitches.Add( SwitchExcludeSsisPackages );

            SwitchExcludeSsasPackages = new CliMultiStringSwitch( "easdb",
                "exclude_analysis_services_databases",
                Properties.CliStrings.SsasDBExcludeDescr );
            m_connectionSwitches.Add( SwitchExcludeSsasPackages );

            SwitchExcludeSqlServerPackages = new CliMultiStringSwitch( "essp",
                "exclude_sql_server_packages",
                Properties.CliStrings.SSPExcludeDescr );
            m_connectionSwitches.Add( SwitchExcludeSqlServerPackages );

            SwitchIncludeSqlServerPackages = new CliMultiStringSwitch( "ssp",
                "sql_server_packages",
                Properties.CliStrings.SSPIncludeDescr );
            m_connectionSwitches.Add( SwitchIncludeSqlServerPackages );

            // Registered last, so it is the final entry the constructor adds to
            // m_connectionSwitches.
            SwitchIncludeDatabaseSnapshots = new CliMultiStringSwitch( "dbsnp",
                "database_snapshot",
                "Include database snapshot" );
            m_connectionSwitches.Add( SwitchIncludeDatabaseSnapshots );
        }
		#endregion

        /// <summary>
        /// The lists above hold references to the switch objects created in the constructor, so
        /// assigning a new switch to one of these properties later leaves the registered instance
        /// in the list unchanged.
        /// </summary>
        internal CliStringSwitch SwitchBitwiseSqlServerEngine
        {
            get;
            set;
        }

        internal CliMultiStringSwitch SwitchExcludeSqlServerPackages
        {
            get;
            set;
        }

        internal CliMultiStringSwitch SwitchExcludeSsasPackages
        {
            get;
            set;
        }

        internal CliMultiStringSwitch SwitchExcludeSsisPackages
        {
            get;
            set;
        }

        internal CliMultiStringSwitch SwitchExcludeSsrsItemsFromFile
        {
            get;
            set;
        }

        internal CliMultiStringSwitch SwitchExcludeSsrsItemsFromNative
        {
            get;
            set;
        }

        internal CliMultiStringSwitch SwitchExcludeSsrsItemsFromSharepoint
        {
            get;
            set;
        }

        internal CliMultiStringSwitch SwitchIncludeSqlServerEngine
        {
            get;
            set;
        }

        internal CliMultiStringSwitch SwitchIncludeSqlServerPackages
        {
            get;
            set;
        }

        internal CliMultiStringSwitch SwitchIncludeSsasDatabases
        {
            get;
            set;
        }

        internal CliMultiStringSwitch SwitchIncludeSsisPackages
        {
            get;
            set;
        }

        internal CliMultiStringSwitch SwitchIncludeSsisPackagesFromSsisdbCatalog
        {
            get;
            set;
        }

        internal CliMultiStringSwitch SwitchIncludeSsisProjectFile
        {
            get;
            set;
        }

        internal CliMultiStringSwitch SwitchIncludeSsrsItemsFromFile
        {
            get;
            set;
        }

        internal CliMultiStringSwitch SwitchIncludeSsrsItemsFromNative
        {
            get;
            set;
        }

        internal CliMultiStringSwitch SwitchIncludeSsrsItemsFromSharepoint
        {
            get;
            set;
        }


        #region UpdateDocOptions
        /// <summary>
        /// Update <paramref name="options"/> with switch values in command line.
        /// </summary>
        /// <param name="options">Options to be updated. Must not be null.</param>
        public override void UpdateDocOptions(DocOptions options)
		{
			// The base call runs first so the shared switches are applied to options before the
			// detail levels below are set.
			base.UpdateDocOptions(options);

            // Only an applied switch changes the options; when the user left it out, the existing
            // SsisOptions value is kept rather than reset to the switch default.
            if (m_switchSsisDetails.IsApplied)
            {
                // Value is cast back to SsisOptionTypes, the enum type the switch was created with
                // in CreateSwitches, so the cast matches what the switch parsed.
                options.SsisOptions.Options = (SsisOptionTypes)m_switchSsisDetails.Value;
            }
            if (m_switchSsasDetails.IsApplied)
            {
                // Same pattern as the SSIS case: an unapplied switch leaves SsasOptions.Options as
                // it was.
                options.SsasOptions.Options = (SsasOptionTypes)m_switchSsasDetails.Value;
            }
            if (m_switchSsrsDetails.IsApplied)
            {
                // Same pattern again for SSRS; the three detail switches are independent, so any
                // combination of them can be applied in one run.
                options.SsrsOptions.Options = (SsrsOptionTypes)m_switchSsrsDetails.Value;
            }
        }
		#endregion

        /// <summary>
        /// This will create all command line switches and add them to m_specificSwitches.
        /// It will also store a reference to those who are suitable to a certain UI data (such as servers, logins, etc...).
        /// </summary>
        protected override void CreateSwitches()
        {
            // The base switches are created first, so the detail switches follow them in
            // m_specificSwitches.
            base.CreateSwitches();

            // ssis details
            m_switchSsisDetails = new CliEnumSwitch( "isd",
                "ssis_details",
                SelsaRen.Common.Documenter.Properties.CliStrings.SSISDetailsHelp,
                typeof(SsisOptionTypes), SsisOptionTypes.None );
            // The switch is built from the SsisOptionTypes enum with None as its default value,
            // and it goes into m_specificSwitches, which also holds SwitchBitwiseSqlServerEngine
            // from the constructor.
            m_specificSwitches.Add( m_switchSsisDetails );

            // ssas details
            m_switchSsasDetails = new CliEnumSwitch( "asd",
                "ssas_details",
                SelsaRen.Common.Documenter.Properties.CliStrings.SSASDetailsHelp,
                typeof( SsasOptionTypes ), SsasOptionTypes.None );
            // Built from SsasOptionTypes with default None; UpdateDocOptions casts its Value back
            // to this same type.
            m_specificSwitches.Add( m_switchSsasDetails );

            // ssrs details
            m_switchSsrsDetails = new CliEnumSwitch( "rsd",
                "ssrs_details",
                SelsaRen.Common.Documenter.Properties.CliStrings.SSRSDetailsHelp,
                typeof( SsrsOptionTypes ), SsrsOptionTypes.None );
            // Built from SsrsOptionTypes with default None; this is the last of the three fields
            // UpdateDocOptions depends on.
            m_specificSwitches.Add( m_switchSsrsDetails );
        }
    }
}
