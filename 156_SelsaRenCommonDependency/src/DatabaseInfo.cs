using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Dependency.Helpers;
using SelsaRen.Common.Dependency.Internal;
using SelsaRen.Common.Dependency.Properties;
using SelsaRen.Common.Dependency.Types;
using SelsaRen.Common.Scripting;
using Microsoft.Data.SqlClient;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// Contains information about database for dependency analyser
    /// </summary>
    public class DatabaseInfo
    {
        #region Public properties

        /// <summary>
        /// Holds the name of the database
        /// </summary>
        public string DatabaseName
        {
            get => m_databaseName;
            set => m_databaseName = value;
        }

        /// <summary>
        /// Holds the name of the default schema
        /// </summary>
        public string DefaultSchema
        {
            get => m_defaultSchema;
            set => m_defaultSchema = value;
        }

        /// <summary>
        /// Holds comparison information for comparing ids.
        /// </summary>
        public IdComparer IdComparator => m_identifierComparator;

        /// <summary>
        /// Holds a value whether database is case sensitive or not while comparing objects
        /// </summary>
        public bool IsCaseSensitive
        {
            get => m_isCaseSensitive;
            set
            {
                // Setting the same value again does nothing, so the parsed list survives a
                // repeated assignment.
                if (value != m_isCaseSensitive)
                {
                    m_isCaseSensitive = value;
                    // Changing case sensitivity rebuilds the comparer and replaces the parsed
                    // object list with an empty one, so objects parsed before the change are
                    // discarded. The temporary list keeps the comparer it was built with.
                    m_identifierComparator = new IdComparer(!m_isCaseSensitive);
                    m_parsedObjectList = new ParsedObjectCollection(m_identifierComparator, false);
                }
            }
        }

        /// <summary>
        /// Holds an instance of scripting to be used in dependency analysis
        /// </summary>
        public IScripting Metadata => m_metadata;

        /// <summary>
        /// Holds TSQL statements and parsed objects
        /// </summary>
        internal ParsedObjectCollection ParsedObjectList => m_parsedObjectList;

        /// <summary>
        /// Holds parsed objects
        /// </summary>
        public System.Collections.Generic.IEnumerable<ParsedObject> ParsedObjects => m_parsedObjectList.GetIEnumerable();

        /// <summary>
        /// Holds the server name.
        /// </summary>
        public string ServerName
        {
            get => m_serverName;
            set => m_serverName = value;
        }

        /// <summary>
        /// Holds a reference to the ServerParser object
        /// </summary>
        internal ServerParser ServerParser
        {
            get => m_serverParser;
            set => m_serverParser = value;
        }

        /// <summary>
        /// Holds the version of the Server.
        /// </summary>
        public ServerVersions ServerVersion
        {
            get => m_serverVersion;
            set => m_serverVersion = value;
        }

        /// <summary>
        /// Holds the ID of the database in the configuration
        /// </summary>
        public int SystemID => m_systemId;

        /// <summary>
        /// Holds TSQL statements and parsed objects while server is parsing
        /// </summary>
        internal TempParsedObjectList TempParsedObjectList => m_tempParsedObjectList;

        #endregion

        #region Public methods

        /// <summary>
        /// Creates ObjectRef from string identifier.
        /// </summary>
        /// <param name="identifier">String identifier</param>
        /// <returns>Generated ObjectRef.</returns>
        public ObjectRef CreateObjectRef(string identifier)
        {
            var objectRef = new ObjectRef();
            objectRef.InitializeWithString(identifier, this);
            return objectRef;
        }

        /// <summary>
        /// Creates ObjectRef from SqlObject.
        /// </summary>
        /// <param name="sqlObject">SqlObject that should be converted to ObjectRef.</param>
        /// <returns>Generated ObjectRef.</returns>
        public ObjectRef CreateObjectRef(ISqlObject sqlObject)
        {
            if (sqlObject == null)
            {
                throw new ArgumentNullException(nameof(sqlObject));
            }

            // The empty identifier gives an ObjectRef bound to this database, which is then filled
            // from the object's name and, for schema-scoped objects, its schema.
            var tempResult = CreateObjectRef(string.Empty);
            tempResult.ObjectName = sqlObject.Name;

            if (sqlObject is ISql2005SchemaScopedObject sqlObjectWithSchema)
            {
                tempResult.SchemaName = sqlObjectWithSchema.SchemaName;
            }

            // ExpandNames runs last, after the object and schema names have been set.
            tempResult.ExpandNames();
            return tempResult;
        }

        /// <summary>
        /// Creates ObjectRef from string identifier.
        /// </summary>
        /// <param name="identifier">Identifier</param>
        /// <returns>Generated ObjectRef</returns>
        public ObjectRef CreateObjectRefWithDefault(string identifier)
        {
            var tempResult = CreateObjectRef(identifier);
            tempResult.ExpandNames();
            return tempResult;
        }

        /// <summary>
        /// Clears the parsed object lists.
        /// </summary>
        internal void Clear()
        {
            ParsedObjectList.Clear();
            m_tempParsedObjectList.Clear();
        }

        /// <summary>
        /// Creates ColumnDependency object from a string id.
        /// </summary>
        /// <param name="id">String id.</param>
        /// <returns>Generated ColumnDependency.</returns>
        internal ColumnDependency CreateColumnDependency(string id)
        {
            return CreateColumnDependency(CreateObjectRef(id));
        }

        /// <summary>
        /// Creates ColumnDependency object from a ObjectRef.
        /// </summary>
        /// <param name="objectRef">Dependency object.</param>
        /// <returns>Generated ColumnDependency</returns>
        internal ColumnDependency CreateColumnDependency(ObjectRef objectRef)
        {
            // ConvertToColumn must run before ColumnName is read.
            objectRef.ConvertToColumn();
            string colName = objectRef.ColumnName;
            System.Diagnostics.Debug.Assert(colName.StartsWith("@", StringComparison.Ordinal) == false);
            // A name starting with "@" returns null in release builds, where the assert above is
            // not compiled in, so callers must handle null.
            if (colName.StartsWith("@", StringComparison.Ordinal) == false)
            {
                return new ColumnDependency(colName, this);
            }

            return null;
        }

        /// <summary>
        /// Creates a dependency object from a ObjectRef, DependencyType and ItemClass.
        /// </summary>
        /// <param name="objRef">objRef Object reference.</param>
        /// <param name="dependencyType">dependencyType Dependency type.</param>
        /// <param name="itemClass">itemClass Item class.</param>
        /// <returns>Generated Dependency.</returns>
        internal static Dependency CreateDependency(ObjectRef objRef, DependencyType dependencyType, ItemClass itemClass)
        {
            return new Dependency(objRef, dependencyType, itemClass);
        }

        /// <summary>
        /// Creates a dependency object from a ObjectRef and ItemClass.
        /// </summary>
        /// <param name="objRef">objRef Object reference.</param>
        /// <param name="itemClass">itemClass Item class.</param>
        /// <returns>Generated Dependency.</returns>
        internal static Dependency CreateDependency(ObjectRef objRef, ItemClass itemClass)
        {
            return new Dependency(objRef, DependencyType.None, itemClass);
        }

        /// <summary>
        /// Creates a dependency object from a ObjectRef and DependencyType.
        /// </summary>
        /// <param name="objRef">objRef Object reference.</param>
        /// <param name="dependencyType">dependencyType Dependency type.</param>
        /// <returns>Generated Dependency.</returns>
        internal static Dependency CreateDependency(ObjectRef objRef, DependencyType dependencyType)
        {
            return new Dependency(objRef, dependencyType, TypeConvertHelper.DependencyType2ItemClass(dependencyType));
        }

        /// <summary>
        /// Creates a dependency object from a ISqlObject.
        /// </summary>
        /// <param name="sqlObject">Sql object.</param>
        /// <returns>Generated Dependency.</returns>
        internal Dependency CreateDependency(ISqlObject sqlObject)
        {
            return new Dependency(CreateObjectRef(sqlObject), DependencyType.createStatement, TypeConvertHelper.SqlObjClass2ItemClass(sqlObject.ObjectClass), sqlObject);
        }

        /// <summary>
        /// Creates a dependency object from a str.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="dependencyType"></param>
        /// <param name="schemaOfParentProc"></param>
        /// <returns>Generated Dependency.</returns>
        internal Dependency CreateDependencyWithSchemaDetect(string id, DependencyType dependencyType, string schemaOfParentProc)
        {
            var objectRef = CreateObjectRefWithDefault(id);
            var retVal = CreateDependency(objectRef, dependencyType);
            if (BuildInFunctionsList.IsTempName(objectRef))
            {
                retVal.TemporaryObjectType = TemporaryType.Temporary;
            }

            // With DependencyType.None, schema detection is deferred to the caller.
            if (dependencyType != DependencyType.None)
            {
                DetectSchema(retVal, schemaOfParentProc);
            }

            return retVal;
        }

        /// <summary>
        /// Creates a dependency object from a str.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="dependencyType"></param>
        /// <param name="objType"></param>
        /// <param name="schemaOfParentProc"></param>
        /// <returns>Generated Dependency.</returns>
        internal Dependency CreateDependencyWithSchemaDetect(string id, DependencyType dependencyType, ItemClass objType, string schemaOfParentProc)
        {
            // Passing DependencyType.None skips schema detection inside the inner call. Detection
            // then runs once, after the real type and object type are set.
            var retVal = CreateDependencyWithSchemaDetect(id, DependencyType.None, schemaOfParentProc);
            retVal.DependencyType = dependencyType;
            retVal.ObjectType = objType;
            DetectSchema(retVal, schemaOfParentProc);
            return retVal;
        }

        /// <summary>
        /// Creates ObjectRef from string identifier.
        /// </summary>
        /// <param name="identifier">Identifier</param>
        /// <returns>Generated ObjectRef.</returns>
        internal static ObjectRef CreateInnerObjectRef(string identifier)
        {
            var objectRef = new ObjectRef();
            // The null DatabaseInfo means the ObjectRef is not bound to any database.
            objectRef.InitializeWithString(identifier, (DatabaseInfo)null);
            return objectRef;
        }

        /// <summary>
        /// creates an internal dependency object from a string.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="dependencyType"></param>
        /// <returns>Generated InternalDependency.</returns>
        internal InternalDependency CreateInternalDependency(string id, DependencyType dependencyType)
        {
            return new InternalDependency(CreateObjectRefWithDefault(id), dependencyType, TypeConvertHelper.DependencyType2ItemClass(dependencyType));
        }

        internal ParsedObject CreateParsedObject(ISqlObject sqlObject)
        {
            return new ParsedObject(CreateObjectRef(sqlObject), TypeConvertHelper.SqlObjClass2ItemClass(sqlObject.ObjectClass), sqlObject);
        }

        /// <summary>
        /// Detects Schema for a given dependency object.
        /// </summary>
        /// <param name="dependency">Dependency object.</param>
        /// <param name="schemaOfParentProc"></param>
        internal void DetectSchema(Dependency dependency, string schemaOfParentProc)
        {
            // An explicit schema or one that was already detected is never overwritten.
            if (dependency.IsParsedSchemaName || dependency.DetectedSchema)
            {
                return;
            }

            // for different database
            if (!IdComparator.CompareString(dependency.DatabaseName, DatabaseName))
            {
                return;
            }

            // GetSchemaForDependency can set dep.SchemaName itself when it cannot decide. The
            // assignment below then overwrites that with the returned value.
            var result = GetSchemaForDependency(dependency, schemaOfParentProc, out var detect);

            dependency.SchemaName = result;
            dependency.DetectedSchema = detect;
        }

        internal void DetectSchema(ParsedObject parsedObject, string schemaOfParentProc)
        {
            if (parsedObject.IsParsedSchemaName || parsedObject.DetectedSchema)
            {
                return;
            }

            // for different database
            if (!IdComparator.CompareString(parsedObject.DatabaseName, DatabaseName))
            {
                return;
            }

            var result = GetSchemaForDependency(parsedObject, schemaOfParentProc, out var detect);

            parsedObject.SchemaName = result;
            parsedObject.DetectedSchema = detect;
        }

        /// <summary>
        /// Determines the types of the temporary parsed objects
        /// that match the given id and the requested types.
        /// </summary>
        /// <param name="id">Id.</param>
        /// <param name="types">Types.</param>
        /// <returns>array of ItemClass values</returns>
        internal ItemClass[] DetermineType(string id, ItemClass types)
        {
            var typeCollection = new List<ItemClass>();
            var objectRef = CreateObjectRefWithDefault(id);
            foreach (ParsedObject tempParsedObject in m_tempParsedObjectList)
            {
                if (((ObjectRef)tempParsedObject).Equals(objectRef))
                {
                    // ItemClass is treated as flags. None accepts any type, and otherwise a shared
                    // flag is enough to match.
                    if (types == ItemClass.None || (tempParsedObject.ObjectType & types) > ItemClass.None)
                    {
                        // Each type is listed once, even when several temporary objects share the
                        // name.
                        if (typeCollection.IndexOf(tempParsedObject.ObjectType) == -1)
                        {
                            typeCollection.Add(tempParsedObject.ObjectType);
                        }
                    }
                }
            }

            return typeCollection.ToArray();
        }

        /// <summary>
        /// Checks if there's a parsed object for a given dependency.
        /// </summary>
        /// <param name="obj">Dependency object</param>
        /// <returns>True if exists; false if not</returns>
        internal bool ExistsParsedObject(Dependency obj)
        {
            // A dependency already bound to a scripted object counts as existing without searching
            // the list.
            if (obj.ScripterSqlObject != null)
            {
                return true;
            }

            foreach (ParsedObject tempParsedObject in m_tempParsedObjectList)
            {
                if (tempParsedObject.Equals(obj))
                {
                    // The match rule is the same as in DetermineType: None matches any type, and
                    // otherwise the types must share at least one flag.
                    if (obj.ObjectType == ItemClass.None || (tempParsedObject.ObjectType & obj.ObjectType) > ItemClass.None)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Clears all fields.
        /// </summary>
        internal void Free()
        {
            m_sqlObjectFinder.Free();
            // After Free, the parsed lists are null, so any later call that uses them throws. Free
            // ends the object's use.
            m_parsedObjectList = null;
            m_tempParsedObjectList = null;
        }

        internal ISqlObject GetObject(SqlObjClass objClass, string schemaName, string objectName)
        {
            return m_sqlObjectFinder.GetObject(objectName, schemaName, objClass);
        }

        /// <summary>
        /// Gets the sql object.
        /// </summary>
        /// <param name="objClass">Class of the object.</param>
        /// <param name="objectName">Name of the object.</param>
        /// <returns>ISqlObject object.</returns>
        internal ISqlObject GetObject(SqlObjClass objClass, string objectName)
        {
            return m_sqlObjectFinder.GetObject(objectName, objClass);
        }

        /// <summary>
        /// Returns the correct schema name for a procedure/view/table.
        /// If the procedure was defined without a schema name the
        /// schema name of the procedure is used. It may not be the same
        /// schema name as the default schema name of the database.
        /// </summary>
        /// <param name="dep">The dependency object for witch to return the schema.</param>
        /// <param name="defaultSchema">The default schema name.</param>
        /// <param name="detect">out if schema was detected</param>
        /// <returns>The schema to be used for the dependency.</returns>
        internal string GetSchemaForDependency(Dependency dep, string defaultSchema, out bool detect)
        {
            // Outcomes by match count: 0 matches give DefaultSchema with detect false, 1 match
            // gives that schema with detect true, and several matches prefer the parent's schema,
            // then DefaultSchema.
            var retSchema = defaultSchema;
            detect = false;
            var schemas = m_tempParsedObjectList.GetSchemas(dep);
            switch (schemas.Count)
            {
                case 0:
                    retSchema = DefaultSchema;
                    break;
                case 1:
                    retSchema = schemas[0];
                    detect = true;
                    break;
                default:
                    {
                        // BinarySearch expects the schemas list to be sorted by IdComparator. If
                        // it is not sorted, a present schema can be missed.
                        if (schemas.BinarySearch(defaultSchema, IdComparator) >= 0)
                        {
                            retSchema = defaultSchema;
                            detect = true;
                        }
                        else if (schemas.BinarySearch(DefaultSchema, IdComparator) >= 0)
                        {
                            retSchema = DefaultSchema;
                            detect = true;
                        }
                        else
                        {
                            // Neither preferred schema is present, so the first candidate is
                            // written onto dep, while the return value stays the parent's schema
                            // and detect stays false. DetectSchema then overwrites SchemaName with
                            // that return value.
                            dep.SchemaName = schemas[0];
                        }

                        break;
                    }
            }

            return retSchema;
        }

        /// <summary>
        /// Loads objects which are hide with encode keyword
        /// </summary>
        internal void LoadHideObjectsIntoTemp()
        {
            if (m_metadata == null)
            {
                return;
            }

            foreach (ISqlObject sqlObject in m_metadata.Objects)
            {
                // Encrypted objects are added here with no dependencies. An encrypted object that
                // is also one of the classes below is added a second time.
                if (sqlObject is ISqlCommentedObject commentedObject && commentedObject.IsEncripted)
                {
                    m_tempParsedObjectList.Add(CreateParsedObject(sqlObject));
                }

                // These object classes get their dependencies from metadata properties rather than
                // parsing: parent, service, owning principal and remote principal.
                switch (sqlObject.ObjectClass)
                {
                    case SqlObjClass.EventNotification:
                    {
                        var parser = CreateParsedObject(sqlObject);
                        var evtNote = (Sql2005EventNotification)sqlObject;
                        if (evtNote.Parent != null)
                        {
                            parser.Dependencies.Add(CreateDependency(evtNote.Parent));
                        }

                        if (string.IsNullOrEmpty(evtNote.ServiceName) == false)
                        {
                            // A service name that the finder cannot resolve adds no dependency.
                            var service = GetObject(SqlObjClass.Service, evtNote.ServiceName);
                            if (service != null)
                            {
                                parser.Dependencies.Add(CreateDependency(service));
                            }
                        }

                        m_tempParsedObjectList.Add(parser);
                    }
                    break;
                    case SqlObjClass.Certificate:
                    {
                        var parser = CreateParsedObject(sqlObject);
                        var cert = (Sql2005Certificate)sqlObject;
                        if (cert.OwningPrincipal != null)
                        {
                            parser.Dependencies.Add(CreateDependency(cert.OwningPrincipal));
                        }

                        m_tempParsedObjectList.Add(parser);
                    }
                    break;
                    case SqlObjClass.AsymmetricKey:
                    {
                        var parser = CreateParsedObject(sqlObject);
                        var key = (Sql2005AsymmetricKey)sqlObject;
                        if (key.OwningPrincipal != null)
                        {
                            parser.Dependencies.Add(CreateDependency(key.OwningPrincipal));
                        }

                        m_tempParsedObjectList.Add(parser);
                    }
                    break;
                    case SqlObjClass.SymmetricKey:
                    {
                        var parser = CreateParsedObject(sqlObject);
                        var key = (Sql2005SymmetricKey)sqlObject;
                        if (key.OwningPrincipal != null)
                        {
                            parser.Dependencies.Add(CreateDependency(key.OwningPrincipal));
                        }

                        m_tempParsedObjectList.Add(parser);
                    }
                    break;
                    case SqlObjClass.RemoteServiceBinding:
                    {
                        var binding = (Sql2005RemoteServiceBinding)sqlObject;
                        var tempObj = CreateParsedObject(binding);
                        if (binding.OwningPrincipal != null)
                        {
                            tempObj.Dependencies.Add(CreateDependency(binding.OwningPrincipal));
                        }

                        if (binding.RemotePrincipal != null)
                        {
                            tempObj.Dependencies.Add(CreateDependency(binding.RemotePrincipal));
                        }

                        if (string.IsNullOrEmpty(binding.RemoteServiceName) == false)
                        {
                            // The remote service is referenced only by name, so it is escaped
                            // before being turned into an ObjectRef with the default names filled
                            // in.
                            var remoteServiceName = StringHelper.EscapeStringIfNeed(binding.RemoteServiceName);
                            tempObj.Dependencies.Add(CreateDependency(CreateObjectRefWithDefault(remoteServiceName), ItemClass.Service));
                        }

                        m_tempParsedObjectList.Add(tempObj);
                    }
                    break;
                }
            }
        }

        internal void PostProcess(ServerParser serverParser)
        {
            //delete temp objects, global tmp objects and internal objects
            serverParser.ProgressSetText(Resources.PROGRESSDELETETEMP);
            // This step must come first. It moves the surviving temporary entries into the main
            // list, which every later step reads.
            CopyFromTemp(serverParser.ReportTemporaryObjects);
            // A stop request ends processing here, leaving the steps below undone. It is checked
            // only after some steps, not after the cross-database step.
            if (serverParser.ProgressStopNeeded)
            {
                return;
            }

            //delete cross-database dependencies
            serverParser.ProgressSetText(Resources.PROGRESSDELETECROSSDEP);
            // Cross-database cleanup runs before type and schema detection, so those steps see
            // only connected databases.
            DeleteCrossDependencyObjects();
            serverParser.ProgressSetTo(110);

            //determine a type of objects in database
            serverParser.ProgressSetText(Resources.PROGRESSDETERMINIEDTYPE);
            DetermineObjectTypeInDb();
            if (serverParser.ProgressStopNeeded)
            {
                return;
            }

            serverParser.ProgressSetTo(120);

            //determine schema names of objects in database
            serverParser.ProgressSetText(Resources.PROGRESSDETERMINIEDSCHEMA);
            // Schema detection runs before system-object detection, so system checks see the
            // resolved schemas.
            DetermineSchemaNames();
            serverParser.ProgressSetTo(130);
            if (serverParser.ProgressStopNeeded)
            {
                return;
            }

            //determine a system type of objects in database
            serverParser.ProgressSetText(Resources.PROGRESSDETERMINIEDSYSTOBJ);
            // System objects are always removed from the parsed list. Dependencies on them are
            // removed only when system objects are not reported, or when they carry the System
            // flag.
            DetermineSystemObjects(serverParser.ReportSystemObjects == false);
            serverParser.ProgressSetTo(140);

            //finish
            serverParser.ProgressSetText(Resources.PROGRESSFINISHPARSE);
        }

        /// <summary>
        /// Add dependency to schema
        /// </summary>
        /// <param name="dependencies">Dependency container</param>
        /// <param name="obj">Dependency</param>
        /// <param name="type">type of schema</param>
        private void AddSchemaDependency(DependencyArray dependencies, ObjectRef obj, ItemClass type)
        {
            // This builds a reference to the object's schema in the form
            // [server].[db].dbo.[schema]. For example, schema "sales" in database "Shop" on server
            // "S1" gives [S1].[Shop].dbo.[sales].
            var dependency = CreateDependency(CreateObjectRef(string.Format(CultureInfo.InvariantCulture, "{0}.{1}.dbo.{2}", ObjectRef.QuoteString(obj.ServerName, QuoteType.SquareBracket), ObjectRef.QuoteString(obj.DatabaseName, QuoteType.SquareBracket), ObjectRef.QuoteString(obj.InternalSchemaName, QuoteType.SquareBracket))), DependencyType.createStatement, type);
            // Schemas that count as system schemas get no dependency. This depends on
            // m_serverParser being set.
            if (BuildInFunctionsList.IsSystemObject(dependency, m_identifierComparator, m_serverParser.GetSystemSchemas()) == false)
            {
                dependencies.Add(dependency);
            }
        }

        /// <summary>
        /// Copies entries from temp table into main (this) database scripting table.
        /// </summary>
        /// <param name="reportTemporary">reportTemporary.</param>
        private void CopyFromTemp(bool reportTemporary)
        {
            // The order matters. Internal objects are removed first, then local temporaries are
            // replaced by their own dependencies, and only then are global temporaries handled.
            DeleteInternalObjects();
            DeleteTemporaryObjects();
            if (!reportTemporary)
            {
                DeleteGlobalTemporaryObjects();
            }

            foreach (ParsedObject tempParsedObject in m_tempParsedObjectList)
            {
                m_parsedObjectList.Add(tempParsedObject);
            }

            // The temporary list is emptied after the copy, so a second call copies nothing.
            m_tempParsedObjectList.Clear();
        }

        /// <summary>
        /// Deletes objects which have dependencies on db which aren't connected
        /// </summary>
        private void DeleteCrossDependencyObjects()
        {
            // Without a server parser there is no list of connected databases, so nothing is
            // removed.
            if (m_serverParser == null)
            {
                return;
            }

            // Removals are collected first and applied after the loop, because the collection
            // cannot change while it is being enumerated.
            var deleteObjs = new List<ParsedObject>();
            foreach (ParsedObject obj in m_parsedObjectList)
            {
                if (m_serverParser.ConnectedDatabases.GetDatabaseByName(obj.ServerName, obj.DatabaseName) == null)
                {
                    deleteObjs.Add(obj);
                }
            }

            foreach (ParsedObject obj in deleteObjs)
            {
                m_parsedObjectList.Remove(obj);
            }

            foreach (ParsedObject obj in ParsedObjects)
            {
                // The index only advances when nothing is removed, so the element that shifts into
                // the current slot is still checked.
                for (var i = 0; i < obj.Dependencies.Count;)
                {
                    var dep = obj.Dependencies[i];
                    if (m_serverParser.ConnectedDatabases.GetDatabaseByName(dep.ServerName, dep.DatabaseName) == null)
                    {
                        obj.Dependencies.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the global temporary objects.
        /// </summary>
        private void DeleteGlobalTemporaryObjects()
        {
            foreach (ParsedObject parsedObject in m_tempParsedObjectList)
            {
                // Local temporary dependencies are dropped outright at this point.
                // DeleteTemporaryObjects has already inlined the ones that were ParsedObjects.
                for (var i = 0; i < parsedObject.Dependencies.Count;)
                {
                    if (parsedObject.Dependencies[i].TemporaryObjectType == TemporaryType.Temporary)
                    {
                        parsedObject.Dependencies.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
            }

            var globalTempList = new ParsedObjectCollection(IdComparator, false);
            // Global temporary definitions are moved into their own collection, so references to
            // them can be replaced by the dependencies they carry.
            for (var i = 0; i < m_tempParsedObjectList.Count;)
            {
                if (m_tempParsedObjectList[i].TemporaryObjectType == TemporaryType.GlobalTemporary)
                {
                    globalTempList.Add(m_tempParsedObjectList[i]);
                    m_tempParsedObjectList.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }

            foreach (ParsedObject parsedObject in m_tempParsedObjectList)
            {
                for (var i = 0; i < parsedObject.Dependencies.Count;)
                {
                    if (BuildInFunctionsList.IsGlobalTempName(parsedObject.Dependencies[i]))
                    {
                        // The reference is removed, and the global temporary's dependencies are
                        // appended in its place. Appended items are checked later in the same
                        // loop, so nested temporaries are also flattened.
                        var tempGTObj = globalTempList.Find(parsedObject.Dependencies[i]);
                        parsedObject.Dependencies.RemoveAt(i);
                        if (tempGTObj != null)
                        {
                            parsedObject.Dependencies.AddRange(tempGTObj.Dependencies);
                        }
                    }
                    else if (parsedObject.Dependencies[i].TemporaryObjectType == TemporaryType.Temporary)
                    {
                        if (parsedObject.Dependencies[i] is ParsedObject tempLocalObj)
                        {
                            parsedObject.Dependencies.AddRange(tempLocalObj.Dependencies);
                        }

                        parsedObject.Dependencies.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes all internal objects from temp object list.
        /// </summary>
        private void DeleteInternalObjects()
        {
            foreach (ParsedObject parsedObject in m_tempParsedObjectList)
            {
                for (var i = 0; i < parsedObject.Dependencies.Count;)
                {
                    if (parsedObject.Dependencies[i].TemporaryObjectType == TemporaryType.InternalObject)
                    {
                        parsedObject.Dependencies.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes temporary objects stored in object arrays.
        /// </summary>
        private void DeleteTemporaryObjects()
        {
            var tempTempObjectCollection = new ParsedObjectCollection(m_identifierComparator, false);
            var schemaClass = ItemClass.Schema;
            // On Sql2000, schemas are represented by users, so a schema dependency is typed as
            // User.
            if (m_serverVersion == ServerVersions.Sql2000)
            {
                schemaClass = ItemClass.User;
            }

            foreach (ParsedObject obj in m_tempParsedObjectList)
            {
                // copy dependencies from temporary object
                for (var i = 0; i < obj.Dependencies.Count;)
                {
                    // A temporary object used by obj is replaced by its own dependencies, so obj
                    // depends directly on the real objects behind it. The index does not advance,
                    // so inlined items are checked as well.
                    if (obj.Dependencies[i].TemporaryObjectType == TemporaryType.Temporary && obj.Dependencies[i] is ParsedObject)
                    {
                        var tempObj = (ParsedObject)obj.Dependencies[i];
                        obj.Dependencies.RemoveAt(i);
                        obj.Dependencies.AddRange(tempObj.Dependencies);
                        // No schema dependency is added for "*", which marks an unknown schema, or
                        // for "dbo".
                        if (tempObj.InternalSchemaName.Equals("*") == false && tempObj.InternalSchemaName.Equals("dbo") == false)
                        {
                            AddSchemaDependency(obj.Dependencies, tempObj, schemaClass);
                        }

                        // A temporary with use type alter is kept as a dependency, along with its
                        // columns. Other temporaries go into the collection used by the type
                        // collector below.
                        if (tempObj.ParsedObjectUses == ParsedObjectUseType.alter)
                        {
                            //tablica varijabli
                            var dep = CreateDependency(tempObj, tempObj.DependencyType, tempObj.ObjectType);
                            dep.Columns.AddRange(tempObj.Columns);
                            obj.Dependencies.Add(dep);
                        }
                        else
                        {
                            tempTempObjectCollection.Add(tempObj);
                        }
                    }
                    else
                    {
                        i++;
                    }
                }

                var objectTypeCollector = new ObjectTypeCollector(tempTempObjectCollection, m_identifierComparator.GetObjectRefComparer());

                // delete temporary objects from list
                for (var i = 0; i < obj.Dependencies.Count;)
                {
                    // Synonym is added to the flags, so a dependency matching a temporary name
                    // through a synonym is also removed. A dependency typed None matches any type.
                    var tempInClass = obj.Dependencies[i].ObjectType | ItemClass.Synonym;
                    if (obj.Dependencies[i].ObjectType == ItemClass.None)
                    {
                        tempInClass = ItemClass.None;
                    }

                    // A dependency that the collector finds among this object's temporaries is a
                    // temporary name, so it is removed.
                    if (objectTypeCollector.DetectObjectType(obj.Dependencies[i], ref tempInClass))
                    {
                        obj.Dependencies.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }

                // empty temp list
                tempTempObjectCollection.Clear();
            }
        }

        /// <summary>
        /// Checks for all names objects in db and validates their type
        /// </summary>
        private void DetermineObjectTypeInDb()
        {
            var objectTypeCollector = new ObjectTypeCollector(m_parsedObjectList, m_identifierComparator.GetObjectRefComparer());
            foreach (object work in ParsedObjectList)
            {
                DetermineObjectTypeInParsedObject((ParsedObject)work, objectTypeCollector);
            }
        }

        private static void DetermineObjectTypeInParsedObject(ParsedObject obj, ObjectTypeCollector objectTypeCollector)
        {
            for (var i = 0; i < obj.Dependencies.Count; i++)
            {
                var dependency = obj.Dependencies[i];
                // Only unresolved references are typed here. ParsedObject entries and those bound
                // to scripted objects already have a known type.
                if (dependency is ParsedObject == false && dependency.ScripterSqlObject == null)
                {
                    var itemClass = dependency.ObjectType | ItemClass.Synonym;
                    // The type is replaced only when the collector finds a matching parsed object.
                    // The detected value may include the Synonym flag.
                    if (objectTypeCollector.DetectObjectType(dependency, ref itemClass))
                    {
                        dependency.ObjectType = itemClass;
                    }
                }
            }
        }

        /// <summary>
        /// Determined schema name where schema name was not specified (procedure without schema)
        /// </summary>
        private void DetermineSchemaNames()
        {
            // The collector is filled with every parsed object before any lookup, so the schema
            // search covers the whole database.
            var schemaCollector = new SchemaCollector(m_identifierComparator);

            foreach (object tractObj in ParsedObjectList.GetIEnumerable())
            {
                schemaCollector.AddSchema((ParsedObject)tractObj);
            }

            foreach (ParsedObject work in ParsedObjectList.GetIEnumerable())
            {
                for (var i = 0; i < work.Dependencies.Count;)
                {
                    var dep = work.Dependencies[i];
                    if (dep.DetectedSchema || dep.IsParsedSchemaName)
                    {
                        // already has schema or its schema is parsed
                        i++;
                    }
                    else if (m_identifierComparator.CompareString(dep.DatabaseName, DatabaseName) == false)
                    {
                        // dependency on different database
                        i++;
                    }
                    else
                    {
                        var schemas = schemaCollector.GetSchemas(dep);

                        // The schema is assigned only when exactly one candidate exists. With
                        // several candidates the dependency keeps its current schema.
                        if (schemas.Count == 1)
                        {
                            //jedna procedura sa daim imenom i schemom postoji
                            work.Dependencies.Remove(dep);
                            dep.SchemaName = schemas[0];
                            dep.DetectedSchema = true;
                            work.Dependencies.Add(dep);
                        }
                        else
                        {
                            i++;
                        }
                    }
                }
            }

            var schemaClass = ItemClass.Schema;
            if (m_serverVersion == ServerVersions.Sql2000)
            {
                schemaClass = ItemClass.User;
            }

            foreach (var work in m_parsedObjectList.GetIEnumerable())
            {
                // Every parsed object with a known schema gets a dependency on that schema,
                // including "dbo" unless it is a system schema.
                if (work.InternalSchemaName.Equals("*") == false)
                {
                    AddSchemaDependency(work.Dependencies, work, schemaClass);
                }
            }
        }

        private void DetermineServerVersion(int version)
        {
            // The value -120 is checked first because every later branch compares against positive
            // values. It maps to Sql2019.
            if (version == -120)
            {
                m_serverVersion = ServerVersions.Sql2019;
            }
            else if (version <= 80)
            {
                m_serverVersion = ServerVersions.Sql2000;
            }
            else if (version == 90)
            {
                m_serverVersion = ServerVersions.Sql2005;
            }
            else if (version == 100)
            {
                m_serverVersion = ServerVersions.Sql2008;
            }
            else if (version == 110)
            {
                m_serverVersion = ServerVersions.Sql2012;
            }
            else if (version == 120)
            {
                m_serverVersion = ServerVersions.Sql2014;
            }
            else if (version == 130)
            {
                m_serverVersion = ServerVersions.Sql2016;
            }
            else if (version == 140)
            {
                m_serverVersion = ServerVersions.Sql2017;
            }
            else if (version >= 150)
            {
                m_serverVersion = ServerVersions.Sql2019;
            }
        }

        /// <summary>
        /// Marks system objects and removes them from the parsed objects and their dependencies.
        /// </summary>
        /// <param name="deleteSystemObjects">deleteSystemObjects.</param>
        private void DetermineSystemObjects(bool deleteSystemObjects)
        {
            var sysObjList = new List<ParsedObject>();
            var systemSchemas = m_serverParser.GetSystemSchemas();
            foreach (ParsedObject obj in m_parsedObjectList)
            {
                // Each parsed object's system flag is recomputed. Matches are collected and
                // removed after the loop.
                obj.IsSystemObject = BuildInFunctionsList.IsSystemObject(obj, m_identifierComparator, systemSchemas);

                if (obj.IsSystemObject)
                {
                    sysObjList.Add(obj);
                }
            }

            foreach (ParsedObject obj in sysObjList)
            {
                m_parsedObjectList.Remove(obj);
            }

            foreach (ParsedObject obj in ParsedObjectList)
            {
                for (var i = 0; i < obj.Dependencies.Count;)
                {
                    var dependency = obj.Dependencies[i];
                    // A dependency already marked as a system object is not rechecked. The check
                    // may refine its ObjectType through the ref argument.
                    if (dependency.IsSystemObject == false)
                    {
                        var itemClass = dependency.ObjectType;
                        dependency.IsSystemObject = BuildInFunctionsList.IsSystemObject(dependency, m_identifierComparator, systemSchemas, ref itemClass);
                        dependency.ObjectType = itemClass;
                    }

                    if (dependency.IsSystemObject)
                    {
                        if (deleteSystemObjects || (dependency.ObjectType & ItemClass.System) > ItemClass.None)
                        {
                            // check if system with server. Some "ALTER" constructs depend on objects on server not DB
                            obj.Dependencies.Remove(dependency);
                            // continue without incrementing the index, so the element that shifted
                            // into this slot is checked next.
                            continue;
                        }
                    }

                    i++;
                }
            }
        }

        private void Initialize()
        {
            m_identifierComparator = new IdComparer(!m_isCaseSensitive);
            m_parsedObjectList = new ParsedObjectCollection(m_identifierComparator, false);
            m_tempParsedObjectList = new TempParsedObjectList(m_identifierComparator);
            if (m_metadata != null)
            {
                // The finder is reloaded only when a scripting object was supplied. The
                // parameterless constructor and the DbDescription-only constructor leave it empty.
                m_sqlObjectFinder.Reload(m_metadata);
            }
        }

        #endregion

        #region Public constructors

        /// <summary>
        /// Creates new object.
        /// </summary>
        /// <param name="serverName">serverName.</param>
        /// <param name="databaseName">databaseName.</param>
        /// <param name="defaultSchema">defaultSchema.</param>
        /// <param name="isCaseSensetive">isCaseSensetive.</param>
        internal DatabaseInfo(string serverName, string databaseName, string defaultSchema, bool isCaseSensetive)
        {
            Initialize();
            ServerName = serverName;
            DatabaseName = databaseName;
            DefaultSchema = defaultSchema;
            // This runs after Initialize, so the comparer and the parsed list are rebuilt only
            // when isCaseSensetive differs from the default of false.
            IsCaseSensitive = isCaseSensetive;
        }

        /// <summary>
        /// Creates new object.
        /// </summary>
        public DatabaseInfo()
        {
            Initialize();
        }

        /// <summary>
        /// Creates new object.
        /// </summary>
        /// <param name="db">db - description of database inside scripting class..</param>
        public DatabaseInfo(DbDescription db)
        {
            if (db == null)
            {
                throw new ArgumentNullException(nameof(db));
            }

            m_systemId = db.Id;
            m_serverName = db.ServerName;
            m_databaseName = db.Name;
            // The field is set directly, not through IsCaseSensitive, so the comparer is built
            // only once by the Initialize call that follows.
            m_isCaseSensitive = !db.IsCaseInsensitive;
            DetermineServerVersion(db.ServerVersion);
            // Initialize must run after the fields are set, because it builds the comparer from
            // m_isCaseSensitive and reloads the finder from m_metadata.
            Initialize();
        }

        /// <summary>
        /// Creates new object.
        /// </summary>
        /// <param name="db">description of database inside scripting class.</param>
        /// <param name="scripting">scripting object that will be used for scanning of db objects.</param>
        /// <param name="defaultSchema">defaultSchema.</param>
        public DatabaseInfo(DbDescription db, IScripting scripting, string defaultSchema)
        {
            if (db == null)
            {
                throw new ArgumentNullException(nameof(db));
            }

            m_systemId = db.Id;
            m_metadata = scripting;
            m_defaultSchema = defaultSchema;
            m_serverName = db.ServerName;
            m_databaseName = db.Name;
            m_isCaseSensitive = !db.IsCaseInsensitive;
            DetermineServerVersion(db.ServerVersion);
            // Initialize must run after the fields are set, because it builds the comparer from
            // m_isCaseSensitive and reloads the finder from m_metadata.
            Initialize();
        }

        /// <summary>
        /// Creates new object.
        /// </summary>
        /// <param name="db">description of database inside scripting class.</param>
        /// <param name="scripting">scripting object that will be used for scanning of db objects.</param>
        /// <param name="connection">connection object.</param>
        public DatabaseInfo(DbDescription db, IScripting scripting, SqlConnection connection)
            : this(db, scripting, string.Empty)
        {
            // The chained constructor passes an empty default schema, which this block replaces
            // with "dbo". The connection argument is not used.
            if (string.IsNullOrEmpty(m_defaultSchema))
            {
                m_defaultSchema = "dbo";
            }
        }

        #endregion

        #region Private properties

        private readonly IScripting m_metadata;
        private readonly SQLObjectFinder m_sqlObjectFinder = new SQLObjectFinder();
        private readonly int m_systemId = -1;
        private string m_databaseName = string.Empty;
        private string m_defaultSchema = "dbo";
        private string m_serverName = string.Empty;
        private IdComparer m_identifierComparator;
        private bool m_isCaseSensitive;

        private ParsedObjectCollection m_parsedObjectList;

        private ServerParser m_serverParser;
        private ServerVersions m_serverVersion;
        private TempParsedObjectList m_tempParsedObjectList;

        #endregion
    }

    /// <summary>
    /// A strongly typed List of DatabaseInfo objects.
    /// Provides the additional methods Contains, IndexOf, Insert,
    /// LastIndexOf, and Remove.
    /// </summary>
    public class DatabaseInfoList : List<DatabaseInfo>
    {
        #region Public fields

        /// <summary>
        /// Gets database info for the database if it exists.
        /// </summary>
        /// <param name="dbName">Database name</param>
        /// <returns>Database info for the specified database.</returns>
        public DatabaseInfo this[string dbName]
        {
            get
            {
                foreach (DatabaseInfo t in this)
                {
                    // Names are compared with the server comparer. The first match wins, and null
                    // is returned when none match.
                    if (m_serverIdComparer.CompareString(t.DatabaseName, dbName))
                    {
                        return t;
                    }
                }

                return null;
            }
        }

        public IdComparer ServerIdComparer
        {
            get => m_serverIdComparer;
            set => m_serverIdComparer = value;
        }

        /// <summary>
        /// Extends the base class Add methods to also add server paser to the databaseInfo object
        /// </summary>
        /// <param name="item">Database info object</param>
        public new void Add(DatabaseInfo item)
        {
            if (item != null)
            {
                // Each added database is given this list's server parser, which
                // DeleteCrossDependencyObjects, AddSchemaDependency and DetermineSystemObjects
                // need. Null items are ignored.
                item.ServerParser = m_serverParser;
                base.Add(item);
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Returns DatabaseInfo for give database.
        /// </summary>
        /// <param name="serverName">serverName.</param>
        /// <param name="dbName">database name.</param>
        /// <returns>DatabaseInfo object.</returns>
        internal DatabaseInfo GetDatabaseByName(string serverName, string dbName)
        {
            foreach (DatabaseInfo database in this)
            {
                // Both server and database names must match under the server comparer.
                if (m_serverIdComparer.CompareString(database.ServerName, serverName) && m_serverIdComparer.CompareString(database.DatabaseName, dbName))
                {
                    return database;
                }
            }

            return null;
        }

        #endregion

        #region Public constructors

        /// <summary>
        /// Creates new DatabaseInfoList object.
        /// </summary>
        /// <param name="serverIdComparer">Database comparer.</param>
        /// <param name="serverParser">server parser object.</param>
        public DatabaseInfoList(IdComparer serverIdComparer, ServerParser serverParser)
        {
            m_serverIdComparer = serverIdComparer;
            m_serverParser = serverParser;
        }

        #endregion

        #region Private fields

        /// <summary>
        /// ServerParser object.
        /// </summary>
        private readonly ServerParser m_serverParser;

        /// <summary>
        /// Comparer object used for comparing names in server.
        /// </summary>
        private IdComparer m_serverIdComparer;

        #endregion
    }
}
