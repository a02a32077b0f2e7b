/*
 * Holds the rule results of one run against a server and derives counts, impact scores and
 * pass/fail verdicts from them. Results sit in two groups, the collection's own items and
 * FilteredOutResults. GetAllResults joins them, and each parameterless overload passes that join
 * to its list-taking twin, which also accepts any subset a caller picks. Per-database figures skip
 * results whose rule is server related, while the server figures keep only those.
 * ReadIgnoredRulesFromXml fills the ignore lists that IgnoreDataBind and SetMessage match against,
 * and ComputeStatistics must be rerun after results change to refresh the summary properties.
 */
#region  Import

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using SelsaRen.Common.Logging;
using SelsaRen.Enforce.SqlServer;
using SelsaRen.Enforce.SqlMetaData;
using SelsaRen.Enforce.SqlScript;
using System.IO;
using System.Collections.Specialized;


#endregion

namespace SelsaRen.Enforce.Engine.Model
{
    public class Resultset : ModelCollection<string, ResultsetItem>
    {
        #region  IDable

        /// <summary>
        /// The unique ID of this resultset
        /// </summary>
        public readonly int ID;

        /// <summary>
        /// Gets the next available id for a resultset
        /// </summary>
        /// <returns>an integer - a unique ID for a resultset</returns>
        internal static int GetResultsetId()
        {
            // Post-increment returns the current value and then advances the shared counter, so
            // the first resultset gets ID 1 and the next ID 2.
            return lastSessionId++;
        }

        private static int lastSessionId = 1;

        #endregion

        public readonly Server Server;

        /// <summary>
        /// Ignore entries that match by rule GUID, object name and an optional position; replaced
        /// by ReadIgnoredRulesFromXml and read by IgnoreDataBind and SetMessage.
        /// </summary>
        public List<IgnoreResultItem> KeyValueIgnoredRows { get; set; } = new();

        /// <summary>
        /// Object names for which every result is ignored, whatever the rule.
        /// </summary>
        public List<string> ObjectForIgnore { get; set; } = new();

        /// <summary>
        /// A collection of the logfile associated with this resultset
        /// </summary>
        public StringCollection LogFiles = new StringCollection();

        /// <summary>
        /// Set from the constructor's capacity and only read back through ExpectedResultsCount;
        /// nothing here checks it against the real number of results.
        /// </summary>
        internal int expectedResultsCount;


        /// <summary>
        /// Rules and SqlObjects start empty and are replaced with distinct lists by
        /// ComputeStatistics; RuleCount and ObjectCount report their sizes.
        /// </summary>
        public List<EnforceRulePrincipal> Rules { get; private set; } = new();

        /// <summary>
        /// Keyed by database name or by SQLScript.BRIEF. An entry marked Suspended makes the
        /// matching verdict method return Fail before any scoring.
        /// </summary>
        public Dictionary<string, RunInfoBase> RunInfoNamed { get; } = new();

        public List<IRuledObjectBase> SqlObjects { get; private set; } = new();

        public DateTime timeStarted;

        /// <summary>
        /// Results kept outside the main collection. They count in every figure built on
        /// GetAllResults, but not in GetFixSQL or GetTimeElapsed.
        /// </summary>
        private List<ResultsetItem> filteredOutResults = new();

        /// <summary>
        /// Initializes a new instance of the <see cref="Resultset"/> class.
        /// </summary>
        /// <param name="server">The server</param>
        /// <param name="capacity">The number of expected results</param>
        internal Resultset(Server server, int capacity, DateTime TimeStarted = default(DateTime))
        {
            // Each construction draws a new ID from the static counter. Omitting TimeStarted
            // leaves timeStarted at DateTime.MinValue.
            ID = GetResultsetId();
            expectedResultsCount = capacity;
            Server = server;
            timeStarted = TimeStarted;
        }

        /// <summary>
        /// Gets the number of errors occured when executing for this resultset
        /// </summary>
        public uint ErrorCount { get; private set; }

