/*
 * Test-class node between a DatabaseObject parent and its TestObject children. It follows the same
 * pattern as DatabaseObject: a typed child list kept alongside the base one, identity by name plus
 * parent database, and reparenting of children when they are added one at a time or assigned in
 * bulk.
 */
using SelsaRen.UnitTest.Data.Common;
using SelsaRen.UnitTest.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.UnitTest.Objects
{
    public class TestClassObject
        : BaseObject
    {
        private DatabaseObject m_database;

        /// <summary>
        /// Keeps the typed reference and the base Parent pointing at the same database.
        /// </summary>
        public DatabaseObject Database
        {
            get
            {
                return m_database;
            }
            set
            {
                m_database = value;
                Parent = value;
            }
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.Class; }
        }

        private readonly List<TestObject> m_tests = new List<TestObject>();
        /// <summary>
        /// The getter returns a copy. The setter replaces both lists and points each test at this
        /// class; null empties m_tests.
        /// </summary>
        public IEnumerable<TestObject> Tests
        {
            get
            {
                return m_tests.ToArray();
            }
            set
            {
                m_tests.Clear();

                if (value == null)
                {
                    return;
                }

                m_tests.AddRange(value);
                var childs = value.ToArray();
                Childs = childs;

                foreach (var test in m_tests)
                {
                    test.TestClass = this;
                }
            }
        }

        public TestClassObject(DatabaseObject database, string name) : base(database, name)
        {
            Database = database;
        }

        /// <summary>
        /// An equal test, with the same name and class, is treated as already present and skipped.
        /// </summary>
        public void AddTest(TestObject test)
        {
            if (m_tests.Contains(test))
            {
                return;
            }

            test.TestClass = this;
            m_tests.Add(test);
            AddChild(test);
        }

        public override bool Equals(object obj)
        {
            var cl = obj as TestClassObject;
            if (cl != null)
            {
                // Database equality in turn compares name and server, so this check covers the
                // whole path up to the server name.
                return (ObjectType == cl.ObjectType)
                          && Name.Equals(cl.Name)
                          && ObjectsEqual(Database, cl.Database);
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Same scheme as DatabaseObject: the type, the database hash and the lower-cased
                // name hash are each multiplied by 111 and XORed, and overflow is allowed to wrap.
                return 111 * ((int)ObjectType).GetHashCode()
                    ^ 111 * ((Database != null) ? Database.GetHashCode() : 0)
                    ^ 111 * ((Name != null) ? Name.ToLower().GetHashCode() : 0);
            }
        }

        protected override BaseObject CreateInstance(string newName)
        {
            return new TestClassObject(Database, newName);
        }

        /// <summary>
        /// The result reports removal from the base child list only.
        /// </summary>
        public bool RemoveTest(TestObject test)
        {
            m_tests.Remove(test);
            return RemoveChild(test);
        }
    }
}
