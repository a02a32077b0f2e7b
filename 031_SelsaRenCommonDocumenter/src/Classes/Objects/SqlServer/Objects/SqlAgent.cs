/*
 * Builds the HTML help page for one SQL Server Agent job server and the pages for the objects it
 * owns. A caller runs Document, which fills the server_sql_agent.htm template, adds a
 * table-of-contents node and an index entry, and then has DumpProperties build the property table.
 * For each child object set, DumpProperties calls a Get helper that checks DocOptions, orders the
 * loader objects by name and wraps them. It documents each non-empty set under the new node and
 * adds a row linking to it. GetRefer gives both the URL stored in the contents tree and the path
 * used when the file is written.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.ServerLoader.DTO;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Sql agent class
    /// </summary>
    public class SqlAgent : SqlServerObject<SqlServerInstance>
    {
        #region Fields

        /// <summary>
        /// Sql Agent
        /// </summary>
        private readonly SelsaRen.Common.ServerLoader.JobServer m_sqlAgent;

        #endregion

        #region Constructor

        /// <summary>
        /// sqlAgent.Name is read in the base constructor call, so a null sqlAgent throws
        /// NullReferenceException before the field is assigned.
        /// </summary>
        public SqlAgent(SqlServerInstance server, SelsaRen.Common.ServerLoader.JobServer sqlAgent)
            : base(server, sqlAgent.Name, ObjectType.SqlAgent) => m_sqlAgent = sqlAgent;

        #endregion

        #region Properties

        /// <summary>
        /// The same constant for every instance, so PageName below is always the text "4".
        /// </summary>
        public int Id => 4;

        public override string PageName => Id.ToString();

        #endregion

        #region Methods
        /// <summary>
        /// This override does nothing; the agent page is produced only through the internal
        /// Document method.
        /// </summary>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary) { }

        /// <summary>
        /// Returns reference to the SQL Agent page
        /// </summary>
        public override string GetRefer(bool isUrl, string suffix)
        {
            // Joins up to three parts with the delimiter chosen for the URL or file form: the
            // encoded fixed parent name, the encoded Server value and the suffix. A part whose
            // encoded form is null or empty is left out together with its delimiter, while the
            // suffix is always appended unchanged. With delimiter d, both names encoding unchanged
            // and Server "SRV", suffix "Agent.htm" gives "SQLServer" d "SRV" d "Agent.htm".
            var dl = GetDelimiter(isUrl);

            var refer = new StringBuilder(string.Empty);
            var parentName = "SQLServer";
            // EncodeFileName is called once for the test and again for the append, so both calls
            // must return the same result for the check to hold.
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(parentName)))
            {
                refer.Append(DocFiles.EncodeFileName(parentName));
                refer.Append(dl);
            }
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(Server)))
            {
                refer.Append(DocFiles.EncodeFileName(Server));
                refer.Append(dl);
            }
            refer.Append(suffix);

            return refer.ToString();
        }

        /// <summary>
        /// Produces the agent page: template substitution, contents-tree and index registration,
        /// the property table with all child pages, and finally the written file.
        /// </summary>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode dsNode,
            ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {
            // The content argument is replaced, so the page is built in a new builder and the
            // builder the caller passed in is not modified.
            content = new StringBuilder(Templates.Instance["server_sql_agent.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            // Backslashes are removed from the name to get the page file name; an agent named
            // "HOST\INST" becomes "HOSTINST.htm". The URL form of the path is stored on the node
            // and in the index.
            var node = new ChmTocNode(Name, string.Empty) { File = GetRefer(true, $@"{Name.Replace("\\", "")}.htm") };
            index.AddElement(Name, node.File);
            // The node is attached before DumpProperties runs, so child collections that document
            // themselves under it appear beneath the agent in the contents tree.
            dsNode.AddChildNode(node);

            // DumpProperties, and all the child pages it writes, run between Enter and Leave on
            // the shared HtmlFilesRelations instance, and its links are taken from GetNestedPath.
            // Keep the two calls paired around it.
            HtmlFilesRelations.Instance.Enter();
            DumpProperties(files, docOptions, node, index, content, tbc);
            HtmlFilesRelations.Instance.Leave();

            // A new TopBottomContent titled with the agent name replaces the argument. The file is
            // written to the non-URL form of the same path used for the node, so the link and the
            // file name match.
            tbc = new TopBottomContent(Name, string.Empty, string.Empty, string.Empty, string.Empty);
            files.WriteResultFile(GetRefer(false, $@"{Name.Replace("\\", "")}.htm"), content.ToString(), tbc);
        }

        /// <summary>
        /// Fills PROPERTY_LIST with rows in a fixed order, mixing plain agent settings with link
        /// rows for child sets, then fills SCRIPT with the agent's colored T-SQL script. The child
        /// pages are written as a side effect.
        /// </summary>
        private void DumpProperties(DocFiles files, DocOptions docOptions, ChmTocNode node, ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {
            var props = new StringBuilder();

            props.Append(HtmlHelper.MakeRow("Agent domain group", m_sqlAgent.AgentDomainGroup, true));
            props.Append(HtmlHelper.MakeRow("Agent log level", m_sqlAgent.AgentLogLevel.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Agent mail type", m_sqlAgent.AgentMailType.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Agent shutdown wait time", m_sqlAgent.AgentShutdownWaitTime.ToString(), true));

            // Each child set follows this pattern. The getter returns an empty collection when its
            // type is excluded in DocOptions, and an empty set writes no page and adds no row.
            // Otherwise the set is documented under node first, and a row linking to its nested
            // path with its count is added after that.
            var alertCategories = GetAlertCategories(docOptions);
            if (alertCategories.Count > 0)
            {
                alertCategories.Document(files, docOptions, node, index, content, tbc);
                props.Append(HtmlHelper.MakeRow(new[] { HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(alertCategories.Path), "Alert categories"), alertCategories.Count.ToString() }));
            }

            var alerts = GetAlerts(docOptions);
            if (alerts.Count > 0)
            {
                alerts.Document(files, docOptions, node, index, content, tbc);
                props.Append(HtmlHelper.MakeRow(new[] { HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(alerts.Path), "Alerts"), alerts.Count.ToString() }));
            }

            // The alert system is wrapped from the loader's AlertSystem and documented as a single
            // object. Its row shows a link labelled with its name instead of a count.
            var alertSystem = new AlertSystem(m_server, m_sqlAgent.AlertSystem);
            if (alertSystem != null)
            {
                alertSystem.Document(files, docOptions, node, index, content, tbc);
                props.Append(HtmlHelper.MakeRow(new[] { "Alert system", HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(alertSystem.Path), alertSystem.Name) }));
            }

            props.Append(HtmlHelper.MakeRow("Database mail profile", m_sqlAgent.DatabaseMailProfile, true));
            props.Append(HtmlHelper.MakeRow("Error log file", m_sqlAgent.ErrorLogFile, true));
            props.Append(HtmlHelper.MakeRow("Host login name", m_sqlAgent.HostLoginName, true));
            props.Append(HtmlHelper.MakeRow("Idle CPU duration", m_sqlAgent.IdleCpuDuration.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Idle CPU percentage", m_sqlAgent.IdleCpuPercentage.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Is CPU polling enabled", m_sqlAgent.IsCpuPollingEnabled.ToString(), true));

            var jobCategories = GetJobCategories(docOptions);
            if (jobCategories.Count > 0)
            {
                jobCategories.Document(files, docOptions, node, index, content, tbc);
                props.Append(HtmlHelper.MakeRow(new[] { HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(jobCategories.Path), "Job categories"), jobCategories.Count.ToString() }));
            }

            var jobs = GetJobs(docOptions);
            if (jobs.Count > 0)
            {
                jobs.Document(files, docOptions, node, index, content, tbc);
                props.Append(HtmlHelper.MakeRow(new[] { HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(jobs.Path), "Jobs"), jobs.Count.ToString() }));
            }

            props.Append(HtmlHelper.MakeRow("Job server type", m_sqlAgent.JobServerType.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Local host alias", m_sqlAgent.LocalHostAlias, true));
            props.Append(HtmlHelper.MakeRow("Login timeot", m_sqlAgent.LoginTimeout.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Maximum history rows", m_sqlAgent.MaximumHistoryRows.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Maximum job history rows", m_sqlAgent.MaximumJobHistoryRows.ToString(), true));
            props.Append(HtmlHelper.MakeRow("MSX account credential name", m_sqlAgent.MsxAccountCredentialName, true));
            props.Append(HtmlHelper.MakeRow("MSX account name", m_sqlAgent.MsxAccountName, true));
            props.Append(HtmlHelper.MakeRow("MSX server name", m_sqlAgent.MsxServerName, true));
            props.Append(HtmlHelper.MakeRow("Name", m_sqlAgent.Name, true));
            props.Append(HtmlHelper.MakeRow("Net send recipient", m_sqlAgent.NetSendRecipient, true));

            var operatorCategories = GetOperatorCategories(docOptions);
            if (operatorCategories.Count > 0)
            {
                operatorCategories.Document(files, docOptions, node, index, content, tbc);
                props.Append(HtmlHelper.MakeRow(new[] { HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(operatorCategories.Path), "Operator categories"), operatorCategories.Count.ToString() }));
            }

            var operators = GetOperators(docOptions);
            if (operators.Count > 0)
            {
                operators.Document(files, docOptions, node, index, content, tbc);
                props.Append(HtmlHelper.MakeRow(new[] { HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(operators.Path), "Operators"), operators.Count.ToString() }));
            }

            var proxyAccountCollection = GetProxyAccounts(docOptions);
            if (proxyAccountCollection.Count > 0)
            {
                proxyAccountCollection.Document(files, docOptions, node, index,
                        content, tbc);
                props.Append(HtmlHelper.MakeRow(new[] { HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(proxyAccountCollection.Path),
                    "Proxy accounts" ), proxyAccountCollection.Count.ToString() }));
            }

            props.Append(HtmlHelper.MakeRow("Replace alert tokens enabled", m_sqlAgent.ReplaceAlertTokensEnabled.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Save in sent folder", m_sqlAgent.SaveInSentFolder.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Service account", m_sqlAgent.ServiceAccount, true));
            props.Append(HtmlHelper.MakeRow("Service start mode", m_sqlAgent.ServiceStartMode.ToString(), true));

            var schedules = GetSchedules(docOptions);
            if (schedules.Count > 0)
            {
                schedules.Document(files, docOptions, node, index, content, tbc);
                props.Append(HtmlHelper.MakeRow(new[] { HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(schedules.Path), "Job schedules"), schedules.Count.ToString() }));
            }

            props.Append(HtmlHelper.MakeRow("Sql agent auto start", m_sqlAgent.SqlAgentAutoStart.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Sql agent mail profile", m_sqlAgent.SqlAgentMailProfile, true));
            props.Append(HtmlHelper.MakeRow("Sql agent restart", m_sqlAgent.SqlAgentRestart.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Sql server restart", m_sqlAgent.SqlServerRestart.ToString(), true));
            props.Append(HtmlHelper.MakeRow("State", m_sqlAgent.State.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Sys admin only", m_sqlAgent.SysAdminOnly.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Sql agent mail profile", m_sqlAgent.SqlAgentMailProfile, true));

            var targetGroups = GetTargetGroups(docOptions);
            if (targetGroups.Count > 0)
            {
                targetGroups.Document(files, docOptions, node, index, content, tbc);
                props.Append(HtmlHelper.MakeRow(new[] { HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(targetGroups.Path), "Target server groups"), targetGroups.Count.ToString() }));
            }

            var servers = GetServers(docOptions);
            if (servers.Count > 0)
            {
                servers.Document(files, docOptions, node, index, content, tbc);
                props.Append(HtmlHelper.MakeRow(new[] { HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(servers.Path), "Target servers"), servers.Count.ToString() }));
            }

            // A null Urn passes null to MakeRow instead of throwing.
            props.Append(HtmlHelper.MakeRow("Urn", m_sqlAgent.Urn?.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Write OEM error log", m_sqlAgent.WriteOemErrorLog.ToString(), true));

            // The child pages have already been written by this point; only the agent's own
            // template placeholders are filled here.
            content.Replace("<!--PROPERTY_LIST-->", props.ToString());

            var script = new StringBuilder();

            // Each item of the script collection is cast to string, which throws
            // InvalidCastException for any other item type. The lines are joined with the platform
            // newline, colored as T-SQL and wrapped in a DDL block.
            script.Append(HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(string.Join(Environment.NewLine, m_sqlAgent.Script().Cast<string>().ToList()))));

            content.Replace("<!--SCRIPT-->", script.ToString());
        }

        /// <summary>
        /// Builds the alert category set. The collection is created first so that the excluded-type
        /// path can return it empty. A null source is treated as empty.
        /// </summary>
        private AlertCategoryCollection GetAlertCategories(DocOptions docOptions)
        {
            // SortedList keys by name, so categories come out in name order. Two categories with
            // the same name, or a null name, make Add throw.
            var alertCategories = new SortedList<string, SelsaRen.Common.ServerLoader.AlertCategory>();
            var collection = new AlertCategoryCollection(m_server);

            if (!docOptions.IsAnalyzableType(ObjectType.AlertCategory))
                return collection;

            if (m_sqlAgent.AlertCategories != null)
            {
                foreach (SelsaRen.Common.ServerLoader.AlertCategory alertCategory in m_sqlAgent.AlertCategories)
                {
                    alertCategories.Add(alertCategory.Name, alertCategory);
                }
            }

            foreach (var alertCategory in alertCategories.Values)
            {
                var a = new Classes.Objects.SqlServer.Objects.AlertCategory(m_server, alertCategory);
                // An item is added only when Contains does not report it as already present, so
                // Contains decides what counts as a duplicate.
                if (!collection.Contains(a))
                    collection.Add(a);
            }

            return collection;
        }

        /// <summary>
        /// Same steps as GetAlertCategories, gated on ObjectType.ServerAlert: filter, collect by
        /// name, wrap in name order, add if not present.
        /// </summary>
        private AlertCollection GetAlerts(DocOptions docOptions)
        {
            var alerts = new SortedList<string, SelsaRen.Common.ServerLoader.Alert>();
            var collection = new AlertCollection(m_server);

            if (!docOptions.IsAnalyzableType(ObjectType.ServerAlert))
                return collection;

            if (m_sqlAgent.Alerts != null)
            {
                foreach (SelsaRen.Common.ServerLoader.Alert alert in m_sqlAgent.Alerts)
                {
                    // Keyed by alert name; a repeated name throws from SortedList.Add.
                    alerts.Add(alert.Name, alert);
                }
            }

            foreach (var alert in alerts.Values)
            {
                var a = new Classes.Objects.SqlServer.Objects.Alert(m_server, alert);
                if (!collection.Contains(a))
                    collection.Add(a);
            }

            return collection;
        }

        /// <summary>
        /// Same steps, gated on ObjectType.JobCategory, returning job categories wrapped in name
        /// order.
        /// </summary>
        private JobCategoryCollection GetJobCategories(DocOptions docOptions)
        {
            var jobCategories = new SortedList<string, SelsaRen.Common.ServerLoader.JobCategory>();
            var collection = new JobCategoryCollection(m_server);

            if (!docOptions.IsAnalyzableType(ObjectType.JobCategory))
                return collection;

            if (m_sqlAgent.JobCategories != null)
            {
                foreach (SelsaRen.Common.ServerLoader.JobCategory jobCategory in m_sqlAgent.JobCategories)
                {
                    jobCategories.Add(jobCategory.Name, jobCategory);
                }
            }

            foreach (var jobCategory in jobCategories.Values)
            {
                var a = new Classes.Objects.SqlServer.Objects.JobCategory(m_server, jobCategory);
                if (!collection.Contains(a))
                    collection.Add(a);
            }

            return collection;
        }

        /// <summary>
        /// Same steps, gated on ObjectType.ServerJob; the jobs returned here become the Jobs link
        /// row in DumpProperties.
        /// </summary>
        private JobCollection GetJobs(DocOptions docOptions)
        {
            var jobs = new SortedList<string, SelsaRen.Common.ServerLoader.Job>();
            var collection = new JobCollection(m_server);

            if (!docOptions.IsAnalyzableType(ObjectType.ServerJob))
                return collection;

            if (m_sqlAgent.Jobs != null)
            {
                foreach (SelsaRen.Common.ServerLoader.Job job in m_sqlAgent.Jobs)
                {
                    // Job names are keys, so two jobs with one name make Add throw and stop the
                    // whole page.
                    jobs.Add(job.Name, job);
                }
            }

            foreach (var job in jobs.Values)
            {
                var a = new Classes.Objects.SqlServer.Objects.Job(m_server, job);
                if (!collection.Contains(a))
                    collection.Add(a);
            }

            return collection;
        }

        /// <summary>
        /// Same steps, gated on ObjectType.OperatorCategory, returning operator categories in name
        /// order.
        /// </summary>
        private OperatorCategoryCollection GetOperatorCategories(DocOptions docOptions)
        {
            var operatorCategories = new SortedList<string, SelsaRen.Common.ServerLoader.OperatorCategory>();
            var collection = new OperatorCategoryCollection(m_server);

            if (!docOptions.IsAnalyzableType(ObjectType.OperatorCategory))
                return collection;

            if (m_sqlAgent.OperatorCategories != null)
            {
                foreach (SelsaRen.Common.ServerLoader.OperatorCategory operatorCategory in m_sqlAgent.OperatorCategories)
                {
                    operatorCategories.Add(operatorCategory.Name, operatorCategory);
                }
            }

            foreach (var operatorCategory in operatorCategories.Values)
            {
                var a = new Classes.Objects.SqlServer.Objects.OperatorCategory(m_server, operatorCategory);
                if (!collection.Contains(a))
                    collection.Add(a);
            }

            return collection;
        }

        /// <summary>
        /// Same steps, gated on ObjectType.ServerOperator. The @ prefix lets the C# keyword
        /// operator be used as a variable name.
        /// </summary>
        private OperatorCollection GetOperators(DocOptions docOptions)
        {
            var operators = new SortedList<string, SelsaRen.Common.ServerLoader.Operator>();
            var collection = new OperatorCollection(m_server);

            if (!docOptions.IsAnalyzableType(ObjectType.ServerOperator))
                return collection;

            if (m_sqlAgent.Operators != null)
            {
                foreach (SelsaRen.Common.ServerLoader.Operator @operator in m_sqlAgent.Operators)
                {
                    operators.Add(@operator.Name, @operator);
                }
            }

            foreach (var @operator in operators.Values)
            {
                var a = new Classes.Objects.SqlServer.Objects.Operator(m_server, @operator);
                if (!collection.Contains(a))
                    collection.Add(a);
            }

            return collection;
        }

        /// <summary>
        /// Same steps, gated on ObjectType.ProxyAccount, returning proxy accounts wrapped in name
        /// order.
        /// </summary>
        private ProxyAccountCollection GetProxyAccounts(DocOptions docOptions)
        {
            var proxyAccounts = new SortedList<string, SelsaRen.Common.ServerLoader.ProxyAccount>();
            var collection = new ProxyAccountCollection(m_server);

            if (!docOptions.IsAnalyzableType(ObjectType.ProxyAccount))
                return collection;

            if (m_sqlAgent.ProxyAccounts != null)
            {
                foreach (SelsaRen.Common.ServerLoader.ProxyAccount proxyAccount in m_sqlAgent.ProxyAccounts)
                {
                    proxyAccounts.Add(proxyAccount.Name, proxyAccount);
                }
            }

            foreach (var proxy in proxyAccounts.Values)
            {
                var a = new Classes.Objects.SqlServer.Objects.ProxyAccount(m_server, proxy);
                if (!collection.Contains(a))
                    collection.Add(a);
            }

            return collection;
        }

        /// <summary>
        /// Unlike the other getters, this one collects into a list instead of a SortedList.
        /// Schedules sharing a name are therefore kept, and nothing throws on duplicates.
        /// </summary>
        private SharedScheduleCollection GetSchedules(DocOptions docOptions)
        {
            var sharedSchedules = new List<Tuple<string, SelsaRen.Common.ServerLoader.JobSchedule>>();
            var collection = new SharedScheduleCollection(m_server);

            if (!docOptions.IsAnalyzableType(ObjectType.Schedule))
                return collection;

            if (m_sqlAgent.SharedSchedules != null)
            {
                foreach (SelsaRen.Common.ServerLoader.JobSchedule sharedSchedule in m_sqlAgent.SharedSchedules)
                {
                    sharedSchedules.Add(new Tuple<string, SelsaRen.Common.ServerLoader.JobSchedule>(sharedSchedule.Name, sharedSchedule));
                }
            }

            // OrderBy is a stable sort, so schedules with equal names keep the order the loader
            // gave them.
            sharedSchedules = sharedSchedules.OrderBy(x => x.First).ToList();

            foreach (var pair in sharedSchedules)
            {
                var s = new SharedSchedule(m_server, pair.Second);
                // No Contains check is made here, so every shared schedule gets its own entry.
                collection.Add(s);
            }

            return collection;
        }

        /// <summary>
        /// Same steps, gated on ObjectType.TargetServer; building the collection before the
        /// SortedList does not change the result.
        /// </summary>
        private TargetServerCollection GetServers(DocOptions docOptions)
        {
            var collection = new TargetServerCollection(m_server);
            var servers = new SortedList<string, SelsaRen.Common.ServerLoader.TargetServer>();

            if (!docOptions.IsAnalyzableType(ObjectType.TargetServer))
                return collection;

            if (m_sqlAgent.TargetServers != null)
            {
                foreach (SelsaRen.Common.ServerLoader.TargetServer server in m_sqlAgent.TargetServers)
                {
                    // Keyed by target server name; a duplicate name throws.
                    servers.Add(server.Name, server);
                }
            }

            foreach (var targetServer in servers.Values)
            {
                var a = new Classes.Objects.SqlServer.Objects.TargetServer(m_server, targetServer);
                if (!collection.Contains(a))
                    collection.Add(a);
            }

            return collection;
        }

        /// <summary>
        /// Same steps, gated on ObjectType.TargetServerGroup, returning target server groups in
        /// name order.
        /// </summary>
        private TargetServerGroupCollection GetTargetGroups(DocOptions docOptions)
        {
            var targetGroups = new SortedList<string, SelsaRen.Common.ServerLoader.TargetServerGroup>();
            var collection = new TargetServerGroupCollection(m_server);

            if (!docOptions.IsAnalyzableType(ObjectType.TargetServerGroup))
                return collection;

            if (m_sqlAgent.TargetServerGroups != null)
            {
                foreach (SelsaRen.Common.ServerLoader.TargetServerGroup targetGroup in m_sqlAgent.TargetServerGroups)
                {
                    // Keyed by group name; a duplicate or null name makes SortedList.Add throw.
                    targetGroups.Add(targetGroup.Name, targetGroup);
                }
            }

            foreach (var targetGroup in targetGroups.Values)
            {
                var a = new Classes.Objects.SqlServer.Objects.TargetServerGroup(m_server, targetGroup);
                if (!collection.Contains(a))
                    collection.Add(a);
            }

            return collection;
        }
    }

        #endregion
}