        /// <summary>
        /// Gets the number of expected results
        /// </summary>
        public int ExpectedResultsCount
        {
            get { return expectedResultsCount; }
        }

        /// <summary>
        /// Gets a collection of results that are filtered out
        /// </summary>
        public IList<ResultsetItem> FilteredOutResults
        {
            get { return filteredOutResults; }
        }

        /// <summary>
        /// Gets a impact score for all the results in this resultset
        /// </summary>
        public uint ImpactScore { get; private set; }

        /// <summary>
        /// Returns a new item
        /// </summary>
        public override ResultsetItem NewItem
        {
            // Each read creates a new ResultsetItem bound to this resultset.
            get { return new ResultsetItem(this); }
        }

        /// <summary>
        /// Gets the object count for this result set
        /// </summary>
        public uint ObjectCount { get { return (uint)SqlObjects.Count; } }

        /// <summary>
        /// Gets the number of Rules for this resultset
        /// </summary>
        public uint RuleCount { get { return (uint)Rules.Count; } }

        public DateTime TimeStarted
        {
            get { return timeStarted; }
        }

        /// <summary>
        /// Gets the number of violations for thie resultset
        /// </summary>
        public uint ViolationCount { get; private set; }

        /// <summary>
        /// Puts items with no database first, then orders by the databases' ToString text; two null
        /// databases compare equal.
        /// </summary>
        public static int CompareItemsByDatabase(ResultsetItem i0, ResultsetItem i1)
        {
            if (i0.Database is null && i1.Database is null)
                return 0;
            if (i0.Database is null)
                return -1;
            if (i1.Database is null)
                return 1;
            return i0.Database.ToString().CompareTo(i1.Database.ToString());
        }

        public void ComputeStatistics()
        {
            // All totals and both lists are reset first, so repeated calls recompute from scratch
            // instead of adding on.
            ImpactScore = 0;
            ErrorCount = 0;
            ViolationCount = 0;
            SqlObjects = new List<IRuledObjectBase>();
            Rules = new List<EnforceRulePrincipal>();
            foreach (var result in GetAllResults())
            {
                // Fail and Error both add the severity's impact. Fail counts a violation and Error
                // counts an error, while Pass and Ignore change no total. Example: a Fail of
                // impact 5 and an Error of impact 3 give ImpactScore 8, ViolationCount 1 and
                // ErrorCount 1.
                switch (result.EvalResult)
                {
                    case SelsaRen.Enforce.SqlMetaData.RunResultScope.Fail:
                        {
                            ImpactScore += result.Severity.Impact;
                            ViolationCount += 1;
                            break;
                        }

                    case SelsaRen.Enforce.SqlMetaData.RunResultScope.Error:
                        {
                            ImpactScore += result.Severity.Impact;
                            ErrorCount += 1;
                            break;
                        }
                    case SelsaRen.Enforce.SqlMetaData.RunResultScope.Pass:
                        {
                            break;
                        }

                    case SelsaRen.Enforce.SqlMetaData.RunResultScope.Ignore:
                        {
                            break;
                        }
                }

                // Every result, whatever its outcome, contributes its object and rule once, in
                // order of first appearance.
                if (!SqlObjects.Contains(result.SqlObject))
                    SqlObjects.Add(result.SqlObject);
                if (!Rules.Contains(result.Rule))
                    Rules.Add(result.Rule);
            }
        }

        /// <summary>
        /// Returns a list of all the results: that is, rule applications; and all the filtered out results
        /// </summary>
        public IList<ResultsetItem> GetAllResults()
        {
            // Builds a new list on each call, with main items first and then filtered-out ones, so
            // changing it leaves the resultset unchanged.
            var allresults = new List<ResultsetItem>(this);
            foreach (var item in FilteredOutResults)
                allresults.Add(item);
            return allresults;
        }

        public ICollection<Database> GetDatabases()
        {
            return GetDatabases(GetAllResults());
        }

