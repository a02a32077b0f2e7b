using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using SelsaRen.Activation;
using SelsaRen.Common.Formatting.Autocomplete;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Complete.CodeStructure;
using SelsaRen.Complete.Types;

namespace SelsaRen.Complete.Msvs
{
    /// <summary>
    /// The Visual Studio side of the autocomplete engine. It reads and edits the
    /// query documents through DTE and hands the work on to 061's helper (hint lists), 154's engine and syntax
    /// highlighter, and 061's code-structure provider.
    /// </summary>
    public sealed class AutocompleteProvider : IAutocompleteProvider, ICodeStructureViewerProvider, IDisposable
    {
        /// <summary>
        /// The panes of a closed query window.
        /// </summary>
        public sealed class TabClosedEventArgs : EventArgs
        {
            public TabClosedEventArgs(ErrorList errorList, CodeStructureView codeStructureView)
            {
                ErrorList = errorList;
                CodeStructureView = codeStructureView;
            }

            public ErrorList ErrorList { get; private set; }

            public CodeStructureView CodeStructureView { get; private set; }
        }

        private readonly DTE2 m_dte;
        private readonly Autocomplete m_autocomplete;
        private readonly CodeStructureProvider m_codeStructureProvider;
        private readonly DocumentEvents m_documentEvents;
        private readonly Dictionary<DocumentKey, ConnectionSettings> m_connectionSettings = new Dictionary<DocumentKey, ConnectionSettings>();
        private readonly Dictionary<DocumentKey, string> m_initialConnectionStrings = new Dictionary<DocumentKey, string>();
        private readonly Dictionary<DocumentKey, ErrorList> m_errorLists = new Dictionary<DocumentKey, ErrorList>();
        private AutocompleteHelper m_autocompleteHelper;
        private SyntaxHighlighterTabs m_syntaxHighlighterTabs;
        private bool m_changesTrackersActivated;
        private IntPtr m_activePoint;

        public event EventHandler<TabClosedEventArgs> TabClosed;

        public AutocompleteProvider(DTE2 dte)
        {
            m_dte = dte;

            m_autocomplete = new Autocomplete();
            m_autocomplete.SnippetsManager.LoadSnippetsFromXmlFolder();
            m_autocomplete.GetTextRange += GetTextRange;
            m_autocomplete.InsertTextRange += InsertTextRange;
            m_autocomplete.DeleteTextRange += DeleteTextRange;
            m_autocomplete.SetCursor += SetCursor;
            CompleteOptions.Instance.SaveToComplete(m_autocomplete, null);

            m_codeStructureProvider = new CodeStructureProvider(GetTextRange, () => ActiveDocument, () => null, () => null, SelectText, () => { });

            m_documentEvents = dte.Events.get_DocumentEvents(null);
            m_documentEvents.DocumentClosing += DocumentClosing;
        }

        #region Properties

        public Autocomplete Autocomplete
        {
            get { return m_autocomplete; }
        }

        public SyntaxHighlighterTabs SyntaxHighlighterTabs
        {
            get { return m_syntaxHighlighterTabs; }
        }

        public Document ActiveDocument { get; set; }

        /// <summary>
        /// The connection last chosen; documents with none of their own take it.
        /// </summary>
        public string ActiveConnectionString { get; set; }

        public object ServiceProvider
        {
            get { return m_dte as Microsoft.VisualStudio.OLE.Interop.IServiceProvider; }
        }

        public bool IsSyntaxHighlighterActivated
        {
            get { return m_syntaxHighlighterTabs != null; }
        }

        public bool IsEnabled
        {
            get { return m_codeStructureProvider.IsEnabled; }
        }

        public bool IsCodeStructureViewerActivated
        {
            get { return m_codeStructureProvider.IsCodeStructureViewerActivated; }
        }

        public bool IsCodeStructureViewerEnabled
        {
            get { return m_codeStructureProvider.IsCodeStructureViewerEnabled; }
            set { m_codeStructureProvider.IsCodeStructureViewerEnabled = value; }
        }

        #endregion

        #region Autocomplete

        public bool IsAutocompleteActivated()
        {
            return m_autocompleteHelper != null;
        }

