/*
 * Turns the SQL-related command-line switches into data sources registered with
 * DataSourceManager.Instance and into connection entries in the project. ProcessSourceSpecific is
 * the entry point: it walks the applied switches in a fixed order and hands each one to a parser.
 * Each parser splits the switch values into server, credentials and item names, creates or
 * refreshes the matching data source, and marks the requested items as checked. The package
 * parsers record every parsed name in per-process selection lists; later calls use these to reject
 * a server named by both an include and an exclude switch, and CheckFailedSource reads them to
 * report requested packages that were not found. Format errors are gathered in a flag and raised
 * as a CliException with an exit code once all of a switch's values have been walked.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Classes.DataSources;
using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Classes.Objects.SqlServer;
using SelsaRen.Common.Documenter.Console;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.SsisLoader;

namespace SelsaRen.Common.Documenter.Classes.Console.CliProcess
{
    /// <summary>
    /// Command-line process for SQL sources; the base class receives the project, which the parsers
    /// reach through m_project.
    /// </summary>
    internal class DocSqlCliProcess : DocSharedCliProcess
    {
        /// <summary>
        /// Switch set this process reads; the constructor ensures it is a DocSqlSwitches.
        /// </summary>
        private DocSqlSwitches m_cliSwitches;
        /// <summary>
        /// Package names recorded by ParseSqlServerPackageSources, one per token, used for the
        /// include/exclude conflict check and by CheckFailedSource.
        /// </summary>
        private readonly List<DocConsole.CliSourceSelection> m_sqlServerPackagesSelection;
        /// <summary>
        /// Same list object the caller passed in, so SSIS selections appended by ParseSsisSources
        /// are also visible to the caller and to CheckFailedSource.
        /// </summary>
        private readonly List<DocConsole.CliSourceSelection> m_ssisSelection;
        /// <summary>
        /// These three lists record every SSRS file path or report server URL that was loaded, each
        /// as an included selection with empty database and login.
        /// </summary>
        private readonly List<DocConsole.CliSourceSelection> m_ssrsItemsFromFile;
        private readonly List<DocConsole.CliSourceSelection> m_ssrsItemsFromNative;
        private readonly List<DocConsole.CliSourceSelection> m_ssrsItemsFromSharePoint;


        #region Constructors

        /// <summary>
        /// Accepts only a DocSqlSwitches collection; any other switch type, or null, throws
        /// ArgumentException, so later code can use m_cliSwitches without casting.
        /// </summary>
        public DocSqlCliProcess(DocCliSwitches collection, List<DocConsole.CliSourceSelection> ssisSelection, DocProject project)
            : base(project)
        {
            if (collection is DocSqlSwitches)
                m_cliSwitches = collection as DocSqlSwitches;
            else
                throw new ArgumentException();

            // The SQL Server package and SSRS lists start empty, while the SSIS list comes from
            // the caller.
            m_sqlServerPackagesSelection = new List<DocConsole.CliSourceSelection>();
            m_ssisSelection = ssisSelection;
            m_ssrsItemsFromFile = new List<DocConsole.CliSourceSelection>();
            m_ssrsItemsFromNative = new List<DocConsole.CliSourceSelection>();
            m_ssrsItemsFromSharePoint = new List<DocConsole.CliSourceSelection>();
        }

        #endregion //Constructors

        #region Methods

        /// <summary>
        /// Looks for a data source that ended up with nothing selected and turns it into a CLI
        /// error. Database engines fail outright, while SSIS and SQL Server package sources fail
        /// only when one of the requested names is missing. For any other source type, or when
        /// every requested package exists, the method returns without error.
        /// </summary>
        public override void CheckFailedSource()
        {
            DataSource dataSourceWichHaveNoSelection = DataSources.DataSourceManager.Instance.FindDataSourceWithNoSelections();
            if (dataSourceWichHaveNoSelection != null)
            {
                // For a database engine with no selection, none of the named databases could be
                // used, so no finer check is made.
                if (dataSourceWichHaveNoSelection.SourceType == SourceType.DbEngine)
                {
                    string errorMessage = String.Format(CultureInfo.CurrentCulture, "Not valid/accessible database(s) are specified for server {0}", dataSourceWichHaveNoSelection.Name);
                    throw new CliException((int)DocConsoleExitCodes.General, errorMessage);
                }
                else if (dataSourceWichHaveNoSelection.SourceType == SourceType.SSIS)
                {
                    var source = dataSourceWichHaveNoSelection as DataSourceSsisPackage;

                    // Only selections recorded for this server are checked; the first requested
                    // package that is not among the container's known packages stops the run.
                    foreach (var sel in m_ssisSelection)
                        if (sel.Server == dataSourceWichHaveNoSelection.Name)
                        {
                            bool isPackageFound = false;
                            var selectionSource = sel;

                            // The loop body only flags a match: any key equal to the requested
                            // name counts as found. Example: requesting Load on a server whose
                            // packages are Load and Clean finds one key, so nothing is thrown.
                            foreach (var db in source.SsisPackageContainer.Packages.AllDatabases.Keys.Where(pak => pak == selectionSource.Database))
                                isPackageFound = true;

                            if (isPackageFound == false)
                            {
                                string errorMessage = String.Format(CultureInfo.CurrentCulture, "Package {0} set for documenting from {1} does not exist", sel.Database, dataSourceWichHaveNoSelection.Name);
                                throw new CliException((int)DocConsoleExitCodes.General, errorMessage);
                            }
                        }
                }
                else if (dataSourceWichHaveNoSelection.SourceType == SourceType.SQLServerPackage)
                {
                    DataSourceSqlServerPackage source = dataSourceWichHaveNoSelection as DataSourceSqlServerPackage;

                    // Same check as the SSIS branch, but against the names recorded by
                    // ParseSqlServerPackageSources.
                    foreach (DocConsole.CliSourceSelection selectionSource in m_sqlServerPackagesSelection)
                        if (selectionSource.Server == dataSourceWichHaveNoSelection.Name)
                        {
                            bool isFound = false;
                            foreach (string db in source.SsisPackageContainer.Packages.AllDatabases.Keys.Where(pak => pak == selectionSource.Database))
                                isFound = true;

                            if (isFound == false)
                            {
                                string errorMessage = String.Format(CultureInfo.CurrentCulture, "Package {0} set for documenting from {1} does not exist", selectionSource.Database, dataSourceWichHaveNoSelection.Name);
                                throw new CliException((int)DocConsoleExitCodes.General, errorMessage);
                            }
                        }
                }
            }
        }

        /// <summary>
        /// Order matters: each include switch runs before its exclude counterpart, so the exclude
        /// parser sees the names the include parser recorded and can reject a server named in both.
        /// Every Integration Services switch checks the installation first, before any parsing, and
        /// stops with a General exit code if it is absent.
        /// </summary>
        public override void ProcessSourceSpecific()
        {
            if (m_cliSwitches.SwitchIncludeSqlServerEngine.IsApplied)
                ParseServerEngineSources(m_cliSwitches.SwitchIncludeSqlServerEngine, m_project, true);

            if (m_cliSwitches.SwitchIncludeSsasDatabases.IsApplied)
                ParseSsasDbEngineSources(m_cliSwitches.SwitchIncludeSsasDatabases, m_project, true);

            if (m_cliSwitches.SwitchIncludeSqlServerPackages.IsApplied)
            {
                if (PackageContainer.CheckIntegrationServiceInstalled())
                    ParseSqlServerPackageSources(m_cliSwitches.SwitchIncludeSqlServerPackages, m_project, true);
                else
                    throw new CliException((int)DocConsoleExitCodes.General, "Integration Service is not installed. Please install SSIS.");
            }

            if (m_cliSwitches.SwitchExcludeSqlServerPackages.IsApplied)
            {
                if (PackageContainer.CheckIntegrationServiceInstalled())
                    ParseSqlServerPackageSources(m_cliSwitches.SwitchExcludeSqlServerPackages, m_project, false);
                else
                    throw new CliException((int)DocConsoleExitCodes.General, "Integration Service is not installed. Please install SSIS.");
            }
           
            if (m_cliSwitches.SwitchIncludeSsisPackages.IsApplied)
            {
                if (PackageContainer.CheckIntegrationServiceInstalled())
                    ParseSsisSources(m_cliSwitches.SwitchIncludeSsisPackages, m_project, true);
                else
                    throw new CliException((int)DocConsoleExitCodes.General, "Integration Service is not installed. Please install SSIS.");
            }
            
            if (m_cliSwitches.SwitchExcludeSsisPackages.IsApplied)
            {
                if (PackageContainer.CheckIntegrationServiceInstalled())
                    ParseSsisSources(m_cliSwitches.SwitchExcludeSsisPackages, m_project, false);
                else
                    throw new CliException((int)DocConsoleExitCodes.General, "Integration Service is not installed. Please install SSIS.");
            }

            if (m_cliSwitches.SwitchIncludeSsisPackagesFromSsisdbCatalog.IsApplied)
            {
                if (PackageContainer.CheckIntegrationServiceInstalled())
                    ParseSsisdbCatalog(m_cliSwitches.SwitchIncludeSsisPackagesFromSsisdbCatalog, m_project, true);
                else
                    throw new CliException((int)DocConsoleExitCodes.General, "Integration Service is not installed. Please install SSIS.");
            }

            if (m_cliSwitches.SwitchIncludeSsisProjectFile.IsApplied)
            {
                if (PackageContainer.CheckIntegrationServiceInstalled())
                    ParseSsisSourceProjectFile(m_cliSwitches.SwitchIncludeSsisProjectFile, m_project, true);
                else
                    throw new CliException((int)DocConsoleExitCodes.General, "Integration Service is not installed. Please install SSIS.");
            }

            // SSRS switches need no installation check; include and exclude reach the same parser
            // with the flag set accordingly.
            if (m_cliSwitches.SwitchIncludeSsrsItemsFromFile.IsApplied)
                ParseSsrsFromFileSources(m_cliSwitches.SwitchIncludeSsrsItemsFromFile, m_project, true);

            if (m_cliSwitches.SwitchExcludeSsrsItemsFromFile.IsApplied)
                ParseSsrsFromFileSources(m_cliSwitches.SwitchExcludeSsrsItemsFromFile, m_project, false);

            if (m_cliSwitches.SwitchIncludeSsrsItemsFromNative.IsApplied)
                ParseSsrsFromNativeSources(m_cliSwitches.SwitchIncludeSsrsItemsFromNative, m_project, true);
            
            if (m_cliSwitches.SwitchExcludeSsrsItemsFromNative.IsApplied)
                ParseSsrsFromNativeSources(m_cliSwitches.SwitchExcludeSsrsItemsFromNative, m_project, false);

            if (m_cliSwitches.SwitchIncludeSsrsItemsFromSharepoint.IsApplied)
                ParseSsrsFromSharepointSources(m_cliSwitches.SwitchIncludeSsrsItemsFromSharepoint, m_project, true);

            if (m_cliSwitches.SwitchExcludeSsrsItemsFromSharepoint.IsApplied)
                ParseSsrsFromSharepointSources(m_cliSwitches.SwitchExcludeSsrsItemsFromSharepoint, m_project, false);

            // The bitwise value must parse as a long in invariant culture. Any parse failure,
            // whatever its cause, becomes an InvalidSwitchValue error naming the switch, and only
            // a parsed value reaches the project.
            if (m_cliSwitches.SwitchBitwiseSqlServerEngine.IsApplied)
            {
                long engineBitwise;
                try
                {
                    engineBitwise = long.Parse(m_cliSwitches.SwitchBitwiseSqlServerEngine.Value.ToString(),
                                                            CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    throw new CliException((int)DocConsoleExitCodes.InvalidSwitchValue,
                                                            String.Format(CultureInfo.CurrentCulture,
                                                            Properties.CliStrings.SwitchValueShouldBeBitwiseConstant, m_cliSwitches.SwitchBitwiseSqlServerEngine.DisplayName));
                }

                m_project.LoadServerEngineBitwise(engineBitwise);
            }
        }

        /// <summary>
        /// Each value has the form server or server:login.password. Credentials are taken after the
        /// last colon and split at their first dot, so srv:sa.p.w gives login sa and password p.w.
        /// An empty server, or a password without a login as in srv:.pw, stops the loop and raises
        /// InvalidSwitchValue. Data sources for values before the bad one have already been
        /// registered by then.
        /// </summary>
        private void ParseServerEngineSources(CliMultiStringSwitch sw, DocProject project, bool include)
        {
            String[] sources = (String[])(sw.Value);

            bool correct = true;
            for (int i = 0; i < sources.Length; i++)
            {
                String source = sources[i];
                String login = String.Empty, password = String.Empty;
                int pos = source.LastIndexOf(":", StringComparison.CurrentCultureIgnoreCase);
                if (pos != -1)
                {
                    String loginpwd = source.Substring(pos + 1);
                    int pos2 = loginpwd.IndexOf(".", StringComparison.CurrentCultureIgnoreCase);
                    if (pos2 != -1)
                    {
                        login = loginpwd.Substring(0, pos2);
                        password = loginpwd.Substring(pos2 + 1);
                    }
                    else
                        login = loginpwd;
                    // A login without a password, as in srv:sa, is allowed; only a password with
                    // an empty login is rejected.
                    if (login.Length == 0 && password.Length > 0)
                    {
                        correct = false;
                        break;
                    }
                    // The server part is whatever remains before that last colon.
                    source = source.Substring(0, pos);
                }
                if (String.IsNullOrEmpty(source))
                {
                    correct = false;
                    break;
                }
        
                String serverName = source;
                // A name containing windows.net is cut right after that suffix, because IndexOf
                // plus its 11 characters ends there: db1.database.windows.net,1433 becomes
                // db1.database.windows.net.
                if (source.Contains("windows.net"))
                {
                    serverName = source.Substring(0, source.IndexOf("windows.net") + 11);
                }

                // The entry starts as a trusted connection and switches to login authentication
                // below when a login was given; its server name is lowercased with the current
                // culture.
                DocConnectionInfo info = new DocConnectionInfo
                                             {
                                                 Connected = true,
                                                 ServerName = serverName.ToLower(Thread.CurrentThread.CurrentCulture), 
                                                 Type = SourceType.ServerEngine,
                                                 Password = password,
                                                 Login = login,
                                                 TrustedConnection = true
                                             };
                // Supplying a login also sets the project to store raw passwords.
                if (login.Length > 0)
                {
                    info.TrustedConnection = false;
                    project.SaveRawPasswords = true;
                }

                //The server does not exist
                DataSourceServerEngine engine = (DataSourceServerEngine)DataSourceManager.Instance.FindDataSource(SourceType.ServerEngine, serverName);
                // A new server is connected through AddDataSource, and any exception there becomes
                // a ConnectionProblem error naming the server. An existing server is instead
                // updated with the new connection details, reinitialized, and has its selection
                // refreshed.
                if (engine == null)
                {
                    try
                    {
                        engine = (DataSourceServerEngine)DataSourceManager.Instance.AddDataSource(project, info, true);
                    }
                    catch (Exception)
                    {
                        throw new CliException((int)DocConsoleExitCodes.ConnectionProblem,
                                                                String.Format(CultureInfo.CurrentCulture, CliStrings.ConnectionFailed, serverName, CliStrings.DatabaseEngineWasNotFound));
                    }
                    
                }
                else
                {
                    engine.Update(info);
                    engine.Initialize(project);
                    engine.RefreshSelection();
                }

                // Every instance the server reports is marked checked.
                foreach (SqlServerInstanceInfo ins in engine.Server.InstanceInfos)
                    ins.Checked = true;

            }

            // The error message shows all values of the switch joined with dots, along with the
            // name under which the switch was applied.
            if (!correct)
            {
                String errorMessage = String.Format(CultureInfo.CurrentCulture,
                                                    CliStrings.IcorrectSwitchFormatFmt, String.Join(".", sources), sw.AppliedName);
                throw new CliException((int)DocConsoleExitCodes.InvalidSwitchValue, errorMessage);
            }
        }

        /// <summary>
        /// Each value has the form serverpart:packagelist. The server part is server or
        /// server.login.password, or, when the server name itself contains dots, [server] or
        /// [server].login.password. The package list after the first colon is tokenized with
        /// ParseDottedSwitch; each token is a package name, optionally followed by a colon and text
        /// that is dropped when recording. A data source is created and loaded for each value, and
        /// it must end up with at least one package to analyze.
        /// </summary>
        private void ParseSqlServerPackageSources(CliMultiStringSwitch sw, DocProject project, bool isInclude)
        {
            String[] sources = (String[])(sw.Value);
            bool correct = true;

            foreach (String sourceCandidate in sources)
            {
                var source = sourceCandidate;
                string serverName;
                String login = String.Empty, password = String.Empty;
                String[] switchTokens;
                int lastSplitterPosition = source.LastIndexOf(":", StringComparison.Ordinal);
                int firstSplitterPosition = source.IndexOf(":", StringComparison.Ordinal);

                // A value without any colon has no package list and is rejected.
                if (lastSplitterPosition == -1)
                {
                    correct = false;
                    break;
                }

                // Everything before the first colon holds the server and any credentials.
                String sqlserverTrustedConnection = source.Substring(0, firstSplitterPosition);

                // Bracketed form: [my.server].sa.pw yields server my.server, and the remainder
                // .sa.pw has dots at positions 0 and 3, so credentials are read after the first
                // dot as login sa and password pw. With only one dot, as in [srv].sa, no
                // credentials are taken.
                if (sqlserverTrustedConnection.StartsWith("[", StringComparison.Ordinal))
                {
                    var index = sqlserverTrustedConnection.IndexOf("]", StringComparison.Ordinal);
                    if (index != -1)
                    {
                        serverName = sqlserverTrustedConnection.Substring(1, index - 1);

                        sqlserverTrustedConnection = sqlserverTrustedConnection.Substring(index + 1);
                        int windowsServerPositionOfDilimiter = sqlserverTrustedConnection.IndexOf(".", StringComparison.Ordinal);
                        int wholeSwitchLastPositionOfDilimiter = sqlserverTrustedConnection.LastIndexOf(".", StringComparison.Ordinal);
                        if (windowsServerPositionOfDilimiter != -1 && windowsServerPositionOfDilimiter < wholeSwitchLastPositionOfDilimiter)
                        {
                            String sqlServerAuthentication = sqlserverTrustedConnection.Substring(windowsServerPositionOfDilimiter + 1);
                            int sqlServerAuthenticationFirstSplitterPosition = sqlServerAuthentication.IndexOf(".", StringComparison.Ordinal);
                            if (sqlServerAuthenticationFirstSplitterPosition != -1)
                            {
                                login = sqlServerAuthentication.Substring(0, sqlServerAuthenticationFirstSplitterPosition);
                                password = sqlServerAuthentication.Substring(sqlServerAuthenticationFirstSplitterPosition + 1);
                                // As with engine sources, a password without a login is rejected.
                                if (login.Length == 0 && password.Length > 0)
                                {
                                    correct = false;
                                    break;
                                }
                            }
                            else
                            {
                                if (isInclude && sqlServerAuthentication.Length > 0)
                                    password = sqlServerAuthentication;
                                else
                                {
                                    correct = false;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A missing closing bracket is a format error.
                        correct = false;
                        break;
                    }
                }
                else
                {
                    // Plain form: the server name ends at the first dot, so srv.sa.pw gives server
                    // srv, login sa and password pw. srv.sa gives server srv and no credentials,
                    // because its first and last dot are the same dot.
                    int windowsServerPositionOfDilimiter = sqlserverTrustedConnection.IndexOf(".", StringComparison.Ordinal);
                    int wholeSwitchLastPositionOfDilimiter = sqlserverTrustedConnection.LastIndexOf(".", StringComparison.Ordinal);

                    if (windowsServerPositionOfDilimiter == -1)
                    {
                        serverName = sqlserverTrustedConnection;
                    }
                    else
                    {
                        serverName = sqlserverTrustedConnection.Substring(0, windowsServerPositionOfDilimiter);

                        if (windowsServerPositionOfDilimiter < wholeSwitchLastPositionOfDilimiter)
                        {
                            String sqlServerAuthentication = sqlserverTrustedConnection.Substring(windowsServerPositionOfDilimiter + 1);
                            int sqlServerAuthenticationFirstSplitterPosition = sqlServerAuthentication.IndexOf(".", StringComparison.Ordinal);
                            if (sqlServerAuthenticationFirstSplitterPosition != -1)
                            {
                                login = sqlServerAuthentication.Substring(0, sqlServerAuthenticationFirstSplitterPosition);
                                password = sqlServerAuthentication.Substring(sqlServerAuthenticationFirstSplitterPosition + 1);
                                if (login.Length == 0 && password.Length > 0)
                                {
                                    correct = false;
                                    break;
                                }
                            }
                            else
                            {
                                if (isInclude && sqlServerAuthentication.Length > 0)
                                    password = sqlServerAuthentication;
                                else
                                {
                                    correct = false;
                                    break;
                                }
                            }
                        }
                    }
                }

                // The package list starts after the first colon.
                source = source.Substring(firstSplitterPosition + 1);
                switchTokens = DocConsole.ParseDottedSwitch(source);

                

                // A server already recorded with the opposite include flag means both the include
                // and the exclude switch name it. Server names are compared case-insensitively in
                // the current culture.
                foreach (var sel in m_sqlServerPackagesSelection)
                    if (sel.Server.ToLower(Thread.CurrentThread.CurrentCulture) == serverName.ToLower(Thread.CurrentThread.CurrentCulture) && isInclude != sel.IsInclude)
                    {
                        String error = String.Format(CultureInfo.InvariantCulture, CliStrings.SameValuesErrorFmt,
                        m_cliSwitches.SwitchIncludeSqlServerPackages.ShortName, m_cliSwitches.SwitchIncludeSqlServerPackages.FullName,
                        m_cliSwitches.SwitchExcludeSqlServerPackages.ShortName, m_cliSwitches.SwitchExcludeSqlServerPackages.FullName, serverName);

                        throw new CliException((int)DocConsoleExitCodes.InvalidSwitchValue, error);
                    }

                //look if this server exists already
                DocConnectionInfo info = project.Sources.FirstOrDefault(sourceInfo => sourceInfo.ServerName.ToLower(Thread.CurrentThread.CurrentCulture) == serverName.ToLower(Thread.CurrentThread.CurrentCulture) && sourceInfo.Type == SourceType.SQLServerPackage);
                // An existing project entry is reused unchanged, so credentials parsed here take
                // effect only when the entry is new. A new entry uses a trusted connection unless
                // a login or password was given, and it starts as not connected.
                if (info == null)
                {
                    info = new DocConnectionInfo { Type = SourceType.SQLServerPackage, ServerName = serverName };
                    if (String.IsNullOrEmpty(login) && String.IsNullOrEmpty(password))
                        info.TrustedConnection = true;
                    else
                    {
                        info.TrustedConnection = false;
                        info.Login = login;
                        info.Password = password;
                    }
                    info.Connected = false;
                    project.Sources.Add(info);
                }

                // The project keeps one temporary package selection per server, keyed by the name
                // as first given and matched case-insensitively. Its UseChecked flag follows this
                // switch's include or exclude mode.
                DatabaseSelection<ShortPackageInfo> targetSelection = project.TempSqlServerPackages.Keys.Where(key => key.ToLower(Thread.CurrentThread.CurrentCulture) == serverName.ToLower(Thread.CurrentThread.CurrentCulture)).Select(key => project.TempSqlServerPackages[key]).FirstOrDefault();
                if (targetSelection == null)
                {
                    targetSelection = new DatabaseSelection<ShortPackageInfo>(false);
                    project.TempSqlServerPackages.Add(serverName, targetSelection);
                }

                targetSelection.UseChecked = isInclude;

                // The result of Load is stored in the flag tested after the loop. The data source
                // must then hold at least one package to analyze, or the run stops with a General
                // error.
                DataSourceSqlServerPackage salePackage = (DataSourceSqlServerPackage)DataSources.DataSourceManager.CreateDataSource(SourceType.SQLServerPackage);
                correct = salePackage.Load(project, info, switchTokens, isInclude);

                if (salePackage.Selection.ItemsForAnalyze.Count == 0)
                {
                    string errorMessage = String.Format(CultureInfo.CurrentCulture, "Specify at least one valid/existing package in SQL Server {0}.", salePackage.Name);
                    throw new CliException((int)DocConsoleExitCodes.General, errorMessage);
                }

                DataSources.DataSourceManager.Instance.AddDataSource(salePackage);

                // Starts at token 0 because the server was split off before tokenizing. Each
                // package name, cut at its first colon, is recorded with the login and server for
                // later switches and CheckFailedSource; an empty token marks the switch malformed.
                for (int i = 0; i < switchTokens.Length; i++)
                {
                    if (switchTokens[i].Length == 0)
                    {
                        correct = false;
                        break;
                    }
                    int pos = switchTokens[i].IndexOf(":", StringComparison.CurrentCultureIgnoreCase);
                    String dbName = (pos == -1 ? switchTokens[i] : switchTokens[i].Substring(0, pos));

                    DocConsole.CliSourceSelection selection = new DocConsole.CliSourceSelection(isInclude, dbName, login, serverName);

                    m_sqlServerPackagesSelection.Add(selection);
                }
            }
            if (!correct)
            {
                String errorMessage = String.Format(CultureInfo.InvariantCulture, CliStrings.IcorrectSwitchFormatFmt, String.Join(".", sources), sw.AppliedName);

                throw new CliException((int)DocConsoleExitCodes.InvalidSwitchValue, errorMessage);
            }
            return;
        }

        /// <summary>
        /// Each value has the form server.db1.db2 with an optional :login.password suffix, which is
        /// parsed as in ParseServerEngineSources. The first token is the server, and at least one
        /// database token must follow. Database names are lowercased and added to the checked set
        /// only when the server knows them, so unknown names are skipped without error.
        /// </summary>
        private static void ParseSsasDbEngineSources(CliMultiStringSwitch sw, DocProject project, bool isInclude)
        {
            String[] sources = (String[])(sw.Value);

            bool correct = true;
            foreach (String sourceCandidate in sources)
            {
                String source = sourceCandidate;
                String login = String.Empty, password = String.Empty;
                int pos = source.LastIndexOf(":", StringComparison.CurrentCultureIgnoreCase);
                if (pos != -1)
                {
                    String actual = source.Substring(pos + 1);
                    int pos2 = actual.IndexOf(".", StringComparison.CurrentCultureIgnoreCase);
                    if (pos2 != -1)
                    {
                        login = actual.Substring(0, pos2);
                        password = actual.Substring(pos2 + 1);
                    }
                    else
                        login = actual;
                    if (login.Length == 0 && password.Length > 0)
                    {
                        correct = false;
                        break;
                    }
                    source = source.Substring(0, pos);
                }

                String[] switchTokens = DocConsole.ParseDottedSwitch(source);
                if (switchTokens.Length < 2 || switchTokens[0].Length == 0)
                {
                    correct = false;
                    break;
                }
                String serverName = switchTokens[0];
                DocConnectionInfo info = new DocConnectionInfo
                {
                    Connected = true,
                    ServerName = serverName.ToLower(System.Threading.Thread.CurrentThread.CurrentCulture),
                    Type = SourceType.Ssas,
                    Password = password,
                    Login = login,
                    TrustedConnection = true
                };
                if (login.Length > 0)
                {
                    info.TrustedConnection = false;
                    project.SaveRawPasswords = true;
                }

                DataSourceSsas ssas = (DataSourceSsas)DataSourceManager.Instance.FindDataSource(SourceType.Ssas, serverName);
                if (ssas == null)
                {
                    try
                    {
                        ssas = (DataSourceSsas)DataSourceManager.Instance.AddDataSource(project, info, true);
                    }
                    catch (Exception)
                    {
                        throw new CliException((int)DocConsoleExitCodes.ConnectionProblem,
                                                                String.Format(CultureInfo.CurrentCulture, CliStrings.ConnectionFailed, serverName, CliStrings.DatabaseEngineWasNotFound));
                    }
                }
                else
                {
                    ssas.Update(info);
                    ssas.Initialize(project);
                    ssas.RefreshSelection();
                }
                // The include or exclude mode applies to the server's whole database selection.
                ssas.Server.DbSelection.UseChecked = isInclude;

                //change checking state for each database
                for (int i = 1; i < switchTokens.Length; i++)
                {
                    // An empty database token marks the switch malformed and leaves only this
                    // inner loop; the outer loop still moves on to the next value before the error
                    // is raised.
                    if (switchTokens[i].Length == 0)
                    {
                        correct = false;
                        break;
                    }
                    String actualDbName = switchTokens[i].ToLower(System.Threading.Thread.CurrentThread.CurrentCulture);
                    if (ssas.Server.DbSelection.AllDatabases.Contains(actualDbName))
                    {
                        ShortDatabaseInfo dbInfo = ssas.Server.DbSelection.AllDatabases[actualDbName];
                        // Names that are already checked are not added twice.
                        if (!ssas.Server.DbSelection.CheckedDatabases.Contains(actualDbName))
                            ssas.Server.DbSelection.CheckedDatabases.Add(actualDbName, dbInfo);
                    }
                }
                // Called after the checked set is updated, for both new and existing sources.
                ssas.RefreshSelection();
            }

            if (!correct)
            {
                String error = String.Format(CultureInfo.CurrentCulture, CliStrings.IcorrectSwitchFormatFmt,
                                            String.Join(".", sources), sw.AppliedName);
                throw new CliException((int)DocConsoleExitCodes.InvalidSwitchValue, error);
            }
        }

        /// <summary>
        /// Handles exactly one value, of the form server or server:Pkg1.Pkg2; with no value or
        /// several, the method returns without doing anything. Without a package list every catalog
        /// item is checked; with one, only items whose short name is in the list are checked.
        /// </summary>
        private void ParseSsisdbCatalog(CliMultiStringSwitch sw, DocProject project, bool isInclude)
        {
            String[] sources = (String[])(sw.Value);

            if (sources.Length != 1)
                return;

            string[] connectionProperties = sources[0].Split(':');
            string[] optionalSelectedPackages = null;
            if (connectionProperties.Length > 1)
            {
                // Package names may be given with or without the .dtsx extension.
                // srv:Load.dtsx.Clean becomes Load.Clean once the extension is removed, splits
                // into Load and Clean, and ends as Load.dtsx and Clean.dtsx. Text after a second
                // colon is ignored.
                optionalSelectedPackages = connectionProperties[1].Replace(".dtsx", "").Split('.');
                for (int i = 0; i < optionalSelectedPackages.Length; i++)
                {
                    optionalSelectedPackages[i] += ".dtsx";
                }
            }
            var connection = new DocConnectionInfo { ServerName = connectionProperties[0], Connected = true, Type = SourceType.SSISDBCatalog };

            // A new connection entry is added on every call, with no lookup for an existing one.
            project.Sources.Add(connection);
          
            var catalog = (DataSourceSsisDbCatalogPackage)DataSourceManager.CreateDataSource(SourceType.SSISDBCatalog);

            catalog.DbInfo = connection;
            catalog.Initialize(project);

            // The default list is the file name of every item key, so every item matches and is
            // checked.
            string[] selectedPackages = optionalSelectedPackages != null && optionalSelectedPackages.Length > 0 ? optionalSelectedPackages : catalog.Selection.Items.Select(x => Path.GetFileName(x.Key)).ToArray(); 

            foreach (DatabaseEntity dt in catalog.Selection.Items.ToList())
            {
                if (selectedPackages.Contains(dt.ShortName))
                {
                    dt.Checked = true;
                }
            }

            DataSourceManager.Instance.AddDataSource(catalog);

        }

        /// <summary>
        /// Handles exactly one value, of the form path or path:Pkg1.Pkg2; other counts are ignored.
        /// Because the value is split on every colon, the first two parts are joined back so a
        /// drive letter survives: C:\p\x.ispac:Load gives parts C, \p\x.ispac and Load, which
        /// yields path C:\p\x.ispac and package Load.dtsx. A path without a drive letter, such as
        /// x.ispac:Load, is read whole as the path x.ispac:Load with no package list.
        /// </summary>
        private void ParseSsisSourceProjectFile(CliMultiStringSwitch sw, DocProject project, bool isInclude)
        {
            String[] sources = (String[])(sw.Value);

            if (sources.Length != 1)
                return;

            string[] connectionProperties = sources[0].Split(':');

            var connectionString = connectionProperties.Length > 1 ? connectionProperties[0] + ":" + connectionProperties[1] : connectionProperties[0];
           

            string[] optionalSelectedPackages = null;
            if (connectionProperties.Length > 2)
            {
                optionalSelectedPackages = connectionProperties[2].Replace(".dtsx", "").Split('.');
                for (int i = 0; i < optionalSelectedPackages.Length; i++)
                {
                    optionalSelectedPackages[i] += ".dtsx";
                }
            }

            // The project file's name becomes the entry's server name, and items are checked the
            // same way as for the SSISDB catalog.
            if (!String.IsNullOrEmpty(connectionString))
            {
                var connection = new DocConnectionInfo() { PackagePath = connectionString, Connected = true, ServerName = Path.GetFileName(connectionString), Type = SourceType.SsisProjectFile };

                project.Sources.Add(connection);


                var projectFile = (DataSourceSsisProject)DataSourceManager.CreateDataSource(SourceType.SsisProjectFile);

                projectFile.DbInfo = connection;
                projectFile.Initialize(project);

                string[] selectedPackages = optionalSelectedPackages != null && optionalSelectedPackages.Length > 0 ? optionalSelectedPackages : projectFile.Selection.Items.Select(x => Path.GetFileName(x.Key)).ToArray(); ;

                projectFile.Selection.Items.Where(x => selectedPackages.Contains(x.ShortName)).ToList().ForEach(x => { x.Checked = true; });
              
                DataSourceManager.Instance.AddDataSource(projectFile);
            }
        }

        /// <summary>
        /// Each value is tokenized with ParseDottedSwitch. The first token is the server with an
        /// optional :sqlYYYY version suffix and the rest are package names, so at least two tokens
        /// are required. Without a suffix the version defaults to MsSql2008 and the data source is
        /// told that no version was specified. A failed Load stops the run with the data source's
        /// own error message, and a source with nothing to analyze stops it with a General error.
        /// </summary>
        private void ParseSsisSources(CliMultiStringSwitch sw, DocProject project, bool isInclude)
        {
            String[] sources = (String[])(sw.Value);
            bool correct = true;
            foreach (String source in sources)
            {
                String password = String.Empty;
                String[] switchTokens = DocConsole.ParseDottedSwitch(source);
                
                if (switchTokens.Length < 2 || switchTokens[0].Length == 0)
                {
                    correct = false;
                    break;
                }
                String serverName = switchTokens[0];
                var serverVersion = SsisVersion.MsSql2008;
                bool isSsisVersionSpecified = false;
                // More than one colon in the server token, or an empty server, is a format error.
                String[] serverVersionInfo = serverName.Split(':');

                if (serverVersionInfo.Length > 2 || serverVersionInfo[0].Length == 0)
                {
                    correct = false;
                    break;
                }

                serverName = serverVersionInfo[0];

                //Argument with ssis version specified
                if (serverVersionInfo.Length == 2)
                {
                    isSsisVersionSpecified = true;
                    // The suffix is compared in lower case, so SQL2012 and sql2012 both map to
                    // MsSql2012. An unknown suffix marks the switch malformed but leaves only the
                    // switch statement, so this value is still processed with the default version
                    // before the error is raised after the loop.
                    switch (serverVersionInfo[1].ToLower(System.Threading.Thread.CurrentThread.CurrentCulture))
                    {
                        case "sql2005":
                            serverVersion = SsisVersion.MsSql2005;
                            break;
                        case "sql2008":
                            serverVersion = SsisVersion.MsSql2008;
                            break;
                        case "sql2012":
                            serverVersion = SsisVersion.MsSql2012;
                            break;
                        case "sql2014":
                            serverVersion = SsisVersion.MsSql2014;
                            break;
                        case "sql2016":
                            serverVersion = SsisVersion.MsSql2016;
                            break;
                        case "sql2017":
                            serverVersion = SsisVersion.MsSql2017;
                            break;
                        case "sql2019":
                            serverVersion = SsisVersion.MsSql2019;
                            break;
                        default:
                            correct = false;
                            break;
                    }
                }


                // Same conflict check as for SQL Server packages, made against the shared SSIS
                // selection list.
                foreach (var sel in m_ssisSelection)
                    if (sel.Server.ToLower(System.Threading.Thread.CurrentThread.CurrentCulture) == serverName.ToLower(System.Threading.Thread.CurrentThread.CurrentCulture)
                        && isInclude != sel.IsInclude)
                    {
                        String error = String.Format(CultureInfo.CurrentCulture, CliStrings.SameValuesErrorFmt,
                                                    m_cliSwitches.SwitchIncludeSsisPackages.ShortName, m_cliSwitches.SwitchIncludeSsisPackages.FullName,
                                                    m_cliSwitches.SwitchExcludeSsisPackages.ShortName, m_cliSwitches.SwitchExcludeSsisPackages.FullName, serverName);

                        throw new CliException((int)DocConsoleExitCodes.InvalidSwitchValue, error);
                    }

                
                // Entries are matched on server, version and type, so one server named with two
                // versions gets two entries. The password set here is always empty.
                var info = project.Sources.FirstOrDefault(sourceInfo => sourceInfo.ServerName.ToLower(System.Threading.Thread.CurrentThread.CurrentCulture) == serverName.ToLower(System.Threading.Thread.CurrentThread.CurrentCulture) && sourceInfo.SsisVersion == serverVersion && sourceInfo.Type == SourceType.SSIS);
                if (info == null)
                {
                    info = new DocConnectionInfo { Type = SourceType.SSIS, SsisVersion = serverVersion , ServerName = serverName, Connected = true };
                    project.Sources.Add(info);
                }
                info.Password = password;

                // One temporary selection is kept per server, matched case-insensitively and
                // created when absent.
                DatabaseSelection<ShortPackageInfo> targetSelection = project.TempSsisPackages.Keys.Where(key => key.ToLower(Thread.CurrentThread.CurrentCulture) == serverName.ToLower(Thread.CurrentThread.CurrentCulture)).Select(key => project.TempSsisPackages[key]).FirstOrDefault();
                if (targetSelection == null)
                {
                    targetSelection = new DatabaseSelection<ShortPackageInfo>(false);
                    project.TempSsisPackages.Add(serverName, targetSelection);
                }

                var salePackage = (DataSourceSsisPackage)DataSources.DataSourceManager.CreateDataSource(SourceType.SSIS);
                if (!salePackage.Load(project, info, switchTokens, isInclude, isSsisVersionSpecified))
                {
                    throw new CliException((int)DocConsoleExitCodes.General, salePackage.ErrorMessage);
                }

                if (salePackage.Selection.ItemsForAnalyze.Count == 0)
                {
                    string errorMessage = String.Format(CultureInfo.CurrentCulture, "Specify at least one valid/existing package in SSIS {0}.", salePackage.Name);
                    throw new CliException((int)DocConsoleExitCodes.General, errorMessage);
                }

                DataSources.DataSourceManager.Instance.AddDataSource(salePackage);

                // Token 0 is the server, so package names start at index 1; each is cut at its
                // first colon and recorded with an empty login.
                for (int i = 1; i < switchTokens.Length; i++)
                {
                    if (switchTokens[i].Length == 0)
                    {
                        correct = false;
                        break;
                    }
                    int pos = switchTokens[i].IndexOf(":", StringComparison.CurrentCultureIgnoreCase);
                    String dbName = (pos == -1 ? switchTokens[i] : switchTokens[i].Substring(0, pos));

                    var selection = new DocConsole.CliSourceSelection(isInclude, dbName, String.Empty, serverName);

                    m_ssisSelection.Add(selection);
                }
                
            }
            if (!correct)
            {
                String errorMessage = String.Format(CultureInfo.CurrentCulture, CliStrings.IcorrectSwitchFormatFmt, String.Join(".", sources), sw.AppliedName);

                throw new CliException((int)DocConsoleExitCodes.InvalidSwitchValue, errorMessage);
            }
            return;
        }

        /// <summary>
        /// All the given file paths share a single local SSRS data source, which is found by its
        /// fixed name or else created and initialized. Every path must exist as a file, or the run
        /// stops with FileOrDirectoryDoesNotExist naming that path. The paths joined with dots form
        /// the key for the project entry; for example, a.rdl and b.rdl give a.rdl.b.rdl.
        /// </summary>
        private void ParseSsrsFromFileSources(CliMultiStringSwitch sw, DocProject project, bool isInclude)
        {
            String[] fullnames = (String[])(sw.Value);

            var joinedItems = string.Join(".", fullnames);
            var info = new DocConnectionInfo { Type = SourceType.SsrsLocal };
            var source = DataSources.DataSourceManager.Instance.FindDataSource(SourceType.SsrsLocal, "SSRS items from file") as DataSources.DataSourceSsrsLocal;

            if (source == null)
            {
                source = (DataSources.DataSourceSsrsLocal)DataSources.DataSourceManager.CreateDataSource(SourceType.SsrsLocal);
                source.DbInfo = info;
                source.Initialize(project);
            }
            else
            {
                // An existing source is reinitialized and its selection refreshed before the new
                // items are added.
                source.Initialize(project);
                source.RefreshSelection();
            }

            //check existence
            foreach (String filename in fullnames)
                if (!File.Exists(filename))
                {
                    String errorMessage = String.Format(CultureInfo.CurrentCulture, CliStrings.FileOrDirectoryNotExistInSwitch, sw.ShortName, sw.FullName, filename);
                    throw new CliException((int)DocConsoleExitCodes.FileOrDirectoryDoesNotExist, errorMessage);
                }

            DocConnectionInfo data = project.Sources.FirstOrDefault(sourceInfo => sourceInfo.Type == SourceType.SsrsLocal && sourceInfo.PackagePath != null && sourceInfo.PackagePath.ToLower(System.Threading.Thread.CurrentThread.CurrentCulture) == joinedItems.ToLower(CultureInfo.CurrentCulture));
            if (data == null)
            {
                data = new DocConnectionInfo { Type = SourceType.SsrsLocal, SsrsItemPath = joinedItems, Connected = true };

                project.Sources.Add(data);
            }

            // After the items are added, every item in the source's selection is checked,
            // including items added by earlier calls.
            source.AddSsrsItems(data);

            foreach (DatabaseEntity dbEnt in source.Selection.Items)
                dbEnt.Checked = true;

            foreach (string fileName in fullnames)
            {
                DocConsole.CliSourceSelection selection = new DocConsole.CliSourceSelection(true, string.Empty, string.Empty, fileName);
                m_ssrsItemsFromFile.Add(selection);
            }
                

            // The source is copied into the project before it is registered with the manager.
            source.CopyToProject();
            DataSources.DataSourceManager.Instance.AddDataSource(source);
        }

        /// <summary>
        /// Each value is a report server URL, loaded into one shared native-mode data source that
        /// is found by its fixed name or created. A URL whose items cannot be added, for any
        /// exception, stops the run with a ConnectionProblem error naming that URL. Once every URL
        /// has been added, the source is copied into the project and registered.
        /// </summary>
        private void ParseSsrsFromNativeSources(CliMultiStringSwitch sw, DocProject project, bool isInclude)
        {
            String[] sources = (String[])(sw.Value);

            bool correct = true;
            var nativeInfo = new DocConnectionInfo { Type = SourceType.SsrsNativeWeb };
            var nativeSource = DataSources.DataSourceManager.Instance.FindDataSource(SourceType.SsrsNativeWeb, "SSRS items from Native") as DataSources.DataSourceSsrsFromNative;

            if (nativeSource == null)
            {
                nativeSource = (DataSources.DataSourceSsrsFromNative)DataSources.DataSourceManager.CreateDataSource(SourceType.SsrsNativeWeb);
                nativeSource.DbInfo = nativeInfo;
                nativeSource.Initialize(project);
            }
            else
            {
                nativeSource.Initialize(project);
                nativeSource.RefreshSelection();
            }

            foreach (var source in sources)
            {

                // A project entry is looked up by URL, case-insensitively, and is created with the
                // URL as its item path when absent.
                DocConnectionInfo info = project.Sources.FirstOrDefault(sourceInfo => sourceInfo.Type == SourceType.SsrsNativeWeb && sourceInfo.PackagePath != null && sourceInfo.PackagePath.ToLower(System.Threading.Thread.CurrentThread.CurrentCulture) == source.ToLower(System.Globalization.CultureInfo.CurrentCulture));
                if (info == null)
                {
                    info = new DocConnectionInfo { Type = SourceType.SsrsNativeWeb, SsrsItemPath = source, Connected = true };

                    project.Sources.Add(info);
                }
                try
                {
                    nativeSource.AddSsrsItems(info);
                }
                catch (Exception)
                {
                    String errorMessage = String.Format(CultureInfo.CurrentCulture, CliStrings.UrlsNotValidNativeInSwitch, sw.ShortName, sw.FullName, source);
                    throw new CliException((int)DocConsoleExitCodes.ConnectionProblem, errorMessage);
                }

                // After each URL, every item collected so far is checked.
                foreach (DatabaseEntity dbEnt in nativeSource.Selection.Items)
                    dbEnt.Checked = true;

                var selection = new DocConsole.CliSourceSelection(true, string.Empty, string.Empty,source);

                m_ssrsItemsFromNative.Add(selection);
            }
            nativeSource.CopyToProject();
            DataSources.DataSourceManager.Instance.AddDataSource(nativeSource);

            if (!correct)
            {
                String errorMessage = String.Format(CultureInfo.CurrentCulture, CliStrings.IcorrectSwitchFormatFmt, String.Join(".", sources), sw.AppliedName);

                throw new CliException((int)DocConsoleExitCodes.InvalidSwitchValue, errorMessage);
            }
        }

        /// <summary>
        /// Same flow as the native-mode parser, but using the SharePoint data source and its own
        /// error message for URLs whose items cannot be added.
        /// </summary>
        private void ParseSsrsFromSharepointSources(CliMultiStringSwitch sw, DocProject project, bool isInclude)
        {
            String[] sources = (String[])(sw.Value);

            bool correct = true;
            var sharepointInfo = new DocConnectionInfo { Type = SourceType.SsrsSharePoint };
            var sharepointSource = DataSources.DataSourceManager.Instance.FindDataSource(SourceType.SsrsSharePoint, "SSRS items from SharePoint") as DataSources.DataSourceSsrsFromSharePoint;

            if (sharepointSource == null)
            {
                sharepointSource = (DataSources.DataSourceSsrsFromSharePoint)DataSources.DataSourceManager.CreateDataSource(SourceType.SsrsSharePoint);
                sharepointSource.DbInfo = sharepointInfo;
                sharepointSource.Initialize(project);
            }
            else
            {
                sharepointSource.Initialize(project);
                sharepointSource.RefreshSelection();
            }

            foreach (var source in sources)
            {

                DocConnectionInfo info = project.Sources.FirstOrDefault(sourceInfo => sourceInfo.Type == SourceType.SsrsLocal && sourceInfo.PackagePath != null && sourceInfo.PackagePath.ToLower(System.Threading.Thread.CurrentThread.CurrentCulture) == source.ToLower(System.Globalization.CultureInfo.CurrentCulture));
                if (info == null)
                {
                    info = new DocConnectionInfo { Type = SourceType.SsrsSharePoint, SsrsItemPath = source, Connected = true };

                    project.Sources.Add(info);
                }
                try
                {
                    sharepointSource.AddSsrsItems(info);
                }
                catch (Exception)
                {
                    String errorMessage = String.Format(CultureInfo.CurrentCulture, CliStrings.UrlsNotValidInSwitch, sw.ShortName, sw.FullName, source);
                    throw new CliException((int)DocConsoleExitCodes.ConnectionProblem, errorMessage);
                }

                foreach (DatabaseEntity dbEnt in sharepointSource.Selection.Items)
                    dbEnt.Checked = true;

                var selection = new DocConsole.CliSourceSelection(true, string.Empty, string.Empty, source);

                m_ssrsItemsFromSharePoint.Add(selection);
            }
            sharepointSource.CopyToProject();
            DataSources.DataSourceManager.Instance.AddDataSource(sharepointSource);

            if (!correct)
            {
                String errorMessage = String.Format(CultureInfo.CurrentCulture, CliStrings.IcorrectSwitchFormatFmt, String.Join(".", sources), sw.AppliedName);

                throw new CliException((int)DocConsoleExitCodes.InvalidSwitchValue, errorMessage);
            }
        }

        #endregion //Methods
    }
}
