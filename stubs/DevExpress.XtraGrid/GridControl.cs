// Stand-in for the DevExpress grid control (XtraGrid, not served by NuGet): a DataGridView that shows its main view's columns over its data source
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class GridLevelNode
    {
        public string RelationName { get; set; }
        public BaseView LevelTemplate { get; set; }
        public GridLevelNodeCollection Nodes { get; } = new GridLevelNodeCollection();
    }

    public class GridLevelNodeCollection : Collection<GridLevelNode>
    {
        public void AddRange(GridLevelNode[] nodes) { foreach (var n in nodes) Add(n); }
    }

    public class GridLevelTree
    {
        public GridLevelNodeCollection Nodes { get; } = new GridLevelNodeCollection();
    }

    public class ViewRepositoryCollection : Collection<BaseView>
    {
        public void AddRange(BaseView[] views) { foreach (var v in views) Add(v); }
    }

    public class GridControl : DataGridView, ISupportInitialize
    {
        public const int InvalidRowHandle = -2147483648;
        public const int AutoFilterRowHandle = -2147483646;
        public const int NewItemRowHandle = -2147483647;

        public bool UseDisabledStatePainter { get; set; } = true;
        public object MenuManager { get; set; }
        private BaseView m_mainView;
        private object m_dataSource;
        private InfoCollection m_availableViews;

        public ControlNavigator EmbeddedNavigator { get; } = new ControlNavigator();
        /// <summary>Raised when a detail view clone is made: the stand-in grid shows no detail views.</summary>
        public event ViewOperationEventHandler ViewRegistered;

        public GridControl()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            BackgroundColor = System.Drawing.SystemColors.Window;
        }

        /// <summary>
        /// A grid that is not on screen yet does not report resizes: Mono scales a form's controls to its own font metrics
        /// while the designer code runs, which Windows at the designed size does not, and the owners' resize handlers
        /// expect their views to exist.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (IsHandleCreated)
                base.OnResize(e);
        }

        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();
        /// <summary>The views this grid shows: its main view and those of its view collection.</summary>
        public System.Collections.Generic.IList<BaseView> Views => System.Linq.Enumerable.ToList(System.Linq.Enumerable.Distinct(System.Linq.Enumerable.Where(System.Linq.Enumerable.Prepend(ViewCollection, MainView), v => v != null)));
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public GridLevelTree LevelTree { get; } = new GridLevelTree();
        public DevExpress.Utils.ToolTipController ToolTipController { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = DevExpress.LookAndFeel.UserLookAndFeel.Default;
        public bool UseEmbeddedNavigator { get; set; }

        /// <summary>The view at a point of the control: the main view (the stand-in shows no detail views).</summary>
        public BaseView GetViewAt(System.Drawing.Point point) => ClientRectangle.Contains(point) ? MainView : null;

        public BaseView MainView
        {
            get => m_mainView;
            set
            {
                m_mainView = value;
                if (value != null && value.GridControl != this)
                    value.GridControl = this;
            }
        }

        public BaseView FocusedView => m_mainView;

        public InfoCollection AvailableViews
        {
            get
            {
                if (m_availableViews == null)
                {
                    m_availableViews = new InfoCollection();
                    RegisterAvailableViewsCore(m_availableViews);
                }
                return m_availableViews;
            }
        }

        protected virtual void RegisterAvailableViewsCore(InfoCollection collection)
        {
            collection.Add(new GridInfoRegistrator());
        }

        protected virtual BaseView CreateDefaultView() => CreateView("GridView");

        public BaseView CreateView(string name) => AvailableViews[name]?.CreateView(this);

        private void EnsureMainView()
        {
            if (m_mainView == null)
                MainView = CreateDefaultView();
        }

        public new object DataSource
        {
            get => m_dataSource;
            set
            {
                m_dataSource = value is DBNull ? null : value;
                EnsureMainView();
                (m_mainView as ColumnView)?.Bind();
                (m_mainView as ColumnView)?.RaiseDataSourceChanged();
            }
        }

        public void BeginInit() { }
        public void EndInit() { (m_mainView as ColumnView)?.Bind(); }
        public void ForceInitialize() { EnsureMainView(); (m_mainView as ColumnView)?.Bind(); }
        public void RefreshDataSource() { (m_mainView as ColumnView)?.Bind(); }
        public void BeginUpdate() { SuspendLayout(); }
        public void EndUpdate() { ResumeLayout(); }

        /// <summary>Handlers get DevExpress mouse arguments; the grid's own handling of the press is not held back when one marks it handled.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e as DevExpress.Utils.DXMouseEventArgs ?? new DevExpress.Utils.DXMouseEventArgs(e));
        }

        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
        }
    }
}