        public void ActivateAutocomplete()
        {
            // As 061's integrator: an expired licence turns autocomplete off instead of creating the helper.
            if (ActivationManager.Instance(null).State == ActivationState.Expired)
            {
                DeactivateAutocomplete(false, null);
                return;
            }

            m_autocompleteHelper = new AutocompleteHelper(this, m_autocomplete, m_dte.MainWindow.HWnd);
            CompleteOptions.Instance.IsEnableComplete = true;
            CompleteOptions.Instance.SaveLastOptions();
        }

        /// <summary>
        /// Turns autocomplete off; a disconnect leaves the saved options as they are. With a document only its tab is
        /// dropped from the engine, otherwise all of them.
        /// </summary>
        public void DeactivateAutocomplete(bool disconnect, Document document)
        {
            CompleteOptions.Instance.IsEnableComplete = false;
            if (!disconnect)
                CompleteOptions.Instance.SaveLastOptions();

            if (m_autocompleteHelper != null)
            {
                m_autocompleteHelper.Dispose();
                m_autocompleteHelper = null;
            }

            if (document != null)
                m_autocomplete.RemoveTab(new DocumentKey(document));
            else
                m_autocomplete.FreeTabs();
        }

        public void ShowHintListForSnippets()
        {
            m_autocompleteHelper.ShowSnippetHints();
        }

        public void ActivateTab(Document document)
        {
            var key = new DocumentKey(document);
            var connectionString = GetConnectionString(key);

            if (m_autocompleteHelper != null)
            {
                m_autocomplete.AddTab(key, connectionString);
                m_autocompleteHelper.ActiveTabKey = key;
            }

            if (m_syntaxHighlighterTabs != null)
            {
                if (!m_syntaxHighlighterTabs.IsExistsTab(key))
                    m_syntaxHighlighterTabs.AddTab(key, connectionString);
                m_syntaxHighlighterTabs.ActivateTab(key);
            }

            if (m_changesTrackersActivated)
                ChangesTrackersTabs.Instance.Activate(key);
        }

        public void DeactivateTab(Document document)
        {
            var key = new DocumentKey(document);

            if (m_autocompleteHelper != null)
                m_autocompleteHelper.Deactivate();

            if (m_syntaxHighlighterTabs != null && m_syntaxHighlighterTabs.IsExistsTab(key))
                m_syntaxHighlighterTabs.DeactivateTab(key);

            if (m_changesTrackersActivated)
                ChangesTrackersTabs.Instance.Deactivate(key);
        }

        /// <summary>
        /// Remembers the window that has the focus now (its handle).
        /// </summary>
        public void SetActivePoint()
        {
            var window = m_dte.ActiveWindow;
            m_activePoint = window != null ? window.HWnd : IntPtr.Zero;
        }

        public long GetCurrentPoint()
        {
            return m_activePoint.ToInt64();
        }

        public void SetParentPoint(IntPtr handle)
        {
            if (m_autocompleteHelper != null)
                m_autocompleteHelper.SetParentHandle(handle);
        }

        /// <summary>
        /// A key typed in a document: the engine and the change trackers reparse its text.
        /// </summary>
        public void ProcessKeyPress(Document document)
        {
            var key = new DocumentKey(document);

            if (m_autocompleteHelper != null)
                m_autocomplete.ChangeTextProcess(key);

            if (m_changesTrackersActivated)
                ChangesTrackersTabs.Instance.ChangeTextProcess(key);
            else
                m_codeStructureProvider.Document_TextChanged(document);
        }

        #endregion

        #region Syntax highlighter and change trackers

        public void ActivateSyntaxHighlighter()
        {
            m_syntaxHighlighterTabs = new SyntaxHighlighterTabs();
            m_syntaxHighlighterTabs.AddSyntaxErrorEvent = AddSyntaxErrors;
            m_syntaxHighlighterTabs.NeedUpdateRangeEvent = RemoveSyntaxErrors;

            if (ActiveDocument != null)
                ActivateTab(ActiveDocument);
        }