        public ICollection<Database> GetDatabases(ICollection<ResultsetItem> theItems)
        {
            var rr = new List<Database>();
            foreach (ResultsetItem anItem in theItems)
            {
                // Null databases are skipped and duplicates dropped, keeping the order of first
                // appearance.
                if (!rr.Contains(anItem.Database) && anItem.Database is object)
                    rr.Add(anItem.Database);
            }

            return rr;
        }

        public SelsaRen.Enforce.SqlMetaData.RunResultScope GetDatabaseVerdict(string databaseName)
        {
            return GetDatabaseVerdict(databaseName, GetAllResults());
        }

        public SelsaRen.Enforce.SqlMetaData.RunResultScope GetDatabaseVerdict(string databaseName, IList<ResultsetItem> items)
        {
            // A suspended run for this database fails at once, whatever its results.
            if (RunInfoNamed.ContainsKey(databaseName))
            {
                if (RunInfoNamed[databaseName].Suspended)
                {
                    return RunResultScope.Fail;
                }
            }

            uint impactScoreSum = 0;
            uint severitiesHit = 0;
            uint severityCountToBeStop = 0;
            // Only items with the severity returned here count towards the stop limit; if it is
            // null, only the impact sum decides.
            var severityToBeStop = dc.Severities.GetActiveFailureSeverity();
            foreach (var anItem in items)
            {
                // Only failed, non-server results whose database name matches exactly take part.
                if (anItem.EvalResult == RunResultScope.Fail &&
                    !anItem.Rule.IsServerRelated() &&
                    anItem.Database is object &&
                    anItem.Database.Name == databaseName)
                {
                    impactScoreSum += anItem.Impact;
                    if (severityToBeStop is object && anItem.Severity == severityToBeStop)
                    {
                        severitiesHit += 1;
                        // The limit is read from the severity only once it has been hit. With no
                        // hits both stay 0, and 0 > 0 cannot fail.
                        severityCountToBeStop = severityToBeStop.StopViolationsCount;
                    }
                }
            }

            // Fails when the summed impact exceeds the rulebase FailThreshold, or when hits exceed
            // StopViolationsCount. Example: with threshold 10, impacts 4 and 7 sum to 11 and fail.
            // With StopViolationsCount 2, three hits fail and two pass.
            if (impactScoreSum > dc.Project.Rulebase.FailThreshold || severitiesHit > severityCountToBeStop)
                return RunResultScope.Fail;
            else
                return RunResultScope.Pass;
        }

        public List<ResultsetItem> GetFixSQL()
        {
            // Copies only the main items, leaving out filtered-out results, and sorts the copy, so
            // the resultset keeps its own order.
            var rr = new List<ResultsetItem>(Items);
            rr.Sort(CompareItemsByDatabase);
            return rr;
        }

        public uint GetImpactFor(SqlObjectType anObjType, IList<ResultsetItem> items)
        {
            uint rr = 0U;
            foreach (var item in items)
            {
                // A null type matches every item, and only failed items add their impact.
                if (anObjType is null || anObjType.ObjectTypeValue == item.SqlObject.SqlObjectType)
                {
                    if (item.EvalResult == RunResultScope.Fail)
                        rr += item.Impact;
                }
            }

            return rr;
        }

        public uint GetImpactScoreByDatabase(string databaseName)
        {
            return GetImpactScoreByDatabase(databaseName, GetAllResults());
        }

        public uint GetImpactScoreByDatabase(string databaseName, IList<ResultsetItem> items)
        {
            // A null or empty name gives 0 without scanning.
            if (string.IsNullOrEmpty(databaseName))
            {
                return 0;
            }

            uint tmp = 0U;
            foreach (var anItem in items)
            {
                // Unlike the verdict, this adds every non-server result for the database whatever
                // its EvalResult, so passing items with nonzero Impact count too.
                if (!anItem.Rule.IsServerRelated() && anItem.Database is object && anItem.Database.Name == databaseName)
                    tmp += anItem.Impact;
            }

            return tmp;
        }

        public uint GetImpactScoreBySqlScript(IList<ResultsetItem> items)
        {
            uint tmp = 0U;
            foreach (var anItem in items)
            {
                // Every given item adds its Impact, with no filter on result, database or server.
                tmp += anItem.Impact;
            }

            return tmp;
        }

