/*
 * Converts between the flat IMappedObject form and the linked DatabaseObject, TestClassObject and
 * TestObject graph, building new parent objects on each call.
 */
using SelsaRen.UnitTest.Interfaces.ObjectsExplorer;
using SelsaRen.UnitTest.Objects;

namespace SelsaRen.UnitTest.Utility
{
    public static class UnitTestObjectsExtensions
    {
        public static DatabaseObject ConvertToDatabase(this IMappedObject obj)
        {
            return new DatabaseObject(new ServerObject(obj.Server, obj.ConnectionString), obj.Database);
        }

        public static TestClassObject ConvertToClass(this IMappedObject obj)
        {
            // Schema becomes the class name and, in ConvertToTest, Name becomes the test name;
            // each call builds a fresh server and database chain.
            return new TestClassObject(obj.ConvertToDatabase(), obj.Schema);
        }

        public static TestObject ConvertToTest(this IMappedObject obj)
        {
            return new TestObject(obj.ConvertToClass(), obj.Name);
        }

        public static IMappedObject ConvertToMappedObject(this DatabaseObject obj)
        {
            // Schema is null and Name repeats the database name, so a CacheKey built from the
            // result matches the two-part database key.
            return new MappedObjectImpl
            {
                NodeType = ObjectType.Database,
                ConnectionString = obj.ConnectionString,
                Server = obj.Server.Name,
                Database = obj.Name,
                Schema = null,
                Name = obj.Name
            };
        }
    }
}