        public void DeactivateSyntaxHighlighter()
        {
            if (m_syntaxHighlighterTabs != null)
            {
                m_syntaxHighlighterTabs.Free();
                m_syntaxHighlighterTabs = null;
            }
        }

        public void ActivateChangesTrackers()
        {
            m_changesTrackersActivated = true;

            if (ActiveDocument != null)
                ChangesTrackersTabs.Instance.Activate(new DocumentKey(ActiveDocument));
        }

        public void DeactivateChangesTrackers()
        {
            m_changesTrackersActivated = false;
            ChangesTrackersTabs.Instance.FreeTabs();
        }

        #endregion

        #region Connections

        /// <summary>
        /// The document's connection; a document not seen yet gets empty settings.
        /// </summary>
        public ConnectionSettings GetConnectionSettings(DocumentKey documentKey)
        {
            ConnectionSettings connectionSettings;
            if (!m_connectionSettings.TryGetValue(documentKey, out connectionSettings))
            {
                connectionSettings = new ConnectionSettings();
                m_connectionSettings.Add(documentKey, connectionSettings);
            }

            return connectionSettings;
        }

        public void ChangeConnection(DocumentKey documentKey, string connectionString)
        {
            if (m_autocompleteHelper != null)
                m_autocomplete.AddTab(documentKey, connectionString);

            if (m_syntaxHighlighterTabs != null && m_syntaxHighlighterTabs.IsExistsTab(documentKey))
                m_syntaxHighlighterTabs.ChangeTabConnection(documentKey, connectionString);
        }

        /// <summary>
        /// The connection a window opened from Server Explorer starts with, until one is chosen for it.
        /// </summary>
        public void ChangeInitialConnectionString(DocumentKey documentKey, string connectionString)
        {
            m_initialConnectionStrings[documentKey] = connectionString;
            ChangeConnection(documentKey, connectionString);
        }

        public void RemoveInitialConnectionStrings()
        {
            m_initialConnectionStrings.Clear();
        }

        private string GetConnectionString(DocumentKey documentKey)
        {
            ConnectionSettings connectionSettings;
            if (m_connectionSettings.TryGetValue(documentKey, out connectionSettings) && !connectionSettings.IsEmpty)
                return connectionSettings.ConnectionString;

            string connectionString;
            return m_initialConnectionStrings.TryGetValue(documentKey, out connectionString) ? connectionString : ActiveConnectionString;
        }

        #endregion

        #region Error list and code structure

        public void SetErrorList(ErrorList errorList, Document document)
        {
            var key = new DocumentKey(document);
            lock (m_errorLists)
            {
                if (errorList == null)
                    m_errorLists.Remove(key);
                else
                    m_errorLists[key] = errorList;
            }
        }

        /// <summary>
        /// The highlighter's new errors in a document go to its error list, if it has one (called from the
        /// highlighter's thread).
        /// </summary>
        private void AddSyntaxErrors(object tabKey, IList<SyntaxError> errors)
        {
            ErrorList errorList;
            lock (m_errorLists)
                m_errorLists.TryGetValue((DocumentKey)tabKey, out errorList);

            if (errorList != null)
                errorList.AddErrors(errors.Select(error => (BaseErrorDescription)new SyntaxErrorDescription(error)).ToList());
        }

        /// <summary>
        /// Errors of a reparsed range leave the document's error list.
        /// </summary>
        private void RemoveSyntaxErrors(object tabKey, Location beginLocation, Location endLocation, IList<SyntaxError> deletedErrors)
        {
            ErrorList errorList;
            lock (m_errorLists)
                m_errorLists.TryGetValue((DocumentKey)tabKey, out errorList);

            if (errorList != null)
                errorList.RemoveErrors(deletedErrors);
        }

        public bool IsErrorListAttachedToActiveWindow()
        {
            ErrorList errorList = null;
            lock (m_errorLists)
            {
                if (ActiveDocument != null)
                    m_errorLists.TryGetValue(new DocumentKey(ActiveDocument), out errorList);
            }

            return errorList != null && errorList.Parent != null;
        }

