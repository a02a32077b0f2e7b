/*
 * Presents a tree of servers, databases, test classes and tests to a view, and forwards user
 * actions to a commands provider, which calls back into the presenter through the Handle* methods.
 * m_servers holds the presenter's own tree. Objects coming from outside are resolved to the equal
 * instance in that tree, walking server, database, class and test in turn, before any change is
 * applied. Four cascading filters narrow what is visible: setting one level clears every level
 * below it and rebuilds the view's choice lists. Log messages are kept per object, and the log
 * pane is rebuilt from the visible subtree. Init must run before other calls, since it supplies
 * the options provider and the server list; SaveState writes the session back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Text;
using System.Windows.Forms;
using SelsaRen.UnitTest.Data;
using SelsaRen.UnitTest.Data.Generic;
using SelsaRen.UnitTest.Data.Options;
using SelsaRen.UnitTest.Data.Result;
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Interfaces.Providers;
using SelsaRen.UnitTest.Interfaces.Settings;
using SelsaRen.UnitTest.Objects;
using SelsaRen.UnitTest.UI.Interfaces;
using SelsaRen.UnitTest.UI.Properties;
using SelsaRen.UnitTest.Utility;
using SelsaRen.UnitTest.Utility.Options;

namespace SelsaRen.UnitTest.UI.Controls.Presenters
{
    internal class UnitTestsPresenter : IUnitTestsPresenter
    {
        /// <summary>
        /// Setting the server filter first assigns the field, then rebuilds the database choices,
        /// then clears the database filter. That clears the class filter, which clears the test
        /// filter, so one assignment resets all lower levels. The field is written before the
        /// cascade because the lower ApplyFilter overloads read SelectedServerFilter. The flag
        /// makes a nested assignment to this same property return while one is in progress, and the
        /// finally block clears the flag even when the view throws.
        /// </summary>
        public ServerObject SelectedServerFilter
        {
            get { return m_selectedServerFilter; }
            private set
            {
                if (m_internalServerChanging)
                {
                    return;
                }

                m_internalServerChanging = true;
                try
                {
                    m_selectedServerFilter = value;
                    ApplyFilter(value);
                    SelectedDatabaseFilter = null;
                    m_view.ShowFilter(m_selectedServerFilter);
                }
                finally
                {
                    m_internalServerChanging = false;
                }
            }
        }

        /// <summary>
        /// Pure pass-through; the value lives only in the session provider.
        /// </summary>
        public int Threshold
        {
            get { return m_sessionProvider.Threshold; }
            set { m_sessionProvider.Threshold = value; }
        }

        /// <summary>
        /// Same guarded pattern one level down: store the value, rebuild the class choices, clear
        /// the class filter (which clears the test filter), then show the choice.
        /// </summary>
        public DatabaseObject SelectedDatabaseFilter
        {
            get { return m_selectedDatabaseFilter; }
            private set
            {
                if (m_internalDatabaseChanging)
                {
                    return;
                }

                m_internalDatabaseChanging = true;
                try
                {
                    m_selectedDatabaseFilter = value;
                    ApplyFilter(value);
                    SelectedClassFilter = null;
                    m_view.ShowFilter(m_selectedDatabaseFilter);
                }
                finally
                {
                    m_internalDatabaseChanging = false;
                }
            }
        }

        /// <summary>
        /// Same pattern for classes; clearing SelectedTestFilter is the last step of the cascade.
        /// </summary>
        public TestClassObject SelectedClassFilter
        {
            get { return m_selectedClassFilter; }
            private set
            {
                if (m_internalClassChanging)
                {
                    return;
                }

                m_internalClassChanging = true;
                try
                {
                    m_selectedClassFilter = value;
                    ApplyFilter(value);
                    SelectedTestFilter = null;
                    m_view.ShowFilter(m_selectedClassFilter);
                }
                finally
                {
                    m_internalClassChanging = false;
                }
            }
        }

        /// <summary>
        /// Lowest level: there is nothing below to clear, so only the tree visibility and the shown
        /// choice change.
        /// </summary>
        public TestObject SelectedTestFilter
        {
            get { return m_selectedTestFilter; }
            private set
            {
                if (m_internalTestChanging)
                {
                    return;
                }

                m_internalTestChanging = true;
                try
                {
                    m_selectedTestFilter = value;
                    ApplyFilter(value);
                    m_view.ShowFilter(m_selectedTestFilter);
                }
                finally
                {
                    m_internalTestChanging = false;
                }
            }
        }

        /// <summary>
        /// Raised by SetCurrentObject after the log and the operations state are updated; it
        /// carries the new object, which may be null.
        /// </summary>
        public event EventHandler<ObjectChangedArgs> CurrentObjectChanged;

        private readonly IUnitTestsView m_view;
        private readonly ICommandsProvider m_commandsProvider;
        /// <summary>
        /// Stub server used only as the message key for Debug output. It is never added to
        /// m_servers, so HandleMessage recognises it by reference instead of through
        /// GetMatchingObject.
        /// </summary>
        private readonly IObject m_generalLogObject;

        private IObject m_currentObject;
        private IUnitTestsSessionProvider m_sessionProvider;
        /// <summary>
        /// Messages per tree object, keyed by the instance GetMatchingObject returns, or by the
        /// general log stub or ServerObject.EMPTY. ClearObjectLog drops a subtree's entries;
        /// ResetLogState and InitFromSession drop all of them.
        /// </summary>
        private readonly Dictionary<IObject, List<MessageRecord>> m_objectsMessages = new Dictionary<IObject, List<MessageRecord>>();

        /// <summary>
        /// Root list of the presenter's own tree; every GetMatching* lookup starts here. Init
        /// replaces it wholesale.
        /// </summary>
        private List<ServerObject> m_servers;
        private ServerObject m_selectedServerFilter;
        private DatabaseObject m_selectedDatabaseFilter;
        private TestClassObject m_selectedClassFilter;
        private TestObject m_selectedTestFilter;

        /// <summary>
        /// One re-entry guard per filter level. Each guard blocks only its own property, so the
        /// downward cascade still runs through the other setters.
        /// </summary>
        private bool m_internalServerChanging;
        private bool m_internalDatabaseChanging;
        private bool m_internalClassChanging;
        private bool m_internalTestChanging;
        /// <summary>
        /// Set in Init and reused by Refresh, HandleDatabaseAdded and SaveState.
        /// </summary>
        private IOptionsProvider m_optionsProvider;

        #region Constructor

        public UnitTestsPresenter(IUnitTestsView view, ICommandsProvider commandsProvider, IUnitTestsSessionProvider sessionProvider)
        {
            m_view = view;
            m_commandsProvider = commandsProvider;
            m_sessionProvider = sessionProvider;
            // Built here so Debug messages have a key even before Init runs.
            m_generalLogObject = new ServerObject("General log stub", "No connection string");
        }

        // test purposes
        public UnitTestsPresenter(ICommandsProvider commandsProvider, IUnitTestsSessionProvider sessionProvider)
        {
            // This constructor leaves m_view null, so only members that never reach the view can
            // run on an instance built this way.
            m_commandsProvider = commandsProvider;
            m_sessionProvider = sessionProvider;
            m_generalLogObject = new ServerObject("General log stub", "No connection string");
        }

        public virtual void Init(IOptionsProvider provider, List<ServerObject> defaultServers)
        {
            // Stored before anything else because SaveOptions and SaveState read it later.
            m_optionsProvider = provider;
            // The default list is used only when no saved layout loads; a null argument becomes an
            // empty list.
            m_servers = defaultServers ?? new List<ServerObject>();

            if (LoadSavedOptions(provider))
            {
                // A loaded layout replaces the defaults entirely: the provider rebuilds server
                // objects from the saved records, and the session is loaded from the same options
                // provider. A null result falls back to an empty list.
                m_servers = m_commandsProvider.LoadServers(GetSavedServers(), this);
                m_sessionProvider.Load(provider);
                if (m_servers == null)
                {
                    m_servers = new List<ServerObject>();
                }
            }
            else
            {
                // reset session
                m_sessionProvider.ResetSession();
            }

            // The view is rebuilt from scratch. The null entry stands for All, and
            // ServerObject.EMPTY is the entry that SetFilter treats as a request to connect a new
            // server; the real servers follow in list order.
            m_view.ClearView();
            m_view.AddToFilter((ServerObject)null, Resources.All);
            m_view.AddToFilter(ServerObject.EMPTY, Resources.New_Server);

            foreach (ServerObject serverObject in m_servers)
            {
                AddServer(serverObject);
            }

            // Clearing the server filter cascades through all four levels, so no filter is active
            // before saved states and messages are applied.
            ResetFilter();
            if (m_sessionProvider.HasEntries())
            {
                InitFromSession();
            }
        }

        /// <summary>
        /// Hiding the view drops every filter, so the tree is unfiltered when it next shows.
        /// </summary>
        public void OnViewHide()
        {
            ResetFilter();
        }

        #endregion

        #region IUnitTestsPresenter Members

        /// <summary>
        /// Servers always allow testing. Any other object is reduced to its owning database; that
        /// database's cached properties are filled on first use, and the answer is read from the
        /// cache by server and database name. An object of an unknown type throws
        /// NotImplementedException from GetOwnerDatabase.
        /// </summary>
        public bool IsUnitTestingAvailable(IObject obj)
        {
            if (obj.ObjectType == ObjectType.Server)
            {
                return true;
            }

            DatabaseObject database = GetOwnerDatabase(obj);
            if (database == null)
            {
                return false;
            }

            CachedProperties.CacheIfNotCached(database);
            return CachedProperties.IsFrameworkInstalled(database.Server.Name, database.Name);
        }

        /// <summary>
        /// An object is visible when no object is given, no filter is set, the object is the
        /// deepest selected filter, or one is an ancestor of the other; both argument orders are
        /// tried. Example: with only database D filtered, its server, D itself and every class and
        /// test under D are visible, while a sibling database on the same server is not.
        /// </summary>
        public bool IsVisible(IObject obj)
        {
            IObject band = GetLowestFilterObject();
            return obj == null || band == null
                   || band.Equals(obj)
                   || BaseObject.IsNodeAncestor(obj, band)
                   || BaseObject.IsNodeAncestor(band, obj);
        }

        public void SetCurrentObject(IObject obj)
        {
            // Assigned before UpdateMessages so that EvaluateObjectMessages takes the
            // single-object branch for a non-null object.
            m_currentObject = obj;
            UpdateMessages(obj);

            if (obj != null)
            {
                // Only databases, classes and tests have an owning database here. A server leaves
                // this null, which disables the unit test operations. A null object skips this
                // whole block, so the operations state stays as it was.
                DatabaseObject database = null;
                switch (obj.ObjectType)
                {
                    case ObjectType.Database:
                        database = (DatabaseObject)obj;
                        break;
                    case ObjectType.TestClass:
                        database = ((TestClassObject)obj).Database;
                        break;
                    case ObjectType.Test:
                        database = ((TestObject)obj).TestClass.Database;
                        break;
                }

                if (database == null)
                {
                    m_view.SetUnitTestOperationsAllowed(false);
                }
                else
                {
                    // The provider is told the active database before IsUnitTestingAvailable
                    // decides whether the view enables the operations.
                    m_commandsProvider.SetActiveDatabase(database);
                    m_view.SetUnitTestOperationsAllowed(IsUnitTestingAvailable(database));
                }
            }

            if (CurrentObjectChanged != null)
            {
                CurrentObjectChanged(this, new ObjectChangedArgs(obj));
            }
        }
        
        public ExecResult RunTests(IObject obj)
        {
            return m_commandsProvider.RunTest(this, obj);
        }

        public void Cancel()
        {
            m_commandsProvider.Cancel();
        }

        /// <summary>
        /// Only updates the view; the actual cancellation goes through Cancel.
        /// </summary>
        public void SetCancelling()
        {
            m_view.SetStopping();
        }

        public void Refresh(IObject obj)
        {
            // Works on the presenter's own copy; an object not present in the tree is ignored.
            IObject matching = GetMatchingObject(obj);
            if (matching == null)
            {
                return;
            }

            // The old children leave the tree, the view and the message store before the provider
            // is asked, so the refreshed children are added to an empty node.
            RemoveChilds(matching);
            ClearObjectLog(matching);

            IObject result = m_commandsProvider.Refresh(this, matching);

            // A non-null result supplies the new children. They are added under the existing node
            // rather than replacing it.
            if (result != null)
            {
                AddChilds(matching, result.Childs);
            }
            else
            {
                try
                {
                    // A null result for a database removes that database from the tree and from
                    // the saved layout, and its server goes too once it has no databases left. For
                    // other object types nothing is removed. Errors here are logged and shown as a
                    // warning instead of propagating.
                    if (matching.ObjectType == ObjectType.Database)
                    {
                        // The server is captured before Remove so the emptiness check still has it
                        // afterwards.
                        ServerObject serverObject = (ServerObject)matching.Parent;
                        Remove(m_optionsProvider, (DatabaseObject)matching);
                        if (!serverObject.Databases.Any())
                        {
                            RemoveServer(serverObject);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.LogException("Error while removing DB from UTE: ", ex);
                    MetroMessagesUnitTest.Warning(Resources.Error_during_DB_removing_UTE, MessageBoxButtons.OK);
                }
            }


            // The refreshed node goes back to Unknown and the change is pushed up to its
            // ancestors. A database that was just removed no longer matches, so HandleStateChanged
            // returns at once.
            matching.State = State.Unknown;
            HandleStateChanged(matching);
        }

        /// <summary>
        /// Removes the database's descendants and the database itself from the tree and view, then
        /// updates the saved layout record whose connection string matches. Comparing counts tells
        /// whether the name was present. Example: a record with A and B, removing B, gives one name
        /// against two, so the layout is saved. Removing a name the record lacks leaves the counts
        /// equal, and nothing is saved; no matching record also means no save.
        /// </summary>
        public void Remove(IOptionsProvider provider, DatabaseObject database)
        {
            RemoveChilds(database);
            RemoveObject(database);

            ServerRecord serverRecord = UnitTestExplorerLayout.Instance.Servers.Where(o => o.ConnectionString.Equals(database.Server.ConnectionString)).FirstOrDefault();
            if (serverRecord == null)
            {
                return;
            }
            var databases = serverRecord.Databases.Where(d => !d.Equals(database.Name));
            if (databases.Count() == serverRecord.Databases.Length)
            {
                return;
            }
            serverRecord.Databases = databases.ToArray();
            SaveOptions(provider);
        }

        /// <summary>
        /// The list, tree node and filter entry are removed only when the server is in the list;
        /// the log is rebuilt either way.
        /// </summary>
        public void RemoveServer(ServerObject serverObject)
        {
            if (m_servers.Contains(serverObject))
            {
                m_servers.Remove(serverObject);
                m_view.RemoveNode(serverObject);
                m_view.RemoveFromFilter(serverObject);
            }
            UpdateMessages(serverObject);
        }

        /// <summary>
        /// A null result from the provider means nothing was added. If no equal server is in the
        /// tree, the database's own server object becomes a new root and a warning is logged. If
        /// the equal server already has an equal database, the user is told and nothing changes.
        /// Otherwise the database is attached to the tree's server, shown, saved to the layout and
        /// selected, in that order.
        /// </summary>
        public void AddDatabase(IOptionsProvider provider)
        {
            var newDatabase = m_commandsProvider.AddDatabase();
            if (newDatabase == null)
            {
                return;
            }

            ServerObject matching = GetMatchingServerObject(newDatabase.Server);
            if (matching == null)
            {
                LogHelper.LogWarning("Matching server not found for : " + newDatabase.Server.Name);
                matching = newDatabase.Server;
                AddServer(matching);
                m_servers.Add(matching);
            }
            else if (matching.Databases.Contains(newDatabase))
            {
                m_view.ShowMessage("Database '" + newDatabase.Name + "' already added");
                return;
            }

            matching.AddDatabase(newDatabase);
            m_view.AddNode(newDatabase);
            SaveOptions(provider);
            m_view.SelectNode(newDatabase);
        }

        public void OpenNewSQLScript(string content, string connectionString, string name, string fullScriptPath)
        {
            m_commandsProvider.OpenNewOutputScript(content, connectionString, name, fullScriptPath);
        }

        public IObject GetCurrentObject()
        {
            return m_currentObject;
        }

        public TestClassObject NewTestClass(DatabaseObject database)
        {
            return m_commandsProvider.ShowNewTestClass(database);
        }

        public bool ConfirmDelete(System.Windows.Forms.IWin32Window owner, string objectName)
        {
            return m_view.ConfirmDelete(owner, objectName);
        }

        public bool ConfirmDeleteNotEmptyClass(IWin32Window owner, TestClassObject testClass)
        {
            return m_view.ConfirmDeleteNotEmptyClass(owner, testClass);
        }

        /// <summary>
        /// The session entries are rebuilt from the current tree states and stored messages before
        /// saving, using the options provider given to Init.
        /// </summary>
        public void SaveState()
        {
            UpdateSession();
            m_sessionProvider.Save(m_optionsProvider);
        }

        public void NewTest(IObject parent)
        {
            m_commandsProvider.ShowNewTest(this, parent);
        }

        public void RenameClass(TestClassObject testClass)
        {
            m_commandsProvider.RenameClass(testClass);
        }

        public void RenameTest(TestObject test)
        {
            m_commandsProvider.RenameTest(test);
        }

        public bool EditClass(TestClassObject testClass, out string error)
        {
            return m_commandsProvider.EditClass(testClass, out error);
        }

        public bool EditTest(TestObject test, out string error)
        {
            return m_commandsProvider.EditTest(test, out error);
        }

        /// <summary>
        /// The provider's result carries the error text in Data; Success becomes the return value.
        /// </summary>
        public bool DeleteClass(TestClassObject testClass, out string error)
        {
            var execResult = m_commandsProvider.DeleteClass(this, testClass);
            error = execResult.Data;
            return execResult.Success;
        }

        public bool DeleteTest(TestObject testObj, out string error)
        {
            var execResult = m_commandsProvider.DeleteTest(this, testObj);
            error = execResult.Data;
            return execResult.Success;
        }

        /// <summary>
        /// Choosing the ServerObject.EMPTY entry does not filter. It asks the provider to connect a
        /// new server, adds that server to the list and view unless an equal one exists, and calls
        /// the view's ResetFilter, leaving the presenter's filter properties as they were. A
        /// cancelled connect (null) changes nothing. Any other choice, null included, goes through
        /// the cascading setter.
        /// </summary>
        public void SetFilter(ServerObject serverObject)
        {
            if (ServerObject.EMPTY.Equals(serverObject))
            {
                ServerObject server = m_commandsProvider.ConnectNewServer();
                if (server == null)
                {
                    return;
                }
                if (!m_servers.Contains(server))
                {
                    m_servers.Add(server);
                    AddServer(server);
                }
                m_view.ResetFilter();
                UpdateMessages(serverObject);
                return;
            }

            SelectedServerFilter = serverObject;
            UpdateMessages(serverObject);
        }

        /// <summary>
        /// Each of these setters cascades downward through its property and then rebuilds the log
        /// for the chosen object. A null choice rebuilds the log from all visible servers plus the
        /// general log.
        /// </summary>
        public void SetFilter(DatabaseObject databaseObject)
        {
            SelectedDatabaseFilter = databaseObject;
            UpdateMessages(databaseObject);
        }

        public void SetFilter(TestClassObject testClassObject)
        {
            SelectedClassFilter = testClassObject;
            UpdateMessages(testClassObject);
        }

        public void SetFilter(TestObject testObject)
        {
            SelectedTestFilter = testObject;
            UpdateMessages(testObject);
        }

        /// <summary>
        /// A server, or any object with no owning database, starts nothing.
        /// </summary>
        public void StartInstalltSQLt(IObject obj)
        {
            DatabaseObject database = GetOwnerDatabase(obj);
            if (database == null)
            {
                return;
            }
            m_commandsProvider.StartInstalltSQLt(database);
        }

        public void StartInstallSqlCopTests(DatabaseObject database)
        {
            m_commandsProvider.StartInstallSqlCopTests(database);
        }

        /// <summary>
        /// Reads the cached per-database properties without calling CacheIfNotCached first, unlike
        /// IsUnitTestingAvailable. A server gives false.
        /// </summary>
        public bool IsSqlCopInstalled(IObject obj)
        {
            DatabaseObject database = GetOwnerDatabase(obj);
            if (database == null)
            {
                return false;
            }

            return CachedProperties.IsSqlCopInstalled(database.Server.Name, database.Name);
        }

        /// <summary>
        /// With no server filter every server is returned; otherwise only those equal to the
        /// filter.
        /// </summary>
        public ServerObject[] GetServers()
        {
            if (SelectedServerFilter == null)
            {
                return m_servers.ToArray();
            }
            return m_servers.Where(s => s.Equals(SelectedServerFilter)).ToArray();
        }

        /// <summary>
        /// A hidden or unknown server yields an empty array. Otherwise the tree's own databases are
        /// returned, narrowed to the database filter when one is set.
        /// </summary>
        public DatabaseObject[] GetDatabases(ServerObject server)
        {
            if (!IsVisible(server))
            {
                return new DatabaseObject[]{};
            }

            ServerObject matching = GetMatchingServerObject(server);
            if (matching == null)
            {
                return new DatabaseObject[]{};
            }

            if (SelectedDatabaseFilter == null)
            {
                return matching.Databases.ToArray();
            }
            return matching.Databases.Where(d => d.Equals(SelectedDatabaseFilter)).ToArray();
        }

        /// <summary>
        /// A hidden database yields a successful empty result, unlike GetTests, which reports
        /// failure for a hidden class. Classes are read from the tree's own database and narrowed
        /// to the class filter.
        /// </summary>
        public SqlResult<TestClassObject[]> GetTestClasses(DatabaseObject database)
        {
            if (!IsVisible(database))
            {
                return new SqlResult<TestClassObject[]>(true, new TestClassObject[] { }, 0);
            }
            DatabaseObject matching = GetMatchingDatabaseObject(database);
            TestClassObject[] testClasses = SelectedClassFilter == null
                                                ? matching.TestClasses.ToArray()
                                                : matching.TestClasses.Where(c => c.Equals(SelectedClassFilter)).ToArray();
            return new SqlResult<TestClassObject[]>(true, testClasses, 0);
        }

        /// <summary>
        /// A hidden class gives a failed result carrying the not-visible message. Otherwise the
        /// tree's own tests are returned, narrowed to the test filter.
        /// </summary>
        public SqlResult<TestObject[]> GetTests(TestClassObject testClass)
        {
            if (!IsVisible(testClass))
            {
                return new SqlResult<TestObject[]>(false, new TestObject[] { }, 0) { Message = HelpStrings.Object_is_not_visible };
            }
            TestClassObject matching = GetMatchingClassObject(testClass);

            if (SelectedTestFilter == null)
            {
                return new SqlResult<TestObject[]>(true, matching.Tests.ToArray(), 0);
            }
            return new SqlResult<TestObject[]>(true, matching.Tests.Where(t => t.Equals(SelectedTestFilter)).ToArray(), 0);
        }

        /// <summary>
        /// Debug text goes to the general log stub, which gets no indentation because it is a
        /// ServerObject.
        /// </summary>
        public void Debug(string message)
        {
            HandleMessage(m_generalLogObject, message);
        }

        /// <summary>
        /// Clears both the pane and every stored message, including the general log and any
        /// messages restored from the session.
        /// </summary>
        public void ResetLogState()
        {
            m_view.ClearLog();
            m_objectsMessages.Clear();
        }

        /// <summary>
        /// An object that the current filters would hide clears all filters so it can be seen.
        /// </summary>
        public void HandleRootObject(IObject obj)
        {
            if (!IsVisible(obj))
            {
                ResetFilter();
            }
        }

        public void ResetProgress(string mainObjectName, int total, ObjectType type)
        {
            m_view.ResetProgress(mainObjectName, total, type);
        }

        public virtual void HandleStateChanged(IObject obj)
        {
            // The incoming object's state and old-result flag are copied onto the tree's own node;
            // an object missing from the tree is ignored. Progress is reported with the incoming
            // object, while the node update uses the tree's copy.
            IObject matching = GetMatchingObject(obj);
            if (matching == null)
            {
                return;
            }

            matching.State = obj.State;
            matching.HasOldResult = obj.HasOldResult;

            m_view.HandleProgressChanged(obj);
            m_view.UpdateNodeState(matching);

            IObject parent = matching.Parent;
            if (parent == null)
            {
                return;
            }

            // Running propagates upward directly. Otherwise the parent's state is chosen from all
            // its children: any Failure gives Failure, else any Unknown gives Unknown, else all
            // Success gives Success, else the parent keeps its state. Example: children Success
            // and Unknown give Unknown; children Success and Running leave the parent unchanged.
            if (matching.State == State.Running)
            {
                parent.State = State.Running;
            }
            else
            {
                IObject[] childs = parent.Childs;
                if (childs.Any(c => c.State == State.Failure))
                {
                    parent.State = State.Failure;
                }
                else if (childs.Any(c => c.State == State.Failure))
                {
                    parent.State = State.Failure;
                }
                else if (childs.Any(c => c.State == State.Unknown))
                {
                    parent.State = State.Unknown;
                }
                else  if (childs.All(c => c.State == State.Success))
                {
                    parent.State = State.Success;
                }
            }

            // The recursion carries the change to the root. It stops at a node without a parent or
            // at one not found in the tree.
            HandleStateChanged(parent);
        }

        public void HandleMessage(IObject source, string message)
        {
            // The stub is matched by reference because it is not in m_servers. Any other source is
            // resolved to the tree's node and dropped if not found.
            IObject matching = ReferenceEquals(source, m_generalLogObject) ? m_generalLogObject : GetMatchingObject(source);
            if (matching == null)
            {
                return;
            }

            if (!m_objectsMessages.ContainsKey(matching))
            {
                m_objectsMessages.Add(matching, new List<MessageRecord>());
            }

            // The message is indented by tree depth, stored with the current time and appended to
            // the pane at once, whatever the filters are. Filtering applies only when
            // UpdateMessages rebuilds the pane.
            string indentedMessage = EvalIndentedMessage(matching, message);
            m_objectsMessages[matching].Add(new MessageRecord(indentedMessage));
            m_view.AppendLog(indentedMessage);
        }

        public void HandleObjectAdded(IObject parent, IObject newObj)
        {
            AddObject(parent, newObj);
        }

        /// <summary>
        /// Nulls are ignored. Both objects must be classes or both must be tests; any other pairing
        /// throws NotImplementedException.
        /// </summary>
        public void HandleObjectRenamed(IObject oldObj, IObject newObj)
        {
            if (oldObj == null || newObj == null)
            {
                return;
            }

            if (oldObj is TestClassObject && newObj is TestClassObject)
            {
                HandleClassRenamed((TestClassObject) oldObj, (TestClassObject) newObj);
            }
            else if (oldObj is TestObject && newObj is TestObject)
            {
                HandleTestRenamed((TestObject) oldObj, (TestObject) newObj);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Goes through RemoveObject, so a server argument throws NotImplementedException.
        /// </summary>
        public void HandleObjectDeleted(IObject obj)
        {
            RemoveObject(obj);
        }

        #endregion

        #region Private's

        /// <summary>
        /// The database choice list is rebuilt as All followed by the chosen server's databases;
        /// with no server only All remains. HideAllExceptNode is then called with no parent and the
        /// chosen server.
        /// </summary>
        private void ApplyFilter(ServerObject serverObject)
        {
            m_view.ClearDatabasesFilter();
            m_view.AddToFilter((DatabaseObject)null, Resources.All);
            if (serverObject != null)
            {
                foreach (DatabaseObject database in serverObject.Databases)
                {
                    m_view.AddToFilter(database, null);
                }
            }

            m_view.HideAllExceptNode(null, serverObject);
        }

        /// <summary>
        /// The class list always restarts with All. Without a server filter nothing else happens,
        /// so neither the class list nor the tree changes further. Otherwise the chosen database's
        /// classes are listed, and HideAllExceptNode gets the server filter as parent.
        /// </summary>
        private void ApplyFilter(DatabaseObject databaseObject)
        {
            m_view.ClearTestClassesFilter();
            m_view.AddToFilter((TestClassObject)null, Resources.All);
            if (SelectedServerFilter == null)
            {
                return;
            }

            if (databaseObject != null)
            {
                foreach (var testClass in databaseObject.TestClasses)
                {
                    m_view.AddToFilter(testClass, null);
                }
            }
            
            m_view.HideAllExceptNode(SelectedServerFilter, databaseObject);
        }

        /// <summary>
        /// Same rule one level down: without a database filter only the All entry is added.
        /// </summary>
        private void ApplyFilter(TestClassObject testClassObject)
        {
            m_view.ClearTestsFilter();
            m_view.AddToFilter((TestObject)null, Resources.All);
            if (SelectedDatabaseFilter == null)
            {
                return;
            }

            if (testClassObject != null)
            {
                foreach (var test in testClassObject.Tests)
                {
                    m_view.AddToFilter(test, null);
                }
            }

            m_view.HideAllExceptNode(SelectedDatabaseFilter, testClassObject);
        }

        /// <summary>
        /// Without a class filter the tree is left as it is; there is no list below tests to
        /// rebuild.
        /// </summary>
        private void ApplyFilter(TestObject test)
        {
            if (SelectedClassFilter == null)
            {
                return;
            }
            m_view.HideAllExceptNode(SelectedClassFilter, test);
        }

        /// <summary>
        /// Loading goes through the shared layout singleton, which receives the presenter too. The
        /// method is virtual, like SaveOptions, GetSavedServers and ResetFilter, so a subclass can
        /// replace it.
        /// </summary>
        internal virtual bool LoadSavedOptions(IOptionsProvider provider)
        {
            return UnitTestExplorerLayout.Instance.Load(provider, this);
        }

        internal virtual void SaveOptions(IOptionsProvider provider)
        {
            // Only servers with at least one database are saved. Example: S1 with two databases
            // and a freshly connected S2 with none give a single record for S1, so S2 is not
            // restored next time.
            List<ServerObject> serverObjects = m_servers.Where(s => s.Databases.Any()).ToList();
            UnitTestExplorerLayout.Instance.Servers = BuildRecords(serverObjects);
            UnitTestExplorerLayout.Instance.Save(provider);
        }

        /// <summary>
        /// Each record keeps only the connection string, the name and the database names; classes,
        /// tests and states go to the session instead.
        /// </summary>
        internal static List<ServerRecord> BuildRecords(List<ServerObject> serverObjects)
        {
            return serverObjects.Select(
                s => new ServerRecord
                {
                    ConnectionString = s.ConnectionString,
                    Name = s.Name,
                    Databases = s.Databases.Select(d => d.Name).ToArray()
                }).ToList();
        }

        internal virtual List<ServerRecord> GetSavedServers()
        {
            return UnitTestExplorerLayout.Instance.Servers;
        }

        /// <summary>
        /// Clearing the top level cascades through all four filters.
        /// </summary>
        internal virtual void ResetFilter()
        {
            SelectedServerFilter = null;
        }

        /// <summary>
        /// Adds the server to both the tree and the server filter list; callers add it to m_servers
        /// themselves.
        /// </summary>
        private void AddServer(ServerObject server)
        {
            m_view.AddNode(server);
            m_view.AddToFilter(server, null);
        }

        private void InitFromSession()
        {
            // Stored messages are replaced by the session's. Only top-level entries may match
            // ServerObject.EMPTY, and the server snapshot is searched by name for each entry.
            m_objectsMessages.Clear();
            ServerObject[] objects = m_servers.ToArray();

            foreach (var entry in m_sessionProvider.Entries)
            {
                InitFromEntry(entry, objects, true);
            }
        }

        private void UpdateSession()
        {
            List<ServerObject> serverObjects = m_servers.ToList();
            // The EMPTY sentinel is added only when it has messages, so its log survives a save
            // and InitFromEntry can restore it.
            if (m_objectsMessages.ContainsKey(ServerObject.EMPTY))
            {
                serverObjects.Add(ServerObject.EMPTY);
            }
            m_sessionProvider.Entries = BuildSessionEntries(serverObjects.ToArray(), obj => BuildSessionMessages(obj));
        }

        /// <summary>
        /// Entries are matched to objects by Name, taking the first match. An unmatched entry is
        /// skipped with its whole subtree, except at top level, where an entry named like
        /// ServerObject.EMPTY restores the sentinel's messages. A matched object gets its saved
        /// state directly, without propagation to its parent, plus its messages. Two top-level
        /// entries with one name resolve to one object, and the second Add throws ArgumentException
        /// if both carry messages. Children recurse only when both sides have any.
        /// </summary>
        private void InitFromEntry(TestsSessionEntry entry, IObject[] objects, bool hasEmptyObject = false)
        {
            IObject obj = objects.Where(s => s.Name.Equals(entry.Name)).FirstOrDefault();
            if (obj == null)
            {
                if (hasEmptyObject)
                {
                    if (entry.Name.Equals(ServerObject.EMPTY.Name))
                    {
                        if (entry.SessionMessages != null)
                        {
                            m_objectsMessages.Add(ServerObject.EMPTY, BuildMessages(entry.SessionMessages));
                        }
                    }
                }
                return;
            }

            obj.State = entry.State;
            m_view.UpdateNodeState(obj);

            if (entry.SessionMessages != null)
            {
                m_objectsMessages.Add(obj, BuildMessages(entry.SessionMessages));
            }
            if (entry.Childs.NullOrEmpty() || obj.Childs.NullOrEmpty())
            {
                return;
            }

            foreach (var child in entry.Childs)
            {
                InitFromEntry(child, obj.Childs);
            }
        }

        /// <summary>
        /// Keeps the saved time, so restored messages sort among new ones by their original time.
        /// </summary>
        private List<MessageRecord> BuildMessages(TestsSessionMessage[] sessionMessages)
        {
            return sessionMessages.Select(s => new MessageRecord(s.Time, s.Message)).ToList();
        }

        /// <summary>
        /// Recurses through the tree, writing name and state per node. Messages are attached only
        /// when a callback exists and returns non-null, and Childs is set only for nodes that have
        /// children, so leaves keep their default Childs.
        /// </summary>
        internal static TestsSessionEntry[] BuildSessionEntries(IObject[] objects, Func<IObject, TestsSessionMessage[]> getSessionMessages)
        {
            List<TestsSessionEntry> entries = new List<TestsSessionEntry>();

            foreach (var item in objects)
            {
                TestsSessionEntry entry = new TestsSessionEntry {Name = item.Name, State = item.State};
                TestsSessionMessage[] sessionMessages = getSessionMessages != null ? getSessionMessages(item) : null;
                if (sessionMessages != null)
                {
                    entry.SessionMessages = sessionMessages;
                }
                if (!item.Childs.NullOrEmpty())
                {
                    entry.Childs = BuildSessionEntries(item.Childs, getSessionMessages);
                }

                entries.Add(entry);
            }

            return entries.ToArray();
        }

        /// <summary>
        /// Returns null rather than an empty array when the object has no stored messages, which
        /// leaves the entry's SessionMessages unset.
        /// </summary>
        private TestsSessionMessage[] BuildSessionMessages(IObject obj)
        {
            if (!m_objectsMessages.ContainsKey(obj))
            {
                return null;
            }

            return m_objectsMessages[obj].Select(o => new TestsSessionMessage {Time = o.Time, Message = o.Message}).ToArray();
        }

        /// <summary>
        /// Returns the deepest filter that is set: the test filter is checked first, then class,
        /// database and server.
        /// </summary>
        private IObject GetLowestFilterObject()
        {
            if (SelectedTestFilter != null)
            {
                return SelectedTestFilter;
            }
            if (SelectedClassFilter != null)
            {
                return SelectedClassFilter;
            }
            if (SelectedDatabaseFilter != null)
            {
                return SelectedDatabaseFilter;
            }
            if (SelectedServerFilter != null)
            {
                return SelectedServerFilter;
            }
            return null;
        }

        /// <summary>
        /// Indents by depth: 0 for servers (the stubs included), 3 for databases, 6 for classes, 9
        /// for tests, and 0 for any other type. Example: a database message "done" becomes three
        /// spaces followed by "done".
        /// </summary>
        private static string EvalIndentedMessage(IObject obj, string message)
        {
            int indent = 0;
            if (obj is ServerObject)
            {
                indent = 0;
            }
            else if (obj is DatabaseObject)
            {
                indent = 3;
            }
            else if (obj is TestClassObject)
            {
                indent = 6;
            }
            else if (obj is TestObject)
            {
                indent = 9;
            }
            return new string(' ', indent) + message;
        }

        /// <summary>
        /// The pane is rebuilt rather than appended to. Messages for the chosen scope are sorted by
        /// time, and lines containing ", passed" are left out, although HandleMessage shows them
        /// live. OrderBy is stable, so messages with equal times keep their tree order.
        /// </summary>
        private void UpdateMessages(IObject obj)
        {
            m_view.ClearLog();

            var messages = EvaluateObjectMessages(obj);
            StringBuilder stringBuilder = new StringBuilder();

            foreach (var item in messages.OrderBy(m => m.Time))
            {
                if (!item.Message.Contains(", passed"))
                {
                    stringBuilder.AppendLine(item.Message);
                }
            }
            m_view.SetLog(stringBuilder.ToString());
        }

        /// <summary>
        /// A null object collects from every visible server plus the general log. With no current
        /// object, the whole tree under the object's root is used; otherwise only the object's
        /// subtree. SetCurrentObject assigns m_currentObject first, so a non-null object passed
        /// from there always takes the last branch.
        /// </summary>
        private List<MessageRecord> EvaluateObjectMessages(IObject obj)
        {
            IEnumerable<IObject> rootObjects;

            if (obj == null)
            {
                List<IObject> activeNodes = GetActiveNodes().ToList();
                activeNodes.Add(m_generalLogObject);
                rootObjects = activeNodes;
            }
            else if (m_currentObject == null)
            {
                rootObjects = new[] {BaseObject.FindRoot(obj)};
            }
            else
            {
                rootObjects = new[] {obj};
            }

            return GetObjectsMessages(rootObjects);
        }

        /// <summary>
        /// Depth first: a node's own messages come first, then those of each visible child,
        /// recursively; hidden branches contribute nothing.
        /// </summary>
        private List<MessageRecord> GetObjectsMessages(IEnumerable<IObject> rootObjects)
        {
            List<MessageRecord> messages = new List<MessageRecord>();

            foreach (var rootObject in rootObjects)
            {
                if (m_objectsMessages.ContainsKey(rootObject))
                {
                    messages.AddRange(m_objectsMessages[rootObject]);
                }
                if (rootObject.Childs == null || rootObject.Childs.Length == 0)
                {
                    continue;
                }


                foreach (IObject child in rootObject.Childs)
                {
                    if (IsVisible(child))
                    {
                        messages.AddRange(GetObjectsMessages(new[] { child }));
                    }
                }
            }

            return messages;
        }

        /// <summary>
        /// Without a parent this returns the visible servers; with one, only that parent. Callers
        /// here pass no argument.
        /// </summary>
        private IEnumerable<IObject> GetActiveNodes(IObject parent = null)
        {
            List<IObject> actives = new List<IObject>();
            if (parent == null)
            {
                actives.AddRange(m_servers.Where(IsVisible));
            }
            else
            {
                actives.Add(parent);
            }
            return actives;
        }

        /// <summary>
        /// Walks up through Parent until it reaches a database. A server yields null, and any other
        /// type throws NotImplementedException.
        /// </summary>
        private DatabaseObject GetOwnerDatabase(IObject obj)
        {
            switch (obj.ObjectType)
            {
                case ObjectType.Server:
                    return null;
                case ObjectType.Database:
                    return (DatabaseObject)obj;
                case ObjectType.TestClass:
                case ObjectType.Test:
                    return GetOwnerDatabase(obj.Parent);
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// Mirrors AddDatabase for a provider callback. An already present database is ignored
        /// without telling the user, and the layout is saved with the provider given to Init.
        /// </summary>
        private void HandleDatabaseAdded(ServerObject server, DatabaseObject newdatabase)
        {
            ServerObject matching = GetMatchingServerObject(server);
            if (matching == null)
            {
                LogHelper.LogWarning("Matching server not found for : " + server.Name);
                matching = server;
                AddServer(matching);
                m_servers.Add(matching);
            }
            else
            {
                if (matching.Databases.Contains(newdatabase))
                {
                    return; // handle multiple event
                }
            }

            matching.AddDatabase(newdatabase);
            m_view.AddNode(newdatabase);
            SaveOptions(m_optionsProvider);
            m_view.SelectNode(newdatabase);
        }

        /// <summary>
        /// The class is attached to the tree's own database; an unknown database only logs a
        /// warning.
        /// </summary>
        private void HandleClassAdded(DatabaseObject database, TestClassObject newTestClass)
        {
            DatabaseObject matching = GetMatchingDatabaseObject(database);
            if (matching == null)
            {
                LogHelper.LogWarning("Matching database not found for : " + database.Name);
                return;
            }

            matching.AddTestClass(newTestClass);
            m_view.AddNode(newTestClass);
        }

        /// <summary>
        /// An unknown class is ignored without a warning.
        /// </summary>
        private void HandleTestAdded(TestClassObject testClass, TestObject newTest)
        {
            TestClassObject matching = GetMatchingClassObject(testClass);
            if (matching == null)
            {
                return;
            }

            matching.AddTest(newTest);
            m_view.AddNode(newTest);
        }

        /// <summary>
        /// The tree's database gets a class collection with the renamed object in place of the old
        /// one, assigned back through the TestClasses setter. The view node is located by the
        /// incoming old object.
        /// </summary>
        private void HandleClassRenamed(TestClassObject testClass, TestClassObject newTestClass)
        {
            TestClassObject matching = GetMatchingClassObject(testClass);
            if (matching == null)
            {
                LogHelper.LogWarning("Matching test class not found for : " + testClass.Name);
                return;
            }

            DatabaseObject database = matching.Database;
            database.TestClasses = database.TestClasses.Replace(matching, newTestClass);
            m_view.RenameNode(testClass, newTestClass);
        }

        /// <summary>
        /// Same as class renaming, one level down; here the view node is located by the tree's own
        /// test.
        /// </summary>
        private void HandleTestRenamed(TestObject test, TestObject newTest)
        {
            TestObject matching = GetMatchingTestObject(test);
            if (matching == null)
            {
                LogHelper.LogWarning("Matching test not found for : " + test.Name);
                return;
            }

            TestClassObject testClass = matching.TestClass;
            testClass.Tests = testClass.Tests.Replace(matching, newTest);
            m_view.RenameNode(matching, newTest);
        }

        /// <summary>
        /// The log is cleared and the node removed only when the server reports that it removed the
        /// database; a false result leaves both untouched.
        /// </summary>
        private void HandleDatabaseRemoved(DatabaseObject databaseObject)
        {
            DatabaseObject matching = GetMatchingDatabaseObject(databaseObject);
            if (matching == null)
            {
                return;
            }

            if (!matching.Server.RemoveDatabase(matching))
            {
                return;
            }

            ClearObjectLog(matching);
            m_view.RemoveNode(matching);
        }

        /// <summary>
        /// Same rule for classes; the log is cleared through the incoming object rather than the
        /// tree's copy.
        /// </summary>
        private void HandleClassDeleted(TestClassObject testClassObj)
        {
            TestClassObject matching = GetMatchingClassObject(testClassObj);
            if (matching == null)
            {
                return;
            }

            if (!matching.Database.RemoveTestClass(matching))
            {
                return;
            }

            ClearObjectLog(testClassObj);
            m_view.RemoveNode(matching);
        }

        /// <summary>
        /// Same rule for tests, again clearing the log through the incoming object.
        /// </summary>
        private void HandleTestDeleted(TestObject testObj)
        {
            TestObject matching = GetMatchingTestObject(testObj);
            if (matching == null)
            {
                return;
            }

            if (!matching.TestClass.RemoveTest(matching))
            {
                return;
            }

            ClearObjectLog(testObj);
            m_view.RemoveNode(matching);
        }

        /// <summary>
        /// Resolves an outside object to the tree's own instance. Each level resolves its parent
        /// first, so a match needs the whole chain. For a test that means the equal server in
        /// m_servers, then the equal database on it, then the equal class in that database, and
        /// finally the equal test. A miss at any level gives null.
        /// </summary>
        private IObject GetMatchingObject(IObject obj)
        {
            switch (obj.ObjectType)
            {
                case ObjectType.Server:
                    return GetMatchingServerObject((ServerObject)obj);
                case ObjectType.Database:
                    return GetMatchingDatabaseObject((DatabaseObject)obj);
                case ObjectType.TestClass:
                    return GetMatchingClassObject((TestClassObject)obj);
                case ObjectType.Test:
                    return GetMatchingTestObject((TestObject)obj);
            }
            throw new NotImplementedException();
        }

        private ServerObject GetMatchingServerObject(ServerObject serverObject)
        {
            return m_servers.Where(s => s.Equals(serverObject)).FirstOrDefault();
        }

        private DatabaseObject GetMatchingDatabaseObject(DatabaseObject databaseObject)
        {
            ServerObject matchingServer = GetMatchingServerObject(databaseObject.Server);
            if (matchingServer == null)
            {
                return null;
            }
            return matchingServer.Databases.Where(d => d.Equals(databaseObject)).FirstOrDefault();
        }

        private TestClassObject GetMatchingClassObject(TestClassObject classObject)
        {
            DatabaseObject matchingDatabase = GetMatchingDatabaseObject(classObject.Database);
            if (matchingDatabase == null)
            {
                return null;
            }
            return matchingDatabase.TestClasses.Where(cl => cl.Equals(classObject)).FirstOrDefault();
        }

        private TestObject GetMatchingTestObject(TestObject testObj)
        {
            TestClassObject matchingClass = GetMatchingClassObject(testObj.TestClass);
            if (matchingClass == null)
            {
                return null;
            }
            return matchingClass.Tests.Where(cl => cl.Equals(testObj)).FirstOrDefault();
        }

        private void ClearObjectLog(IObject obj)
        {
            // Clears descendants first, then the object itself, so the whole subtree's messages
            // go.
            if (obj.Childs.Any())
            {
                foreach (var child in obj.Childs)
                {
                    ClearObjectLog(child);
                }
            }

            if (m_objectsMessages.ContainsKey(obj))
            {
                m_objectsMessages.Remove(obj);
            }
        }

        /// <summary>
        /// Databases, classes and tests each go through their own removal handler. Anything else,
        /// servers included, throws NotImplementedException; servers are removed through
        /// RemoveServer instead.
        /// </summary>
        private void RemoveObject(IObject obj)
        {
            if (obj is DatabaseObject)
            {
                HandleDatabaseRemoved((DatabaseObject)obj);
            }
            else if (obj is TestClassObject)
            {
                HandleClassDeleted((TestClassObject)obj);
            }
            else if (obj is TestObject)
            {
                HandleTestDeleted((TestObject)obj);
            }
            else
            {
                throw new NotImplementedException();
            }

        }

        /// <summary>
        /// Removes every descendant bottom-up, each child after its own children; the object itself
        /// stays.
        /// </summary>
        private void RemoveChilds(IObject obj)
        {
            foreach (var child in obj.Childs)
            {
                if (child.Childs.Length > 0)
                {
                    RemoveChilds(child);
                }
                RemoveObject(child);
            }
        }

        /// <summary>
        /// Dispatch is on the parent's type. A server parent requires a database, since the cast
        /// throws otherwise. A test under a database parent is routed to its own class; if that
        /// class is null, a warning is logged and control falls through to the final throw, because
        /// the parent is not a class. Any other pairing throws NotImplementedException, and a null
        /// new object is ignored.
        /// </summary>
        private void AddObject(IObject parent, IObject newObj)
        {
            if (newObj == null)
            {
                return;
            }

            // the object has been added
            if (parent is ServerObject)
            {
                HandleDatabaseAdded(parent as ServerObject, (DatabaseObject)newObj);
                return;
            }

            if (parent is DatabaseObject)
            {
                if (newObj is TestClassObject)
                {
                    HandleClassAdded((DatabaseObject) parent, (TestClassObject) newObj);
                    return;
                }
                if (newObj is TestObject)
                {
                    TestObject test = (TestObject) newObj;
                    if (test.TestClass != null)
                    {
                        HandleTestAdded(test.TestClass, test);
                        return;
                    }
                    LogHelper.LogWarning("Test class for the added test is null");
                }
            }

            if (parent is TestClassObject && newObj is TestObject)
            {
                HandleTestAdded((TestClassObject) parent, (TestObject) newObj);
                return;
            }

            throw new NotImplementedException();
        }

        public void AddChild(IObject obj, IObject child)
        {
            AddObject(obj, child);
        }

        /// <summary>
        /// Used by Refresh to re-add the provider's fresh children one by one.
        /// </summary>
        private void AddChilds(IObject obj, IObject[] childs)
        {
            foreach (var child in childs)
            {
                AddObject(obj, child);
            }
        }

        /// <summary>
        /// One log line. A new message is stamped with DateTime.Now, while a message restored from
        /// the session keeps its saved time; UpdateMessages sorts on Time.
        /// </summary>
        private class MessageRecord
        {
            public DateTime Time { get; private set; }
            public string Message { get; private set; }

            public MessageRecord(string message)
                : this(DateTime.Now, message)
            {
            }

            public MessageRecord(DateTime time, string message)
            {
                Time = time;
                Message = message;
            }
        }

        #endregion
    }
}
