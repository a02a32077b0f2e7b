/*
 * Wraps a ServerParser so database objects can be parsed and their dependency records looked up,
 * with a separate cache for system objects. The calls must run in order: ConnectToDatabases first
 * sets the scripting options and registers the database, then a parse method runs, then lookups
 * can follow. When system objects are reported, ExtractSystemObjDependencies copies every
 * system-object parent dependency of every parsed object into the cache. FindObjectDependency2
 * answers system objects from that cache and all other objects by finding the matching
 * ParsedObject and asking the parser. Both ExtractSystemObjDependencies and
 * GetSystemObjectDependency2 need the cache to exist, which only ConnectToDatabases creates.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Db;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Classes
{
    public class DepParser
    {
        #region Properties

        public ServerParser ServerParser { get; }

        #endregion

        public DepParser()
        {
            ServerParser = new ServerParser();
            // The cache stays null until ConnectToDatabases runs with ReportSystemObjects on, and
            // FindObjectDependency2 tests for that null before using it.
            m_systemDependencies = null;
        }

        public void ConnectToDatabases(BaseDocDatabase db)
        {
            // The options are written onto the scripting object before it is passed to the parser
            // below, so the parser receives the settings already in place.
            db.DbScripting.FormatProvider.Options.ScriptType = ObjectScriptType.Parser;
            db.DbScripting.FormatProvider.Options.LoadSystemObjects = ServerParser.ReportSystemObjects;
            if (ServerParser.ReportSystemObjects)
            {
                // Each connect with reporting on replaces the cache with an empty one and drops
                // any entries gathered before.
                m_systemDependencies = new Dictionary<SqlObjectId, Dependency2>();
            }

            ServerParser.ConnectToDatabases(new [] { db.DbScripting });
        }

        public void ExtractSystemObjDependencies()
        {
            foreach (ParsedObject parsedObj in ServerParser.GetAllParsedObjects())
            {
                foreach (Dependency2 dep in ServerParser.GetObjectDependencies2(parsedObj).Parents.Keys)
                {
                    if (dep.IsSystemObject && dep.ScripterSqlObject != null)
                    {
                        // The first dependency seen for an ObjectId is kept, and later duplicates
                        // from other parsed objects are skipped.
                        if (!m_systemDependencies.ContainsKey(dep.ScripterSqlObject.ObjectId))
                        {
                            m_systemDependencies.Add(dep.ScripterSqlObject.ObjectId, dep);
                        }
                    }
                }
            }
        }

        public Dependency2 FindObjectDependency2(ISqlObject obj, string dbName)
        {
            Dependency2 retValue = null;

            // All three conditions must hold. Otherwise a system object also goes through the
            // parsed-object path below.
            if (obj.IsSystemObject && ServerParser.ReportSystemObjects && m_systemDependencies != null)
            {
                retValue = GetSystemObjectDependency2(obj);
            }
            else
            {
                // If FindParsedObject finds no match, it returns null, and that null is passed
                // straight to the parser.
                retValue = ServerParser.GetObjectDependencies2(FindParsedObject(obj, dbName));
            }

            return retValue;
        }

        public ParsedObject FindParsedObject(ISqlObject obj, string dbName)
        {
            ParsedObject retValue = null;

            foreach (ParsedObject parsedObj in ServerParser.ConnectedDatabases[dbName].ParsedObjects)
            {
                // Each object is tested on Key first and then on its bracketed name. For schema
                // "dbo" and object "Orders", the built name is "[dbo].[Orders]". It must equal
                // QualifiedName exactly, including case. The first match in enumeration order
                // wins.
                if (parsedObj.ScripterSqlObject != null && parsedObj.ScripterSqlObject.Key == obj.Key)
                {
                    retValue = parsedObj;
                    break;
                }
                else if (string.Format(
                     CultureInfo.CurrentCulture,
                     "[{0}].[{1}]",
                     parsedObj.SchemaName,
                     parsedObj.ObjectName) == obj.QualifiedName)
                {
                    retValue = parsedObj;
                    break;
                }
            }
            return retValue;
        }

        public Dependency2 GetSystemObjectDependency2(ISqlObject obj)
        {
            // An ObjectId that is not cached gives null, not an exception.
            if (!m_systemDependencies.ContainsKey(obj.ObjectId))
            {
                return null;
            }

            return m_systemDependencies[obj.ObjectId];
        }

        public void ParseConnectedDatabases()
        {
            foreach (DatabaseInfo databaseInfo in ServerParser.ConnectedDatabases)
            {
                // The handler is set again before each database is parsed.
                ServerParser.OnParseError = ParseErrorHandler;
                ServerParser.ParseDatabase(databaseInfo.DatabaseName);
            }
        }

        public void ParseDatabase(BaseDocDatabase db, bool parseSystemObjects)
        {
            try
            {
                // The first attempt runs with whatever handler is already set. If it throws, the
                // parse is repeated once with ParseErrorHandler installed, and a second failure
                // propagates to the caller.
                ServerParser.ParseDatabase(db.DatabaseInfo.DatabaseName);
            }
            catch
            {
                ServerParser.OnParseError = ParseErrorHandler;
                ServerParser.ParseDatabase(db.DatabaseInfo.DatabaseName);
            }

            // Extraction reads every parsed object, not only those of this database.
            if (parseSystemObjects)
            {
                ExtractSystemObjDependencies();
            }
        }

        public void ParseDatabase(string dbName)
        {
            ServerParser.OnParseError = ParseErrorHandler;
            ServerParser.ParseDatabase(dbName);
        }

        public static void ParseErrorHandler(Exception exception)
        {
            // Only a fixed message is logged, and the exception passed in is not written.
            Logger.Error("Parse error");
        }

        public void SetDefaultParserOptions()
        {
            ServerParser.ForceTableDependOnTrigger = false;
        }

        #region Fields

        private Dictionary<SqlObjectId, Dependency2> m_systemDependencies;

        #endregion
    }
}