        // The WPF editor of Visual Studio 2012/2013 takes these panes as editor margins, through the host's WPF editor
        // assemblies, which this project does not reference: nothing is attached there (the command target then says
        // there is no script window).
        public bool AttachErrorListToEditorWpf(ErrorList errorList, Document document)
        {
            return false;
        }

        public void RemoveErrorListFromEditorWpf(ErrorList errorList)
        {
        }

        public bool AttachCodeStructureToEditorWpf(CodeStructureView codeStructureView, out bool wpfControlAttached)
        {
            wpfControlAttached = false;
            return false;
        }

        public void RemoveCodeStructureFromEditorWpf(CodeStructureView codeStructureView)
        {
        }

        public CodeStructureView GetCodeStructureView(Document document)
        {
            return m_codeStructureProvider.GetCodeStructureView(document);
        }

        public void SetCodeStructureView(CodeStructureView codeStructureView, Document document)
        {
            if (codeStructureView != null)
                m_codeStructureProvider.AddDocument(new DocumentKey(document));
            m_codeStructureProvider.SetCodeStructureView(codeStructureView, document);
        }

        public void FreeCodeStructureTab(Document document)
        {
            m_codeStructureProvider.FreeCodeStructureTab(document);
        }

        public void ActivateCodeStructureViewer()
        {
            m_codeStructureProvider.IsEnabled = true;
            m_codeStructureProvider.ActivateCodeStructureViewer();
        }

        public void ActivateCodeStructureViewer(DocumentKey documentKey, CodeStructureView codeStructureView)
        {
            m_codeStructureProvider.ActivateCodeStructureViewer(documentKey, codeStructureView);
        }

        public void EnableCodeStructureViewer(CodeStructureView codeStructureView)
        {
            m_codeStructureProvider.EnableCodeStructureViewer(codeStructureView);
        }

        public void DisableCodeStructureViewer()
        {
            m_codeStructureProvider.DisableCodeStructureViewer();
        }

        public void RefreshCodeStructure(CodeStructureView codeStructureView)
        {
            m_codeStructureProvider.RefreshCodeStructure(codeStructureView);
        }

        public void AutoRefreshCodeStructure(CodeStructureView codeStructureView)
        {
            m_codeStructureProvider.AutoRefreshCodeStructure(codeStructureView);
        }

        #endregion

        #region IAutocompleteProvider (the active document through DTE)

        public IEnumerator<char> GetCharacterReverseEnumerator()
        {
            var text = GetText(new Location(0, 0), GetLocation());
            for (int i = text.Length - 1; i >= 0; i--)
                yield return text[i];
        }

        public IEnumerator<char> GetCharacterNextEnumerator()
        {
            var textDocument = GetTextDocument(ActiveDocument);
            var text = GetText(GetLocation(), ToLocation(textDocument.EndPoint));
            foreach (char character in text)
                yield return character;
        }

        /// <summary>
        /// The caret's place on the screen (user32), above or below its line.
        /// </summary>
        public Point GetPopupPosition(Location location, AutocompletePopupPositionType positionType)
        {
            NativeMethods.POINT caret;
            NativeMethods.GetCaretPos(out caret);
            NativeMethods.ClientToScreen(NativeMethods.GetFocus(), ref caret);

            var lineHeight = Control.DefaultFont.Height;
            return positionType == AutocompletePopupPositionType.AboveLine ? new Point(caret.X, caret.Y) : new Point(caret.X, caret.Y + lineHeight);
        }

        public Rectangle GetClientAreaBounds()
        {
            var window = m_dte.ActiveWindow;
            return new Rectangle(window.Left, window.Top, window.Width, window.Height);
        }

        public Location GetLocation()
        {
            return ToLocation(GetTextDocument(ActiveDocument).Selection.ActivePoint);
        }

        public Location GetLastSelectionLocation()
        {
            return ToLocation(GetTextDocument(ActiveDocument).Selection.BottomPoint);
        }

        public Location GetFirstSelectionLocation()
        {
            return ToLocation(GetTextDocument(ActiveDocument).Selection.TopPoint);
        }

        public string GetAllText()
        {
            var textDocument = GetTextDocument(ActiveDocument);
            return textDocument.StartPoint.CreateEditPoint().GetText(textDocument.EndPoint);
        }

