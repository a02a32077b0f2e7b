/*
 * Describes what a unit-test view must offer: a tree of IObject nodes, filters for servers,
 * databases, test classes and tests, progress reporting, a log and confirmation prompts.
 */
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Objects;
using System.Windows.Forms;

namespace SelsaRen.UnitTest.UI.Interfaces
{
    internal interface IUnitTestsView
    {
        void ClearView();
        void SetStopping();
        void ResetProgress(string mainObjectName, int total, ObjectType type);
        void HandleProgressChanged(IObject obj);
        void SetUnitTestOperationsAllowed(bool unitTestOperationsAllowed);

        void AddNode(IObject obj);
        void SelectNode(IObject obj);
        void HideAllExceptNode(IObject visibleParent, IObject obj);
        void RenameNode(IObject oldObj, IObject newObj);
        void RemoveNode(IObject obj);
        void UpdateNodeState(IObject obj);

        /// <summary>
        /// Each object kind has its own overload, and caption defaults to null when the caller
        /// omits it.
        /// </summary>
        void AddToFilter(ServerObject obj, string caption = null);
        void AddToFilter(DatabaseObject obj, string caption = null);
        void AddToFilter(TestClassObject obj, string caption = null);
        void AddToFilter(TestObject obj, string caption = null);

        void ShowFilter(ServerObject serverObject);
        void ShowFilter(DatabaseObject databaseObject);
        void ShowFilter(TestClassObject testClassObject);
        void ShowFilter(TestObject testObject);

        void ResetFilter();

        /// <summary>
        /// Only servers can be removed from the filter one at a time; the lower levels are emptied
        /// wholesale by the Clear methods below.
        /// </summary>
        void RemoveFromFilter(ServerObject obj);

        void ClearDatabasesFilter();
        void ClearTestClassesFilter();
        void ClearTestsFilter();

        void ClearLog();
        void AppendLog(string message);
        void SetLog(string log);

        /// <summary>
        /// Returns the user's answer as a bool, with owner as the window the prompt is shown over.
        /// </summary>
        bool ConfirmDelete(IWin32Window owner, string objectName);
        bool ConfirmDeleteNotEmptyClass(IWin32Window owner, TestClassObject testClass);
        void ShowMessage(string message);
    }
}