        public int GetNumberOfErrorsByDatabase(string databaseName)
        {
            return GetNumberOfErrorsByDatabase(databaseName, GetAllResults());
        }

        public int GetNumberOfErrorsByDatabase(string databaseName, IList<ResultsetItem> items)
        {
            int tmp = 0;
            foreach (var anItem in items)
            {
                // Errors are counted by a non-null Error, not by EvalResult.
                if (!anItem.Rule.IsServerRelated() && anItem.Error is object && anItem.Database is object && anItem.Database.Name == databaseName)
                    tmp++;
            }

            return tmp;
        }

        public int GetNumberOfErrorsBySqlScript(IList<ResultsetItem> items)
        {
            int tmp = 0;
            foreach (var anItem in items)
            {
                // Counts every item that carries an Error, with no database or server filter.
                if (anItem.Error is object)
                    tmp++;
            }

            return tmp;
        }

        public int GetNumberOfErrorsForServer()
        {
            return GetNumberOfErrorsForServer(GetAllResults());
        }

        public int GetNumberOfErrorsForServer(IList<ResultsetItem> items)
        {
            int tmp = 0;
            foreach (var anItem in items)
            {
                // Counts only server-related results that carry an Error.
                if (anItem.Error is object && anItem.Rule.IsServerRelated())
                    tmp++;
            }

            return tmp;
        }

        public int GetNumberOfProcessedRulesByDatabase(string databaseName)
        {
            return GetNumberOfProcessedRulesByDatabase(databaseName, GetAllResults());
        }

        public int GetNumberOfProcessedRulesByDatabase(string databaseName, IList<ResultsetItem> items)
        {
            var sqlObjs = new List<EnforceRulePrincipal>();
            foreach (var anItem in items)
            {
                // Counts distinct rules applied to the database, so a rule run on many objects
                // counts once.
                if (!anItem.Rule.IsServerRelated() && anItem.Database is object && anItem.Database.Name == databaseName && !sqlObjs.Contains(anItem.Rule))
                    sqlObjs.Add(anItem.Rule);
            }

            return sqlObjs.Count;
        }

        public int GetNumberOfReviewedObjectsByDatabase(string databaseName)
        {
            return GetNumberOfReviewedObjectsByDatabase(databaseName, GetAllResults());
        }

        public int GetNumberOfReviewedObjectsByDatabase(string databaseName, IList<ResultsetItem> items)
        {
            // The dictionary serves as a set keyed by object, so each object counts once however
            // many rules ran on it.
            var sqlObjs = new Dictionary<IRuledObjectBase, IRuledObjectBase>();
            foreach (var anItem in items)
            {
                if (!anItem.Rule.IsServerRelated() && anItem.Database is object && anItem.Database.Name == databaseName && !sqlObjs.ContainsKey(anItem.SqlObject))
                    sqlObjs.Add(anItem.SqlObject, anItem.SqlObject);
            }

            return sqlObjs.Count;
        }

        public int GetNumberOfViolationsByDatabase(string databaseName)
        {
            return GetNumberOfViolationsByDatabase(databaseName, GetAllResults());
        }

        public int GetNumberOfViolationsByDatabase(string databaseName, IList<ResultsetItem> items)
        {
            // A null or empty name counts no violations.
            if (string.IsNullOrEmpty(databaseName))
            {
                return 0;
            }

            int tmp = 0;
            foreach (var anItem in items)
            {
                if (anItem.EvalResult == RunResultScope.Fail && !anItem.Rule.IsServerRelated() && anItem.Database is object && anItem.Database.Name == databaseName)
                    tmp++;
            }

            return tmp;
        }

        public int GetNumberOfViolationsBySqlScript(IList<ResultsetItem> items)
        {
            int tmp = 0;
            foreach (var anItem in items)
            {
                // Counts failures across all given items, with no database or server filter.
                if (anItem.EvalResult == RunResultScope.Fail)
                    tmp++;
            }

            return tmp;
        }

