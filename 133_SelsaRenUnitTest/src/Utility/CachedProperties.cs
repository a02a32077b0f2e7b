/*
 * Caches yes/no answers about SQL Server objects in one static dictionary keyed by server,
 * database, schema and procedure: whether the framework is installed in a database, whether a
 * schema is a test class, and whether a procedure is a test. The Cache* methods look in the
 * dictionary first and query TestsDataProvider only on a miss. Class and test lookups first make
 * sure the levels above them are cached, so a "no" higher up is stored as false below without
 * another query. The Is* methods only read the dictionary and give false for anything not cached,
 * so a Cache* call (as in IsTestableObject) must come first. The SqlCop flag is kept on the stored
 * database key object, not in the dictionary value, and the Clean* methods drop entries so the
 * next Cache* call queries again.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.UnitTest.Data.Providers;
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Interfaces.ObjectsExplorer;
using SelsaRen.UnitTest.Objects;

namespace SelsaRen.UnitTest.Utility
{
    public static class CachedProperties
    {
        /// <summary>
        /// The value's meaning depends on the key's depth: a two-part key holds "framework
        /// installed", a three-part key holds "is a test class", and a four-part key holds "is a
        /// test".
        /// </summary>
        private static readonly Dictionary<CacheKey, bool> s_cache = new Dictionary<CacheKey, bool>();

        /// <summary>
        /// Reads the flat mapped fields: Schema is the class name and Name is the test name. Node
        /// types other than database, class or test give false without caching anything.
        /// </summary>
        public static bool CacheIfNotCached(IMappedObject obj)
        {
            switch (obj.NodeType)
            {
                case ObjectType.Database:
                    return CacheDatabaseIfNotCached(obj.ConnectionString, obj.Server, obj.Database);
                case ObjectType.Class:
                    return CacheIsClassIfNotCached(obj.ConnectionString, obj.Server, obj.Database, obj.Schema);
                case ObjectType.Test:
                    return CacheIsTestIfNotCached(obj.ConnectionString, obj.Server, obj.Database, obj.Schema, obj.Name);
            }
            return false;
        }

        /// <summary>
        /// Walks the typed parent links to get the same name parts as EvalKey, and casts according
        /// to ObjectType, so the object's runtime type must match its ObjectType.
        /// </summary>
        public static bool CacheIfNotCached(IObject obj)
        {
            switch (obj.ObjectType)
            {
                case ObjectType.Database:
                    var serverObject = ((DatabaseObject) obj).Server;
                    return CacheDatabaseIfNotCached(obj.ConnectionString, serverObject.Name, obj.Name);
                case ObjectType.Class:
                    var classObject = (TestClassObject) obj;
                    var databaseObject = classObject.Database;
                    return CacheIsClassIfNotCached(obj.ConnectionString, databaseObject.Server.Name, databaseObject.Name,
                        classObject.Name);
                case ObjectType.Test:
                    var testObject = (TestObject) obj;
                    var testClassObject = testObject.TestClass;
                    var databaseObjectProperty = testClassObject.Database;
                    return CacheIsTestIfNotCached(obj.ConnectionString, databaseObjectProperty.Server.Name,
                        databaseObjectProperty.Name, testClassObject.Name, testObject.Name);
            }
            return false;
        }

        /// <summary>
        /// Returns the cached framework answer on a hit. On a miss it asks the provider about both
        /// the framework and SqlCop, discards the out messages, and caches whatever the provider
        /// returns until it is cleared or upserted.
        /// </summary>
        public static bool CacheDatabaseIfNotCached(string connectionString, string server, string database)
        {
            var cacheKey = new CacheKey(server, database);

            if (s_cache.ContainsKey(cacheKey))
            {
                return s_cache[cacheKey];
            }

            var isFrameworkInstalled = TestsDataProvider.FrameworkInstalled(connectionString, database, out _);
            var isSqlCopInstalled = TestsDataProvider.SqlCopInstalled(connectionString, database, out _);

            // The SqlCop flag is set on the key object before it is added because later reads and
            // writes go through that stored instance. SqlCopInstalled takes no part in Equals or
            // GetHashCode, so changing it later does not break lookups.
            cacheKey.SqlCopInstalled = isSqlCopInstalled;
            s_cache.Add(cacheKey, isFrameworkInstalled);

            return isFrameworkInstalled;
        }

        public static bool CacheIsClassIfNotCached(string connectionString, string server, string database, string schema)
        {
            var cacheKey = new CacheKey(server, database, schema);

            if (s_cache.ContainsKey(cacheKey))
            {
                return s_cache[cacheKey];
            }

            // The database level must be cached first, because IsFrameworkInstalled returns false
            // for a missing key and would otherwise wrongly mark the class as absent.
            CacheDatabaseIfNotCached(connectionString, server, database);
            var isFrameworkInstalled = IsFrameworkInstalled(server, database);
            // Without the framework no schema can be a test class, so false is stored for this
            // schema without querying, and the next call is a cache hit.
            if (!isFrameworkInstalled)
            {
                UpsertIsClass(server, database, schema, false);
                return false;
            }

            var isClass = TestsDataProvider.IsClass(connectionString, database, schema);
            s_cache.Add(cacheKey, isClass);

            return isClass;
        }

        public static bool CacheIsTestIfNotCached(string connectionString, string server, string database, string schema,
            string procedure)
        {
            var cacheKey = new CacheKey(server, database, schema, procedure);

            if (s_cache.ContainsKey(cacheKey))
            {
                return s_cache[cacheKey];
            }

            // Both parent levels are cached first. If the framework is missing, the class entry is
            // already false, so the single IsTestClass check below covers both cases.
            CacheDatabaseIfNotCached(connectionString, server, database);
            CacheIsClassIfNotCached(connectionString, server, database, schema);
            var isTestClass = IsTestClass(server, database, schema);
            if (!isTestClass)
            {
                UpsertIsTest(server, database, schema, procedure, false);
                return false;
            }

            var isTest = TestsDataProvider.IsTest(connectionString, database, schema, procedure);
            s_cache.Add(cacheKey, isTest);

            return isTest;
        }

        /// <summary>
        /// Reads only the cache, so an uncached database reads as false, the same as "not
        /// installed".
        /// </summary>
        public static bool IsFrameworkInstalled(string server, string database)
        {
            var cacheKey = new CacheKey(server, database);
            return s_cache.ContainsKey(cacheKey) && s_cache[cacheKey];
        }

        /// <summary>
        /// The flag lives on the stored key object, so that instance is found by scanning the keys.
        /// dbKey is read only after ContainsKey and the framework value are both true, so it is not
        /// null when used. The result is true only when the framework and SqlCop are both recorded.
        /// </summary>
        public static bool IsSqlCopInstalled(string server, string database)
        {
            var cacheKey = new CacheKey(server, database);
            var dbKey = s_cache.FirstOrDefault(x => x.Key.Equals(cacheKey)).Key;
            return s_cache.ContainsKey(cacheKey) && s_cache[cacheKey] && dbKey.SqlCopInstalled;
        }

        /// <summary>
        /// Overwrites or adds the framework answer for a database without querying the server;
        /// child class and test entries are left as they are.
        /// </summary>
        public static void UpsertFrameworkInstalled(string server, string database, bool installed)
        {
            var cacheKey = new CacheKey(server, database);
            if (s_cache.ContainsKey(cacheKey))
            {
                s_cache[cacheKey] = installed;
                return;
            }

            s_cache.Add(cacheKey, installed);
        }

        /// <summary>
        /// Only changes the flag on a database key that is already cached. If the database was
        /// never cached, nothing is stored.
        /// </summary>
        public static void UpsertSqlCopInstalled(string server, string database, bool installed)
        {
            var cacheKey = new CacheKey(server, database);
            var dbKey = s_cache.FirstOrDefault(x => x.Key.Equals(cacheKey)).Key;
            if (s_cache.ContainsKey(cacheKey))
            {
                dbKey.SqlCopInstalled = installed;
            }
        }

        /// <summary>
        /// Caches first and then reads the entry for the object's own level, so an object not seen
        /// before gets a fresh query; other object types give false.
        /// </summary>
        public static bool IsTestableObject(IObject obj)
        {
            CacheIfNotCached(obj);
            switch (obj.ObjectType)
            {
                case ObjectType.Database:
                    var serverObject = ((DatabaseObject) obj).Server;
                    return IsFrameworkInstalled(serverObject.Name, obj.Name);
                case ObjectType.Class:
                    var classObject = (TestClassObject) obj;
                    var databaseObject = classObject.Database;
                    return IsTestClass(databaseObject.Server.Name, databaseObject.Name, classObject.Name);
                case ObjectType.Test:
                    var testObject = (TestObject) obj;
                    var testClassObject = testObject.TestClass;
                    var databaseObjectProperty = testClassObject.Database;
                    return IsTest(databaseObjectProperty.Server.Name, databaseObjectProperty.Name,
                        testClassObject.Name, testObject.Name);
            }
            return false;
        }

        /// <summary>
        /// For a class node the procedure stays null, so this key matches the three-part entry
        /// written by CacheIsClassIfNotCached.
        /// </summary>
        public static bool IsTestClass(IMappedObject context)
        {
            var cachedKey = new CacheKey(context);
            return s_cache.ContainsKey(cachedKey) && s_cache[cachedKey];
        }

        public static bool IsTestClass(string server, string database, string schema)
        {
            var cacheKey = new CacheKey(server, database, schema);
            return s_cache.ContainsKey(cacheKey) && s_cache[cacheKey];
        }

        public static bool IsTest(IMappedObject context)
        {
            var cachedKey = new CacheKey(context);
            return s_cache.ContainsKey(cachedKey) && s_cache[cachedKey];
        }

        public static bool IsTest(string server, string database, string schema, string test)
        {
            var cachedKey = new CacheKey(server, database, schema, test);
            return s_cache.ContainsKey(cachedKey) && s_cache[cachedKey];
        }

        /// <summary>
        /// Removes only this object's exact key, so child entries stay cached. If the removed entry
        /// is a class named SQLCop, the database's SqlCop flag is cleared as well.
        /// </summary>
        public static void CleanObjectCache(IObject obj)
        {
            var key = EvalKey(obj);
            if (s_cache.ContainsKey(key))
            {
                s_cache.Remove(key);
                if (obj.ObjectType == ObjectType.Class && obj.Name.Equals("SQLCop"))
                {
                    UpsertSqlCopInstalled(key.Server, key.Database, false);
                }
            }
        }

        /// <summary>
        /// Removes the database, class and test entries of one database. The matching keys are
        /// copied into a list first, because a Dictionary cannot be changed while its Keys are
        /// being enumerated.
        /// </summary>
        public static void CleanDatabaseCache(string server, string database)
        {
            var serversToClear =
                s_cache.Keys.Where(k => k.Server.Equals(server) && k.Database.Equals(database)).ToList();
            foreach (var cachedKey in serversToClear)
            {
                s_cache.Remove(cachedKey);
            }
        }

        /// <summary>
        /// Sets or adds the class answer, so the call works whether or not the key already exists.
        /// </summary>
        private static void UpsertIsClass(string server, string database, string schema, bool isClass)
        {
            var cachedKey = new CacheKey(server, database, schema);
            if (s_cache.ContainsKey(cachedKey))
            {
                s_cache[cachedKey] = isClass;
                return;
            }

            s_cache.Add(cachedKey, isClass);
        }

        /// <summary>
        /// Same upsert as UpsertIsClass, but for a four-part test key.
        /// </summary>
        private static void UpsertIsTest(string server, string database, string schema, string proc, bool isTest)
        {
            var cachedKey = new CacheKey(server, database, schema, proc);
            if (s_cache.ContainsKey(cachedKey))
            {
                s_cache[cachedKey] = isTest;
                return;
            }

            s_cache.Add(cachedKey, isTest);
        }

        /// <summary>
        /// Builds the key for the object's level by following its parent links. For example, a test
        /// under class T in database Db on server S gives (S, Db, T, test name).
        /// </summary>
        private static CacheKey EvalKey(IObject obj)
        {
            switch (obj.ObjectType)
            {
                case ObjectType.Database:
                    var serverObject = ((DatabaseObject) obj).Server;
                    return new CacheKey(serverObject.Name, obj.Name);
                case ObjectType.Class:
                    var classObject = (TestClassObject) obj;
                    return new CacheKey(classObject.Database.Server.Name, classObject.Database.Name, classObject.Name);
                case ObjectType.Test:
                    var testObject = (TestObject) obj;
                    var dbObject = testObject.TestClass.Database;
                    return new CacheKey(dbObject.Server.Name, dbObject.Name, testObject.TestClass.Name,
                        testObject.Name);
            }

            // Any other object type throws, so CleanObjectCache accepts only database, class and
            // test objects.
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Identity is the four name parts compared with ordinal string.Equals. The shorter levels
        /// leave Schema and Procedure null, so (S, Db) never equals (S, Db, schema).
        /// </summary>
        private class CacheKey
        {
            public CacheKey(string server, string database, string schema = null, string procedure = null)
            {
                Server = server;
                Database = database;
                Schema = schema;
                Procedure = procedure;
            }

            public CacheKey(IMappedObject context)
            {
                Server = context.Server;
                Database = context.Database;
                Schema = context.Schema;
                // Only a test node gets a procedure name, so the key lands on the test level only
                // for tests.
                Procedure = context.NodeType == ObjectType.Test ? context.Name : null;
            }

            public string Server { get; }
            public string Database { get; }
            private string Schema { get; }
            private string Procedure { get; }
            public bool SqlCopInstalled { get; set; }

            public override bool Equals(object obj)
            {
                // Any argument that is not a CacheKey goes to object.Equals, which compares
                // references and so gives false.
                if (!(obj is CacheKey)) return base.Equals(obj);
                var other = (CacheKey) obj;
                return string.Equals(Server, other.Server)
                       && string.Equals(Database, other.Database)
                       && string.Equals(Schema, other.Schema)
                       && string.Equals(Procedure, other.Procedure);
            }

            public override int GetHashCode()
            {
                // unchecked lets the multiply-and-xor wrap on overflow instead of throwing in a
                // checked build. Null parts hash as 0, which fits Equals treating two nulls as
                // equal.
                unchecked
                {
                    var hash = Server?.GetHashCode() ?? 0;
                    hash = (hash * 397) ^ (Database?.GetHashCode() ?? 0);
                    hash = (hash * 397) ^ (Schema?.GetHashCode() ?? 0);
                    hash = (hash * 397) ^ (Procedure?.GetHashCode() ?? 0);
                    return hash;
                }
            }
        }
    }
}
