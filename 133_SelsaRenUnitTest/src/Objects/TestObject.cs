/*
 * Leaf node for a single test under a TestClassObject. Run asks the given data provider to execute
 * the test, passing the connection string and the database, class and test names. It reports the
 * Running state and the final state to the listener, then sends a pass or fail message. Equality
 * and hashing follow the same name-plus-parent scheme as the other node types.
 */
using SelsaRen.UnitTest.Data.Common;
using SelsaRen.UnitTest.Data.Result;
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Interfaces.Providers;

namespace SelsaRen.UnitTest.Objects
{
    public class TestObject
        : BaseObject
    {
        public const string TEST_PREFIX = "test";

        private TestClassObject m_testClass;
        private State m_state;

        public TestClassObject TestClass
        {
            get
            {
                return m_testClass;
            }
            set
            {
                m_testClass = value;
                Parent = value;
            }
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.Test; }
        }

        /// <summary>
        /// Stores the value in its own field rather than the base one; the base constructor's
        /// assignment of Unknown already lands here because the property is virtual.
        /// </summary>
        public override State State
        {
            get
            {
                return m_state;
            }
            set
            {
                m_state = value;
                HasOldResult = false;
            }
        }

        public TestObject(TestClassObject testClass, string name)
            : base(testClass, name)
        {
            TestClass = testClass;
        }

        /// <summary>
        /// Needs TestClass and its Database to be set; the connection string is read through the
        /// Parent chain. If RunTest throws, the exception propagates and State stays at Running.
        /// Returns true whenever it completes.
        /// </summary>
        public bool Run(ITestsDataProvider testsDataProvider, IStateListener listener)
        {
            State = State.Running;
            listener.HandleStateChanged(this);
            var result = testsDataProvider.RunTest(
                ConnectionString, 
                TestClass.Database.Name, 
                TestClass.Name, 
                Name);
            State = result.Success 
                ? State.Success
                : State.Failure;
            listener.HandleStateChanged(this);
            
            // Example: a test named testAdd that fails with Data "expected 3" yields "'testAdd',
            // failed: expected 3". A passing test never has Data appended.
            var message = (result.Success) 
                ? string.Format("'{0}', passed", Name) 
                : string.Format("'{0}', failed", Name);

            if (!result.Success && !string.IsNullOrEmpty(result.Data))
            {
                message += string.Format(": {0}", result.Data);
            }

            listener.HandleMessage(this, message);
            return true;
        }

        public override bool Equals(object obj)
        {
            var test = obj as TestObject;
            if (test != null)
            {
                return (ObjectType == test.ObjectType)
                          && Name.Equals(test.Name)
                          && ObjectsEqual(TestClass, test.TestClass);
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return 111 * ((int)ObjectType).GetHashCode()
                    ^ 111 * ((TestClass != null) ? TestClass.GetHashCode() : 0)
                    ^ 111 * ((Name != null) ? Name.ToLower().GetHashCode() : 0);
            }
        }

        protected override BaseObject CreateInstance(string newName)
        {
            return new TestObject(TestClass, newName);
        }
    }
}
