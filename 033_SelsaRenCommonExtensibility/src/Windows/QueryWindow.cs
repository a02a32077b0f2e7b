using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using SelsaRen.Common.Db;
using SelsaRen.Common.Extensibility.Helpers;
using SelsaRen.Common.Extensibility.Utils;
using SelsaRen.Common.MsSQL.Db;
using EnvDTE;
using Microsoft.Data.SqlClient;
using Microsoft.VisualStudio;

namespace SelsaRen.Common.Extensibility.Windows
{
    /// <summary>
    /// The Query window class represents window that shows query 
    /// contains in it.
    /// <para>It derives from Window, therefore it represents one of 
    /// the windows that Extensibility enables accessibility to.</para>
    /// </summary>
    public class QueryWindow : Window
    {
        #region Variables

        /// <summary>
        /// Static variable used to ensure that 
        /// QueryExecutionEvents added only once to the query window.
        /// Bool value indicates whether the events are attached to the document.
        /// </summary>
        protected static readonly Dictionary<string, bool> s_queryEditorAttachedToExec = new Dictionary<string, bool>();

        /// <summary>
        /// The connection to the database of the current session.
        /// </summary>
        MsSQLConnection m_database;

        /// <summary>
        /// The weight of the tab label font.
        /// </summary>
        System.Windows.FontWeight m_tabLabelFont;

        /// <summary>
        /// The active text view of the editor.
        /// </summary>
        protected Microsoft.VisualStudio.TextManager.Interop.IVsTextView m_activeView;

        /// <summary>
        /// Gets the message shown when the server is not supported.
        /// </summary>
        public string UnsupportedServerMessage { get; private set; } = string.Empty;

        #region IDE Variables
        /// <summary>
        /// The last mouse position relative to the window.
        /// </summary>
        private System.Windows.Forms.MouseEventArgs m_lastMousePos;
        /// <summary>
        /// The selected text highlight color.
        /// </summary>
        private System.Drawing.Color m_selectionColor;
        /// <summary>
        /// The color of the query window tab.
        /// </summary>
        private System.Nullable<System.Windows.Media.Color> m_tabColor;
        /// <summary>
        /// The color of the query window tab label.
        /// </summary>
        private System.Nullable<System.Windows.Media.Color> m_tabLabelColor;
        /// <summary>
        /// The status bar panel that shows the database name.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel m_dbNamePanel;
        /// <summary>
        /// The timer that dismisses the IntelliSense quick info.
        /// </summary>
        private System.Windows.Forms.Timer m_dismissIntelliSenseTimer;

        /// <summary>
        /// The editor window related to the query window.
        /// </summary>
        internal EditorWindow m_editorWindow;
        /// <summary>
        /// Indicates whether a new connection was created for the script.
        /// </summary>
        private bool m_newConnectionCreated;
        /// <summary>
        /// Indicates whether the tooltips are disabled.
        /// </summary>
        private bool m_tooltipsDisabled;

        /// <summary>
        /// The SQL script editor control.
        /// </summary>
        protected object m_ssmsScriptEditorControl;

        /// <summary>
        /// The status bar of the query window.
        /// </summary>
        protected System.Windows.Forms.StatusStrip m_statusBar;

        /// <summary>
        /// The current session.
        /// </summary>
        protected EFCurrentSession m_session;

        /// <summary>
        /// The tabbed editor pane of the SQL editor.
        /// </summary>
        protected SqlEditorTabbedEditorPane m_sqlEditorTabbedEditorPane;
        /// <summary>
        /// The assembly of the SQL editor.
        /// </summary>
        protected Assembly m_sqlEditorAssembly;

        /// <summary>
        /// The results tab control of the script editor.
        /// </summary>
        protected DisplaySqlResultsTabControl m_vsScriptEditorControl;

        /// <summary>
        /// The markers shown in the editor.
        /// </summary>
        protected ObservableCollection<Marker> m_markers = new ObservableCollection<Marker>();

        /// <summary>
        /// The borders of the query window tabs.
        /// </summary>
        protected List<System.Windows.Controls.Border> m_tabBorders = new List<System.Windows.Controls.Border>();