        public string GetSelectedText()
        {
            return GetTextDocument(ActiveDocument).Selection.Text;
        }

        public string GetTextFromClipboard()
        {
            return Clipboard.GetText();
        }

        public string GetVersion()
        {
            return m_dte.Version;
        }

        public void LoadObjectsInBackground()
        {
            if (m_autocompleteHelper != null)
                m_autocompleteHelper.LoadObjectsInBackground();
        }

        #endregion

        #region Text of the documents (DTE lines and columns count from 1, 154's locations from 0)

        private static TextDocument GetTextDocument(object document)
        {
            var dteDocument = document as Document;
            return dteDocument != null ? dteDocument.Object("TextDocument") as TextDocument : null;
        }

        private static Location ToLocation(TextPoint point)
        {
            return new Location(point.Line - 1, point.LineCharOffset - 1);
        }

        private static EditPoint GetEditPoint(TextDocument textDocument, Location location)
        {
            var editPoint = textDocument.StartPoint.CreateEditPoint();
            editPoint.MoveToLineAndOffset(location.Line + 1, location.Column + 1);
            return editPoint;
        }

        private string GetText(Location beginLocation, Location endLocation)
        {
            return GetTextRange(new DocumentKey(ActiveDocument), beginLocation, endLocation);
        }

        private string GetTextRange(object tabKey, Location beginLocation, Location endLocation)
        {
            var textDocument = GetTextDocument(((DocumentKey)tabKey).Document);
            return GetEditPoint(textDocument, beginLocation).GetText(GetEditPoint(textDocument, endLocation));
        }

        private void InsertTextRange(object tabKey, Location location, string text)
        {
            GetEditPoint(GetTextDocument(((DocumentKey)tabKey).Document), location).Insert(text);
        }

        private void DeleteTextRange(object tabKey, Location beginLocation, Location endLocation)
        {
            var textDocument = GetTextDocument(((DocumentKey)tabKey).Document);
            GetEditPoint(textDocument, beginLocation).Delete(GetEditPoint(textDocument, endLocation));
        }

        private void SetCursor(object tabKey, Location location)
        {
            GetTextDocument(((DocumentKey)tabKey).Document).Selection.MoveToLineAndOffset(location.Line + 1, location.Column + 1);
        }

        private void SelectText(Location beginLocation, Location endLocation)
        {
            var selection = GetTextDocument(ActiveDocument).Selection;
            selection.MoveToLineAndOffset(beginLocation.Line + 1, beginLocation.Column + 1);
            selection.MoveToLineAndOffset(endLocation.Line + 1, endLocation.Column + 1, true);
        }

        #endregion

        /// <summary>
        /// A closing document leaves the engine, the highlighter and the trackers; its panes go to the command target.
        /// </summary>
        private void DocumentClosing(Document document)
        {
            var key = new DocumentKey(document);

            ErrorList errorList;
            lock (m_errorLists)
            {
                m_errorLists.TryGetValue(key, out errorList);
                m_errorLists.Remove(key);
            }
            var codeStructureView = m_codeStructureProvider.GetCodeStructureView(document);

            m_autocomplete.RemoveTab(key);
            if (m_syntaxHighlighterTabs != null && m_syntaxHighlighterTabs.IsExistsTab(key))
                m_syntaxHighlighterTabs.RemoveTab(key);
            ChangesTrackersTabs.Instance.RemoveTab(key);
            m_connectionSettings.Remove(key);
            m_initialConnectionStrings.Remove(key);

            if (TabClosed != null && (errorList != null || codeStructureView != null))
                TabClosed(this, new TabClosedEventArgs(errorList, codeStructureView));
        }

        public void Dispose()
        {
            m_documentEvents.DocumentClosing -= DocumentClosing;

            if (m_autocompleteHelper != null)
            {
                m_autocompleteHelper.Dispose();
                m_autocompleteHelper = null;
            }

            DeactivateSyntaxHighlighter();
            m_codeStructureProvider.DeactivateCodeStructureViewer();
            m_autocomplete.Dispose();
        }
    }
}