        public int GetNumberOfViolationsForServer()
        {
            return GetNumberOfViolationsForServer(GetAllResults());
        }

        public int GetNumberOfViolationsForServer(IList<ResultsetItem> items)
        {
            int tmp = 0;
            foreach (var anItem in items)
            {
                // Only failed results of server-related rules count.
                if (anItem.EvalResult == RunResultScope.Fail && anItem.Rule.IsServerRelated())
                    tmp++;
            }

            return tmp;
        }

        [Obsolete]
        public int GetObjectCountFor(SqlObjectType anObjType, IList<ResultsetItem> items)
        {
            int tmp = 0;
            foreach (var anItem in items)
            {
                // A null type counts every item, whatever its result.
                if (anObjType is null || anObjType.ObjectTypeValue == anItem.SqlObject.SqlObjectType)
                    tmp += 1;
            }

            return tmp;
        }

        [Obsolete]
        public int GetResultCountFor(SqlObjectType anObjType, IList<ResultsetItem> items, RunResultScope aResult)
        {
            int tmp = 0;
            foreach (var anItem in items)
            {
                // A null type matches every item, and only items whose result equals aResult
                // count.
                if (anObjType is null || anObjType.ObjectTypeValue == anItem.SqlObject.SqlObjectType)
                {
                    if (anItem.EvalResult == aResult)
                        tmp += 1;
                }
            }

            return tmp;
        }

        [Obsolete]
        public int GetRuleCountFor(SqlObjectType anObjType, IList<ResultsetItem> items)
        {
            var theRules = new List<EnforceRulePrincipal>();
            foreach (var anItem in items)
            {
                // Counts distinct rules among items of the type, or among all items when the type
                // is null.
                if (!theRules.Contains(anItem.Rule) && (anObjType is null || anObjType.ObjectTypeValue == anItem.SqlObject.SqlObjectType))
                {
                    theRules.Add(anItem.Rule);
                }
            }

            return theRules.Count;
        }

        public string GetRunResultByDatabase(string databaseName)
        {
            return GetRunResultByDatabase(databaseName, GetAllResults());
        }

        public string GetRunResultByDatabase(string databaseName, IList<ResultsetItem> items)
        {
            // Only a Pass verdict yields the text Pass; any other verdict yields Fail.
            if (GetDatabaseVerdict(databaseName, items) == RunResultScope.Pass)
                return "Pass";
            else
                return "Fail";
        }

        public string GetRunResultBySqlScript(IList<ResultsetItem> items)
        {
            if (GetSqlScriptVerdict(items) == RunResultScope.Pass)
                return "Pass";
            else
                return "Fail";
        }

        public uint GetServerImpact()
        {
            return GetServerImpact(GetAllResults());
        }

        public uint GetServerImpact(IList<ResultsetItem> items)
        {
            uint tmp = 0U;
            foreach (var anItem in items)
            {
                // Adds Impact only for failed server-related results.
                if (anItem.EvalResult == RunResultScope.Fail && anItem.Rule.IsServerRelated())
                    tmp += anItem.Impact;
            }

            return tmp;
        }

        public int GetServerObjectCount()
        {
            var sqlObjs = new Dictionary<IRuledObjectBase, IRuledObjectBase>();
            foreach (var anItem in GetAllResults())
            {
                // Server-related results only, with each object counted once.
                if (anItem.Rule.IsServerRelated() && !sqlObjs.ContainsKey(anItem.SqlObject))
                    sqlObjs.Add(anItem.SqlObject, anItem.SqlObject);
            }

            return sqlObjs.Count;
        }

        public int GetServerRuleCount()
        {
            var theRules = new List<EnforceRulePrincipal>();
            foreach (var anItem in GetAllResults())
            {
                if (!theRules.Contains(anItem.Rule) && anItem.Rule.IsServerRelated())
                    theRules.Add(anItem.Rule);
            }

            return theRules.Count;
        }

