/*
 * Links a host editor's active document to a code structure tree view and keeps that view fed with
 * statements. ExecCodeStructure is the entry point: it captures the active document, registers it
 * in a document table, creates the viewer tab set, hosts a new view in the parent control the host
 * supplies, and subscribes to the view's events. Tabs keyed by DocumentKey supply statements to
 * the view, while text and focus events from the host either go to the ChangesTrackersTabs
 * singleton or rebind the one stored key to the newly focused document. Selecting a statement
 * calls back into the host to highlight its text, and closing clears the table and asks the host
 * to remove the window. DocumentData and ErrorDescription hold per-document view and parse error
 * data, with errors ordered by location and then by message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Complete.Types;
using SelsaRen.Common.Formatting.CodeStructureView;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.ReactiveTelemetry;
using System.Windows.Forms;
using SelsaRen.Common.Db;

namespace SelsaRen.Complete.CodeStructure
{
    /// <summary>
    /// Works only through the delegates passed to its constructor, so it never touches editor
    /// objects itself; documents are opaque objects compared by reference.
    /// </summary>
    public class CodeStructureProvider : ICodeStructureViewerProvider
    {
        /// <summary>
        /// Gets or sets a value indicating whether the provider is enabled or not
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Captured by ExecCodeStructure and by focus switches; enable, disable, refresh and close
        /// build their keys from this stored value rather than asking the host again.
        /// </summary>
        object m_activeDocument;
        /// <summary>
        /// GetCodeStructureView and SetCodeStructureView lock on this table, while AddDocument, the
        /// close handler and the focus handler read or change it without the lock.
        /// </summary>
        readonly Dictionary<DocumentKey, DocumentData> m_documents = new Dictionary<DocumentKey, DocumentData>();

        GetTextRangeHandler m_getTextRangeHandler;
        Func<object> m_getActiveDocument;
        Func<CurrentSession> m_getActiveDocumentSession;
        Func<Control> m_getCodeStrucutreParentControl;
        Action<Location, Location> m_highlightText;
        Action m_removeCodeStructureAddinWindow;
        /// <summary>
        /// Serialises AddTab so that adding a tab, binding its statements to the view and
        /// initialising it happen as one step.
        /// </summary>
        readonly object m_tabsLock = new object();
        /// <summary>
        /// Created by ActivateCodeStructureViewer and set back to null on deactivation; AddTab,
        /// FreeCodeStructureTab, AutoRefreshCodeStructure and Document_Focused call it without a
        /// null check, so activation must come first.
        /// </summary>
        CodeStructureViewerTabs CodeStructureViewerTabs { get; set; }

        /// <summary>
        /// Gets a value indicating whether the Code structure viewer is activated or not
        /// </summary>
        public bool IsCodeStructureViewerActivated { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the Code structure viewer is enabled or not
        /// </summary>
        public bool IsCodeStructureViewerEnabled { get; set; }

        /// <summary>
        /// Initializes a new instance of the CodeStructureProvider class
        /// </summary>
        public CodeStructureProvider(GetTextRangeHandler getTextRange, Func<object> getActiveDocument, Func<Control> getCodeStrucutreParentControl, Func<CurrentSession> getActiveDocumentSession,
            Action<Location, Location> highlightText, Action removeCodeStructureAddinWindow)
        {
            m_getTextRangeHandler = getTextRange;
            m_getActiveDocument = getActiveDocument;
            m_getCodeStrucutreParentControl = getCodeStrucutreParentControl;
            m_getActiveDocumentSession = getActiveDocumentSession;
            m_highlightText = highlightText;
            m_removeCodeStructureAddinWindow = removeCodeStructureAddinWindow;
            // The shared change tracker gets the host's text-range callback and a wait interval of
            // 500, in whatever unit ChangesTrackersTabs uses.
            ChangesTrackersTabs.Instance.SetGetTextRangeHandler(m_getTextRangeHandler);
            ChangesTrackersTabs.Instance.SetWaitInterval(500);
        }

        /// <summary>
        /// For a document without a view, enables the provider, registers the document, creates the
        /// tab set, and then hosts and wires a new view. For a document that already has a view, it
        /// skips that setup and only reactivates change tracking. Throws when the host reports no
        /// active document.
        /// </summary>
        public void ExecCodeStructure()
        {
            m_activeDocument = m_getActiveDocument.Invoke();
            if (m_activeDocument != null)
            {
                if (GetCodeStructureView(m_activeDocument) == null)
                {
                    IsEnabled = true;
                    var key = new DocumentKey(m_getActiveDocument.Invoke());
                    AddDocument(key);
                    ActivateCodeStructureViewer();
                    ActivateCodeStructureTree();
                    AddCodeStructureToActiveScriptWindow(m_getCodeStrucutreParentControl.Invoke(), m_activeDocument);
                }
                // Runs on both first and repeated calls, so change tracking follows whichever
                // document is current.
                ChangesTrackersTabs.Instance.Activate(m_activeDocument);
                Telemetry.Instance.FeatureClick("Code structure", "Code structure", null);
            }
            else
            {
                throw new Exception("No active script window is available");
            }
        }

        /// <summary>
        /// Refreshes CodeStructureView item theme which depends of a current theme of the Template explorer
        /// </summary>
        /// <param name="name"></param>
        public void RefreshCodeStructureTheme(string name)
        {
            var codeStructureView = GetCodeStructureView(m_getActiveDocument.Invoke());
            if (codeStructureView != null)
                codeStructureView.RefreshCodeStructureTheme(name);
        }

        /// <summary>
        /// A duplicate key is ignored, so registering a document again keeps its existing
        /// DocumentData and view.
        /// </summary>
        internal void AddDocument(DocumentKey documentKey)
        {
            if (!m_documents.ContainsKey(documentKey))
                m_documents.Add(documentKey, new DocumentData());
        }

        void RemoveCodeStructureFromScriptWindow(CodeStructureView codeStructureView)
        {
            var control = codeStructureView.Window as Control;
            if (null != control)
            {
                var panel = control;
                if (panel != null && panel.Controls.Count > 0)
                    panel.Controls.Clear();
                SetCodeStructureView(null, m_documents.Where(i => i.Value.CodeStructureView == codeStructureView));
            }
            codeStructureView.Dispose();
        }

        /// <summary>
        /// Wires events and stores the view only after it has been placed in the parent; if placing
        /// fails, the view is disposed so that no unhosted instance stays behind.
        /// </summary>
        void AddCodeStructureToActiveScriptWindow(Control parentControl, object activeWindow)
        {
            var codeStructureView = CreateCodeStructureView(parentControl);
            if (AddCodeStructureToScriptEditor(codeStructureView, parentControl))
            {
                EnableCodeStructureViewer(codeStructureView);
                SetCodeStructureView(codeStructureView, activeWindow);
			}
			else
                codeStructureView.Dispose();
        }

        /// <summary>
        /// Returns false when either argument is null, in which case nothing is added. Otherwise
        /// every existing child of the parent is removed, so the view becomes its only content.
        /// </summary>
        internal static bool AddCodeStructureToScriptEditor(CodeStructureView codeStructureView, Control parentControl)
        {
            if (codeStructureView == null || parentControl == null) //For instance WinExplorer window does not insert code structure
                return false;

            codeStructureView.Dock = DockStyle.Fill;
            (parentControl as DevExpress.XtraEditors.XtraUserControl).Controls.Clear();
            (parentControl as DevExpress.XtraEditors.XtraUserControl).Controls.Add(codeStructureView);

            return true;
        }

        CodeStructureView CreateCodeStructureView(object activeWindow)
        {
            // 'ActiveWindow' variable needs for getting an active query editor:
            // + a replacing a 'CodeStructureView' with another script window.
            // + reactivation 'CodeStructureView' on the same script window 
            // (instead of a creating a new 'CodeStructureView' instance).
            return new CodeStructureView(this) { Window = activeWindow, Dock = DockStyle.Fill };
        }

        /// <summary>
        /// Looks up the view of the current host document; if there is one that isn't yet
        /// activated, its tab is added with change tracking and without queueing.
        /// </summary>
        private void ActivateCodeStructureTree()
        {
            var codeStructureView = GetCodeStructureView(m_getActiveDocument.Invoke());
            if (codeStructureView != null)
                ActivateCodeStructureTree(m_getActiveDocument.Invoke(), codeStructureView);
        }

        private void ActivateCodeStructureTree(object document, CodeStructureView codeStructureView)
        {
            if (!codeStructureView.IsActivated)
            {
                var documentKey = new DocumentKey(document);
                ActivateCodeStructureViewer(documentKey, codeStructureView);
            }
        }

        /// <summary>
        /// Idempotent: a second call keeps the existing tab set instead of replacing it and losing
        /// its tabs.
        /// </summary>
        public void ActivateCodeStructureViewer()
        {
            if (IsCodeStructureViewerActivated)
                return;

            IsCodeStructureViewerActivated = true;
            CodeStructureViewerTabs = new CodeStructureViewerTabs();
        }

        /// <summary>
        /// The tab set is disposed whether or not the flag was set, so calling this twice is
        /// harmless.
        /// </summary>
        public void DeactivateCodeStructureViewer()
        {
            if (IsCodeStructureViewerActivated)
                IsCodeStructureViewerActivated = false;
            DisposeCodeStructureViewerTabs();
        }

        /// <summary>
        /// Builds its key from m_activeDocument, so that field must already be set, as
        /// ExecCodeStructure does before calling here.
        /// </summary>
        public void EnableCodeStructureViewer(CodeStructureView codeStructureView)
        {
            IsCodeStructureViewerEnabled = true;
            var documentKey = new DocumentKey(m_activeDocument);
            InitializeCodeStructureViewer(documentKey, codeStructureView);
        }

        /// <summary>
        /// Resets the active document's tab and then frees it; with no tab set, only the flag
        /// changes.
        /// </summary>
        public void DisableCodeStructureViewer()
        {
            IsCodeStructureViewerEnabled = false;
            var documentKey = new DocumentKey(m_activeDocument);
            if (CodeStructureViewerTabs != null)
            {
                if (CodeStructureViewerTabs != null)
                {
                    CodeStructureViewerTabs.ResetTab(documentKey);
                    CodeStructureViewerTabs.FreeTab(documentKey);
                }
            }
        }

        /// <summary>
        /// Like RefreshCodeStructure, returns silently when the provider is disabled, the viewer
        /// isn't activated, or MvoCheck rejects the current session's server. With auto-refresh on,
        /// the tab is re-added with change tracking and queued; with it off, the tab is freed with
        /// the second argument true.
        /// </summary>
        public void AutoRefreshCodeStructure(CodeStructureView codeStructureView)
        {
            if (!IsEnabled || !IsCodeStructureViewerActivated)
                return;

            if (!SelsaRen.Common.Extensibility.MvoCheck.Instance.IsSeverSupported(m_getActiveDocumentSession.Invoke(), false))
                return;

            var documentKey = new DocumentKey(m_activeDocument);
            if (codeStructureView.IsAutoRefreshEnabled)
            {
                AddTab(documentKey, codeStructureView, true, true);
            }
            else
                CodeStructureViewerTabs.FreeTab(documentKey, true);
        }

        /// <summary>
        /// A manual refresh re-adds the tab queued, but without change tracking.
        /// </summary>
        public void RefreshCodeStructure(CodeStructureView codeStructureView)
        {
            if (!IsEnabled || !IsCodeStructureViewerActivated)
                return;

            if (!SelsaRen.Common.Extensibility.MvoCheck.Instance.IsSeverSupported(m_getActiveDocumentSession.Invoke(), false))
                return;

            var documentKey = new DocumentKey(m_activeDocument);
            AddTab(documentKey, codeStructureView, false, true);
        }

        public void ActivateCodeStructureViewer(DocumentKey documentKey, CodeStructureView codeStructureView)
        {
            AddTab(documentKey, codeStructureView, true, false);
        }


        /// <summary>
        /// Returns null both for an unregistered document and for a registered one whose view
        /// hasn't been stored yet.
        /// </summary>
        public CodeStructureView GetCodeStructureView(object document)
        {
            var key = new DocumentKey(document);
            lock (m_documents)
            {
                return m_documents.TryGetValue(key, out var documentData) 
                    ? documentData.CodeStructureView 
                    : null;
            }
        }

        /// <summary>
        /// Only updates an existing entry; for an unregistered document nothing happens, so
        /// AddDocument must run first.
        /// </summary>
        public void SetCodeStructureView(CodeStructureView codeStructureView, object document)
        {
            lock (m_documents)
            {
                var key = new DocumentKey(document);
                if (m_documents.ContainsKey(key))
                    m_documents[key].CodeStructureView = codeStructureView;
            }
        }

        /// <summary>
        /// The tab is reset before it is freed, the same order DisableCodeStructureViewer uses.
        /// </summary>
        public void FreeCodeStructureTab(object activeDocument)
        {
            var documentKey = new DocumentKey(activeDocument);

            CodeStructureViewerTabs.ResetTab(documentKey);
            CodeStructureViewerTabs.FreeTab(documentKey);
        }

        void DisposeCodeStructureViewerTabs()
        {
            if (CodeStructureViewerTabs != null)
            {
                CodeStructureViewerTabs.Dispose();
                CodeStructureViewerTabs = null;
            }
        }

        /// <summary>
        /// Removing each handler before adding it means a view initialised again doesn't get
        /// duplicate subscriptions, which would fire highlight and close callbacks twice. The tab
        /// is added only when the provider is enabled and activated, and ExecCodeStructure sets
        /// both before reaching here.
        /// </summary>
        void InitializeCodeStructureViewer(DocumentKey documentKey, CodeStructureView codeStructureView)
        {
            codeStructureView.SelectedItemChanged -= SelectedItemChanged;
            codeStructureView.SelectedItemChanged += SelectedItemChanged;
            codeStructureView.ClearSelection -= ClearSelectionHandler;
            codeStructureView.ClearSelection += ClearSelectionHandler;
            codeStructureView.Close -= CloseCodeStrucutreViewHandler;
            codeStructureView.Close += CloseCodeStrucutreViewHandler;
            if (IsEnabled && IsCodeStructureViewerActivated)
                AddTab(documentKey, codeStructureView, true, false);
        }

        /// <summary>
        /// Order matters: the tab must exist before its statements can be fetched and bound to the
        /// view, and it is initialised only after the view is bound. The two flags are passed
        /// through unchanged to InitializeTab.
        /// </summary>
        void AddTab(DocumentKey documentKey, CodeStructureView codeStructureView, bool needChangesTracking, bool enqueueCalling)
        {
            lock (m_tabsLock)
            {
                CodeStructureViewerTabs.AddTab(documentKey);
                codeStructureView.SetStatements(CodeStructureViewerTabs.GetTabStatements(documentKey) as INotifyCollection);
                CodeStructureViewerTabs.InitializeTab(documentKey, needChangesTracking, enqueueCalling);
            }
        }

        /// <summary>
        /// The highlighted range runs from the beginning of the statement's first terminal to the
        /// end of the whole statement.
        /// </summary>
        void SelectedItemChanged(Statement selectedStatement)
        {
            m_highlightText.Invoke(selectedStatement.FirstTerminalLocation.LocationBegin,
                selectedStatement.StatementLocation.LocationEnd);
        }

        /// <summary>
        /// Two default locations tell the host to clear any highlight.
        /// </summary>
        void ClearSelectionHandler()
        {
            m_highlightText.Invoke(new Location(), new Location());
        }

        /// <summary>
        /// Closing disables the provider, frees the active tab and empties the whole document
        /// table, so the next ExecCodeStructure rebuilds everything from scratch. The host's
        /// removal callback runs even when sender is null.
        /// </summary>
        void CloseCodeStrucutreViewHandler(object sender, EventArgs e)
        {
            CodeStructureView codeStructureView = (CodeStructureView)sender;
            if (codeStructureView != null)
            {
                IsEnabled = false;
                codeStructureView.Deactivate();
                FreeCodeStructureTab(m_activeDocument);
                m_documents.Clear();
                codeStructureView.Visible = false;
            }
            m_removeCodeStructureAddinWindow.Invoke();
        }

		/// <summary>
		/// Ignored while the provider is disabled; otherwise the change is handed to the shared
		/// tracker under a key for the changed document.
		/// </summary>
		public void Document_TextChanged(object p)
		{
			if (!IsEnabled)
				return;

			var key = new DocumentKey(p);
			ChangesTrackersTabs.Instance.ChangeTextProcess(key);
		}

		/// <summary>
		/// Instead of building a new view for each document, the single existing view is moved to
		/// the newly focused document. Returns without change when the provider is disabled, focus
		/// hasn't moved, or no document is registered.
		/// </summary>
		public void Document_Focused(object focusedDocument)
		{
			if (!IsEnabled)
				return;
			if (m_activeDocument != focusedDocument)
			{
				if (m_documents.Count == 0)
					return;


				/// A strong assumption here is that 'm_documents' has only one key-value pair, 
				/// since the 'm_documents' is cleared each time the code structure view is closed.
				var key = m_documents.First().Key;
				var data = m_documents[key];
				if (data != null && data.CodeStructureView != null)
				{
					// Changing the key in place works because DocumentKey.GetHashCode is the same
					// for every key: if the key held document A and B gains focus, the same entry
					// is now found for B and no longer for A, and m_activeDocument becomes B as
					// well.
					key.Document = m_activeDocument = focusedDocument;

					// The view is deactivated and the tab freed before the rebound key is added
					// again, with change tracking on and the call queued.
					data.CodeStructureView.Deactivate();
					CodeStructureViewerTabs.FreeTab(key, true);
					AddTab(key, data.CodeStructureView, true, true);
				}
			}
		}
	}


	/// <summary>
	/// Contains document reference
	/// </summary>
	public class DocumentKey : IEquatable<DocumentKey>, IEquatable<object>
{
    /// <summary>
    /// Mutable through Document, which the focus handler uses to rebind a key that is already
    /// stored in a dictionary.
    /// </summary>
    object m_document;

    internal DocumentKey(object document)
    {
        m_document = document;
    }

    /// <summary>
    /// Gets or sets a DTE Document reference
    /// </summary>
    public object Document
    {
        get { return m_document; }
        set { m_document = value; }
    }

    /// <summary>
    /// GetHashCode for DocumentKey
    /// </summary>
    /// <returns></returns>
    public override int GetHashCode()
    { return 0; }

    /// <summary>
    /// Implements IEquatable.Equals, so we can be used as a key in a Dictionary
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public bool Equals(DocumentKey other)
    {
        // Throws on null instead of returning false; Equals(object) screens out nulls before it
        // reaches here.
        if (other == null)
            throw new ArgumentNullException("other");

        try
        {
            // With object operands, == is reference equality, so two keys match only when they
            // wrap the same instance or both wrap null. Because GetHashCode returns 0 for every
            // key, dictionary lookups depend on this comparison alone.
            return Document == other.Document ||
                    ((Document != null) &&
                     (other.Document != null) &&
                     (Document != null && other.Document != null) &&
                     (Document == other.Document));
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Implements Object.Equals
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public override bool Equals(object other)
    {
        // A null or non-DocumentKey argument gives false instead of reaching the throwing
        // overload.
        var key = other as DocumentKey;
        return key != null && Equals(key);
    }

    /// <summary>
    /// Gives information about the DocumentKey object
    /// Used in infrastructure for issues investigations
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        // A null document is printed as placeholder text instead of an empty value.
        try
        {
            return String.Format(System.Globalization.CultureInfo.InvariantCulture,
                                    "DocumentKey {0}", m_document ?? "FullName is null");
        }
        catch (Exception) { }
        return String.Format(System.Globalization.CultureInfo.InvariantCulture, "DocumentKey {0}", "FullName with exception");
    }
}

    /// <summary>
    /// Contain all necessary data for a single document
    /// </summary>
    public class DocumentData : IDisposable
    {
        /// <summary>
        /// Gets or sets an error list from the parser
        /// </summary>
        public ErrorList ErrorList { get; set; }

        /// <summary>
        /// Gets or sets a reference to a Code structure view
        /// </summary>
        public CodeStructureView CodeStructureView { get; set; }

        /// <summary>
        /// Gets or sets document's lines
        /// </summary>
        public string[] Lines { get; set; }

        /// <summary>
        /// Gets all errors for a document
        /// </summary>
        public List<ErrorDescription> AllErrors
        {
            get { return m_allErrors; }
        }

        /// <summary>
        /// Get visible errors for a document
        /// </summary>
        public List<ErrorDescription> VisibleErrors
        {
            get { return m_visibleErrors; }
        }

        /// <summary>
        /// Gets or sets a reference for <see cref="EditorWindow"/> instance of currently active document
        /// </summary>
        public EditorWindow EditorWindow { get; set; }

        /// <summary>
        /// Free all resources used by a current class instance
        /// </summary>
		public void Dispose()
		{
            // Only the all-errors list is emptied; VisibleErrors keeps its items.
            if (m_allErrors != null)
                m_allErrors.Clear();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Both lists are created once and are readonly, so AllErrors and VisibleErrors never
        /// return null.
        /// </summary>
        readonly List<ErrorDescription> m_allErrors = new List<ErrorDescription>();
        readonly List<ErrorDescription> m_visibleErrors = new List<ErrorDescription>();
    }

    /// <summary>
    /// Description for each error
    /// </summary>
    public class ErrorDescription : IComparable<ErrorDescription>, IComparable<SyntaxError>
    {
        /// <summary>
        /// The error supplies every sort key used by CompareTo; the marker takes no part in
        /// ordering.
        /// </summary>
        readonly SyntaxError m_error;
        object m_marker;

        internal ErrorDescription(SyntaxError error, object marker)
        {
            m_error = error;
            m_marker = marker;
        }

        internal SyntaxError Error
        {
            get { return m_error; }
        }

        internal object Marker
        {
            get { return m_marker; }
            set { m_marker = value; }
        }

        /// <summary>
        /// Implement IComparable.CompareTo
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(ErrorDescription other)
        {
            // Compares by the wrapped error, so two descriptions with equal errors but different
            // markers compare as 0.
            if (other == null)
                throw new ArgumentNullException("other");

            return CompareTo(other.Error);
        }

        public int CompareTo(SyntaxError other)
        {
            if (other == null)
                throw new ArgumentNullException("other");

            // Orders by begin location, then end location, then an ordinal comparison of messages.
            // For example, two errors starting at the same location sort by which one ends first,
            // and only errors with identical begin and end are ordered by message text.
            int compare = m_error.BeginLocation.CompareTo(other.BeginLocation);
            if (compare == 0)
                compare = m_error.EndLocation.CompareTo(other.EndLocation);
            if (compare == 0)
                compare = String.Compare(m_error.Message, other.Message, StringComparison.Ordinal);

            return compare;
        }
    }
}