        /// <summary>
        /// The labels of the query window tabs.
        /// </summary>
        protected List<System.Windows.Controls.ContentControl> m_tabLabels = new List<System.Windows.Controls.ContentControl>();
        #endregion IDE Variables
        #endregion Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryWindow"/> class.
        /// </summary>
        /// <param name="wrapper">The wrapper.</param>
        /// <param name="package">The service provider of the package.</param>
        /// <param name="dte">The IDE automation object.</param>
        /// <param name="win">The IDE window.</param>
        /// <param name="sqlScriptEditorControl">The SQL script editor control.</param>
        public QueryWindow(Wrapper wrapper, ILocalServiceProvider package, DTE dte, EnvDTE.Window win, object sqlScriptEditorControl)
        {
            m_wrapper = wrapper;
            m_dte = dte;
            m_window = win;
            m_handle = m_window.HWnd;
            m_serviceProvider = package;
            m_ssmsScriptEditorControl = sqlScriptEditorControl;
            m_activeView = null;

            Microsoft.VisualStudio.TextManager.Interop.IVsTextManager textManager = package.GetServiceLocal(typeof(Microsoft.VisualStudio.TextManager.Interop.VsTextManagerClass)) as Microsoft.VisualStudio.TextManager.Interop.IVsTextManager;
            if (textManager != null)
            { textManager.GetActiveView(Convert.ToInt32(true), null, out m_activeView); }

            string documentPath = Path.Combine(m_window.Document.Path, m_window.Document.Name);
            Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame windowFrame = null;
            System.IServiceProvider systemServiceProvider = m_serviceProvider.GetSystemServiceProvider();

            if (m_wrapper.IDE == Enums.IDE.SSMS)
            {
                // The IDE version number minus 2000 gives the shell assembly suffix to look for.
                // For example, version 2019 searches first for a name containing
                // "Microsoft.VisualStudio.Shell.19".
                int shellVersion = m_wrapper.Version - 2000;
                Assembly[] loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();
                Assembly shellAssembly = loadedAssemblies.FirstOrDefault(assembly => assembly.GetName().Name.Contains(string.Format("Microsoft.VisualStudio.Shell.{0}", shellVersion)));

                // look for the newest shell assembly that is loaded
                while (shellVersion > 0 && shellAssembly == null)
                {
                    shellVersion--;
                    shellAssembly = loadedAssemblies.FirstOrDefault(assembly => assembly.GetName().Name.Contains(string.Format("Microsoft.VisualStudio.Shell.{0}", shellVersion)));
                }

                if (shellAssembly != null)
                {
                    Type shellUtilities = shellAssembly.GetType("Microsoft.VisualStudio.Shell.VsShellUtilities");
                    if (shellUtilities != null)
                    {
                        MethodInfo isDocumentOpen = shellUtilities.GetMethod("IsDocumentOpen", BindingFlags.Static | BindingFlags.Public);
                        // IsDocumentOpen has out parameters. Reflection writes their values back
                        // into this array, so slot 5 holds the window frame after the call.
                        object[] arguments = new object[] { systemServiceProvider, documentPath, Guid.Empty, null, null, null };
                        if ((bool)isDocumentOpen.Invoke(null, arguments))
                        { windowFrame = (Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame)arguments[5]; }

                        MethodInfo getTextView = shellUtilities.GetMethod("GetTextView", BindingFlags.Static | BindingFlags.Public);
                        // GetTextView runs even when the document was not found open, so it may be
                        // given a null frame.
                        m_activeView = (Microsoft.VisualStudio.TextManager.Interop.IVsTextView)getTextView.Invoke(null, new object[] { windowFrame });
                    }
                }
            }

            // In the VS path this stays null, and the fallback below is given that null frame.
            m_windowFrame = windowFrame;

            // Event subscription is deferred by 200 ms rather than done inside the constructor.
            // The timer fires once, stops and disposes itself, so SubscribeToEvents runs a single
            // time per window.
            System.Windows.Forms.Timer subscribeTimer = new System.Windows.Forms.Timer();
            subscribeTimer.Interval = 200;
            subscribeTimer.Tick += new System.EventHandler((object s, System.EventArgs e) =>
            {
                subscribeTimer.Stop();
                SubscribeToEvents(-1);
                subscribeTimer.Dispose();
            });
            subscribeTimer.Start();

            // This is the fallback when neither the text manager nor the reflected shell call
            // produced a view.
            if (m_activeView == null)
            { m_activeView = Microsoft.VisualStudio.Shell.VsShellUtilities.GetTextView(m_windowFrame); }

            // The editor assembly is resolved from the location of the script editor control's own
            // type. Types can then be looked up by name from the same assembly the control came
            // from.
            m_sqlEditorAssembly = Assembly.LoadFrom(m_ssmsScriptEditorControl.GetType().Assembly.Location);

            // The status bar is a private field in SSMS and in VS before version 11. Newer VS
            // exposes it through TabbedEditorUI.StatusBar. If either lookup fails, m_statusBar is
            // null, and StatuBarColor handles that case.
            if (m_wrapper.IDE == Enums.IDE.SSMS || (m_wrapper.IDE == Enums.IDE.VS && m_wrapper.Version < 11))
            { m_statusBar = ReflectionHelper.GetField(sqlScriptEditorControl, "statusBar") as System.Windows.Forms.StatusStrip; }
            else
            { m_statusBar = ReflectionHelper.GetProperty(ReflectionHelper.GetProperty(sqlScriptEditorControl, "TabbedEditorUI"), "StatusBar") as System.Windows.Forms.StatusStrip; }

            // Tab borders and labels are collected first, so that the timer started next has
            // controls to recolor.
            QueryTextEditorHelper.UpdateTabColorData(m_tabBorders, m_tabLabels, m_window, m_wrapper, m_tabColor, m_tabLabelColor);
            QueryTextEditorHelper.SetTimerOnTabColor(m_tabBorders, m_tabLabels, m_window, m_wrapper, m_tabColor, m_tabLabelColor);

            // The results tab control only exists for VS 11 and later. In every other case
            // m_vsScriptEditorControl stays null and is passed on as null.
            if (wrapper.Version >= 11 && wrapper.IDE == Enums.IDE.VS)
            {
                // This must come before InitializeQueryExecutionEventAll, which receives
                // m_vsScriptEditorControl.
                m_sqlEditorTabbedEditorPane = new SqlEditorTabbedEditorPane(m_sqlEditorAssembly);
                m_vsScriptEditorControl = new DisplaySqlResultsTabControl(sqlScriptEditorControl, m_sqlEditorTabbedEditorPane);
            }

            // Execution events are hooked once per full document name. A second QueryWindow for
            // the same document skips the hookup because of s_queryEditorAttachedToExec.
            InitializeQueryExecutionEventAll(m_window.Document.FullName);
            FullDocumentName = m_window.Document.FullName;

            // The WPF view and its events are reached by reflection. If any piece is missing, zoom
            // and text-change notifications are silently not wired.
            object wpfTextView = ReflectionHelper.GetProperty(m_activeView, SelsaRen.Common.Extensibility.Properties.Resource.WPF_TEXT_VIEW_PROPERTY);
            if (wpfTextView != null)
            {
                EventInfo zoomLevelChangedEvent = wpfTextView.GetType().GetEvent("ZoomLevelChanged");
                if (zoomLevelChangedEvent != null)
                {
                    try
                    {
                        // The handler is found by its method name as a string, so renaming
                        // textView_ZoomLevelChanged breaks this binding without a compile error.
                        MethodInfo zoomHandler = typeof(QueryWindow).GetMethod("textView_ZoomLevelChanged", BindingFlags.Instance | BindingFlags.NonPublic);
                        // A handler signature that does not match the event's delegate type makes
                        // CreateDelegate throw. The exception is only logged.
                        zoomLevelChangedEvent.AddEventHandler(wpfTextView, Delegate.CreateDelegate(zoomLevelChangedEvent.EventHandlerType, this, zoomHandler));
                    }
                    catch (Exception exc)
                    {
                        ExtensibilityLogger.Instance.Error("ZoomLevelChanged exception");
                        ExtensibilityLogger.Instance.Exception(exc);
                    }
                }

                object textBuffer = ReflectionHelper.GetProperty(wpfTextView, "TextBuffer");
                if (textBuffer != null)
                {
                    EventInfo changedEvent = textBuffer.GetType().GetEvent("Changed");
                    if (changedEvent != null)
                    {
                        try
                        {
                            // The handler is bound by name, as with the zoom handler;
                            // TextBuffer_Changed must keep this exact name.
                            MethodInfo changedHandler = typeof(QueryWindow).GetMethod("TextBuffer_Changed", BindingFlags.Instance | BindingFlags.NonPublic);
                            changedEvent.AddEventHandler(textBuffer, Delegate.CreateDelegate(changedEvent.EventHandlerType, this, changedHandler));
                        }
                        catch (Exception exc)
                        {
                            ExtensibilityLogger.Instance.Error("TextBuffer_Changed exception");
                            ExtensibilityLogger.Instance.Exception(exc);
                        }
                    }
                }
            }

            // Markers added before this line would not be pushed to the editor. The subscription
            // is made last, after the view is resolved.
            m_markers.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(m_markers_CollectionChanged);
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Returns the active results window index
        /// </summary>
        public int ActiveResultsTableIndex => QueryResultsWindowHelper.getActiveResultsTableIndex(m_window, this);

        /// <summary>
        /// Gets the editor client area bounds in absolute screen coordinates.
        /// </summary>
        public virtual Rectangle ClientAreaBoundsAbsolute => GetWindowBounds(m_handle, absolute: true);

        /// <summary>
        /// Gets the editor client area bounds in relative to parent's (DTE) client area coordinates.
        /// </summary>
        public virtual Rectangle ClientAreaBoundsRelative => GetWindowBounds(m_handle, absolute: false);

        /// <summary>
        /// Gets or sets a reference to Editor Window related to the QueryWindow object
        /// </summary>
        public EditorWindow EditorWindow { get => m_editorWindow; set => m_editorWindow = value; }

        /// <summary>
        /// Gets cursor position to end of text.
        /// </summary>
        public Point EndLocation
        {
            get
            {
                TextDocument activeDocument = m_window.Document.Object(Properties.Resource.TEXT_DOCUMENT) as TextDocument;
                // DTE positions are 1-based and this API is 0-based, with X as column and Y as
                // line. A document ending at line 3, display column 5 returns (4, 2).
                return new Point(activeDocument.EndPoint.DisplayColumn - 1, activeDocument.EndPoint.Line - 1);
            }
        }

        /// <summary>
        /// Gets the window interface.
        /// This is provided for window manipulation and extensibility.
        /// </summary>
        public EnvDTE.Window EnvWindow => m_window;

        /// <summary>
        /// Gets full document name.
        /// </summary>
        internal string FullDocumentName { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this query window is active.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Gets or sets the keyboard cursor location on the current query window.
        /// </summary>
        public Point KeyboardCursorLocation
        {
            get => QueryTextEditorHelper.GetObjectLocationFromCursor(m_activeView);
            set => QueryTextEditorHelper.SetObjectLocationFromCursor(value, m_activeView);
        }

        /// <summary>
        /// Gets the markers.
        /// </summary>
        public IList<Marker> Markers => m_markers;

        /// <summary>
        /// Gets the mouse cursor location on the current query window.
        /// </summary>
        public Point MouseCursorLocation
        {
            get
            {
                // This is null until a mouse event inside the window has been recorded, and it is
                // reset to null when a click lands outside.
                if (m_lastMousePos == null)
                { return Point.Empty; }

                Point pointInBuffer = default;
                pointInBuffer = new Point(m_lastMousePos.X, m_lastMousePos.Y);
                pointInBuffer = QueryTextEditorHelper.GetPointByMouseForActiveView(pointInBuffer, m_window, m_serviceProvider, m_activeView);

                Point point = pointInBuffer;
                int x = point.X;
                int y = point.Y;

                // Negative positions above the first line are clamped to line 0.
                if (y < 0)
                { y = 0; } // avoid selection out of range -1
                return new Point(x, y);
            }
        }

        /// <summary>
        /// Gets or sets value indicating whether
        /// the contents of the script editor were saved.
        /// </summary>
        public bool QuerySaved
        {
            // The property reports false when there is no window.
            get => m_window != null && m_window.Document.Saved;
            set
            {
                if (m_window != null)
                { m_window.Document.Saved = value; }
            }
        }

        /// <summary>
        /// Gets all results in script editor (including).
        /// </summary>
        public System.Data.DataSet Results => QueryResultsWindowHelper.getResult(isSelected: false, this);

        /// <summary>
        /// Gets the m_vs script editor control.
        /// </summary>
        internal DisplaySqlResultsTabControl ScriptEditorControl => m_vsScriptEditorControl;

        /// <summary>
        /// Gets the results that are selected in results window.
        /// </summary>
        public System.Data.DataSet SelectedResults => QueryResultsWindowHelper.getResult(isSelected: true, this);

        /// <summary>
        /// Gets or sets the selected text on the current query window.
        /// </summary>
        public string SelectedText { get => QueryTextEditorHelper.GetSelectedText(m_window); set => QueryTextEditorHelper.SetSelectedText(value, m_window); }

        /// <summary>
        /// Gets or sets selected text begin location.
        /// </summary>
        public Point SelectedTextBeginLocation { get => QueryTextEditorHelper.GetSelectedTextBeginLocation(m_window); set => QueryTextEditorHelper.SetSelectedTextBeginLocation(value, m_window); }

        /// <summary>
        /// Gets or sets selected text end location.
        /// </summary>
        public Point SelectedTextEndLocation { get => QueryTextEditorHelper.GetSelectedTextEndLocation(m_window); set => QueryTextEditorHelper.SetSelectedTextEndLocation(value, m_window); }

        /// <summary>
        /// Gets or sets selected text highlight color.
        /// </summary>
        public System.Drawing.Color SelectionColor { get => m_selectionColor; set { m_selectionColor = value; m_wrapper.UpdateSelectionColor(this); } }

        /// <summary>
        /// Gets or sets the m_session.
        /// </summary>
        /// <value>
        /// The m_session.
        /// </value>
        public EFCurrentSession Session
        {
            get => m_session;
            set
            {
                // The event is raised only when a different session is assigned. Setting the same
                // instance again is silent.
                if (m_session != value)
                {
                    m_session = value;
                    RaiseOnSessionChange();
                }
            }
        }

        /// <summary>
        /// Gets or sets background color of status bar
        /// </summary>
        public System.Drawing.Color StatuBarColor
        {
            get
            {
                // The getter returns Black when the status bar could not be found.
                if (m_statusBar != null)
                { return m_statusBar.BackColor; }
                return System.Drawing.Color.Black;
            }
            set
            {
                if (m_statusBar != null)
                { m_statusBar.BackColor = value; }
            }
        }

        /// <summary>
        /// Gets or sets the color of query window tab.
        /// </summary>
        public System.Windows.Media.Color TabColor
        {
            get
            {
                // The first tab border is the source of truth. Its brush color is cached in
                // m_tabColor, so the cached value is returned once the borders are gone.
                if (m_tabBorders.Count > 0)
                {
                    //Change wpf to Color "RGB" supported
                    System.Windows.Media.SolidColorBrush wpfColor = m_tabBorders[0].Background as System.Windows.Media.SolidColorBrush;
                    if (wpfColor != null)
                    { m_tabColor = wpfColor.Color; }
                }

                // If no color was ever read or set, the getter returns default(Color), which is
                // transparent black with all channels at zero.
                if (!m_tabColor.HasValue)
                { return default; }

                return m_tabColor.Value;
            }
            set
            {
                // Tab controls are re-collected before assigning, so tabs created since the last
                // refresh are colored too.
                QueryTextEditorHelper.UpdateTabColorData(m_tabBorders, m_tabLabels, m_window, m_wrapper, m_tabColor, m_tabLabelColor);

                m_tabColor = value;

                if (m_tabBorders.Count > 0)
                {
                    foreach (System.Windows.Controls.Border tabItemBorderHeader in m_tabBorders)
                    {
                        //Change wpf to Color "RGB" supported
                        tabItemBorderHeader.Background = new System.Windows.Media.SolidColorBrush(value);
                        // The border reuses the background brush, so the tab has no visibly
                        // different outline.
                        tabItemBorderHeader.BorderBrush = tabItemBorderHeader.Background;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of query window tab text color.
        /// </summary>
        public System.Windows.Media.Color TabLabelColor
        {
            get
            {
                // The first label's foreground is the source of truth and is cached, as with
                // TabColor.
                if (m_tabLabels.Count > 0)
                {
                    //Change wpf to Color "RGB" supported
                    System.Windows.Media.SolidColorBrush wpfColor = m_tabLabels[0].Foreground as System.Windows.Media.SolidColorBrush;
                    if (wpfColor != null)
                    { m_tabLabelColor = wpfColor.Color; }
                }

                if (!m_tabLabelColor.HasValue)
                { return default; }

                return m_tabLabelColor.Value;
            }
            set
            {
                // Labels are refreshed first so the new color reaches every current label.
                QueryTextEditorHelper.UpdateTabColorData(m_tabBorders, m_tabLabels, m_window, m_wrapper, m_tabColor, m_tabLabelColor);

                m_tabLabelColor = value;

                if (m_tabLabels.Count > 0)
                {
                    foreach (System.Windows.Controls.ContentControl tabLabel in m_tabLabels)
                    {
                        tabLabel.Foreground = new System.Windows.Media.SolidColorBrush(value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the weight of the tab label font
        /// </summary>
        public System.Windows.FontWeight TabLabelFont
        {
            get
            {
                // The weight is read from the first label and cached; without labels the last
                // cached or assigned weight is returned.
                if (m_tabLabels.Count > 0)
                {
                    System.Windows.FontWeight fontWeight = m_tabLabels[0].FontWeight;
                    m_tabLabelFont = fontWeight;
                }

                return m_tabLabelFont;
            }
            set
            {
                // Labels are refreshed first so the new weight reaches every current label.
                QueryTextEditorHelper.UpdateTabColorData(m_tabBorders, m_tabLabels, m_window, m_wrapper, m_tabColor, m_tabLabelColor);

                m_tabLabelFont = value;

                if (m_tabLabels.Count > 0)
                {
                    foreach (System.Windows.Controls.ContentControl tabLabel in m_tabLabels)
                    {
                        tabLabel.FontWeight = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the tab size.
        /// Default value is 4.
        /// </summary>
        public int TabSize
        {
            get
            {
                // This reads the shared "TextEditor/AllLanguages" setting, so it is not specific
                // to this window. On any failure it falls back to 4.
                try
                { return (int)(((EnvDTE._DTE)m_dte).get_Properties("TextEditor", "AllLanguages").Item("TabSize").Value); }
                catch (System.Exception exc)
                { ExtensibilityLogger.Instance.Exception(exc); }
                return 4;
            }
            set
            {
                // Writing changes the tab size for all languages in the IDE, not only this editor.
                // Failures are logged and ignored.
                try
                { ((EnvDTE._DTE)m_dte).get_Properties("TextEditor", "AllLanguages").Item("TabSize").Value = value; }
                catch (System.Exception exc)
                { ExtensibilityLogger.Instance.Exception(exc); }
            }
        }

        /// <summary>
        /// Gets or sets the text on the current query window.
        /// </summary>
        public string Text
        {
            // With no window, the text reads as empty and writes are dropped.
            get => m_window == null ? string.Empty : QueryTextEditorHelper.GetQueryText(m_window);
            set { if (m_window == null) { return; } QueryTextEditorHelper.SetQueryText(value, m_window); }
        }

        /// <summary>
        /// Disables all of the tooltips that shows when you hover the mouse 
        /// over grids inside the results window or over Active SQL Monitor 
        /// results window.
        /// </summary>
        /// <value>
        /// The Boolean value indicating whether the tooltips should be disable.
        /// </value>
        public bool TooltipsDisabled
        {
            get => m_tooltipsDisabled;
            set
            {
                // Setting false does not stop the dismiss timer here. The timer stops itself on
                // its next tick once it sees the flag cleared.
                m_tooltipsDisabled = value;
                if (m_tooltipsDisabled)
                { DisableTooltips(); }
            }
        }

        /// <summary>
        /// Gets the zoom level.
        /// </summary>
        public double ZoomLevel => GetZoomLevel(m_activeView);

        #endregion Properties

        #region Events
        /// <summary>
        /// Called when [before query execute].
        /// </summary>
        public static event System.Action<QueryWindow, BeforeQueryExecutionEventArgs> BeforeQueryExecute;

        /// <summary>
        /// Called when [click].
        /// </summary>
        public static event System.Action<QueryWindow, System.Windows.Forms.MouseEventArgs> OnClick;

        /// <summary>
        /// Called when [execute].
        /// </summary>
        public static event System.Action<QueryWindow> OnExecute;

        /// <summary>
        /// Called when [execution finish].
        /// </summary>
        public static event System.Action<QueryWindow, Enums.ScriptExecutionResult> OnExecutionFinish;

        /// <summary>
        /// Called when [execution start].
        /// </summary>
        public static event System.Action<QueryWindow> OnExecutionStart;

        /// <summary>
        /// Called when [key down].
        /// </summary>
        public static event System.Action<QueryWindow, System.Windows.Forms.KeyEventArgs> OnKeyDown;

        /// <summary>
        /// Called when [key press].
        /// </summary>
        public static event System.Action<QueryWindow, string> OnKeyPress;

        /// <summary>
        /// Called when [key up].
        /// </summary>
        public static event System.Action<QueryWindow, System.Windows.Forms.KeyEventArgs> OnKeyUp;

        /// <summary>
        /// Called when [mouse down].
        /// </summary>
        public static event System.Action<QueryWindow, System.Windows.Forms.MouseEventArgs> OnMouseDown;

        /// <summary>
        /// Called when [mouse hover].
        /// </summary>
        public static event System.Action<QueryWindow, System.Windows.Forms.MouseEventArgs> OnMouseHover;

        /// <summary>
        /// Called when [mouse move].
        /// </summary>
        public static event System.Action<QueryWindow, System.Windows.Forms.MouseEventArgs> OnMouseMove;

        /// <summary>
        /// Called when [mouse up].
        /// </summary>
        public static event System.Action<QueryWindow, System.Windows.Forms.MouseEventArgs> OnMouseUp;

        /// <summary>
        /// Called when [mouse wheel].
        /// </summary>
        public static event System.Action<QueryWindow, System.Windows.Forms.MouseEventArgs> OnMouseWeel;

        /// <summary>
        /// Called when [new connection for script].
        /// </summary>
        public static event System.Action<object, EFCurrentSession> OnNewConnectionForScript;

        /// <summary>
        /// Called when [save].
        /// </summary>
        public static event System.Action<QueryWindow> OnSave;

        /// <summary>
        /// Called when session changes.
        /// </summary>
        public static event System.Action<QueryWindow> OnSessionChange;

        /// <summary>
        /// Called when [text change].
        /// </summary>
        public static event System.Action<QueryWindow> OnTextChanged;

        /// <summary>
        /// Called when [zoom level change].
        /// </summary>
        public static event System.Action<QueryWindow> OnZoomLevelChanged;
        #endregion

        #region Methods

        #region Public
        /// <summary>
        /// Changes the session.
        /// </summary>
        public void ChangeSession()
        {
            // Only the current session is handed over; the change itself is made by
            // QueryConnectionHelper.
            QueryConnectionHelper.ChangeSession(m_wrapper, Session, m_dte);
        }

        /// <summary>
        /// Clears all the highlight cells on the results window grid.
        /// </summary>
        public void ClearResultsHighlighing()
        {
            // Each grid's selection manager is cleared through its private m_selMgr field, then
            // the grid is repainted.
            foreach (System.Windows.Forms.Control control in GetAllGrids())
            {
                System.Windows.Forms.Control resultsGrid = control;
                ReflectionHelper.Invoke(ReflectionHelper.GetField(resultsGrid, "m_selMgr"), "Clear", null, true);
                ReflectionHelper.Invoke(resultsGrid, "Refresh", null, true);
            }
        }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        /// <param name="grfSaveOptions">IDE persist the document before closing.</param>
        public virtual void Close(uint grfSaveOptions)
        {
            // Without a window frame, closing does nothing.
            if (m_windowFrame != null)
            { m_windowFrame.CloseFrame(grfSaveOptions); }
        }

        /// <summary>
        /// Disables the tooltips.
        /// </summary>
        public void DisableTooltips()
        {
            // The timer is created once and reused. Repeated calls only restart it if it is
            // stopped.
            if (m_dismissIntelliSenseTimer == null)
            {
                m_dismissIntelliSenseTimer = new System.Windows.Forms.Timer();
                m_dismissIntelliSenseTimer.Interval = 200;
                m_dismissIntelliSenseTimer.Tick += new System.EventHandler((object s, System.EventArgs e) =>
                {
                    // Quick info is dismissed every 200 ms for as long as tooltips stay disabled.
                    QueryTextEditorHelper.DismissIntelliSenseQuickInfo(m_activeView);
                    //Stop the timer once the tooltips are enabled again
                    if (!this.TooltipsDisabled)
                    { m_dismissIntelliSenseTimer.Stop(); }
                });
            }

            if (!m_dismissIntelliSenseTimer.Enabled)
            { m_dismissIntelliSenseTimer.Start(); }
        }

        /// <summary>
        /// Executes the contents of the query window.
        /// </summary>
        public void ExecuteQuery()
        {
            try
            {
                Command cmdScriptEditor;

                // SSMS exposes the execute command by GUID and ID, while VS uses the named
                // command.
                if (m_wrapper.IDE == Enums.IDE.SSMS)
                { cmdScriptEditor = m_dte.Commands.Item("{52692960-56BC-4989-B5D3-94C47A513E8D}", 1); }
                else
                { cmdScriptEditor = m_dte.Commands.Item("SQL.TSqlEditorExecuteQuery"); }

                // The command runs only when the IDE reports it available, for example not while a
                // query is already running. Any failure is logged, not thrown.
                if (cmdScriptEditor.IsAvailable)
                { m_dte.ExecuteCommand(cmdScriptEditor.Name, ""); }
            }
            catch (System.Exception e)
            { ExtensibilityLogger.Instance.Exception(e); }
        }

        /// <summary>
        /// Gets all the grids with results found in the query window.
        /// </summary>
        /// <returns>The list of the result window grids.</returns>
        public List<System.Windows.Forms.Control> GetAllGrids()
        {
            return QueryResultsWindowHelper.GetAllGrids(m_wrapper, m_ssmsScriptEditorControl);
        }

        /// <summary>
        /// Gets all text in script editor.
        /// </summary>
        /// <returns>The text from the script editor.</returns>
        public string GetAllText()
        {
            // The current Text value is passed in together with the window.
            return QueryTextEditorHelper.GetAllText(Text, m_window);
        }

        /// <summary>
        /// Gets bounds of character at specified location.
        /// </summary>
        /// <param name="location">The location.</param>
        /// <returns>The character boundries.</returns>
        public System.Drawing.Rectangle GetCharacterBounds(Point location)
        {
            return GetCharacterBounds(location.Y, location.X);
        }

        /// <summary>
        /// Gets bounds of character at specified place.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <param name="column">The column.</param>
        /// <returns>The character boundries.</returns>
        public System.Drawing.Rectangle GetCharacterBounds(int line, int column)
        {
            Microsoft.VisualStudio.OLE.Interop.POINT[] points1 = new Microsoft.VisualStudio.OLE.Interop.POINT[1];
            // If the line or column cannot be mapped to a screen point, an empty rectangle is
            // returned.
            if (m_activeView.GetPointOfLineColumn(line, column, points1) != VSConstants.S_OK)
            { return System.Drawing.Rectangle.Empty; }

            if (m_activeView.GetLineHeight(out int lineHeight) != VSConstants.S_OK)
            { return System.Drawing.Rectangle.Empty; }

            // The width is the x distance to the next column. When the next column cannot be
            // mapped, as at line end, the width stays at 1. For example, x 100 and x 107 give a
            // width of 7.
            int charWidth = 1;
            Microsoft.VisualStudio.OLE.Interop.POINT[] points2 = new Microsoft.VisualStudio.OLE.Interop.POINT[1];
            int point1x = points1[0].x;
            if (m_activeView.GetPointOfLineColumn(line, column + 1, points2) == VSConstants.S_OK)
            { charWidth = System.Math.Abs(points2[0].x - point1x); }

            return new System.Drawing.Rectangle(points1[0].x,
                                      points1[0].y,
                                      charWidth, lineHeight);
        }

        /// <summary>
        /// Gets the selected blocks of results form the results grid window based on 
        /// selected cell position.
        /// </summary>
        /// <param name="grid">The grid.</param>
        /// <param name="selMgr">The sel mgr.</param>
        /// <returns>The list of the retrieved blocks.</returns>
        public List<object> GetSelectedBlocks(object grid, object selMgr)
        {
            return QueryResultsWindowHelper.GetSelectedBlocks(grid, selMgr);
        }

        /// <summary>
        /// Gets the selected cells positions from the results grid window.
        /// </summary>
        /// <param name="gridResultsGrid">Grid list window control.</param>
        /// <returns>The list of the selected cells.</returns>
        public List<System.Drawing.Point> getSelectedCellsPositions(object gridResultsGrid)
        {
            return QueryResultsWindowHelper.GetSelectedCellsPositions(gridResultsGrid, m_wrapper, m_ssmsScriptEditorControl);
        }

        /// <summary>
        /// Gets text between specified locations.
        /// </summary>
        /// <param name="startLocation">The start location.</param>
        /// <param name="endLocation">The end location.</param>
        /// <returns>The text between the positions.</returns>
        public string GetText(Point startLocation, Point endLocation)
        {
            try
            {
                // Empty text short-circuits before any position math.
                if (string.IsNullOrEmpty(Text))
                { return string.Empty; }

                // When the start lies before the end of text, an end past the text or before (0,
                // 0) is clamped to the end of text.
                if (QueryTextEditorHelper.ComparePoint(startLocation, EndLocation) < 0)
                {
                    if (QueryTextEditorHelper.ComparePoint(endLocation, EndLocation) > 0 || QueryTextEditorHelper.ComparePoint(endLocation, new Point(0, 0)) < 0)
                    { endLocation = EndLocation; }
                }

                // When the end is still past the end of text here, the result is empty.
                if (QueryTextEditorHelper.ComparePoint(endLocation, EndLocation) > 0)
                { return string.Empty; }

                EnvDTE.TextDocument documentWithText = m_window.Document.Object(Properties.Resource.TEXT_DOCUMENT) as EnvDTE.TextDocument;
                EditPoint startPoint = documentWithText.StartPoint.CreateEditPoint();
                // The conversion from 0-based Point to 1-based line and offset is required by
                // MoveToLineAndOffset.
                startPoint.MoveToLineAndOffset(startLocation.Y + 1, startLocation.X + 1);
                EditPoint endPoint = LocationToEndPoint(endLocation + new System.Drawing.Size(1, 1));
                return startPoint.GetText(endPoint);
            }
            catch (System.Exception e)
            {
                ExtensibilityLogger.Instance.Exception(e);
                return string.Empty;
            }
        }

        /// <summary>
        /// Highlights result cell location with selection data grid at the specified block.
        /// </summary>
        /// <param name="dataTableIndex">Results grid (This indexed grid participate in selection).</param>
        /// <param name="cells">The cells.</param>
        public void HighlightResultCell(int dataTableIndex, List<System.Drawing.Point> cells)
        {
            // dataTableIndex must be a valid index into GetAllGrids; it is not range-checked here.
            System.Windows.Forms.Control activeGrid = GetAllGrids()[dataTableIndex];
            object m_selMgr = ReflectionHelper.GetField(activeGrid, "m_selMgr");
            // Each cell starts its own selection block, passed as row (Y) then column (X).
            foreach (System.Drawing.Point cell in cells)
            { ReflectionHelper.Invoke(m_selMgr, "StartNewBlock", new object[] { cell.Y, cell.X }, true); }
            ReflectionHelper.Invoke(activeGrid, "Refresh", null, true);
        }

        /// <summary>
        /// Inserts text in the script editor on specified location.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="location">The location.</param>
        public void InsertText(string text, System.Drawing.Point location)
        {
            // The location is 0-based, so one is added to both parts because LocationToEndPoint
            // expects 1-based values. For example, (0, 0) becomes line 1, offset 1.
            EditPoint point = LocationToEndPoint(location + new System.Drawing.Size(1, 1));
            point.Insert(text);
        }

        /// <summary>
        /// Removes the text between specified locations.
        /// </summary>
        /// <param name="startLocation">The start location.</param>
        /// <param name="endLocation">The end location.</param>
        public void RemoveText(System.Drawing.Point startLocation, System.Drawing.Point endLocation)
        {
            // Both ends are shifted to 1-based the same way as in InsertText.
            EditPoint fromPoint = LocationToEndPoint(startLocation + new System.Drawing.Size(1, 1));
            EditPoint toPoint = LocationToEndPoint(endLocation + new System.Drawing.Size(1, 1));

            fromPoint.Delete(toPoint);
        }

        /// <summary>
        /// Saves query window as specified file name.
        /// </summary>
        /// <param name="name">Path to location were query window should be saved.</param>
        /// <returns>True if query window was successfully saved as specified file otherwise false.</returns>
        public bool SaveAs(string name)
        {
            try
            {
                // Any exception from saving is swallowed and reported only as false.
                m_window.Document.Save(name);
                if (m_window.Document.Saved)
                { return true; }
            }
            catch (System.Exception)
            { }

            return false;
        }

        /// <summary>
        /// Scrolls the results grid window to the given x and y position.
        /// The active grid will scroll to specified position.
        /// </summary>
        /// <param name="gridIndex">Grid index.</param>
        /// <param name="rowIndex">Row.</param>
        /// <param name="columnIndex">Column.</param>
        public void ScrollTo(int gridIndex, int rowIndex, int columnIndex)
        {
            List<System.Windows.Forms.Control> resultGrids = GetAllGrids();
            // An out-of-range grid index is ignored. Row and column are passed on unchecked.
            if (gridIndex >= 0 & gridIndex < resultGrids.Count)
            {
                object m_scrollMrg = ReflectionHelper.GetField(resultGrids[gridIndex], "m_scrollMgr");
                if (m_scrollMrg != null)
                { ReflectionHelper.Invoke(m_scrollMrg, "EnsureCellIsVisible", new object[] { rowIndex, columnIndex }, true); }
            }
        }

        /// <summary>
        /// Selects text between specified locations.
        /// </summary>
        /// <param name="startLocation">The start location.</param>
        /// <param name="endLocation">The end location.</param>
        public void SelectText(System.Drawing.Point startLocation, System.Drawing.Point endLocation)
        {
            try
            {
                EnvDTE.TextDocument documentToSelect = m_window.Document.Object(Properties.Resource.TEXT_DOCUMENT) as EnvDTE.TextDocument;
                // The first move collapses the selection at the start. The second extends it, with
                // true, to the end, and both positions are converted to 1-based.
                documentToSelect.Selection.MoveToLineAndOffset(startLocation.Y + 1, startLocation.X + 1, false);
                documentToSelect.Selection.MoveToLineAndOffset(endLocation.Y + 1, endLocation.X + 1, true);
            }
            catch (System.Exception e)
            { ExtensibilityLogger.Instance.Exception(e); }
        }

        /// <summary>
        /// Highlight specified location with color.
        /// </summary>
        /// <param name="beginLocation">The begin location.</param>
        /// <param name="endLocation">The end location.</param>
        /// <param name="color">The color.</param>
        public void SetColor(Point beginLocation, Point endLocation, System.Windows.Media.Color color)
        {
            if (m_activeView != null)
            {
                m_activeView.GetLineHeight(out int lineHeight);
                // A zero line height means the view is not laid out yet, so nothing is drawn.
                if (lineHeight == 0)
                { return; }

                // Equal begin and end act as a request to remove existing highlighting rather than
                // to draw an empty one.
                if (beginLocation == endLocation)
                {
                    RemoveHighlightingByWpf(m_activeView);
                    return;
                }

                // tabDelta is always 0 here, so the offsets are plain column differences.
                int tabDelta = 0;

                int selectionBeginColumn = QueryTextEditorHelper.GetColumnPosition(m_activeView, new Point(beginLocation.X + 1, beginLocation.Y + 1));
                int selectionEndColumn = QueryTextEditorHelper.GetColumnPosition(m_activeView, new Point(endLocation.X + 1, endLocation.Y + 1));

                int selectionBeginColumnStart = QueryTextEditorHelper.GetColumnPosition(m_activeView, new Point(1, beginLocation.Y + 1));

                // Offsets are measured from the view column of the first character on the begin
                // line. For example, begin column 12 with line start 4 gives leftOffset 8.
                int leftOffset = selectionBeginColumn - selectionBeginColumnStart - tabDelta;
                // The right offset is also measured from the begin line's start, even when the end
                // is on another line.
                int rightOffset = selectionEndColumn - selectionBeginColumnStart - tabDelta;

                // SSMS versions below 2010 take the Win32 drawing path with 1-based positions. All
                // others use the WPF adornment path.
                if (m_wrapper.IDE == Enums.IDE.SSMS && m_wrapper.Version < 2010)
                { QueryTextEditorHelper.HighLightTextByWinApi(m_activeView, beginLocation + new System.Drawing.Size(1, 1), endLocation + new System.Drawing.Size(1, 1), color, m_editorWindow); }
                else
                { HighlightText(m_activeView, leftOffset, beginLocation.X + 1, rightOffset, endLocation.X + 1, color); }
            }
        }

        /// <summary>
        /// Creates an edit point at the specified location
        /// to be used by EditPoint.MoveToLineAndOffset.
        /// </summary>
        /// <param name="location"></param>
        /// <returns></returns>
        internal EnvDTE.EditPoint LocationToEndPoint(System.Drawing.Point location)
        {
            // The location must already be 1-based: X is the offset and Y is the line.
            TextDocument document = m_window.Document.Object(Properties.Resource.TEXT_DOCUMENT) as EnvDTE.TextDocument;
            EditPoint endPoint = document.StartPoint.CreateEditPoint();
            endPoint.MoveToLineAndOffset(location.Y, location.X);
            return endPoint;
        }

        /// <summary>
        /// Called when [window close event was raised from IDE.].
        /// </summary>
        internal void OnWindowClose()
        {
            // Removing the key lets a reopened document with the same name hook execution events
            // again.
            s_queryEditorAttachedToExec.Remove(FullDocumentName);
        }

        /// <summary>
        /// Called when [window created event was raised from IDE].
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        internal void OnWindowCreated(string connectionString)
        {
            SqlConnection connection = new SqlConnection(connectionString);
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
            bool isWindowAuthentication = builder.IntegratedSecurity;
            // Column encryption stays disabled unless the host is VS 16 or later, or SSMS 2019 or
            // later. For example, VS 15 gives true and VS 16 gives false.
            bool isColumnEncryptionDisabled = (m_wrapper.IDE != Enums.IDE.VS || m_wrapper.Version < 16) && (m_wrapper.IDE != Enums.IDE.SSMS || m_wrapper.Version < 2019);
            m_session = new EFCurrentSession(connection.DataSource, connection.Database, 
                isWindowAuthentication, builder.UserID, builder.Password, builder.Authentication, isColumnEncryptionDisabled);

            // The database connection always follows the session just built.
            m_database = new MsSQLConnection(m_session.Session);

            // An unsupported server only sets UnsupportedServerMessage. Any other connect
            // exception propagates to the caller.
            try
            { m_database.Connect(); }
            catch (UnsupportedSqlServerException ex)
            { UnsupportedServerMessage = ex.ConstructProductMessage(); }
        }

        /// <summary>
        /// Raise Before Query Execute event.
        /// </summary>
        /// <param name="arg">The arguments of the scripts being executed.</param>
        internal void RaiseBeforeQueryExecute(BeforeQueryExecutionEventArgs arg)
        {
            if (BeforeQueryExecute != null)
            { BeforeQueryExecute(this, arg); }
        }

        /// <summary>
        /// Raise OnExecute event.
        /// </summary>
        internal void RaiseOnExecute()
        {
            if (OnExecute != null)
            { OnExecute(this); }
        }

        /// <summary>
        /// Raise OnExecutionFinish event.
        /// </summary>
        /// <param name="result">The script execution result.</param>
        internal void RaiseOnExecutionFinish(Enums.ScriptExecutionResult result)
        {
            if (OnExecutionFinish != null)
            { OnExecutionFinish(this, result); }
        }

        /// <summary>
        /// Raise OnExecutionStart event.
        /// </summary>
        internal void RaiseOnExecutionStart()
        {
            if (OnExecutionStart != null)
            { OnExecutionStart(this); }
        }

        /// <summary>
        /// Raise OnKeyDown event.
        /// </summary>
        /// <param name="key">The Key event arguments.</param>
        internal void RaiseOnKeyDown(System.Windows.Forms.KeyEventArgs key)
        {
            if (OnKeyDown != null)
            { OnKeyDown(this, key); }
        }

        /// <summary>
        /// Raise OnKeyPress event.
        /// </summary>
        /// <param name="key">The Key event arguments.</param>
        internal void RaiseOnKeyPress(string key)
        {
            if (OnKeyPress != null)
            { OnKeyPress(this, key); }
        }

        /// <summary>
        /// Raise OnKeyUp event.
        /// </summary>
        /// <param name="key">The Key event arguments.</param>
        internal void RaiseOnKeyUp(System.Windows.Forms.KeyEventArgs key)
        {
            if (OnKeyUp != null)
            { OnKeyUp(this, key); }
        }

        /// <summary>
        /// Raise OnClick event.
        /// </summary>
        /// <param name="arg">The Mouse event arguments.</param>
        /// <returns>True if event is raised.</returns>
        internal bool RaiseOnMouseClick(System.Windows.Forms.MouseEventArgs arg)
        {
            System.Windows.Forms.MouseEventArgs mouseEvent;
            NativeMethods.RECT rect = new NativeMethods.RECT();
            // The window rectangle is in screen coordinates, so arg is expected in screen
            // coordinates too. Edges count as inside.
            NativeMethods.GetWindowRect(this.Handle, ref rect);
            bool isInRect = true;
            if (arg.X < rect.Left)
            { isInRect = false; }
            if (arg.Y < rect.Top)
            { isInRect = false; }
            if (arg.X > rect.Right)
            { isInRect = false; }
            if (arg.Y > rect.Bottom)
            { isInRect = false; }

            if (isInRect)
            {
                // The position is made window-relative. For example, with rect.Left 200 and X 250,
                // the new X is 50.
                mouseEvent = new System.Windows.Forms.MouseEventArgs(arg.Button, arg.Clicks, arg.X - rect.Left, arg.Y - rect.Top, arg.Delta);

                m_lastMousePos = mouseEvent;

                // A click inside this window makes its session the wrapper's last session.
                m_wrapper.LastSession = this.Session;

                if (OnClick != null)
                { OnClick(this, mouseEvent); }

                return true;
            }
            else
            {
                m_lastMousePos = null;
                return false;
            }
        }

        /// <summary>
        /// Raise OnMouseDown event.
        /// </summary>
        /// <param name="arg">The Mouse event arguments.</param>
        internal void RaiseOnMouseDown(System.Windows.Forms.MouseEventArgs arg)
        {
            // The last mouse position is updated only when there are subscribers. Without them,
            // m_lastMousePos keeps its older value.
            if (OnMouseDown != null)
            {
                // isInrect returns null for points outside the window. That null is stored, which
                // clears the last position.
                System.Windows.Forms.MouseEventArgs formerArg = QueryTextEditorHelper.isInrect(arg, this.Handle);
                m_lastMousePos = formerArg;

                if (formerArg != null)
                { OnMouseDown(this, formerArg); }
            }
        }

        /// <summary>
        /// Raise OnMouseHover event.
        /// </summary>
        /// <param name="arg">The Mouse event arguments.</param>
        internal void RaiseOnMouseHover(System.Windows.Forms.MouseEventArgs arg)
        {
            // As with mouse down, tracking happens only while someone is subscribed.
            if (OnMouseHover != null)
            {
                System.Windows.Forms.MouseEventArgs formerArg = QueryTextEditorHelper.isInrect(arg, this.Handle);
                m_lastMousePos = formerArg;
                if (formerArg != null)
                { OnMouseHover(this, formerArg); }
            }
        }

        /// <summary>
        /// Raise OnMouseMove event.
        /// </summary>
        /// <param name="arg">The Mouse event arguments.</param>
        internal void RaiseOnMouseMove(System.Windows.Forms.MouseEventArgs arg)
        {
            // As with mouse down, tracking happens only while someone is subscribed.
            if (OnMouseMove != null)
            {
                System.Windows.Forms.MouseEventArgs formerArg = QueryTextEditorHelper.isInrect(arg, this.Handle);
                m_lastMousePos = formerArg;
                if (formerArg != null)
                { OnMouseMove(this, formerArg); }
            }
        }

        /// <summary>
        /// Raise OnMouseUp event.
        /// </summary>
        /// <param name="arg">The Mouse event arguments.</param>
        internal void RaiseOnMouseUp(System.Windows.Forms.MouseEventArgs arg)
        {
            // As with mouse down, tracking happens only while someone is subscribed.
            if (OnMouseUp != null)
            {
                System.Windows.Forms.MouseEventArgs formerArg = QueryTextEditorHelper.isInrect(arg, this.Handle);
                m_lastMousePos = formerArg;
                if (formerArg != null)
                { OnMouseUp(this, formerArg); }
            }
        }

        /// <summary>
        /// Raise OnMouseWeel event.
        /// </summary>
        /// <param name="arg">The Mouse event arguments.</param>
        internal void RaiseOnMouseWeel(System.Windows.Forms.MouseEventArgs arg)
        {
            // As with mouse down, tracking happens only while someone is subscribed.
            if (OnMouseWeel != null)
            {
                System.Windows.Forms.MouseEventArgs formerArg = QueryTextEditorHelper.isInrect(arg, this.Handle);
                m_lastMousePos = formerArg;

                if (formerArg != null)
                { OnMouseWeel(this, formerArg); }
            }
        }

        /// <summary>
        /// Raise OnNewConnectionForScript event.
        /// </summary>
        internal void RaiseOnNewConnectionForScript()
        {
            if (OnNewConnectionForScript != null)
            {
                // Subscriber exceptions are logged so that the IDE connection handler is not
                // interrupted.
                try
                { OnNewConnectionForScript(this, this.Session); }
                catch (System.Exception exe)
                { ExtensibilityLogger.Instance.Exception(exe); }
            }
        }

        /// <summary>
        /// Raise OnSave event.
        /// </summary>
        internal void RaiseOnSave()
        {
            if (OnSave != null)
            { OnSave(this); }
        }

        /// <summary>
        /// Raise OnSessionChange event.
        /// </summary>
        internal void RaiseOnSessionChange()
        {
            if (OnSessionChange != null)
            { OnSessionChange(this); }
        }

        /// <summary>
        /// Raise OnShow event.
        /// </summary>
        internal override void RaiseOnShow()
        {
            // Tab controls are refreshed before base handling, so tab colors are reapplied to
            // controls current at show time.
            QueryTextEditorHelper.UpdateTabColorData(m_tabBorders, m_tabLabels, m_window, m_wrapper, m_tabColor, m_tabLabelColor);
            base.RaiseOnShow();
        }

        /// <summary>
        /// Raise OnTextChanged event.
        /// </summary>
        internal void RaiseOnTextChanged()
        {
            if (OnTextChanged != null)
            { OnTextChanged(this); }
        }

        #endregion Public

        #region Protected
        /// <summary>
        /// Is called when docking has changed for the window (when the window get active or when position of window has changed)
        /// </summary>
        protected override void DockingChanged()
        {
            // Borders are dropped so UpdateTabColorData collects the ones belonging to the new
            // docking layout.
            m_tabBorders.Clear();
            QueryTextEditorHelper.UpdateTabColorData(m_tabBorders, m_tabLabels, this.m_window, this.m_wrapper, this.m_tabColor, this.m_tabLabelColor);
        }

        /// <summary>
        /// Gets the zoom level.
        /// </summary>
        /// <param name="activeView">The active view.</param>
        /// <returns></returns>
        protected virtual double GetZoomLevel(Microsoft.VisualStudio.TextManager.Interop.IVsTextView activeView)
        {
            // The zoom level defaults to 100 when the WPF view or its ZoomLevel cannot be read.
            double dZoomLevel = 100.0;
            try
            {
                object zoomControlObject = ReflectionHelper.GetProperty(m_activeView, SelsaRen.Common.Extensibility.Properties.Resource.WPF_TEXT_VIEW_PROPERTY) as object;
                if (zoomControlObject != null)
                    return Convert.ToDouble(ReflectionHelper.GetProperty(zoomControlObject, "ZoomLevel"));
            }
            catch (Exception e)
            { ExtensibilityLogger.Instance.Exception(e); }
            return dZoomLevel;
        }

        /// <summary>
        /// Highlight text for specified location.
        /// </summary>
        /// <param name="activeView">The MSSQL Editor window instance.</param>
        /// <param name="left">The left Column.</param>
        /// <param name="startPosition">The start Column.</param>
        /// <param name="right">The right Column.</param>
        /// <param name="endPosition">The end Column.</param>
        /// <param name="color">The highlight color.</param>
        protected virtual void HighlightText(object activeView, int left, int startPosition, int right, int endPosition, System.Windows.Media.Color color)
        {
            QueryTextEditorHelper.HighlightText(activeView, left, startPosition, right, endPosition, color);
        }

        /// <summary>
        /// Initializes the query execution events.
        /// </summary>
        /// <param name="caption">The document caption.</param>
        protected void InitializeQueryExecutionEventAll(string caption)
        {
            // A missing key reads as false, so the first window for a caption hooks the events.
            // Later windows return early.
            s_queryEditorAttachedToExec.TryGetValue(caption, out bool exist);
            if (exist)
            { return; }

            m_dbNamePanel = QueryEventHelper.InitializeQueryExecutionEventAll
                (caption, m_wrapper, m_ssmsScriptEditorControl,
                m_vsScriptEditorControl, m_sqlEditorAssembly, this);

            // The database name panel may be absent, in which case database-change tracking is not
            // wired.
            if (m_dbNamePanel != null)
            { m_dbNamePanel.TextChanged += new System.EventHandler(dbNamePanel_TextChanged); }

            // The caption is marked only after hooking, so a throw above leaves it unmarked.
            s_queryEditorAttachedToExec[caption] = true;
        }

        /// <summary>
        /// Raise OnZoomLevelChanged event.
        /// </summary>
        protected void RaiseOnZoomLevelChanged()
        {
            if (OnZoomLevelChanged != null)
            { OnZoomLevelChanged(this); }
        }

        /// <summary>
        /// Removes the highlighting by WPF.
        /// </summary>
        /// <param name="activeView">The MSSQL Editor window instance.</param>
        protected virtual void RemoveHighlightingByWpf(object activeView)
        {
            Microsoft.VisualStudio.Text.Editor.IWpfTextView textViewWpf;
            System.Windows.FrameworkElement textView;

            var layer = QueryTextEditorHelper.GetAdornmentLayer(activeView, out textViewWpf, out textView);
            // Only adornments carrying the highlighting tag are removed; other adornments in the
            // layer stay.
            if (layer != null && textViewWpf != null)
            { layer.RemoveAdornmentsByTag(SelsaRen.Common.Extensibility.Properties.Resource.HIGHLIGHTING_TAG); }
        }
        #endregion Protected

        #region Private
        /// <summary>
        /// Handles the execution finish event of the script editor.
        /// </summary>
        /// <param name="sender">The Event sender.</param>
        /// <param name="args">The Event arguments.</param>
        [Obfuscation(Exclude = true, Feature = "default", StripAfterObfuscation = false)]
        private void ExecutionFinishHandler(object sender, object args)
        {
            object executionResult = ReflectionHelper.GetProperty(args, "ExecutionResult");
            // Event args without an ExecutionResult property are ignored.
            if (executionResult == null)
            { return; }

            // The result is mapped by enum member name. A name with no match in
            // Enums.ScriptExecutionResult makes Enum.Parse throw.
            Enums.ScriptExecutionResult result = (Enums.ScriptExecutionResult)Enum.Parse(typeof(Enums.ScriptExecutionResult), executionResult.ToString());
            RaiseOnExecutionFinish(result);
        }

        /// <summary>
        /// Handles the execution start event of the script editor.
        /// </summary>
        /// <param name="sender">The Event sender.</param>
        /// <param name="args">The Event arguments.</param>
        [Obfuscation(Exclude = true, Feature = "default", StripAfterObfuscation = false)]
        private void ExecutionStartHandler(object sender, object args)
        {
            RaiseOnExecutionStart();
        }

        /// <summary>
        /// Handles the execution start event of the script editor
        /// for editors that expect a result from the handler.
        /// </summary>
        /// <param name="sender">The Event sender.</param>
        /// <param name="args">The Event arguments.</param>
        /// <returns>Always true.</returns>
        [Obfuscation(Exclude = true, Feature = "default", StripAfterObfuscation = false)]
        private bool ExecutionStartHandler2012(object sender, object args)
        {
            // The event source expects a return value; true is always returned.
            RaiseOnExecutionStart();
            return true;
        }

        /// <summary>
        /// Called when the text of the database name panel changes.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event data.</param>
        private void dbNamePanel_TextChanged(object sender, System.EventArgs e)
        {
            // NewConnectionForScript sets the flag so that the panel change it causes is not
            // treated as a database switch. The flag is always cleared afterwards, so only one
            // change is skipped.
            if (!m_newConnectionCreated)
            {
                System.Windows.Forms.ToolStripStatusLabel dbNamePanel = (System.Windows.Forms.ToolStripStatusLabel)sender;
                EFCurrentSession session = Session;
                if (session != null)
                {
                    // The session is copied rather than edited in place, so the old instance stays
                    // as it was.
                    EFCurrentSession efSession = new EFCurrentSession(session);
                    // The old key is removed first because the connection string changes with the
                    // database name. Removing it after the change would leave the stale entry
                    // behind.
                    m_wrapper.RemoveSession(Session.Session.ConnectionString);
                    // The new database name comes from the panel's tooltip text, not its display
                    // text.
                    efSession.Session.DatabaseName = dbNamePanel.ToolTipText;
                    m_wrapper.AddSession(efSession.Session.ConnectionString, efSession);

                    // Assigning a new instance always raises OnSessionChange.
                    Session = efSession;
                    m_database = new MsSQLConnection(efSession.Session);

                    // An unsupported server only records the message; other connect errors
                    // propagate.
                    try
                    { m_database.Connect(); }
                    catch (UnsupportedSqlServerException ex)
                    { UnsupportedServerMessage = ex.ConstructProductMessage(); }
                }
            }
            m_newConnectionCreated = false;
        }

        /// <summary>
        /// Manages the markers.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event data.</param>
        private void m_markers_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            QueryTextEditorHelper.ManageMarkers(sender, e, this.m_window, this.m_serviceProvider);
        }

        /// <summary>
        /// Creates the new connection for script.
        /// </summary>
        /// <param name="objectSQLScriptEditorControl">The SQL Script editor control.</param>
        /// <param name="objectDocumentEvent">The Document event.</param>
        [Obfuscation(Exclude = true, Feature = "default", StripAfterObfuscation = false)]
        private void NewConnectionForScript(object objectSQLScriptEditorControl, object objectDocumentEvent)
        {
            // This must be set before the helper runs, because the helper can change the database
            // panel text and trigger dbNamePanel_TextChanged.
            m_newConnectionCreated = true;
            EFCurrentSession session = QueryConnectionHelper.NewConnectionForScript(objectSQLScriptEditorControl, objectDocumentEvent, m_wrapper);
            // A null session leaves the current session untouched, but subscribers are still
            // notified below.
            if (session != null)
            {
                if (Session != null)
                { m_wrapper.RemoveSession(Session.Session.ConnectionString); }
                // A failure to register the session is logged, and the window still switches to
                // the new session.
                try
                { m_wrapper.AddSession(session.Session.ConnectionString, session); }
                catch (Exception exe)
                { ExtensibilityLogger.Instance.Exception(exe); }
                Session = session;
                // No Connect call is made here, unlike the other places that build a connection.
                m_database = new MsSQLConnection(Session.Session);
            }
            RaiseOnNewConnectionForScript();
        }

        /// <summary>
        /// Raise Text buffer changed event.
        /// </summary>
        /// <param name="sender">The Event sender.</param>
        /// <param name="e">The Event arguments.</param>
        [Obfuscation(Exclude = true, Feature = "default", StripAfterObfuscation = false)]
        private void TextBuffer_Changed(object sender, object e)
        {
            // This is bound by name through reflection in the constructor, so it must keep this
            // name and signature.
            RaiseOnTextChanged();
        }

        /// <summary>
        /// Raise Text view zoom level changed event.
        /// </summary>
        /// <param name="sender">The Event sender.</param>
        /// <param name="e">The Event arguments.</param>
        [Obfuscation(Exclude = true, Feature = "default", StripAfterObfuscation = false)]
        private void textView_ZoomLevelChanged(object sender, object e)
        {
            // This is bound by name through reflection in the constructor, so it must keep this
            // name and signature.
            RaiseOnZoomLevelChanged();
        }
        #endregion Private
        #endregion Methods
    }
}