        public RunResultScope GetSqlScriptVerdict(IList<ResultsetItem> items)
        {
            // The SQLScript.BRIEF entry plays for a script the part a database name plays in
            // GetDatabaseVerdict.
            if (RunInfoNamed.ContainsKey(SQLScript.BRIEF))
            {
                if (RunInfoNamed[SQLScript.BRIEF].Suspended)
                {
                    return RunResultScope.Fail;
                }
            }

            uint impactScoreSum = 0;
            uint severitiesHit = 0;
            uint severityCountToBeStop = 0;
            var severityToBeStop = dc.Severities.GetActiveFailureSeverity();
            foreach (var anItem in items)
            {
                // Scores like GetDatabaseVerdict but over every failed item, with no database or
                // server-related filter.
                if (anItem.EvalResult == RunResultScope.Fail)
                {
                    impactScoreSum += anItem.Impact;
                    if (severityToBeStop is object && anItem.Severity == severityToBeStop)
                    {
                        severitiesHit += 1;
                        severityCountToBeStop = severityToBeStop.StopViolationsCount;
                    }
                }
            }

            if (impactScoreSum > dc.Project.Rulebase.FailThreshold || severitiesHit > severityCountToBeStop)
                return RunResultScope.Fail;
            else
                return RunResultScope.Pass;
        }

        /// <summary>
        /// Returns all the elapsed time, that is the time spent in all the executed rules
        /// </summary>
        public ulong GetTimeElapsed()
        {
            ulong r = 0U;
            // Iterates only the main items, so filtered-out results add no time.
            foreach (var item in this)
                r += item.TimeElapsed;
            return r;
        }

