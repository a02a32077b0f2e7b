/*
 * Base for the classes that gather database metadata and turn it into a dependency graph. The
 * constructor builds one shared Scripting and ServerParser and sets their options. Each subclass's
 * LoadMetadata fills Metadatas with loaded Scripting sources and then calls ParseServer.
 * ParseServer connects the parser to every source in Metadatas, parses, and returns all parsed
 * objects, so Metadatas must be filled before it is called.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using DependencyExplorer.UI.Dialogs;

namespace DependencyExplorer.DataSources
{
    public abstract class DataSource
    {
        public abstract IList<ParsedObject> LoadMetadata();

        public ServerParser ServerParser { get; set; }

        public Scripting Scripting { get; set; }

        /// <summary>
        /// Sources handed to the parser. It starts empty, and only subclasses add to it.
        /// </summary>
        protected List<IScripting> Metadatas { get; set; }
        
        protected DataSource()
        {
            Metadatas = new List<IScripting>();

            ServerParser = new ServerParser();
            Scripting = new Scripting();

            // These options govern how the shared Scripting generates scripts for the parser to
            // read.
            Scripting.FormatProvider.Options.DontDropReferencesForTables = true;
            Scripting.FormatProvider.Options.ScriptType = ObjectScriptType.Create;
            Scripting.FormatProvider.Options.ScriptCompatibility = ScriptCompatibilityLevel.SQLServer2005;
            Scripting.FormatProvider.Options.IgnorePrimaryKeys = false;
            
            ServerParser.ForceTableDependOnTrigger = false;
            ServerParser.ForceTableDependOnTrigger = true;
            ServerParser.ReportTemporaryObjects = true;
            ServerParser.OnParseError = ParseError;

            // The setting is read once here, so changing it later does not affect an instance that
            // already exists.
            if (AppSettings.Instance.IsIncludeSystemObjects)
            {
                Scripting.FormatProvider.Options.LoadSystemObjects = true;
                Scripting.FormatProvider.Options.ScriptSystemObjectsForParser = true;
                ServerParser.TreatAllObjectsInInformationSchemaAsSystemObjects = false;
                ServerParser.ReportSystemObjects = true;
            }
        }

        /// <summary>
        /// Registered as the parser's OnParseError handler. It logs a fixed message and does not
        /// rethrow, so parsing carries on.
        /// </summary>
        private void ParseError(Exception exception)
        {
            Logger.Error("Parse error");
        }
        
      
        /// <summary>
        /// Returns all objects with relations
        /// </summary>
        /// <returns>List of all objects in scope of dependency map</returns>
        protected IList<ParsedObject> ParseServer()
        {
            // ToArray passes the parser the sources present at this moment.
            ServerParser.ConnectToDatabases(Metadatas.ToArray());
            ServerParser.ParseServer(true);
            // The cancel check falls between parsing and collecting the results.
            EnforceProgressBar.CheckForCanceledOperation();
            return ServerParser.GetAllParsedObjects();
        }
    }
}
