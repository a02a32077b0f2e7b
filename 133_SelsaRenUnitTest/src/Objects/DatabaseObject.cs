/*
 * Database node that sits under a ServerObject and owns a typed list of TestClassObject children,
 * kept alongside the base child list. Its identity is its name plus its server, and that identity
 * also drives the duplicate check when test classes are added.
 */
using SelsaRen.UnitTest.Data.Common;
using SelsaRen.UnitTest.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.UnitTest.Objects
{
    public class DatabaseObject : BaseObject
    {
        /// <summary>
        /// Server is just the parent seen as a ServerObject; if the parent is some other type, the
        /// getter returns null.
        /// </summary>
        public ServerObject Server
        {
            get
            {
                return Parent as ServerObject;
            }
            set
            {
                Parent = value;
            }
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.Database; }
        }

        /// <summary>
        /// The getter returns the live list. The setter replaces both the typed and the base child
        /// lists with the given classes and points each one at this database; null empties
        /// m_testClasses.
        /// </summary>
        public IEnumerable<TestClassObject> TestClasses
        {
            get
            {
                return m_testClasses;
            }
            set
            {
                m_testClasses.Clear();

                if (value == null)
                {
                    return;
                }

                m_testClasses.AddRange(value);
                var childs = value.ToArray();
                Childs = childs;

                foreach (var test in m_testClasses)
                {
                    test.Database = this;
                }
            }
        }

        private readonly List<TestClassObject> m_testClasses = new List<TestClassObject>();

        public DatabaseObject(ServerObject server, string name) : base(server, name)
        {
            Server = server;
        }

        /// <summary>
        /// Contains uses Equals, so a different instance with the same name and database counts as
        /// already present and is ignored.
        /// </summary>
        public void AddTestClass(TestClassObject testClass)
        {
            if (m_testClasses.Contains(testClass))
            {
                return;
            }
            
            testClass.Database = this;
            m_testClasses.Add(testClass);
            AddChild(testClass);
        }

        /// <summary>
        /// The result reports removal from the base child list only.
        /// </summary>
        public bool RemoveTestClass(TestClassObject testClass)
        {
            m_testClasses.Remove(testClass);
            return RemoveChild(testClass);
        }

        #region overridden functions

        public override bool Equals(object obj)
        {
            var db = obj as DatabaseObject;
            if (db != null)
            {
                // The name comparison is case-sensitive, and servers compare by name, so two
                // databases with the same name on servers with equal names are equal.
                return ObjectType == db.ObjectType
                          && Name.Equals(db.Name)
                          && ObjectsEqual(Server, db.Server);
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplication binds tighter than XOR, so the type, the server hash and the
                // lower-cased name hash are each scaled by 111 and then XORed; unchecked lets the
                // products wrap.
                return 111 * ((int)ObjectType).GetHashCode()
                    ^ 111 * ((Server != null) ? Server.GetHashCode() : 0)
                    ^ 111 * ((Name != null) ? Name.ToLower().GetHashCode() : 0);
            }
        }

        protected override BaseObject CreateInstance(string newName)
        {
            return new DatabaseObject(Server, newName);
        }

        #endregion
    }
}