        public bool IgnoreDataBind(ResultsetItem rule)
        {
            foreach (var pair in KeyValueIgnoredRows)
            {
                // A matching entry with a Position must also equal GetPositionForItem. An entry
                // without one ignores that rule on the object at every position.
                if (pair.RuleGuid == rule.Rule.GUID && pair.ObjectName == rule.SqlObjectName)
                {
                    if (!string.IsNullOrEmpty(pair.Position))
                    {
                        if (pair.Position == rule.GetPositionForItem)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
            }

            // Falls back to object-wide ignores, matched by name alone.
            foreach (var obj in ObjectForIgnore)
            {
                if (obj == rule.SqlObjectName)
                {
                    return true;
                }
            }
            return false;
        }

        public void ReadIgnoredRulesFromXml()
        {
            // Both lists are replaced before the file check, so a missing file leaves no ignores
            // at all.
            KeyValueIgnoredRows = new();
            ObjectForIgnore = new();
            // The file is named after Selected[0], so at least one database must be selected.
            var fileName = dc.Options.IgnoredRulesFolder.RunningValue + @"\" + dc.Server.Databases.Selected[0].Name + ".xml";
            if (File.Exists(fileName))
            {
                try
                {
                    var doc = new XmlDocument();
                    doc.Load(fileName);
                    // Expected layout: an IgnoredResultset root holding IgnoredResult elements
                    // (RuleGuid, ObjectName, optional Reason and Position) and IgnoredObject
                    // elements (ObjectName).
                    var results = doc.SelectNodes("/IgnoredResultset/IgnoredResult");
                    var objectResult = doc.SelectNodes("/IgnoredResultset/IgnoredObject");
                    foreach (var result in results)
                    {
                        var ignoreResult = new IgnoreResultItem();
                        // A missing RuleGuid or ObjectName node, or a malformed GUID, throws and
                        // is turned into an EnforceException below; a missing Reason becomes
                        // empty.
                        ignoreResult.RuleGuid = Guid.Parse(((XmlNode)result).SelectSingleNode("RuleGuid").InnerText);
                        ignoreResult.ObjectName = ((XmlNode)result).SelectSingleNode("ObjectName").InnerText;
                        ignoreResult.Reason = ((XmlNode)result).SelectSingleNode("Reason")?.InnerText ?? string.Empty;
                        if (((XmlNode)result).SelectSingleNode("Position") is not null)
                        {
                            ignoreResult.Position = ((XmlNode)result).SelectSingleNode("Position").InnerText;
                        }
                        KeyValueIgnoredRows.Add(ignoreResult);
                    }
                    foreach (var result in objectResult)
                    {
                        ObjectForIgnore.Add(((XmlNode)result).SelectSingleNode("ObjectName").InnerText);
                    }

                }
                catch (Exception ex)
                {
                    // Logged and then rethrown with the original message; entries read before the
                    // failure stay in the lists.
                    Common.Logging.Logger.Exception(ex);
                    throw new EnforceException("Ignore rules file error: " + ex.Message);
                }
                // Runs only after a successful read and drops repeated object names.
                ObjectForIgnore = ObjectForIgnore.Distinct().ToList();
            }

        }

        public static void ReduceResultsetId()
        {
            // Steps the shared ID counter back, so the next resultset reuses the last ID handed
            // out.
            lastSessionId = lastSessionId - 1;
        }

        public string SetMessage(ResultsetItem rule)
        {
            // Matches exactly as IgnoreDataBind does and returns the reason of the first matching
            // entry.
            foreach (var pair in KeyValueIgnoredRows)
            {
                if (pair.RuleGuid == rule.Rule.GUID && pair.ObjectName == rule.SqlObjectName)
                {
                    if (!string.IsNullOrEmpty(pair.Position))
                    {
                        if (pair.Position == rule.GetPositionForItem)
                        {
                            return pair.Reason;
                        }
                    }
                    else
                    {
                        return pair.Reason;
                    }
                }
            }
            // With no match, the item's Notes are cleared and the empty string is returned.
            return rule.Notes = string.Empty;
        }

        public override string ToString()
        {
            return "Results " + ID.ToString();
        }

        #region  Data serialization

        internal XmlDocument ExportToXML(ICollection<ResultsetItem> theItems, ResultsetExportFlags exportFlags)
        {
            // The root resultset element gets a title, the export time and the server name, then
            // optional totals, then one child per item in the given order.
            var doc = new XmlDocument();
            var rootElement = doc.CreateElement("resultset");
            doc.AppendChild(rootElement);
            rootElement = doc.DocumentElement;
            var titleItem = doc.CreateElement("title");
            titleItem.InnerText = "SelsaRen Enforce Report";
            rootElement.AppendChild(titleItem);
            var tstamp = doc.CreateElement("datetime");
            tstamp.InnerText = DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString();
            rootElement.AppendChild(tstamp);
            var svrDesc = doc.CreateElement("server");
            svrDesc.InnerText = Server.Name;
            rootElement.AppendChild(svrDesc);
            ulong totalelapsed = 0U;
            ulong totalimpact = 0U;
            // Totals cover every given item, and impact adds Severity.Impact whatever the result.
            foreach (var anItem in theItems)
            {
                totalelapsed += anItem.TimeElapsed;
                totalimpact += anItem.Severity.Impact;
            }

            // Each total is written only when its flag bit is set in exportFlags.
            if ((exportFlags & ResultsetExportFlags.TotalTimeElapsed) == ResultsetExportFlags.TotalTimeElapsed)
            {
                var totalelapsed_elem = doc.CreateElement("totalTimeElapsed");
                totalelapsed_elem.InnerText = totalelapsed.ToString();
                rootElement.AppendChild(totalelapsed_elem);
            }

            if ((exportFlags & ResultsetExportFlags.TotalSeverityImpact) == ResultsetExportFlags.TotalSeverityImpact)
            {
                var totalimpact_elem = doc.CreateElement("totalImpact");
                totalimpact_elem.InnerText = totalimpact.ToString();
                rootElement.AppendChild(totalimpact_elem);
            }

            foreach (var anItem in theItems)
            {
                // Each item builds its own element using the same flags.
                var item = anItem.ToXmlElement(doc, exportFlags);
                rootElement.AppendChild(item);
            }

            return doc;
        }

        internal override void Load(System.Data.DataSet ds)
        {
            // The DataSet load and save overrides throw on every call.
            throw new Exception("The method or operation is not implemented.");
        }

        internal override void Save(System.Data.DataSet ds)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
