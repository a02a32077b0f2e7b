/*
 * Sets up one Scripting source and one ServerParser with fixed dependency-parsing options, and
 * leaves it to subclasses to supply the metadata to parse. A subclass fills Metadatas inside
 * LoadMetadata and then calls ParseServer. ParseServer hands every collected source to the parser,
 * parses, checks for cancellation and returns all parsed objects. System objects are loaded and
 * reported only when the application setting asks for them.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.DependencyExplorer.UI.Dialogs;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.DependencyExplorer.DataSources
{
    public abstract class DataSource
    {
        protected DataSource()
        {
            Metadatas = new List<IScripting>();
            ServerParser = new ServerParser();
            
            Scripting = new Scripting.Scripting();
            //do not report drop reference on tables.
            Scripting.FormatProvider.Options.DontDropReferencesForTables = true;
            Scripting.FormatProvider.Options.ScriptType = ObjectScriptType.Sync;
            Scripting.FormatProvider.Options.ScriptCompatibility = ScriptCompatibilityLevel.Sql2005;
            Scripting.FormatProvider.Options.IgnorePrimaryKeys = false;
            //All DEP settings 

            #region DEP settings
            //Force parser to set dependency between table and trigger
            ServerParser.ForceTableDependOnTrigger = false;
            // Only this later assignment counts, so the parser does make tables depend on their
            // triggers.
            ServerParser.ForceTableDependOnTrigger = true;
            //Report temporary object
            ServerParser.ReportTemporaryObjects = true;
            ServerParser.OnParseError = ParseError;
            #region IS objects
            // Without this setting, none of these four options is touched.
            if (AppSettings.Instance.IsIncludeSystemObjects)
            {
                Scripting.FormatProvider.Options.LoadSystemObjects = true;
                Scripting.FormatProvider.Options.ScriptSystemObjectsForParser = true;
                ServerParser.TreatAllObjectsInInformationSchemaAsSystemObjects = false;
                ServerParser.ReportSystemObjects = true;   
            }
            
            #endregion
            #endregion
        }

        /// <summary>
        /// Sources handed to the parser; subclasses clear and refill it in LoadMetadata before
        /// calling ParseServer.
        /// </summary>
        protected List<IScripting> Metadatas { get; set; }
        public Scripting.Scripting Scripting { get; set; }
        public ServerParser ServerParser { get; set; }

        public abstract IList<ParsedObject> LoadMetadata();
        
        protected IList<ParsedObject> ParseServer()
        {
            ServerParser.ConnectToDatabases(Metadatas.ToArray());
            try
            {
                // An ArgumentNullException causes exactly one retry; if the retry throws too, the
                // exception reaches the caller.
                ServerParser.ParseServer(true);
            }
            catch (ArgumentNullException)
            {
                ServerParser.ParseServer(true);
            }

            EnforceProgressBar.CheckForCanceledOperation();
            
            // The number of parsed tables is compared with the table count in the first connected
            // database's metadata. For example, 50 tables in the metadata but only 45 parsed
            // tables trigger a second connect and a parse with false.
            var count = ServerParser.GetAllParsedObjects().FindAll(x => x.ObjectType == ItemClass.Table).Count;
            
            // this re-parse is used for external databases that do not exist in the
            //server file.
            if (ServerParser.ConnectedDatabases[0].Metadata.Tables.Count > count)
            {
                ServerParser.ConnectToDatabases(Metadatas.ToArray());
                ServerParser.ParseServer(false);
            }

            var parsedObjects = ServerParser.GetAllParsedObjects();
            return parsedObjects;
        }

        private void ParseError(Exception exception)
        {
            Logger.Error("Parse error");
        }
    }
}
