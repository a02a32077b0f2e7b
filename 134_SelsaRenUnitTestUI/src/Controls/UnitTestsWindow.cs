using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Interfaces.Settings;
using SelsaRen.UnitTest.Objects;
using SelsaRen.UnitTest.UI.Controls.Presenters;
using SelsaRen.UnitTest.UI.Interfaces;
using SelsaRen.UnitTest.UI.Mtms;
using SelsaRen.UnitTest.Utility.Options;

namespace SelsaRen.UnitTest.UI.Controls
{
    /// <summary>
    /// The Unit Test Explorer: the servers, databases, test classes and tests in a tree under four filters, the run progress
    /// and the log of the selected object; its presenter does the work
    /// </summary>
    public class UnitTestsWindow : UserControl, IUnitTestsView
    {
        /// <summary>
        /// The look the window takes after SSMS's colour theme
        /// </summary>
        public static string SkinName { get; set; }

        private IUnitTestsPresenter m_presenter;
        private IOptionsProvider m_optionsProvider;
        private bool m_updatingFilter;

        private readonly List<IObject> m_objects = new List<IObject>();
        private readonly Dictionary<IObject, TreeNode> m_nodes = new Dictionary<IObject, TreeNode>();

        private readonly ComboBox m_cmbServer = NewFilter();
        private readonly ComboBox m_cmbDatabase = NewFilter();
        private readonly ComboBox m_cmbClass = NewFilter();
        private readonly ComboBox m_cmbTest = NewFilter();
        private readonly TreeView m_tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private readonly TextBox m_txtLog = new TextBox { Dock = DockStyle.Bottom, Height = 120, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        private readonly ProgressBar m_progress = new ProgressBar { Dock = DockStyle.Bottom, Height = 16 };
        private readonly Label m_lblProgress = new Label { Dock = DockStyle.Bottom, Height = 18 };
        private readonly ToolStrip m_toolbar = new ToolStrip { Dock = DockStyle.Top };
        private readonly ToolStripButton m_btnRun;

        public event Action UnitTestWindowSizeChange;

        public UnitTestsWindow()
        {
            m_btnRun = AddButton("Run", () => m_presenter.RunTests(m_presenter.GetCurrentObject()));
            AddButton("Stop", () => m_presenter.Cancel());
            AddButton("Refresh", () => m_presenter.Refresh(m_presenter.GetCurrentObject()));
            AddButton("Add database", () => m_presenter.AddDatabase(m_optionsProvider));
            AddButton("New test class", NewTestClass);
            AddButton("New test", NewTest);

            m_cmbServer.SelectedIndexChanged += (sender, e) => SetFilter(m_cmbServer, o => m_presenter.SetFilter((ServerObject)o));
            m_cmbDatabase.SelectedIndexChanged += (sender, e) => SetFilter(m_cmbDatabase, o => m_presenter.SetFilter((DatabaseObject)o));
            m_cmbClass.SelectedIndexChanged += (sender, e) => SetFilter(m_cmbClass, o => m_presenter.SetFilter((TestClassObject)o));
            m_cmbTest.SelectedIndexChanged += (sender, e) => SetFilter(m_cmbTest, o => m_presenter.SetFilter((TestObject)o));
            m_tree.AfterSelect += (sender, e) => m_presenter.SetCurrentObject(e.Node == null ? null : (IObject)e.Node.Tag);

            Controls.Add(m_tree);
            Controls.Add(m_cmbTest);
            Controls.Add(m_cmbClass);
            Controls.Add(m_cmbDatabase);
            Controls.Add(m_cmbServer);
            Controls.Add(m_toolbar);
            Controls.Add(m_lblProgress);
            Controls.Add(m_progress);
            Controls.Add(m_txtLog);
            Size = new Size(400, 600);
        }

        /// <summary>
        /// The window's presenter, as the tests manager the host's commands use
        /// </summary>
        public IUITestsManager UITestsManager
        {
            get { return m_presenter; }
        }

        /// <summary>
        /// The window's presenter, as the listener of the objects' states
        /// </summary>
        public IStateListener Listener
        {
            get { return m_presenter; }
        }

        public void Bind(ICommandsProvider commandsProvider, IOptionsProvider optionsProvider, DatabaseTestsManager databaseTestsManager)
        {
            m_optionsProvider = optionsProvider;
            m_presenter = new UnitTestsPresenter(this, commandsProvider, new UnitTestsSessionProvider());
        }

        /// <summary>
        /// Fills the window from the saved layout and the connected servers on the window's thread, then calls back
        /// </summary>
        public void InitAsync(List<ServerObject> servers, Action initialized)
        {
            Action init = () =>
            {
                m_presenter.Init(m_optionsProvider, servers);
                if (initialized != null)
                    initialized();
            };
            if (IsHandleCreated)
                BeginInvoke(init);
            else
                init();
        }

        public void SetThreshold(int threshold)
        {
            m_presenter.Threshold = threshold;
        }

        public void NewTest()
        {
            m_presenter.NewTest(m_presenter.GetCurrentObject());
        }

        public void AddNewDatabase(ServerObject server, DatabaseObject database)
        {
            m_presenter.HandleObjectAdded(server, database);
        }

        public void RefreshDatabase(DatabaseObject database)
        {
            m_presenter.Refresh(database);
        }

        public void SetBusy(bool busy)
        {
            OnUI(() =>
            {
                m_toolbar.Enabled = !busy;
                Cursor = busy ? Cursors.WaitCursor : Cursors.Default;
            });
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (UnitTestWindowSizeChange != null)
                UnitTestWindowSizeChange();
        }

        #region IUnitTestsView

        public void ClearView()
        {
            OnUI(() =>
            {
                m_objects.Clear();
                m_nodes.Clear();
                m_tree.Nodes.Clear();
                ClearFilter(m_cmbServer);
                ClearFilter(m_cmbDatabase);
                ClearFilter(m_cmbClass);
                ClearFilter(m_cmbTest);
                m_txtLog.Clear();
            });
        }

        public void SetStopping()
        {
            OnUI(() => m_lblProgress.Text = "Stopping...");
        }

        /// <summary>
        /// The run has ended (finished or stopped)
        /// </summary>
        public void Stopped()
        {
            OnUI(() =>
            {
                if (m_lblProgress.Text == "Stopping...")
                    m_lblProgress.Text = "Stopped";
            });
        }

        /// <summary>
        /// The window is hidden: its session is kept
        /// </summary>
        public void OnHide()
        {
            if (m_presenter != null)
                m_presenter.SaveState();
        }

        public void ResetProgress(string mainObjectName, int total, ObjectType type)
        {
            OnUI(() =>
            {
                m_progress.Maximum = Math.Max(total, 1);
                m_progress.Value = 0;
                m_lblProgress.Text = string.Format("Running {0} ({1} test(s))", mainObjectName, total);
            });
        }

        public void HandleProgressChanged(IObject obj)
        {
            OnUI(() =>
            {
                if (obj.ObjectType == ObjectType.Test && (obj.State == State.Success || obj.State == State.Failure) && m_progress.Value < m_progress.Maximum)
                    m_progress.Value++;
            });
        }

        public void SetUnitTestOperationsAllowed(bool unitTestOperationsAllowed)
        {
            OnUI(() => m_btnRun.Enabled = unitTestOperationsAllowed);
        }

        public void AddNode(IObject obj)
        {
            OnUI(() =>
            {
                if (!m_objects.Contains(obj))
                    m_objects.Add(obj);
                ShowNode(obj);
            });
        }

        public void SelectNode(IObject obj)
        {
            OnUI(() =>
            {
                TreeNode node;
                if (obj != null && m_nodes.TryGetValue(obj, out node))
                    m_tree.SelectedNode = node;
            });
        }

        public void HideAllExceptNode(IObject visibleParent, IObject obj)
        {
            OnUI(() =>
            {
                m_nodes.Clear();
                m_tree.Nodes.Clear();
                foreach (IObject o in m_objects)
                    ShowNode(o);
                SelectNode(obj ?? visibleParent);
            });
        }

        public void RenameNode(IObject oldObj, IObject newObj)
        {
            OnUI(() =>
            {
                int index = m_objects.IndexOf(oldObj);
                if (index >= 0)
                    m_objects[index] = newObj;
                TreeNode node;
                if (m_nodes.TryGetValue(oldObj, out node))
                {
                    m_nodes.Remove(oldObj);
                    m_nodes[newObj] = node;
                    node.Tag = newObj;
                    node.Text = newObj.Name;
                }
            });
        }

        public void RemoveNode(IObject obj)
        {
            OnUI(() =>
            {
                m_objects.RemoveAll(o => o.Equals(obj) || BaseObject.IsNodeAncestor(obj, o));
                foreach (IObject o in m_nodes.Keys.Where(o => o.Equals(obj) || BaseObject.IsNodeAncestor(obj, o)).ToList())
                {
                    m_nodes[o].Remove();
                    m_nodes.Remove(o);
                }
            });
        }

        public void UpdateNodeState(IObject obj)
        {
            OnUI(() =>
            {
                TreeNode node;
                if (!m_nodes.TryGetValue(obj, out node))
                    return;
                switch (obj.State)
                {
                    case State.Success: node.ForeColor = Color.Green; break;
                    case State.Failure: node.ForeColor = Color.Red; break;
                    case State.Running:
                    case State.Waiting: node.ForeColor = Color.Blue; break;
                    default: node.ForeColor = m_tree.ForeColor; break;
                }
            });
        }

        public void AddToFilter(ServerObject obj, string caption = null) { AddFilterItem(m_cmbServer, obj, caption); }
        public void AddToFilter(DatabaseObject obj, string caption = null) { AddFilterItem(m_cmbDatabase, obj, caption); }
        public void AddToFilter(TestClassObject obj, string caption = null) { AddFilterItem(m_cmbClass, obj, caption); }
        public void AddToFilter(TestObject obj, string caption = null) { AddFilterItem(m_cmbTest, obj, caption); }

        public void ShowFilter(ServerObject serverObject) { ShowFilterItem(m_cmbServer, serverObject); }
        public void ShowFilter(DatabaseObject databaseObject) { ShowFilterItem(m_cmbDatabase, databaseObject); }
        public void ShowFilter(TestClassObject testClassObject) { ShowFilterItem(m_cmbClass, testClassObject); }
        public void ShowFilter(TestObject testObject) { ShowFilterItem(m_cmbTest, testObject); }

        public void ResetFilter()
        {
            ShowFilterItem(m_cmbServer, null);
            ShowFilterItem(m_cmbDatabase, null);
            ShowFilterItem(m_cmbClass, null);
            ShowFilterItem(m_cmbTest, null);
        }

        public void RemoveFromFilter(ServerObject obj)
        {
            OnUI(() =>
            {
                FilterItem item = m_cmbServer.Items.Cast<FilterItem>().FirstOrDefault(i => Equals(i.Object, obj));
                if (item != null)
                    m_cmbServer.Items.Remove(item);
            });
        }

        public void ClearDatabasesFilter() { ClearFilter(m_cmbDatabase); }
        public void ClearTestClassesFilter() { ClearFilter(m_cmbClass); }
        public void ClearTestsFilter() { ClearFilter(m_cmbTest); }

        public void ClearLog()
        {
            OnUI(() => m_txtLog.Clear());
        }

        public void AppendLog(string message)
        {
            OnUI(() => m_txtLog.AppendText(message + Environment.NewLine));
        }

        public void SetLog(string log)
        {
            OnUI(() => m_txtLog.Text = log);
        }

        public bool ConfirmDelete(IWin32Window owner, string objectName)
        {
            return MetroMessagesUnitTest.Question(owner, string.Format("Delete '{0}'?", objectName), MessageBoxButtons.YesNo) == DialogResult.Yes;
        }

        public bool ConfirmDeleteNotEmptyClass(IWin32Window owner, TestClassObject testClass)
        {
            return MetroMessagesUnitTest.Question(owner, string.Format("The test class '{0}' holds tests. Delete it with its tests?", testClass.Name), MessageBoxButtons.YesNo) == DialogResult.Yes;
        }

        public void ShowMessage(string message)
        {
            MetroMessagesUnitTest.Info(this, message);
        }

        #endregion

        private static ComboBox NewFilter()
        {
            return new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
        }

        private ToolStripButton AddButton(string text, Action action)
        {
            var button = new ToolStripButton(text);
            button.Click += (sender, e) => { if (m_presenter != null) action(); };
            m_toolbar.Items.Add(button);
            return button;
        }

        private void NewTestClass()
        {
            IObject current = m_presenter.GetCurrentObject();
            while (current != null && current.ObjectType != ObjectType.Database)
                current = current.Parent;
            if (current == null)
                MetroMessage.Warning(this, "Select a database");
            else
                m_presenter.NewTestClass((DatabaseObject)current);
        }

        /// <summary>
        /// Shows the object, under its parent's node, with the objects it holds
        /// </summary>
        private void ShowNode(IObject obj)
        {
            if (!m_presenter.IsVisible(obj))
                return;

            if (!m_nodes.ContainsKey(obj))
            {
                var node = new TreeNode(obj.Name) { Tag = obj };
                TreeNode parent;
                if (obj.Parent != null && m_nodes.TryGetValue(obj.Parent, out parent))
                    parent.Nodes.Add(node);
                else
                    m_tree.Nodes.Add(node);
                m_nodes[obj] = node;
                UpdateNodeState(obj);
            }
            foreach (IObject child in obj.Childs)
                ShowNode(child);
        }

        private void AddFilterItem(ComboBox combo, IObject obj, string caption)
        {
            OnUI(() => combo.Items.Add(new FilterItem(obj, caption ?? obj.Name)));
        }

        private void ShowFilterItem(ComboBox combo, IObject obj)
        {
            OnUI(() =>
            {
                m_updatingFilter = true;
                try
                {
                    combo.SelectedItem = combo.Items.Cast<FilterItem>().FirstOrDefault(i => Equals(i.Object, obj));
                }
                finally
                {
                    m_updatingFilter = false;
                }
            });
        }

        private void ClearFilter(ComboBox combo)
        {
            OnUI(() =>
            {
                m_updatingFilter = true;
                try
                {
                    combo.Items.Clear();
                }
                finally
                {
                    m_updatingFilter = false;
                }
            });
        }

        private void SetFilter(ComboBox combo, Action<IObject> setFilter)
        {
            var item = combo.SelectedItem as FilterItem;
            if (m_updatingFilter || item == null || m_presenter == null)
                return;
            setFilter(item.Object);
        }

        private void OnUI(Action action)
        {
            if (InvokeRequired)
                Invoke(action);
            else
                action();
        }

        /// <summary>
        /// One entry of a filter: an object, or null for all
        /// </summary>
        private class FilterItem
        {
            public FilterItem(IObject obj, string caption)
            {
                Object = obj;
                Caption = caption;
            }

            public IObject Object { get; private set; }
            public string Caption { get; private set; }

            public override string ToString()
            {
                return Caption;
            }
        }
    }
}
