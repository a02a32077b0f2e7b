/*
 * Declares controller calls that IUIDialogsProvider's dialogs receive. These load servers from
 * ServerRecord entries with an IMessagesListener, add test classes and tests, rename any IObject,
 * list testable databases and update the framework. Adding and renaming report problems through an
 * out error string, and ShowNewTestClass also takes an IStateListener.
 */
using SelsaRen.UnitTest.Data.Options;
using SelsaRen.UnitTest.Data.Web;
using SelsaRen.UnitTest.Objects;
using System.Collections.Generic;

namespace SelsaRen.UnitTest.Interfaces
{
    public interface ITestsController : IBaseTestsManager
    {
        List<ServerObject> LoadServers(List<ServerRecord> records, IMessagesListener listener);
        TestClassObject ShowNewTestClass(IStateListener listener, DatabaseObject database);
        TestClassObject AddTestClass(DatabaseObject database, string testClass, out string error);
        TestObject AddTest(DatabaseObject database, TestClassObject testClass, string test, out string error);
        bool RenameObject(IObject obj, string newName, out string error);
        DatabaseObjectWithVersion[] GetAllTestableDatabases(ServerObject server);
        DatabaseObjectWithVersion[] UpdateFramework(ServerObject server, DatabaseObjectWithVersion[] databases, Dictionary<string, FrameworkData> frameworksCache);
    }
}
