/*
 * Builds a sync script by parsing pairs of old and new script text with a script generator. The
 * sources are added one pair at a time, then GenerateCompleteSyncScript parses them, builds the
 * changes and joins them into one batch. SyncScript holds that batch. SyncScriptShow starts as the
 * same text plus marker lines for checked static-data tables.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using SelsaRen.Common.SyncScriptBuilder;
using SelsaRen.Common.SyncScriptBuilder.Source;

namespace SelsaRen.SourceControl.DatabaseUpdater
{
    public class SyncUpdater
    {
        public string SyncScript => m_syncScript;

        /// <summary>
        /// Display copy of the script. It may contain static-data marker comments that SyncScript
        /// never contains.
        /// </summary>
        public string SyncScriptShow { get; set; }

        private readonly ScriptGenerator m_generator;
        private readonly ParseOptions m_parseOptions;
        private readonly BuildOptions m_buildOptions;
        private readonly SourcesCollection m_sourcesCollection;
        private string m_syncScript;

        public SyncUpdater(string database)
        {
            m_generator = new ScriptGenerator();
            // Parsing uses the given database name, "dbo" as the default schema, and SQL Server
            // 2012 syntax.
            m_parseOptions = new ParseOptions(database, "dbo", SqlServerVersion.Sql2012);
            m_sourcesCollection = new SourcesCollection();
            m_buildOptions = new BuildOptions();
        }

        /// <summary>
        /// Each argument is treated as a file path only when both paths exist; otherwise both are
        /// used as literal script text. Null becomes an empty script, so a pair with a null side is
        /// still added.
        /// </summary>
        public void AddSource(string oldScript, string newScript)
        {
            if (oldScript == null) oldScript = string.Empty;
            if (newScript == null) newScript = string.Empty;

            ScriptSource source;
            if (File.Exists(oldScript) && File.Exists(newScript)) source = new ScriptSource(GetScriptFromFile(oldScript),
                                                                                            GetScriptFromFile(newScript));
            else source = new ScriptSource(oldScript, newScript);

            m_sourcesCollection.AddSources(source);
        }

        /// <summary>
        /// Parses all sources added so far, builds the change scripts, and batches them. The return
        /// value is always true.
        /// </summary>
        public bool GenerateCompleteSyncScript(IEnumerable<Tuple<string, string, string>> staticCheckedObjectsCollection = null)
        {
            var oldAndNewCollection = m_generator.Parse(m_sourcesCollection, m_parseOptions);
            var scriptCollection = m_generator.Build(oldAndNewCollection, true, m_buildOptions);
            m_syncScript = ScriptGenerator.GenerateBatch(scriptCollection);
            SyncScriptShow = m_syncScript;
            // Marker lines are added only to SyncScriptShow, so the executable SyncScript stays
            // unchanged.
            if (staticCheckedObjectsCollection != null && staticCheckedObjectsCollection.Any())
                UpdateShownScriptWithStaticDataChanges(staticCheckedObjectsCollection);
            return true;
        }
        /// <summary>
        /// Reads the file line by line. AppendLine rewrites every line ending as
        /// Environment.NewLine and adds one after the last line.
        /// </summary>
        private string GetScriptFromFile(string path)
        {
            string tempReadToEnd;
            using (Stream tempStream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                using (StreamReader reader = new StreamReader(tempStream))
                {
                    var builder = new StringBuilder();
                    while (reader.Peek() >= 0)
                    {
                        builder.AppendLine(reader.ReadLine());
                    }
                    reader.Dispose();
                    tempReadToEnd = builder.ToString();
                }
            }
            return tempReadToEnd;
        }
        private void UpdateShownScriptWithStaticDataChanges(IEnumerable<Tuple<string, string, string>> staticObjectsCollection)
        {
            foreach (var checkedStaticObj in staticObjectsCollection)
            {
                // Item1 must contain " [Data]". For example, "dbo.Lookup [Data]" yields
                // "dbo.Lookup" for the marker comment.
                string objName = checkedStaticObj.Item1.Substring(0, checkedStaticObj.Item1.IndexOf(" [Data]", StringComparison.Ordinal));

                string addNew = Environment.NewLine;
                if (string.IsNullOrEmpty(SyncScriptShow) || SyncScriptShow.EndsWith(Environment.NewLine)) addNew = String.Empty;
                SyncScriptShow = SyncScriptShow + addNew + "-- Insert script for the " + objName + " --";
            }
        }
    }
}
