/*
 * Decides whether an object's definition on the server differs from its script file in the local
 * folder. The constructor loads a scripter from the connection string: the whole database when
 * more than 50 objects are given, otherwise only those objects. IsEdited finds the object in that
 * scripter, reads the matching local file and compares the two scripts. ObjectHasChanges wraps
 * this for a single object, using the connection string of the info's current session.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.Domain.ActionCenter;
using SelsaRen.SourceControl.Domain.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Service
{
    public class CompareObjectHelper
    {
        /// <summary>
        /// Above this count a full reload replaces the partial one: 51 objects trigger FullReload,
        /// while 50 go through PartialReload.
        /// </summary>
        private const int PARTIAL_RELOAD_LIMIT = 50;

        public static bool ObjectHasChanges(SQLObject sqlObject, DatabaseInfo info)
        {
            var helper = new CompareObjectHelper(new List<SQLObject>() { sqlObject }, info.CurrentSession.ConnectionString);
            return helper.IsEdited(sqlObject, info);
        }

        public CompareObjectHelper(IReadOnlyCollection<SQLObject> modifiedObjects, string connectionString)
        {
            // The connection string must be assigned before InitScripter runs, because both reload
            // paths read it.
            m_connectionString = connectionString;
            InitScripter(modifiedObjects);
        }

        public bool IsEdited(SQLObject sqlObject, DatabaseInfo databaseInfo)
        {
            // The object is matched by schema, name and object class among the loaded objects,
            // with system and framework objects left out, so it has to be one of the objects
            // passed to the constructor.
            var serverSource = m_scripter.ExcludeSystemAndFrameworkObjects()
                .Find(x => x.GetSchemaName() == sqlObject.Schema && x.Name == sqlObject.Name && x.ObjectClass == sqlObject.Type)
                .GetCorrectScriptForTexturalObjects();

            var localSource = GetScriptFromFile(sqlObject, databaseInfo);

            // The result is negated, so the object counts as edited when the comparison reports
            // that the scripts do not match.
            return !FileHandler.CompareScripts(serverSource, localSource);
        }

        /// <summary>
        /// Returns an empty string when the local folder or the object's file is absent, so a
        /// missing file is compared as an empty script.
        /// </summary>
        private static string GetScriptFromFile(SQLObject sqlObject, DatabaseInfo databaseInfo)
        {
            var localPath = databaseInfo.LocalPath;
            if (!Directory.Exists(localPath))
                return string.Empty;
            var objectFilePath = IO.GetObjectFilePath2(localPath, sqlObject.Type, sqlObject.Schema, sqlObject.Name);
            if (!File.Exists(objectFilePath))
                return string.Empty;
            var objectFileContent = IO.ReadFile(objectFilePath);

            return objectFileContent;
        }

        private readonly string m_connectionString;
        private SelsaRen.Common.Scripting.Scripting m_scripter;
        private void InitScripter(IReadOnlyCollection<SQLObject> modifiedObjects)
        {
            m_scripter = new SelsaRen.Common.Scripting.Scripting();
            if (modifiedObjects.Count > PARTIAL_RELOAD_LIMIT) {
                m_scripter.FullReload(m_connectionString);
            }
            else {
                // For each modified object this takes the first scripter object with the same
                // name, schema and class; an object with no match contributes null to the sequence
                // given to PartialReload.
                var loadedObjects = modifiedObjects
                    .Select(log =>
                        m_scripter.Objects.OfType<ISqlObject>().FirstOrDefault(x => x.Name == log.Name && x.GetSchemaName() == log.Schema && x.ObjectClass == log.Type));
                m_scripter.PartialReload(m_connectionString, loadedObjects);
            }
        }
    }
}
