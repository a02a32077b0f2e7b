/*
 * Connects an editor, reached through IAutocompleteProvider, to the Autocomplete engine and drives
 * three popups: the hint grid, the definitions form and the tooltip form. Editor key down, key
 * press and key up calls become AutocompleteAction values routed through ProcessAction, whose
 * result tells the editor whether to swallow the key. Key down commits a selected hint before
 * Enter, Space, Tab or punctuation is typed, key press inserts closing pairs, and key up opens or
 * refreshes the list. A session lasts while m_hintCollection is non-null, engine calls are keyed
 * by m_activeTabKey, and Deactivate ends the session. As snippet source it also inserts snippet
 * text, marshalled onto the forms' thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.CommonLib;
using SelsaRen.Common.Formatting.Autocomplete;
using SelsaRen.Common.Formatting.Snippets;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using Timer = System.Windows.Forms.Timer;
using System.Threading;

namespace SelsaRen.Common.AutocompleteUI
{
    /// <summary>
    /// The helper for Autocomplete
    /// </summary>
    public sealed class AutocompleteHelper: ISnippetSource, IDisposable
    {
        /// <summary>
        /// Classifies characters for GetLastWordsBeforeSpaces, which splits the text before the
        /// caret wherever the type changes; None stands for the end of the text, which is reported
        /// there as '\0'.
        /// </summary>
        private enum CharType
        {
            None = 0,
            WhiteSpace = 1,
            Word = 2,
            Other = 3
        }

        private const string ON_KEYWORD_TEXT = "ON";
        private const string FULL_DESCRIPTION_TAB_NAME = "Description";
        internal const int TEMPLATE_MAX_LENGTH = 4;

        /// <summary>
        /// Shared by every instance. Key up sets it to true after an automatic list attempt that
        /// left no hints, and while it is true further letters and digits do not try again;
        /// Backspace, or a word before the caret shorter than two characters, clears it.
        /// </summary>
        private static bool s_hadHints = false;

        /// <summary>Occurs when [on hiden hints form].</summary>
        public event EventHandler OnHiddenHintsForm;

        /// <summary>
        /// Last words that open the Where list when the engine's ShowWhereClauseAutocompleteList
        /// option is on. Lookup is case-sensitive, which works because GetLastWordsBeforeSpaces
        /// upper-cases every word; only key presence is checked, the bool values are not read.
        /// </summary>
        private readonly static Dictionary<string, bool> s_autoWhereKeywords = CreateKeywordsDictionary(new string[] { "WHERE", "HAVING", "ON" });
        /// <summary>
        /// Characters ProcessClosingSymbols looks at for paired insertion or suppression; any other
        /// key press goes straight to the Alphanumerical action.
        /// </summary>
        private readonly static char[] s_autoClosingProcessedSymbols = new char[] { '\'', '"', '[', ']', '(', ')', '*' };

        /// <summary>
        /// Engine that generates hints and edits text; it is required, so the constructor throws
        /// when it is null.
        /// </summary>
        private readonly Autocomplete m_autoCompleteCore;
        private readonly IAutocompleteProvider m_autoCompleteProvider;
        private AutocompleteCodeForm m_autoCompleteCodeForm;
        /// <summary>
        /// Delay before the definitions form appears for the selected hint.
        /// DisplayDefinitionsBoxAfterDelay restarts it, and the tick handler stops it before doing
        /// anything, so it fires at most once per start.
        /// </summary>
        private Timer m_autoCompleteCodeFormTimer;

        private AutoCompleteGridExForm m_autoCompleteGridExForm;
        private AutocompleteToolTipForm m_autoCompleteToolTipForm;

        /// <summary>
        /// Passed to every engine call to name the editor tab being worked on. While it is null no
        /// hints are generated, LoadObjectsInBackground returns false and text changes are not
        /// forwarded.
        /// </summary>
        private object m_activeTabKey;
        private FocusParentTextBox m_focusParentTextBoxHandler;
        /// <summary>
        /// Non-null exactly while a session is in progress (IsInProgress). This class owns it:
        /// Deactivate, Free and FormClosed dispose it and set it to null, and
        /// ProcessNewHintCollection disposes it when a new collection replaces it.
        /// </summary>
        private HintCollection m_hintCollection;
        /// <summary>
        /// False by default; while false ProcessAction, ProcessKeyDownEvent and
        /// ProcessKeyPressEvent return false without acting, leaving every key to the editor.
        /// </summary>
        private bool m_isEnabled;
        /// <summary>
        /// Lines currently on the tooltip form, stored by reference so HideMouseToolTip can tell
        /// whether the visible tooltip came from the mouse.
        /// </summary>
        private string[] m_activeToolTip;
        /// <summary>
        /// Lines last fetched for the mouse position, kept so hovering over an object that yields
        /// the same lines does not re-show the tooltip.
        /// </summary>
        private string[] m_mouseToolTip;

        /// <summary>
        /// While true PopulateListBox generates nothing, so neither automatic nor requested lists
        /// open.
        /// </summary>
        private bool m_suppressShowHints;

        /// <summary>The most recent key pressed by the user during the active autocomplete session.</summary>
        private char m_pressedChar;
        /// <summary>
        /// Character handled at the previous key up; ProcessClosingSymbols checks it for '/' so
        /// that typing '*' right after can insert the closing comment mark.
        /// </summary>
        private char m_previousPressedChar;

        /// <summary>
        /// Caret snapshot taken by the Left, Right and asterisk handlers; OnPartialNameChanged
        /// compares it with the caret at the next key event and then clears it.
        /// </summary>
        private PartialNameUpdateData m_partialNameUpdateData;
        /// <summary>
        /// Owner for snippet prompt dialogs, rebuilt from the handle given to the constructor or to
        /// SetParentHwnd.
        /// </summary>
        private IWin32Window m_parent;
        /// <summary>
        /// Snippet waiting for the hint form to close; LoadSnippet keeps only the first request,
        /// and OnAutoCompleteGridExFormHide loads and clears it.
        /// </summary>
        private Snippet m_snippetToLoad;


        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AutocompleteHelper"/> class.
        /// </summary>
        /// <param name="autoCompleteProvider">The provider.</param>
        /// <param name="autoCompleteCore">The Autocomplete core.</param>
        /// <param name="parentForm">The parent form.</param>
        public AutocompleteHelper(IAutocompleteProvider autoCompleteProvider, Autocomplete autoCompleteCore, Control parentForm)
            :this(autoCompleteProvider, autoCompleteCore, GetControlHandle(parentForm), false)
        {
           
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="AutocompleteHelper"/> class.
        /// </summary>
        /// <param name="autoCompleteProvider">The provider.</param>
        /// <param name="autoCompleteCore">The Autocomplete core.</param>
        /// <param name="ownerHandle">The parent form handle.</param>
        public AutocompleteHelper(IAutocompleteProvider autoCompleteProvider, Autocomplete autoCompleteCore, IntPtr ownerHandle)
            : this(autoCompleteProvider, autoCompleteCore, ownerHandle, false)
        {
            
        }



        /// <summary>
        /// Initializes a new instance of the <see cref="AutocompleteHelper"/> class.
        /// </summary>
        /// <param name="autoCompleteProvider">The provider.</param>
        /// <param name="autoCompleteCore">The Autocomplete core.</param>
        /// <param name="ownerHandle">The parent form handle.</param>
        public AutocompleteHelper(IAutocompleteProvider autoCompleteProvider, Autocomplete autoCompleteCore, IntPtr ownerHandle, bool setTopLevelForHintAndCodeForms)
        {
            // Only the engine is checked here; the provider is stored as given.
            if (autoCompleteCore == null)
                throw new ArgumentNullException("autoCompleteCore");

            m_autoCompleteProvider = autoCompleteProvider;
            m_autoCompleteCore = autoCompleteCore;
            // Registers this instance as the engine's snippet source; Dispose sets it back to
            // null.
            m_autoCompleteCore.SnippetSource = this;

            // The WinForms timer raises Tick on the UI thread, so its handler can touch the forms
            // directly. It starts stopped and is started only by DisplayDefinitionsBoxAfterDelay.
            m_autoCompleteCodeFormTimer = new Timer();            
            m_autoCompleteCodeFormTimer.Stop();
            m_autoCompleteCodeFormTimer.Tick += AutoCompleteCodeFormEvent;

            // All three forms are created against the same owner handle. HintCountChanged shows or
            // hides the list as a loading collection fills or empties, and Hided resumes the
            // engine's text-change processing when the grid closes.
            m_autoCompleteGridExForm = new AutoCompleteGridExForm(this, ownerHandle, setTopLevelForHintAndCodeForms);
            m_autoCompleteGridExForm.HintCountChanged += AutoCompleteGridExFormHintCountChanged;
            m_autoCompleteGridExForm.Hided += AutoCompleteGridExFormHided;
            m_autoCompleteCodeForm = new AutocompleteCodeForm(ownerHandle, setTopLevelForHintAndCodeForms);

            m_autoCompleteToolTipForm = new AutocompleteToolTipForm(this, ownerHandle);

            // Wraps the raw handle as an IWin32Window so ShowDialog in GetSnippetVariableValue can
            // use it as owner.
            m_parent = new DialogWindowParentWrapper(ownerHandle);
        }

        #endregion //Constructor
        #region Properties

        /// <summary>
        /// Gets the autocomplete provider.
        /// </summary>
        /// <value>The autocomplete provider.</value>
        public IAutocompleteProvider AutocompleteProvider
        {
            get
            {
                return m_autoCompleteProvider;
            }
        }


        /// <summary>
        /// Gets the autocomplete core.
        /// </summary>
        /// <value>The autocomplete.</value>
        public Autocomplete AutoCompleteCore
        {
            get
            {
                return m_autoCompleteCore;
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is enabled; otherwise, <c>false</c>.</value>
        public bool IsEnabled
        {
            get
            {
                return m_isEnabled;
            }
            set
            {
                m_isEnabled = value;
            }
        }

        /// <summary>
        /// Gets the selected text.
        /// </summary>
        /// <returns>The selected text.</returns>
        public string GetSelectedText()
        {
           string selectedText = AutocompleteProvider.GetSelectedText();
            
           return selectedText;
        }

        /// <summary>
        /// Gets or sets the active tab key.
        /// </summary>
        /// <value>The active tab key.</value>
        public object ActiveTabKey
        {
            get
            {
                return m_activeTabKey;
            }
            set
            {
                // Switching to a different key (by Equals), or to null, ends the current session
                // before the new key is stored, so hints built for the old tab never stay open;
                // setting an equal key again keeps the session.
                if (value == null || !value.Equals(m_activeTabKey))
                {
                    Deactivate();
                }

                m_activeTabKey = value;
            }
        }


        /// <summary>
        /// Gets or sets the on window visible changed handler.
        /// </summary>
        /// <value>The shown hide handler.</value>
        public FocusParentTextBox FocusParentTextBoxHandler
        {
            get
            {
                return m_focusParentTextBoxHandler;
            }
            set
            {
                m_focusParentTextBoxHandler = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [suppress show hints].
        /// </summary>
        /// <value><c>true</c> if [suppress show hints]; otherwise, <c>false</c>.</value>
        public bool SuppressShowHints
        {
            get
            {
                return m_suppressShowHints;
            }
            set
            {
                m_suppressShowHints = value;
            }
        }

        /// <summary>
        /// Gets the connection string.
        /// </summary>
        /// <value>The connection string.</value>
        public string ConnectionString
        {
            get
            {
                // Read from the engine on every access for whatever key is active at that moment.
                return AutoCompleteCore.GetTabConnectionString(m_activeTabKey);
            }
        }

        /// <summary>
        /// Exposed to the forms in this assembly; null whenever no session is in progress.
        /// </summary>
        internal HintCollection HintCollection
        {
            get
            {
                return m_hintCollection;
            }
        }

        #endregion //Properties

        #region IntellisenseHelper Property Handlers

        /// <summary>
        /// Last "@" word
        /// </summary>
        private string LastAtWord
        {
            get
            {
                string atWord = string.Empty;

                // Walks back from the caret collecting the run of '@' characters just before it. c
                // starts as '\0' so the first pass only reads; each later pass appends the
                // previous '@' before reading the next character, and the loop stops at the first
                // other character. For text ending in "x@@" the result is "@@", for "x@" it is
                // "@".
                using (IEnumerator<char> chars = AutocompleteProvider.GetCharacterReverseEnumerator())
                {
                    char c = '\0';

                    while (c == '@' || c == '\0')
                    {
                        if (!chars.MoveNext())
                        {
                            break;
                        }

                        if (c != '\0')
                        {
                            atWord = atWord + c;
                        }

                        c = chars.Current;
                    }
                }

                char[] s = atWord.ToCharArray();
                Array.Reverse(s);
                atWord = new string(s);

                return atWord;
            }

        }

        private string Word
        {
            get
            {
                // Returns the word around the caret: the bracket alone if the character right
                // before the caret is '(' or ')'; otherwise letters before the caret joined with
                // letters after it, unless the first character after the caret is a bracket, which
                // is returned instead. Only letters count, so digits and underscores end the word.
                // For "BEG|IN" the result is "BEGIN", for "COUNT|(" it is "(".
                bool first = true;
                char c;
                string word = string.Empty;

                using (IEnumerator<char> chars = AutocompleteProvider.GetCharacterReverseEnumerator())
                {
                    while (chars.MoveNext())
                    {
                        c = chars.Current;

                        if(first)
                        {
                            if (c == '(' || c == ')')
                                return c.ToString();

                            first = false;
                        }

                        if(!char.IsLetter(c))
                        {
                            break;
                        }

                        word = word + c;
                    }
                }

                // Characters were collected backwards, so they are reversed into reading order
                // before the letters after the caret are appended.
                char[] s = word.ToCharArray();
                Array.Reverse(s);
                word = new string(s);

                string nextChars = string.Empty;

                using(IEnumerator<char> nextCharacters = AutocompleteProvider.GetCharacterNextEnumerator())
                {
                    first = true;

                    while(nextCharacters.MoveNext())
                    {
                        c = nextCharacters.Current;

                        if (first)
                        {
                            if (c == '(' || c == ')')
                                return c.ToString();

                            first = false;
                        }

                        if (!char.IsLetter(c))
                        {
                            break;
                        }

                        nextChars = nextChars + c;
                    }

                    word = word + nextChars;
                }

                return word;
            }

        }

        #endregion //IntellisenseHelper Property Handlers

        #region Methods

        public void SetTooltipDelayInterval(int value)
        {
            // Passes the hover delay straight to the tooltip form; the value is not checked here.
            if(m_autoCompleteToolTipForm != null)
            {
                m_autoCompleteToolTipForm.SetInterval(value);
            }
        }

        /// <summary>
        /// Loads the objects in background.
        /// </summary>
        /// <returns>If objects will be loaded return true, else return false.</returns>
        public bool LoadObjectsInBackground()
        {
            // Without an active tab there is nothing to prepare; otherwise the engine is asked to
            // prepare the tab and true is returned.
            if (m_activeTabKey == null)
            {
                return false;
            }
            
            AutoCompleteCore.PrepareTab(m_activeTabKey);
            return true;
        }

        /// <summary>
        /// Sets the parent hwnd.
        /// </summary>
        /// <param name="hwnd">The handle to parent window</param>
        public void SetParentHwnd(IntPtr hwnd)
        {
            // Re-parents each form that still exists (Dispose sets them to null) and replaces the
            // dialog owner, so later popups and snippet prompts attach to the new window.
            if (m_autoCompleteGridExForm != null)
            {
                m_autoCompleteGridExForm.SetParentHandle(hwnd);
            }

            if (m_autoCompleteCodeForm != null)
            {
                m_autoCompleteCodeForm.SetParentHWnd(hwnd);
            }

            if (m_autoCompleteToolTipForm != null)
            {
                m_autoCompleteToolTipForm.SetParentHandle(hwnd);
            }

            m_parent = new DialogWindowParentWrapper(hwnd);
        }


        /// <summary>
        /// Determines whether this instance is in progress.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance is in progress; otherwise, <c>false</c>.
        /// </returns>
        public bool IsInProgress()
        {
            // A session counts as in progress while a hint collection exists, even when the grid
            // is hidden, for example while it is temporarily hidden or while an empty collection
            // is still loading.
            return m_hintCollection != null;
        }

        /// <summary>
        /// Determines whether this Autocomplete instance is visible.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance is visible; otherwise, <c>false</c>.
        /// </returns>
        public bool IsVisible()
        {
            // Visibility of the hint grid only; the definitions and tooltip forms are not
            // considered.
            return m_autoCompleteGridExForm.Visible;
        }


        /// <summary>
        /// Forwards an editor change, given as the deleted and inserted ranges, to the engine for
        /// the active tab; changes are dropped while no tab is active.
        /// </summary>
        public void ChangeTextProcess(Location deleteStartLocation, Location deleteEndLocation,
            Location insertStartLocation, Location insertEndLocation)
        {
            if (m_activeTabKey != null)
            {
                AutoCompleteCore.ChangeTextProcess(m_activeTabKey, deleteStartLocation, deleteEndLocation,
                    insertStartLocation, insertEndLocation);
            }
        }

        #region Processing actions

        /// <summary>
        /// Processes the action.
        /// </summary>
        /// <param name="action">The action.</param>        
        /// <returns>This method returns true if the action was handled and should be suppressed otherwise it returns false.</returns>        
        public bool ProcessAction(AutocompleteAction action, params object[] list)
        {
            // A disabled helper returns false for every action so the editor handles the key
            // itself.
            if(!m_isEnabled)
            {
                return false;
            }

            //close tooltip on  ANY action
            if (m_autoCompleteToolTipForm.Visible)
            {
                if (m_autoCompleteToolTipForm.ProcessAction(action) == true)
                {
                    // if action was processed by tooltip not need to process action by hints
                    return true;
                }
            }

            // Actions that do not set this leave the key to the editor.
            bool suppressKey = false;

            string lastAtWord;

            switch (action)
            {
                case AutocompleteAction.Dot:
                    ProcessDot();
                    break;
                case AutocompleteAction.Back:
                    ProcessBack();
                    break;
                case AutocompleteAction.Up:
                    suppressKey = ProcessUp();
                    break;
                case AutocompleteAction.Down:
                    suppressKey = ProcessDown();
                    break;
                case AutocompleteAction.Left:
                    suppressKey = ProcessLeftRightAction(true);
                    break;
                case AutocompleteAction.Right:
                    suppressKey = ProcessLeftRightAction(false);
                    break;
                case AutocompleteAction.OpenBracket:
                    ProcessOpenBracket();
                    break;
                case AutocompleteAction.CloseBracket:
                    break;
                case AutocompleteAction.Tab:
                    ProcessTab();
                    break;
                case AutocompleteAction.Space:
                    ProcessSpace();
                    break;
                // A colon is handled like a space: a visible list is regenerated for the new
                // position, otherwise an automatic list is tried.
                case AutocompleteAction.Colon:
                    ProcessSpace();
                    break;
                // Ctrl+Enter commits the selected hint without checkbox handling and always
                // swallows the key, even when no row was selected.
                case AutocompleteAction.InsertSnippet:
                    {
                        ProcessSelectedHint(CheckBoxAllowingAction.None, '\0');
                        suppressKey = true;
                        break;
                    }
                case AutocompleteAction.BeforeReturn:
                    suppressKey = ProcessBeforeReturn();
                    break;
                case AutocompleteAction.Return:
                    break;
                // Both temporary actions forward to TemporaryHide, which only acts while the grid
                // is visible; both swallow the key.
                case AutocompleteAction.TemporaryShowForm:
                    TemporaryHide(false);
                    suppressKey = true;
                    break;
                case AutocompleteAction.TemporaryHideForm:
                    TemporaryHide(true);
                    suppressKey = true;
                    break;
                case AutocompleteAction.Alphanumerical:
                    // list[0] must be the character code as a boxed int, which is how
                    // ProcessKeyPressEvent passes it; a null list throws.
                    if (list == null)
                    {
                        throw new ArgumentNullException("list");
                    }

                    ProcessAlphanumerical((int)list[0]);
                    break;
                case AutocompleteAction.Click:
                    if (list == null)
                    {
                        throw new ArgumentNullException("list");
                    }

                    // list[0] and list[1] are screen coordinates of the click, since
                    // WindowContainsPoint converts them with ScreenToClient.
                    ProcessClick((int)list[0], (int)list[1]);
                    break;
                case AutocompleteAction.DoubleClick:
                    ProcessDoubleClick();
                    break;
                case AutocompleteAction.At:

                    // The variable list opens only when the caret follows exactly one or two '@'
                    // characters; a longer run such as "@@@" is ignored.
                    lastAtWord = LastAtWord;

                    if (lastAtWord.Equals("@")
                        || lastAtWord.Equals("@@"))
                    {
                        ProcessAt();
                    }

                    break;
                case AutocompleteAction.Comma:
                    ProcessComma();
                    break;
                case AutocompleteAction.CtrlSpace:
                    suppressKey = ProcessCtrlSpace();
                    break;
                case AutocompleteAction.CtrlShiftSpace:
                    suppressKey = ProcessCtrlShiftSpace();
                    break;
                case AutocompleteAction.CtrlD:
                    ProcessCtrlD();
                    break;
                case AutocompleteAction.CtrlShiftY:
                    ProcessCtrlShiftY();
                    break;
                case AutocompleteAction.CtrlAltShiftR:
                    ProcessCtrlAltShiftR();
                    break;
                case AutocompleteAction.Escape:
                    ProcessEscape();
                    break;
                case AutocompleteAction.PageUp:
                    suppressKey = ProcessPageUp();
                    break;
                case AutocompleteAction.PageDown:
                    suppressKey = ProcessPageDown();
                    break;
                case AutocompleteAction.BeforeSpace:
                    suppressKey = ProcessBeforeSpace();
                    break;
                case AutocompleteAction.BeforeTab:
                    suppressKey = ProcessBeforeTab();
                    break;
                case AutocompleteAction.BeforeDot:
                    suppressKey = ProcessBeforeDot();
                    break;
                case AutocompleteAction.BeforeComma:
                    suppressKey = ProcessBeforeComma();
                    break;
                case AutocompleteAction.BeforeOpenBracket:
                    suppressKey = ProcessBeforeOpenBracket();
                    break;
                case AutocompleteAction.BeforeCloseBracket:
                    suppressKey = ProcessBeforeCloseBracket();
                    break;
                case AutocompleteAction.BeforeEquals:
                    suppressKey = ProcessBeforeEquals();
                    break;
                case AutocompleteAction.BeforeLess:
                    suppressKey = ProcessBeforeLess();
                    break;
                case AutocompleteAction.BeforeGreater:
                    suppressKey = ProcessBeforeGreater();
                    break;
                case AutocompleteAction.CtrlAltK:
                case AutocompleteAction.CtrlOpenBrackets:
                case AutocompleteAction.CtrlShiftCloseBrackets:
                    suppressKey = ProcessSelectValue();
                    break;
                case AutocompleteAction.CtrlAltShiftK:
                case AutocompleteAction.CtrlShiftOpenBrackets:
                    suppressKey = ProcessSelectColumn();
                    break;
                case AutocompleteAction.CtrlCloseBrackets:
                    suppressKey = ProcessCtrlCloseBrackets();
                    break;
                case AutocompleteAction.Deactivate:
                    suppressKey = ProcessDeactivate();
                    break;
                case AutocompleteAction.HighlightAssociated:
                    suppressKey = ProcessHighlightAssociated();
                    break;
                case AutocompleteAction.Scroll:
                    if (list == null)
                    {
                        throw new ArgumentNullException("list");
                    }

                    // list[0] is the signed row count computed by ProcessMouseWheelEvent.
                    suppressKey = ProcessScrolling((int)list[0]);
                    break;
                case AutocompleteAction.ShowMouseTooltip:
                    if (list == null)
                    {
                        throw new ArgumentNullException("list");
                    }

                    // list[0] is the editor Location under the mouse.
                    suppressKey = ProcessShowMouseTooltip((Location)list[0]);
                    break;
                case AutocompleteAction.HideMouseTooltip:
                    suppressKey = ProcessHideMouseTooltip();
                    break;
                case AutocompleteAction.Astericks:
                    suppressKey = ProcessAstericks();
                    break;
            }

            return suppressKey;
        }


        /// <summary>
        /// Processes the key down event.
        /// </summary>
        /// <param name="keyCode">The key code.</param>
        /// <param name="altIsPressed">if set to <c>true</c> [alt is pressed].</param>
        /// <param name="controlIsPressed">if set to <c>true</c> [control is pressed].</param>
        /// <param name="shiftIsPressed">if set to <c>true</c> [shift is pressed].</param>
        /// <returns>This method returns true if the event was handled and should be suppressed otherwise it returns false.</returns>
        public bool ProcessKeyDownEvent(Keys keyCode, bool altIsPressed, bool controlIsPressed, bool shiftIsPressed, bool shortcuts)
        {
            if (!m_isEnabled)
            {
                return false;
            }
            // Runs before the new key is handled: if a Left, Right or asterisk snapshot is
            // pending, the session ends when the caret did not move or the typed prefix no longer
            // matches.
            OnPartialNameChanged();

            // Handle navigation keys
            switch (keyCode)
            {
                // End, Home and Delete end the session but return false, so the editor still moves
                // the caret or deletes.
                case Keys.End:
                case Keys.Home:
                    return ProcessAction(AutocompleteAction.Deactivate);
                case Keys.Up:
                    return ProcessAction(AutocompleteAction.Up);
                case Keys.Down:
                    return ProcessAction(AutocompleteAction.Down);
                case Keys.Left:
                    return ProcessAction(AutocompleteAction.Left);
                case Keys.Right:
                    return ProcessAction(AutocompleteAction.Right);
                case Keys.PageUp:
                    return ProcessAction(AutocompleteAction.PageUp);
                case Keys.PageDown:
                    return ProcessAction(AutocompleteAction.PageDown);
                case Keys.Delete:
                    return ProcessAction(AutocompleteAction.Deactivate);
            }

            // Modifier checks run from most to fewest keys and each block returns, so later blocks
            // only see fewer modifiers: Ctrl+Alt+Shift, then Ctrl+Alt, then any other Alt
            // combination (ignored), then Ctrl+Shift, Ctrl, Shift and finally unmodified keys.
            if (controlIsPressed)
            {
                if (altIsPressed)
                {
                    if (shiftIsPressed)
                    {
                        switch (keyCode)
                        {
                            case Keys.K:
                                return ProcessAction(AutocompleteAction.CtrlAltShiftK);
                            case Keys.R:
                                return ProcessAction(AutocompleteAction.CtrlAltShiftR);
                            default:
                                return false;
                        }
                    }
                }
            }

            if (controlIsPressed)
            {
                if (altIsPressed)
                {
                    switch (keyCode)
                    {
                        case Keys.K:
                            return ProcessAction(AutocompleteAction.CtrlAltK);
                        default:
                            return false;
                    }
                }
            }

            if (altIsPressed)
            {
                return false;
            }

            if (controlIsPressed)
            {
                if (shiftIsPressed)
                {
                    // With the shortcuts flag, Ctrl+Shift+K opens the same snippet list as
                    // Ctrl+Alt+Shift+R, checked before the bracket, space and Y mappings.
                    if (shortcuts && keyCode == Keys.K)
                    {
                        return ProcessAction(AutocompleteAction.CtrlAltShiftR);
                    }

                    switch (keyCode)
                    {
                        case Keys.OemOpenBrackets:
                            return ProcessAction(AutocompleteAction.CtrlShiftOpenBrackets);
                        case Keys.OemCloseBrackets:
                            return ProcessAction(AutocompleteAction.CtrlShiftCloseBrackets);
                        case Keys.Space:
                            return ProcessAction(AutocompleteAction.CtrlShiftSpace);
                        case Keys.Y:
                            return ProcessAction(AutocompleteAction.CtrlShiftY);
                    }
                    return false;
                }
            }

            if (controlIsPressed)
            {
                switch (keyCode)
                {
                    case Keys.Space:
                        return ProcessAction(AutocompleteAction.CtrlSpace);
                    case Keys.Return:
                        return ProcessAction(AutocompleteAction.InsertSnippet);
                    // Pressing Control alone calls TemporaryHideForm(true) on a visible grid and
                    // swallows the key.
                    case Keys.ControlKey:
                        {
                            return ProcessAction(AutocompleteAction.TemporaryHideForm);
                        }
                    case Keys.D:
                        return ProcessAction(AutocompleteAction.CtrlD);
                    case Keys.OemCloseBrackets:
                        return ProcessAction(AutocompleteAction.CtrlCloseBrackets);
                    case Keys.OemOpenBrackets:
                        return ProcessAction(AutocompleteAction.CtrlOpenBrackets);
                    // Cut, undo, redo and paste end the session and return false, so the editor
                    // still performs them.
                    case Keys.X:
                    case Keys.Z:
                    case Keys.Y:
                    case Keys.V:
                        {
                            return ProcessAction(AutocompleteAction.Deactivate);
                        }
                    default:
                        return false;
                }
            }

            if (shiftIsPressed)
            {
                switch (keyCode)
                {
                    // Shift+0, Shift+9, Shift+comma and Shift+period are read by key code as ')',
                    // '(', '<' and '>', the characters these keys give on a US layout;
                    // Shift+Insert (paste) ends the session.
                    case Keys.D0:
                        return ProcessAction(AutocompleteAction.BeforeCloseBracket);
                    case Keys.D9:
                        return ProcessAction(AutocompleteAction.BeforeOpenBracket);
                    case Keys.Oemcomma:
                        return ProcessAction(AutocompleteAction.BeforeLess);
                    case Keys.OemPeriod:
                        return ProcessAction(AutocompleteAction.BeforeGreater);
                    case Keys.Insert:
                        return ProcessAction(AutocompleteAction.Deactivate);
                    default:
                        return false;
                }
            }

            // Unmodified keys map to Before actions that run on key down, before the editor
            // inserts the character, so a selected hint can be committed first and the key
            // swallowed when needed.
            switch (keyCode)
            {
                case Keys.Return:
                    return ProcessAction(AutocompleteAction.BeforeReturn);
                case Keys.Escape:
                    return ProcessAction(AutocompleteAction.Escape);
                case Keys.Space:
                    return ProcessAction(AutocompleteAction.BeforeSpace);
                case Keys.Tab:
                    return ProcessAction(AutocompleteAction.BeforeTab);
                case Keys.OemPeriod:
                    return ProcessAction(AutocompleteAction.BeforeDot);
                case Keys.Oemcomma:
                    return ProcessAction(AutocompleteAction.BeforeComma);
                case Keys.Oemplus:
                    return ProcessAction(AutocompleteAction.BeforeEquals);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Processes the key press.
        /// </summary>
        /// <param name="keyCharacter">The key code.</param>
        /// <returns>This method returns true if the event was handled and should be suppressed otherwise it returns false.</returns>
        public bool ProcessKeyPressEvent(char keyCharacter)
        {
            if (!m_isEnabled)
            {
                return false;
            }

            // Remembered for ProcessPressedKey, which acts on it at key up; it is stored even if
            // the key is swallowed below.
            m_pressedChar = keyCharacter;
            // Enter maps to the Return action, which does nothing and returns false; the hint was
            // already handled by BeforeReturn at key down.
            if (keyCharacter == '\r')
            {
                return ProcessAction(AutocompleteAction.Return);
            }

            // Closing-pair handling runs first and may swallow the key; otherwise the character is
            // passed on to refine the session's filter.
            if(ProcessClosingSymbols(keyCharacter))
            {
                return true;
            }

            return ProcessAction(AutocompleteAction.Alphanumerical, (int) keyCharacter);
        }

        /// <summary>
        /// Processes the key up event.
        /// </summary>
        public void ProcessKeyUpEvent()
        {
            // Acts on the character stored at key press, then checks any pending caret snapshot
            // again, now that the key has taken effect.
            ProcessPressedKey(true);
            OnPartialNameChanged();
        }

        public void ProcessMouseWheelEvent(int mouseDelta)
        {
            // One wheel notch is 120 units, and each notch scrolls 5 rows, with the sign flipped
            // so a positive delta (wheel moved away) moves up the list. Integer division drops
            // partial notches: +120 gives -5, -240 gives +10, and 60 gives 0.
            int scrollDelta = -(mouseDelta / 120) * 5;
            ProcessAction(AutocompleteAction.Scroll, scrollDelta);
        }

        #endregion //Processing actions




        /// <summary>
        /// Deactivates the <see cref="AutocompleteHelper"/>.
        /// </summary>
        public void Deactivate()
        {
            // Ends the session: stops a pending definitions timer, hides each visible form, then
            // disposes the hint collection so IsInProgress turns false. The null checks let it run
            // after Dispose has released the forms.
            if (m_autoCompleteCodeFormTimer != null)
            {
                if (m_autoCompleteCodeFormTimer.Enabled)
                {
                    m_autoCompleteCodeFormTimer.Stop();
                }
            }

            if (m_autoCompleteGridExForm != null)
            {
                if (m_autoCompleteGridExForm.Visible)
                {
                    m_autoCompleteGridExForm.Hide(true);
                }
            }

            if (m_autoCompleteCodeForm != null)
            {
                if (m_autoCompleteCodeForm.Visible)
                {
                    m_autoCompleteCodeForm.Hide();
                }
            }

            if (m_autoCompleteToolTipForm != null)
            {
                if (m_autoCompleteToolTipForm.Visible)
                {
                    HideToolTip();
                }
            }

            if (m_hintCollection != null)
            {
                m_hintCollection.Dispose();
                m_hintCollection = null;
            }
        }

        public void TemporaryHide(bool hide)
        {
            // Forwards the flag only while the grid is visible; a hidden grid is left alone.
            if (m_autoCompleteGridExForm != null)
            {
                if (m_autoCompleteGridExForm.Visible)
                {
                    if (hide)
                    {
                        m_autoCompleteGridExForm.TemporaryHideForm(true);
                    }
                    else
                    {
                        m_autoCompleteGridExForm.TemporaryHideForm(false);
                    }
                }
            }
        }

        /// <summary>
        /// Terminates all resources in use by the <see cref="AutocompleteHelper"/>.
        /// </summary>
        public void Free()
        {
            // Releases the session and disposes the engine; the forms and timer are released only
            // by Dispose.
            if (m_hintCollection != null)
            {
                m_hintCollection.Dispose();
                m_hintCollection = null;
            }

            AutoCompleteCore.Dispose();
        }

        public void LoadSnippet(Snippet snippet)
        {
            // First request wins; further calls are ignored until OnAutoCompleteGridExFormHide
            // loads and clears the pending snippet.
            if (m_snippetToLoad == null)
            {
                m_snippetToLoad = snippet;
            }
        }

        public void InsertSnippet(string name, string text, bool isSelectionSnippet = false)
        {
            // Only the name is checked for null; text is inserted as given.
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            // May be called from another thread; the call is re-run synchronously on the grid
            // form's thread through Invoke, and this invocation returns.
            if (m_autoCompleteGridExForm.InvokeRequired)
            {
                m_autoCompleteGridExForm.Invoke(new InsertSnippetHandler(InsertSnippet), new object[] { name, text, isSelectionSnippet });
                return;
            }

            // Nothing is inserted unless the engine has both edit delegates.
            if (AutoCompleteCore.DeleteTextRange != null && AutoCompleteCore.InsertTextRange != null)
            {
                Location startLocation, endLocation;

                // For a selection snippet the selected range is deleted and the text inserted at
                // its first location. Otherwise both locations are the caret, so the delete
                // removes nothing and the text goes in at the caret.
                if (isSelectionSnippet)
                {
                    startLocation = new Location(AutocompleteProvider.GetLastSelectionLocation());
                    endLocation = new Location(AutocompleteProvider.GetFirstSelectionLocation());
                }
                else
                {
                    startLocation = new Location(AutocompleteProvider.GetLocation());
                    endLocation = new Location(startLocation);
                }

                AutoCompleteCore.DeleteTextRange(m_activeTabKey, endLocation, startLocation);
                AutoCompleteCore.InsertTextRange(m_activeTabKey, endLocation, text);
            }
        }

        public bool ShowSnippetObjectsHints(ProcessSnippetObjectHandler processSnippetObjectHandler)
        {
            if (m_autoCompleteGridExForm.InvokeRequired)
            {
                // Marshalled to the grid form's thread like InsertSnippet; the boxed bool result
                // is handed back to the calling thread.
                return (bool)m_autoCompleteGridExForm.Invoke(new ShowSnippetObjectsHintsHandler(ShowSnippetObjectsHints), new object[] { processSnippetObjectHandler });
            }

            // The handler is installed on the engine only for this one list generation and cleared
            // right after, so later lists do not use it.
            AutoCompleteCore.ProcessSnippetObject = processSnippetObjectHandler;
            bool result = ShowAutoCompleteForm(new AutomaticGenerateHintsData(AutocompleteType.Snippet));
            AutoCompleteCore.ProcessSnippetObject = null;

            return result;
        }

        public bool ShowSnippetHints()
        {
            // Opens the top-level snippet list; false when a list is already visible or there is
            // nothing to show.
            bool result = ShowAutoCompleteForm(new AutomaticGenerateHintsData(AutocompleteType.SnippetRoot));
            return result;
        }

        /// <summary>
        /// Delegate types used to re-invoke these methods on the thread that owns a control.
        /// </summary>
        private delegate void InsertSnippetHandler(string name, string text, bool isSelectionSnippet = false);
        private delegate string ShowDialogForControlHandler(SnippetPromptForm form, Control parent);
        private delegate bool ShowSnippetObjectsHintsHandler(ProcessSnippetObjectHandler processSnippetObjectHandler);
        private delegate void UpdateCodeFormScriptHandler(string displayName, string objectScript, bool objectScriptInHtml, int hintId);

        public string GetSnippetVariableValue(string variableName, string promptText, string defaultValue, string title)
        {
            // The prompt form is disposed by the using block after its value has been read.
            using (var snipptPromptForm = new SnippetPromptForm(promptText, defaultValue, title))
            {
                // A Control owner is preferred so the dialog can be shown on the owner's thread:
                // the wrapper is first tried as a Control, then looked up from its handle, and any
                // exception during the lookup leaves no control.
                Control control = m_parent as Control;

                try
                {
                    if (control == null)
                    {
                        // if control is from parent, it will throw ArgumentException as handle from m_parent.Handle belongs to another thread
                        control = Control.FromHandle(m_parent.Handle);
                    }
                }
                catch
                {
                    control = null;
                }
                
                if (control != null)
                {
                    return ShowDialogForControl(snipptPromptForm, control);
                }

                // Without a Control the dialog runs on the calling thread with the raw handle as
                // owner; anything but OK returns null.
                var result = snipptPromptForm.ShowDialog(m_parent);
                return result == DialogResult.OK ? snipptPromptForm.Value : null;
            }
        }


        private static string ShowDialogForControl(SnippetPromptForm form, Control parent)
        {
            // Re-invokes itself on the control's thread when needed and returns the entered value,
            // or null unless the dialog ended with OK.
            if (parent.InvokeRequired)
            {
                return parent.Invoke(new ShowDialogForControlHandler(ShowDialogForControl), new object[] {form, parent}) as string;
            }

            if (form.ShowDialog(parent) != DialogResult.OK)
            {
                return null;
            }

            return form.Value;
        }



        /// <summary>
        /// Gets the SQL object from location.
        /// </summary>
        /// <param name="location">The location.</param>
        /// <returns>The SQL object if any found else null</returns>
        public object GetSqlObjectFromLocation(Location location)
        {   
            // Looks first for an object at the location, then for a system function there; null
            // when neither matches.
            SqlObject obj = AutoCompleteCore.GetSqlObjectFromLocation(m_activeTabKey, location);

            if (obj != null)
            {
                return obj;
            }

            obj = AutoCompleteCore.GetSqlObjectSystemFunction(m_activeTabKey, location);

            if (obj != null)
            {
                return obj;
            }

            return null;
        }


        public void Dispose()
        {
            // Deactivate runs first so the timer is stopped and the forms are hidden before they
            // are disposed; each field is then set to null so the null checks in Deactivate,
            // SetParentHwnd and SetTooltipDelayInterval skip it.
            Deactivate();

            if (m_autoCompleteGridExForm != null)
            {
                m_autoCompleteGridExForm.Dispose();
                m_autoCompleteGridExForm = null;
                GC.Collect();
            }

            if (m_autoCompleteCodeForm != null)
            {
                m_autoCompleteCodeForm.Dispose();
                m_autoCompleteCodeForm = null;
            }

            if (m_autoCompleteCodeFormTimer != null)
            {
                m_autoCompleteCodeFormTimer.Dispose();
                m_autoCompleteCodeFormTimer = null;
            }

            if (m_autoCompleteToolTipForm != null)
            {
                m_autoCompleteToolTipForm.Dispose();
                m_autoCompleteToolTipForm = null;
            }

            // Detaches from the engine so it no longer routes snippet requests to this instance.
            m_autoCompleteCore.SnippetSource = null;

            GC.SuppressFinalize(this);
        }

        internal void GetChildHints(IHint hint, out IEnumerable<IHint> childs)
        {
            // Without a session there is no collection to resolve children against, so childs is
            // null rather than empty.
            if (HintCollection == null)
            {
                childs = null;
                return;
            }

            childs = hint.GetChilds(HintCollection);
        }

        internal bool CheckHint(IHint hint)
        {
            // Checking and unchecking need a session; both return false without one and otherwise
            // the collection's answer.
            if (m_hintCollection == null)
                return false;

            return m_hintCollection.CheckHint(hint);
        }

        internal bool UncheckHint(IHint hint)
        {
            if (m_hintCollection == null)
                return false;

            return m_hintCollection.UncheckHint(hint);
        }

        /// <summary>
        /// Called when [form closed].
        /// </summary>
        internal void FormClosed()
        {
            // Called when the grid form closes: drops the session, then runs the same hide steps
            // as the Hided event, resuming text processing, raising OnHiddenHintsForm and loading
            // a pending snippet.
            if (m_hintCollection != null)
            {
                m_hintCollection.Dispose();
                m_hintCollection = null;
            }

            OnAutoCompleteGridExFormHide();
        }


        internal void OnFocusParentTextBox()
        {
            // Read once into a local so the null check and the call use the same delegate.
            FocusParentTextBox focus = FocusParentTextBoxHandler;

            if (focus != null)
            {
                focus();
            }
        }

        internal void DisplayDefinitionsBoxAfterDelay()
        {
            // Does nothing while the engine's definitions box option is off.
            if (!AutoCompleteCore.DisplayDefinitionsBox)
            {
                return;
            }

            // The previous definitions form is hidden and the timer restarted, so each call
            // postpones the form until the delay passes without another call.
            if (m_autoCompleteCodeForm.Visible)
            {
                m_autoCompleteCodeForm.Hide();
            }

            if (m_autoCompleteCodeFormTimer.Enabled)
            {
                m_autoCompleteCodeFormTimer.Stop();
            }

            // Interval is in milliseconds and must be at least 1; the WinForms timer throws for
            // smaller values.
            m_autoCompleteCodeFormTimer.Interval = AutoCompleteCore.DefinitionsBoxDelay;
            m_autoCompleteCodeFormTimer.Start();
        }




        private static IntPtr GetControlHandle(Control someControl)
        {
            // A null control gives IntPtr.Zero. Reading Handle of a control whose window does not
            // exist yet creates that window.
            if (someControl != null)
            {
                return someControl.Handle;
            }
            
            return IntPtr.Zero;
        }

        private static Dictionary<string, bool> CreateKeywordsDictionary(IEnumerable<string> strings)
        {
            // Later duplicates overwrite earlier ones; the default comparer is case-sensitive, so
            // lookups must use the same case as the stored words.
            Dictionary<string, bool> dict = new Dictionary<string, bool>();

            foreach (string str in strings)
            {
                dict[str] = true;
            }

            return dict;
        }

        private string[] GetLastWordsBeforeSpaces(int count)
        {
            // Walks back from the caret and returns up to count upper-cased words in reading
            // order, the last one nearest the caret. Trailing whitespace is skipped, whitespace
            // separates words without being kept, and letters, digits, '@', '_' and single quotes
            // form words. For "SELECT * FROM t WHERE " with count 4 the result is "*", "FROM",
            // "T", "WHERE".
            using (IEnumerator<char> chars = AutocompleteProvider.GetCharacterReverseEnumerator())
            {
                // A null enumerator yields an empty array; the using statement accepts a null
                // resource.
                if (chars == null)
                {
                    return new string[0];
                }

                // If the text is empty c stays '\0', and the main loop ends on its first pass with
                // no words.
                char c = '\0';

                // Skip whitespaces
                while (chars.MoveNext())
                {
                    c = chars.Current;
                    if (!char.IsWhiteSpace(c))
                    {
                        break;
                    }
                }

                List<string> words = new List<string>();
                string word = string.Empty;
                CharType lastCharType = CharType.None;

                while (true)
                {
                    CharType currCharType = c == '\0' ? CharType.None : char.IsWhiteSpace(c) ? CharType.WhiteSpace : c == '@' || c == '_' || c == '\'' || char.IsLetterOrDigit(c) ? CharType.Word : CharType.Other;

                    // A ':' read while the word so far ends in ':' joins it as part of the word,
                    // so "::" stays one word: for "a::b" the words are "A", "::", "B".
                    if (currCharType == CharType.Other && c == ':' && word.EndsWith(":", StringComparison.Ordinal))
                    {
                        currCharType = lastCharType = CharType.Word;
                    }

                    // A word is emitted when a punctuation character meets a non-empty word, at
                    // the end of the text, when the character type changes, or when a word ending
                    // in ':' meets another character. Each punctuation character thus becomes its
                    // own word, while symbols such as '=' or '<' group, so "<=" stays whole.
                    if ((currCharType == CharType.Other && char.IsPunctuation(c) && word.Length > 0) || (currCharType == CharType.None || (lastCharType != CharType.None && currCharType != lastCharType || c != ':' && word.EndsWith(":", StringComparison.Ordinal))) && word.Length > 0)
                    {
                        // The word was built backwards, so it is reversed before being stored
                        // upper-cased.
                        char[] chars2 = word.ToCharArray();
                        Array.Reverse(chars2);
                        word = new String(chars2);

                        words.Add(word.ToUpperInvariant() );
                        word = string.Empty;

                        if (words.Count == count)
                        {
                            break;
                        }
                    }

                    if (currCharType == CharType.None)
                    {
                        break;
                    }

                    if (currCharType != CharType.WhiteSpace)
                    {
                        word = word + c;
                    }

                    lastCharType = currCharType;
                    c = chars.MoveNext() ? chars.Current : '\0';
                }

                // Words were found nearest-first; reversing puts them in reading order.
                words.Reverse();

                return words.ToArray();
            }
        }

        private void AddTypedCharacter(char character)
        {
            // Typed characters refine the list only while a session exists.
            if (m_hintCollection != null)
            {
                m_hintCollection.AddTypedCharacter(character);
            }
        }

        private bool UpdateTypedCharacters()
        {
            // False on its own ends nothing; ProcessBack deactivates when the collection cannot
            // follow the new caret position.
            if (m_hintCollection == null)
            {
                return false;
            }

            return m_hintCollection.UpdateTypedCharacters(AutocompleteProvider.GetLocation());
        }

        /// <summary>
        /// Populates the list box.
        /// </summary>
        /// <returns>List of hints for current position under cursor</returns>
        private bool PopulateListBox(AutomaticGenerateHintsData appliedContextsData)
        {
            // No active tab, or SuppressShowHints set, means no list is generated.
            if (m_activeTabKey == null || m_suppressShowHints)
            {
                return false;
            }

            // A fresh collection is built for the caret position and requested type;
            // ProcessNewHintCollection then decides whether it replaces the current one.
            var newHintCollection = AutoCompleteCore.GenerateHints(m_activeTabKey, AutocompleteProvider.GetLocation(), appliedContextsData.AutoCompleteType);
            return ProcessNewHintCollection(newHintCollection);
        }

        private bool ProcessNewHintCollection(HintCollection newHintCollection)
        {
            // Updates are paused while the collection is installed so the grid is filled from one
            // snapshot, and resumed only after the grid's Updated handler is attached.
            newHintCollection.PauseUpdateHints();

            IList<IHint> hints = newHintCollection.GetHints();

            // True when a current session exists and either has hints or is still loading.
            bool oldListWasEmpty = m_hintCollection != null && (m_hintCollection.GetHints().Count > 0 || !m_hintCollection.HintsFullyLoaded);

            // An empty result is discarded, keeping any current session, when it is already fully
            // loaded or when the current session still has content. An empty collection that is
            // still loading is kept when there is nothing to protect, so it can fill later and
            // HintCountChanged then shows the list.
            if (hints.Count == 0 && (newHintCollection.HintsFullyLoaded || oldListWasEmpty))
            {
                newHintCollection.Dispose();
                return false;
            }

            if (m_hintCollection != null)
            {
                m_hintCollection.Dispose();
            }

            m_hintCollection = newHintCollection;
            m_autoCompleteGridExForm.InitializeHintCollection(hints, m_hintCollection);
            m_autoCompleteGridExForm.SetCorrectSize();
            
            m_hintCollection.Updated += m_autoCompleteGridExForm.HintsUpdatedHandler;
            m_hintCollection.ResumeUpdateHints();

            // True when there is something to show, or always in shared scripting mode; an empty
            // loading collection gives false, so the caller does not show the grid yet.
            return hints.Count > 0 || Autocomplete.SharedScriptingMode;
        }

        /// <summary>
        /// How a commit key treats a selected row with a checkbox: None inserts the hint directly,
        /// CheckOrUncheck lets the grid toggle the box and then moves to the next column, OnlyCheck
        /// only lets it check the box.
        /// </summary>
        private enum CheckBoxAllowingAction
        {
            None,
            CheckOrUncheck,
            OnlyCheck
        }

        /// <summary>
        /// Outcome of ProcessSelectedHint: whether the hint form was closed by inserting a hint,
        /// which hint was inserted, and whether the insertion asked to swallow the typed key.
        /// </summary>
        private class SelectHintResult
        {
            private readonly bool m_hintFormClosed;
            private readonly IHint m_processedHint;
            private readonly bool m_suppressKey;

            internal SelectHintResult(bool formClosed, IHint processedHint, bool suppressKey)
            {
                m_hintFormClosed = formClosed;
                m_processedHint = processedHint;
                m_suppressKey = suppressKey;
            }

            public bool HintFormClosed
            {
                get { return m_hintFormClosed; }
            }

            public IHint ProcessedHint
            {
                get { return m_processedHint; }
            }

            public bool SuppressKey
            {
                get { return m_suppressKey; }
            }
        }

        /// <summary>
        /// Carries the requested AutocompleteType into ShowAutoCompleteForm and PopulateListBox.
        /// </summary>
        private class AutomaticGenerateHintsData
        {
            private readonly AutocompleteType m_autoCompleteType;

            internal AutomaticGenerateHintsData(AutocompleteType autoCompleteType)
            {
                m_autoCompleteType = autoCompleteType;
            }

            internal AutocompleteType AutoCompleteType
            {
                get { return m_autoCompleteType; }
            }
        }

        private SelectHintResult ProcessSelectedHint(CheckBoxAllowingAction allowingAction, char typedCharacter)
        {
            // No selected row: nothing is inserted and the form stays open.
            if (m_autoCompleteGridExForm.IsNotSelected)
            {
                return new SelectHintResult(false, null, false);
            }

            // CheckCheckBox is consulted only when a checkbox action is allowed; when it returns
            // false the hint is inserted as usual.
            if (allowingAction == CheckBoxAllowingAction.None || !m_autoCompleteGridExForm.CheckCheckBox(allowingAction == CheckBoxAllowingAction.OnlyCheck))
            {
                // The hint is read before Deactivate, which hides the grid and disposes the
                // collection. The typed character lets the collection decide whether the key
                // should still be typed after the inserted text.
                IHint selectedHint = m_autoCompleteGridExForm.CurrentHint;
                bool suppressKey = false;
                if (m_hintCollection != null)
                {
                    suppressKey = m_hintCollection.InsertHintText(selectedHint, typedCharacter);
                }
                Deactivate();

                // After inserting a parameter hint the parameters tooltip is shown at the new
                // caret position.
                if (selectedHint.HintType == HintType.Parameter)
                {
                    ShowParametersToolTip(AutocompleteProvider.GetLocation());
                }
                return new SelectHintResult(true, selectedHint, suppressKey);
            }
            else
            {
                // The checkbox was handled; in CheckOrUncheck mode the grid moves on to the next
                // column and the form stays open.
                if (allowingAction == CheckBoxAllowingAction.CheckOrUncheck)
                {
                    m_autoCompleteGridExForm.SelectNextColumn();
                }

                return new SelectHintResult(false, null, false);
            }
        }

        /// <summary>
        /// Shows the auto complete form.
        /// </summary>
        private bool ShowAutoCompleteForm(AutomaticGenerateHintsData appliedContextsData, bool tryUpdate = false)
        {
            // An already visible list is left as it is unless tryUpdate asks for it to be
            // regenerated, as after a dot or an opening bracket in an EXEC statement.
            if (IsInProgress() && IsVisible() && !tryUpdate)
            {
                return false;
            }

            // The tooltip is hidden first, since ShowToolTip refuses to show while the list is
            // visible anyway.
            HideToolTip();

            return UpdateListVisibility(PopulateListBox(appliedContextsData));
        }

        private bool UpdateListVisibility(bool makeVisible)
        {
            // Returns true only when a hidden list is newly shown; an already visible list, or a
            // request to hide, returns false.
            if (makeVisible)
            {
                if (IsInProgress() && !IsVisible())
                {
                    HideToolTip();

                    // Shown at a position fitted to the client area; focus then goes back to the
                    // editor and the engine is asked to suppress processing of new text changes
                    // until the grid hides.
                    m_autoCompleteGridExForm.Show(GetPopupPosition(AutocompleteProvider.GetLocation(), m_autoCompleteGridExForm.Size));
                    OnFocusParentTextBox();
                    OnAutoCompleteGridExFormShow();

                    return true;
                }
            }
            else
            {
                if (IsVisible())
                {
                    // Hiding the list also stops the definitions timer and hides its form, since
                    // both belong to the selected hint.
                    m_autoCompleteCodeFormTimer.Stop();
                    m_autoCompleteCodeForm.Hide();
                    m_autoCompleteGridExForm.Hide(false);
                }
            }

            return false;
        }

        private void AutoCompleteGridExFormHintCountChanged(object sender, AutoCompleteGridExForm.HintCountChangedEventArgs e)
        {
            // A loading collection that gains hints shows the list; one that drops to zero hides
            // it.
            UpdateListVisibility(e.NewHintCount > 0);
        }

        private void AutoCompleteGridExFormHided(object sender, EventArgs e)
        {
            OnAutoCompleteGridExFormHide();
        }

        private void OnAutoCompleteGridExFormShow()
        {
            // Paired with OnAutoCompleteGridExFormHide, which resumes the processing suspended
            // here for the same tab.
            if (AutoCompleteCore != null)
            {
                Logger.Info("Hint collection showed");
                AutoCompleteCore.SuppressProcessNewTextChanges(m_activeTabKey);
            }
        }

        private void OnAutoCompleteGridExFormHide()
        {
            if (AutoCompleteCore != null)
            {
                // Resumes what OnAutoCompleteGridExFormShow suspended, notifies listeners, then
                // loads any snippet queued by LoadSnippet while the form was open.
                AutoCompleteCore.ResumeProcessNewTextChanges(m_activeTabKey);
            }

            if(OnHiddenHintsForm != null)
            {
                OnHiddenHintsForm(this, new EventArgs());
            }

            if (m_snippetToLoad != null)
            {
                SnippetsTextLoader.Instance.Load(m_snippetToLoad, this);
                m_snippetToLoad = null;
            }
        }


        private string GetText(int length)
        {
            // Returns up to length + 1 characters ending with the one just before the caret, or
            // with the last character when the caret is past the text. With a 10-character text,
            // Position 4 and length 2, end is 3 and start 1, giving characters 1 to 3. At Position
            // 0 end is -1 and the result is empty.
            string texts = AutocompleteProvider.GetAllText();

            var location = AutocompleteProvider.GetLocation();

            int end = texts.Length > (location.Position - 1) ? location.Position - 1 : texts.Length - 1;
            int start = end - length;

            if (start < 0)
            {
                start = 0;
            }

            return texts.Substring(start, end - start + 1);
        }


        private void AutoShowAutocompleteFormIfNeed()
        {
            // Automatic lists are never opened over a visible one.
            if (IsInProgress() && IsVisible())
            {
                return;
            }

            // Only the last word before the caret picks the list type: after WHERE, HAVING or ON
            // with the engine's option on, the Where list; otherwise the SchemaRoot list.
            string[] words = GetLastWordsBeforeSpaces(4);
            string lastWord = words.Length > 0 ? words[words.Length - 1] : string.Empty;

            #region Where

            if (AutoCompleteCore.ShowWhereClauseAutocompleteList && s_autoWhereKeywords.ContainsKey(lastWord))
            {
                ShowAutoCompleteForm(new AutomaticGenerateHintsData(AutocompleteType.Where));
                return;
            }
            ShowAutoCompleteForm(new AutomaticGenerateHintsData(AutocompleteType.SchemaRoot));
            #endregion //Where
        }

        private bool IsExecuteStatement()
        {
            // The text before the caret, up to 100001 characters, is given to the lexical helper
            // to find the type of the last statement.
            string text = GetText(100000);

            var statementType = SimpleLexicalHelper.GetLastStatementType(text);

            return statementType == StatementType.Execute;
        }

        /// <summary>
        /// Gets the position of the active toolbox window.
        /// </summary>
        /// <param name="location">The location.</param>
        /// <param name="popupSize">Size of the popup.</param>
        private ShowPopupInformation GetPopupPosition(Location location, Size popupSize)
        {
            int maxPopupWidth;

            // Fits a popup of popupSize into the client area, preferring the spot below the caret
            // line. Horizontally it moves left by its own width only when it would overflow on the
            // right and more room lies left of the caret; vertically it moves above the line when
            // it would overflow at the bottom. Either move is undone if the result leaves the
            // allowed range, and maxPopupWidth reports the room from the chosen X to the right
            // edge.
            Rectangle clientRectangle = AutocompleteProvider.GetClientAreaBounds();

            int minX = clientRectangle.X + 1;
            int maxX = clientRectangle.Width - (popupSize.Width + 1);

            int minY = clientRectangle.Y + 1;
            int maxY = clientRectangle.Height - (popupSize.Height + 1);

            Point relativePosition = AutocompleteProvider.GetPopupPosition(location, AutocompletePopupPositionType.BelowLine);

            Point position = new Point(relativePosition.X, relativePosition.Y);

            int diffToRight = clientRectangle.Width - position.X;

            // if no enought place right under cursor
            if (position.X > maxX && position.X > diffToRight)
            {
                // Example: width 800, popup width 300, caret X 600: maxX is 499 and diffToRight
                // 200, so X becomes 300, which is in range, and maxPopupWidth is 800 - 301 = 499.
                position.X = position.X - popupSize.Width;

                // if no enought place everywhere to right
                if (position.X < minX || position.X > maxX)
                {
                    position.X = relativePosition.X;
                }

                maxPopupWidth = clientRectangle.Width - (position.X + 1);
            }
            else
            {
                position.X = relativePosition.X;
                maxPopupWidth = diffToRight - 1;
            }

            if (position.Y > maxY)
            {
                // Example: height 600, popup height 200, below-line Y 500: maxY is 399, so Y
                // becomes the above-line Y minus 200, for instance 480 - 200 = 280.
                position.Y = AutocompleteProvider.GetPopupPosition(location, AutocompletePopupPositionType.AboveLine).Y - popupSize.Height;

                if (position.Y < minY || position.Y > maxY)
                {
                    position.Y = relativePosition.Y;
                }
            }

            return new ShowPopupInformation(position, maxPopupWidth);
        }

        private void LoadObjectScriptThread(object hint)
        {
            // Runs on the separate thread started by AutoCompleteCodeFormEvent, so reading the
            // script happens off the UI thread; UpdateCodeFormScript marshals the result back.
            IHint definition = hint as IHint;
            if (definition == null)
            {
                return;
            }

            UpdateCodeFormScript(definition.DisplayName, definition.ObjectScript, definition.ObjectScriptInHtml, definition.Id);
        }

        /// <summary>
        /// Updates the code form script.
        /// </summary>
        /// <param name="displayName">The object name.</param>
        /// <param name="objectScript">The object script.</param>
        /// <param name="objectScriptInHtml">The object script in HTML.</param>
        /// <param name="hintId">The object id.</param>
        private void UpdateCodeFormScript(string displayName, string objectScript, bool objectScriptInHtml, int hintId)
        {
            // Re-invoked synchronously on the code form's thread when called from the loading
            // thread.
            if (m_autoCompleteCodeForm.InvokeRequired)
            {
                m_autoCompleteCodeForm.Invoke(new UpdateCodeFormScriptHandler(UpdateCodeFormScript), new object[] { displayName, objectScript, objectScriptInHtml, hintId });
                return;
            }

            // A result for a hint other than the one the form now shows is dropped, which happens
            // when the selection changed while the script was loading.
            if (hintId != m_autoCompleteCodeForm.HintId)
            {
                return;
            }

            if (objectScript == null)
            {
                objectScript = string.Empty;
            }

            // An empty script, or one flagged as HTML, goes to InitScriptTabWithoutHtml; every
            // other script goes to InitScriptTab.
            if (objectScriptInHtml || objectScript.Length == 0)
            {
                m_autoCompleteCodeForm.InitScriptTabWithoutHtml(displayName, objectScript);
            }
            else
            {
                m_autoCompleteCodeForm.InitScriptTab(displayName, objectScript);
            }
        }



        private bool ShowToolTip(string[] tooltip, Location location)
        {
            // No tooltip is shown over a visible hint list, and an empty or null tooltip hides any
            // current one; both cases return false.
            if (IsVisible() || tooltip == null || tooltip.Length == 0)
            {
                HideToolTip();
                return false;
            }

            // The form is hidden and refilled only when the content differs; identical content is
            // just shown again at the new position.
            if (!SameToolTip(tooltip, m_autoCompleteToolTipForm.ToolTip))
            {
                HideToolTip();
                m_autoCompleteToolTipForm.ToolTip = tooltip;
            }

            m_autoCompleteToolTipForm.Show(GetPopupPosition(location, m_autoCompleteToolTipForm.MaxSize));

            // The array reference is kept so HideMouseToolTip can recognise a tooltip that came
            // from the mouse.
            m_activeToolTip = tooltip;

            return true;
        }

        private static bool SameToolTip(string[] tooltip1, string[] tooltip2)
        {
            // Null and empty count as equal; otherwise arrays match when their lengths and each
            // line match by ordinal comparison. For example null and an empty array give true,
            // {"a"} and {"a","b"} give false.
            if (tooltip1 == null)
            {
                return tooltip2 == null || tooltip2.Length == 0;
            }

            if (tooltip2 == null)
            {
                return tooltip1.Length == 0;
            }

            if (tooltip1.Length != tooltip2.Length)
            {
                return false;
            }

            for (int i = 0; i < tooltip1.Length; i++)
            {
                if (!string.Equals(tooltip1[i], tooltip2[i]))
                {
                    return false;
                }
            }

            return true;
        }

        private void HideToolTip()
        {
            m_autoCompleteToolTipForm.Hide();
            m_activeToolTip = null;
        }

        private bool ShowParametersToolTip(Location location)
        {
            // Parameters tooltip for the call around the location; ShowToolTip returns false when
            // the engine gives nothing.
            string[] tooltip = AutoCompleteCore.GetParametersToolTip(m_activeTabKey, location);
            return ShowToolTip(tooltip, location);
        }

        private bool ShowMouseToolTip(Location location)
        {
            string[] tooltip = AutoCompleteCore.GetObjectToolTip(m_activeTabKey, location);
            // Hovering over something that yields the same lines as last time shows nothing new
            // and returns false.
            if (SameToolTip(tooltip, m_mouseToolTip))
            {
                return false;
            }

            m_mouseToolTip = tooltip;
            return ShowToolTip(tooltip, location);
        }

        private bool HideMouseToolTip()
        {
            // Hides only when the visible tooltip is the very array shown for the mouse, so a
            // parameters tooltip survives the mouse leaving; the mouse tooltip is forgotten either
            // way.
            bool res = m_mouseToolTip != null && object.ReferenceEquals(m_activeToolTip, m_mouseToolTip) && m_autoCompleteToolTipForm.Visible;

            if (res == true)
                HideToolTip();

            m_mouseToolTip = null;

            return res;
        }

        #endregion //Methods

        #region Action Handlers

        private void ProcessDot()
        {
            // tryUpdate lets a dot regenerate an already visible list for the new qualifier.
            ShowAutoCompleteForm(new AutomaticGenerateHintsData(AutocompleteType.SchemaRoot), true);
        }

        private void ProcessBack()
        {
            // After Backspace the collection re-syncs its typed prefix with the caret; the session
            // ends when it cannot.
            if (IsInProgress() && !UpdateTypedCharacters())
            {
                Deactivate();
            }
        }

        private bool ProcessUp()
        {
            // With the grid visible the key moves the selection, marks it as chosen by the user
            // and is swallowed; otherwise the session ends and the editor moves the caret.
            // ProcessDown follows the same pattern.
            if (m_autoCompleteGridExForm.Visible)
            {
                m_autoCompleteGridExForm.SelectPreviousRecord();
                m_autoCompleteGridExForm.IsSelectedByUser = true;
                return true;
            }
            
            Deactivate();
            return false;
        }

        private bool ProcessDown()
        {
            if (m_autoCompleteGridExForm.Visible)
            {
                m_autoCompleteGridExForm.SelectNextRecord();
                m_autoCompleteGridExForm.IsSelectedByUser = true;
                return true;
            }

            Deactivate();
            return false;
        }

        private bool ProcessScrolling(int scrollDelta)
        {
            // Same pattern as Up and Down for mouse-wheel scrolling of the list.
            if(m_autoCompleteGridExForm.Visible)
            {
                m_autoCompleteGridExForm.ScrollHintList(scrollDelta);
                return true;
            }
            else
            {
                Deactivate();
                return false;
            }
        }

        private void ProcessOpenBracket()
        {
            // In an EXEC statement an opening bracket refreshes the object list; elsewhere the
            // parameters tooltip is tried first and the list shown only when no tooltip appears.
            if (IsExecuteStatement())
            {
                ShowAutoCompleteForm(new AutomaticGenerateHintsData(AutocompleteType.SchemaRoot), true);
            }
            else
            {
                if (!ShowParametersToolTip(AutocompleteProvider.GetLocation()))
                {
                    ShowAutoCompleteForm(new AutomaticGenerateHintsData(AutocompleteType.SchemaRoot));
                }
            }
        }

        private void ProcessCtrlAltShiftR()
        {
            // Reached by Ctrl+Alt+Shift+R, and by Ctrl+Shift+K when shortcuts are on.
            ShowAutoCompleteForm(new AutomaticGenerateHintsData(AutocompleteType.Snippet));
        }

        private void ProcessCtrlShiftY()
        {
            ShowAutoCompleteForm(new AutomaticGenerateHintsData(AutocompleteType.SquareBracket));
        }

        private void ProcessCtrlD()
        {
            ShowAutoCompleteForm(new AutomaticGenerateHintsData(AutocompleteType.ScalarVariable));
        }

        private bool ProcessCtrlShiftSpace()
        {
            return ShowParametersToolTip(AutocompleteProvider.GetLocation());
        }

        private bool ProcessCtrlSpace()
        {
            // Ctrl+Space is always swallowed, even when no list could be shown.
            ShowAutoCompleteForm(new AutomaticGenerateHintsData(AutocompleteType.All));
            return true;
        }

        private void ProcessAt()
        {
            // Reached only after exactly "@" or "@@" before the caret; opens the
            // AutocompleteType.Commans list.
            ShowAutoCompleteForm(new AutomaticGenerateHintsData(AutocompleteType.Commans));
        }
        
        private void ProcessClick(int x, int y)
        {
            // A click outside both the grid and the definitions form ends the session; clicks
            // inside them are left to the forms.
            if (!WindowContainsPoint(x, y, m_autoCompleteGridExForm) 
                && !WindowContainsPoint(x, y, m_autoCompleteCodeForm))
            {
                Deactivate();
            }
        }

        private static bool WindowContainsPoint(int xCoordinate, int yCoordinate, Control window)
        {
            // Converts the screen point into the window's client coordinates and tests it against
            // the client rectangle, so the non-client frame counts as outside.
            NativeMethods.POINT p = new NativeMethods.POINT();
            p.X = xCoordinate;
            p.Y = yCoordinate;
            NativeMethods.ScreenToClientWrapper(window.Handle, ref p);

            return window.ClientRectangle.Contains(p.X, p.Y);
        }

        private void ProcessDoubleClick()
        {
            // Marked as a user choice before the hint is committed, then focus returns to the
            // editor.
            m_autoCompleteGridExForm.IsSelectedByUser = true;
            ProcessSelectedHint(CheckBoxAllowingAction.None, '\0');
            OnFocusParentTextBox();
        }

        private void ProcessAlphanumerical(int keyValue)
        {
            char keyChar = (char)keyValue;
            // Typed characters only refine an existing session; they never open one here.
            if (!IsInProgress())
            {
                return;
            }

            // Control characters such as Backspace or Enter are ignored; Tab is passed on to the
            // filter.
            if (char.IsControl(keyChar) && keyChar != '\t')
            {
                return;
            }

            AddTypedCharacter(keyChar);
            m_autoCompleteGridExForm.SelectedBySystem = true;
        }

        private static void ProcessComma()
        {
        }

        private void ProcessSpace()
        {
            // Space, Tab and colon all share ProcessSpaceSymbol.
            ProcessSpaceSymbol();
        }

        private void ProcessTab()
        {
            ProcessSpaceSymbol();
        }

        private bool ProcessBeforeReturn()
        {
            // The keyword before the caret is formatted before the line break is typed.
            FormatKeyword();

            bool supressKey = false;

            if (IsVisible())
            {
                // With the list visible, Enter commits the selected hint or checks a checkbox, and
                // is swallowed when the form closed or a row is still selected; the session ends
                // in every case.
                supressKey = ProcessSelectedHint(CheckBoxAllowingAction.OnlyCheck, '\n').HintFormClosed || !m_autoCompleteGridExForm.IsNotSelected;
            }

            Deactivate();

            return supressKey;
        }

        private void ProcessInsertSnippet()
        {
            // Looks for a snippet whose name ends at the caret on the current line, trying ever
            // longer suffixes, so the shortest match wins. With the line "x sel" and a snippet
            // named "sel", "l", "el" and "sel" are tried and "sel" is loaded.
            Deactivate();

            // With no snippets defined there is nothing to match.
            if (AutoCompleteCore.SnippetsManager.Snippets.Count <= 0)
            {
                return;
            }

            StringBuilder sb = new StringBuilder();

            using (IEnumerator<char> chars = AutocompleteProvider.GetCharacterReverseEnumerator())
            {
                while (chars.MoveNext())
                {
                    if (chars.Current == '\r' || chars.Current == '\n')
                    {
                        break;
                    }

                    sb.Insert(0, chars.Current);

                    Snippet snippet = AutoCompleteCore.SnippetsManager.GetSnippet(sb.ToString());

                    if (snippet == null)
                    {
                        continue;
                    }

                    SnippetsTextLoader.Instance.Load(snippet, this);
                    break;
                }
            }
        }

        private void ProcessEscape()
        {
            Deactivate();
        }

        private bool ProcessPageUp()
        {
            // Page Up and Page Down page the visible list and swallow the key; with no list they
            // end the session and let the editor scroll.
            if (m_autoCompleteGridExForm.Visible)
            {
                m_autoCompleteGridExForm.SelectPreviousPage();
                return true;
            }
            else
            {
                Deactivate();
                return false;
            }
        }

        private bool ProcessPageDown()
        {
            if (m_autoCompleteGridExForm.Visible)
            {
                m_autoCompleteGridExForm.SelectNextPage();
                return true;
            }
            else
            {
                Deactivate();
                return false;
            }
        }

        private bool ProcessBeforeSpace()
        {
            // Space formats the keyword before it and may commit the selected hint; it allows
            // checkbox toggling and is swallowed only when the insertion asks for it.
            FormatKeyword();

            return ProcessInsertionKeyBeforeAction(AutoCompleteCore.ChooseHintBySpace, true, ' ', false);
        }

        private void FormatKeyword()
        {
            m_autoCompleteCore.FormatKeyword(m_activeTabKey, m_autoCompleteProvider.GetLocation());
        }

        private bool ProcessBeforeTab()
        {
            FormatKeyword();

            // Tab also formats the keyword and allows checkbox toggling; when a hint is inserted
            // it is always swallowed.
            return ProcessInsertionKeyBeforeAction(AutoCompleteCore.ChooseHintByTab, true, '\t', true);
        }

        private bool ProcessBeforeDot()
        {
            // A dot commits only when the engine's ChooseHintByDot option is on, and is swallowed
            // once a hint has been inserted.
            return ProcessInsertionKeyBeforeAction(AutoCompleteCore.ChooseHintByDot, false, '.', true);
        }

        private bool ProcessBeforeComma()
        {
            return ProcessInsertionKeyBeforeAction(AutoCompleteCore.ChooseHintByComma, false, ',', false);
        }

        private bool ProcessBeforeOpenBracket()
        {
            return ProcessInsertionKeyBeforeAction(AutoCompleteCore.ChooseHintByParentheses, false, '(', false);
        }

        private bool ProcessBeforeCloseBracket()
        {
            // The closing bracket may commit the hint but is always typed, so the result is
            // ignored.
            ProcessInsertionKeyBeforeAction(AutoCompleteCore.ChooseHintByParentheses, false, ')', false);
            return false;
        }

        private bool ProcessBeforeEquals()
        {
            // '=', '<' and '>' share the comparison option and let the character through unless
            // the insertion asks otherwise.
            return ProcessInsertionKeyBeforeAction(AutoCompleteCore.ChooseHintByComparison, false, '=', false);
        }

        private bool ProcessBeforeLess()
        {
            return ProcessInsertionKeyBeforeAction(AutoCompleteCore.ChooseHintByComparison, false, '<', false);
        }

        private bool ProcessBeforeGreater()
        {
            return ProcessInsertionKeyBeforeAction(AutoCompleteCore.ChooseHintByComparison, false, '>', false);
        }

        private bool ProcessSelectValue()
        {
            // The engine's result decides whether the key is swallowed; ProcessSelectColumn works
            // the same way.
            Location location = AutocompleteProvider.GetLocation();

            return AutoCompleteCore.SelectValue(m_activeTabKey, location);
        }

        private bool ProcessSelectColumn()
        {
            Location location = AutocompleteProvider.GetLocation();

            return AutoCompleteCore.SelectColumn(m_activeTabKey, location);
        }

        private bool ProcessHighlightAssociated()
        {
            string word = Word;

            // Only BEGIN, CASE, END (in any case) or a bracket at the caret are passed to the
            // engine's pair handling; the key is swallowed either way.
            if (string.Equals(word, "BEGIN", StringComparison.OrdinalIgnoreCase)
                || string.Equals(word, "CASE", StringComparison.OrdinalIgnoreCase)
                || string.Equals(word, "END", StringComparison.OrdinalIgnoreCase)
                || word == "(" || word == ")")
            {
                var location = AutocompleteProvider.GetLocation();

                AutoCompleteCore.ProcessPair(m_activeTabKey, location);
            }

            return true;
        }

        private bool ProcessCtrlCloseBrackets()
        {
            Location location = AutocompleteProvider.GetLocation();

            // Asks the engine to move the caret to the token paired with the one at the caret; its
            // result decides whether the key is swallowed.
            return AutoCompleteCore.CursorToAssociatedToken(m_activeTabKey, location);
        }

        private bool ProcessDeactivate()
        {
            // Returns false so the editor still handles the key after the session ends.
            if (IsInProgress())
            {
                Deactivate();
            }

            return false;
        }

        private bool ProcessShowMouseTooltip(Location location)
        {
            return ShowMouseToolTip(location);
        }

        private bool ProcessHideMouseTooltip()
        {
            return HideMouseToolTip();
        }

        private bool ProcessAstericks()
        {
            // Records the caret; at its next check OnPartialNameChanged ends the session when the
            // caret equals this location or the collection cannot follow it.
            m_partialNameUpdateData = new PartialNameUpdateData(m_autoCompleteProvider.GetLocation());
            return true;
        }

        private bool ProcessLeftRightAction(bool isLeft)
        {
            // Without a session the key is left to the editor.
            if (!IsInProgress())
            {
                return false;
            }

            if (m_autoCompleteGridExForm.Visible)
            {
                if (m_autoCompleteGridExForm.IsSelected)
                {
                    // On a selected row, Right expands and Left collapses it; if the grid did
                    // that, the key is swallowed.
                    if (m_autoCompleteGridExForm.SetCurrentRowExpanded(!isLeft))
                    {
                        return true;
                    }
                }
            }

            // Otherwise the caret is recorded at key down, before it moves, and
            // OnPartialNameChanged checks it at key up, ending the session if the caret did not
            // move or the prefix no longer matches.
            m_partialNameUpdateData = new PartialNameUpdateData(m_autoCompleteProvider.GetLocation());
            return false;
        }

        private bool ProcessInsertionKeyBeforeAction(bool optionIsSet, bool checkingIsAllowed, char typedCharacter, bool alwaysSuppressKey = false)
        {
            // Shared by the Before actions. A key only acts on a visible list with a selected row;
            // otherwise the editor types it.
            if (!IsVisible() || !m_autoCompleteGridExForm.IsSelected)
            {
                return false;
            }
            
            // With the engine option for this key off, the key can still act on a checkbox row,
            // but only when checking is allowed.
            if (!optionIsSet && (!checkingIsAllowed || !m_autoCompleteGridExForm.IsSelectedRowContainsCheckBox))
            {
                return false;
            }

            // Keys that allow checking may toggle and move to the next column; the others may only
            // check.
            CheckBoxAllowingAction checkBoxAllowingAction = checkingIsAllowed ? CheckBoxAllowingAction.CheckOrUncheck : CheckBoxAllowingAction.OnlyCheck;

            var selectHintResult = ProcessSelectedHint(checkBoxAllowingAction, typedCharacter);
            bool formWasProceed = selectHintResult.HintFormClosed;

            // When nothing was inserted and checking is not allowed, the session ends and the key
            // is swallowed by the final return.
            if (!formWasProceed && !checkingIsAllowed)
            {
                Deactivate();
            }

            // After an insertion the key is swallowed when alwaysSuppressKey is set or the
            // collection asked for it, provided a hint was processed; otherwise it is typed after
            // the inserted text.
            if (formWasProceed)
            {
                if (alwaysSuppressKey || selectHintResult.SuppressKey)
                {
                    if (selectHintResult.ProcessedHint != null)
                    {
                        return true;
                    }
                    
                }

                return false;
            }

            // The form is still open after a checkbox action, so the key is swallowed.
            return true;
        }

        private void ProcessSpaceSymbol()
        {
            // With a visible list, the list is regenerated for the new position and hidden when
            // generation yields nothing to show; otherwise an automatic list is tried.
            if (IsInProgress() && IsVisible())
            {
                UpdateListVisibility(PopulateListBox(new AutomaticGenerateHintsData(AutocompleteType.SchemaRoot)));
                return;
            }

            AutoShowAutocompleteFormIfNeed();
        }

        private bool ProcessClosingSymbols(char keyCharacter)
        {
            TokenType tokenType;
            // The key is handled only when it is one of the paired symbols and the engine reports
            // a token type other than None at the caret; inside a TerminalString only the single
            // quote is handled. The assignment inside the condition sets tokenType before the
            // switch reads it.
            if (Array.IndexOf(s_autoClosingProcessedSymbols, keyCharacter) < 0 || (tokenType = m_autoCompleteCore.CurrentTerminalIsCommentOrString(m_activeTabKey, m_autoCompleteProvider.GetLocation())) == TokenType.None || (tokenType == TokenType.TerminalString && '\'' != keyCharacter))
            {
                return false;
            }

            switch (keyCharacter)
            {
                case '\'':
                    // The quote handlers return false when the engine says the closing character
                    // should be suppressed, which makes this return true and swallows the key.
                    return !ProcessSingleQuote(tokenType == TokenType.TerminalString);
                case '"':
                    return !ProcessDoubleQuote();
                case '(':
                    // Opening brackets get their closing partner inserted but are still typed.
                    ProcessOpenRoundBracket();
                    return false;
                case ')':
                    return SuppressCloseRoundBracket();
                case '[':
                    ProcessOpenSquaredBracket();
                    return false;
                case ']':
                    return SuppressCloseSquaredBracket();
                case '*':
                    // '*' right after '/' inserts the closing comment mark; the '*' itself is
                    // still typed.
                    if (m_previousPressedChar.Equals('/'))
                    {
                        ProcessOpenCommentMark();
                    }
                    return false;

            }
            return false;
        }

        private bool ProcessSingleQuote(bool onlySuppressProcessing)
        {
            // With the option on, either the engine suppresses the typed quote (false) or, unless
            // already in a string, a closing quote is inserted; true lets the key be typed.
            if (m_autoCompleteCore.InsertClosingCharacterForQuote)
            {
                if (SuppressClosingCharacters("'", '\''))
                {
                    return false;
                }

                if (!onlySuppressProcessing)
                {
                    InsertClosingCharacter("'");
                }
            }

            return true;
        }

        private bool ProcessDoubleQuote()
        {
            if (m_autoCompleteCore.InsertClosingCharacterForDoubleQuote)
            {
                if (SuppressClosingCharacters("\"", '\"'))
                {
                    return false;
                }

                InsertClosingCharacter("\"");

                if (IsInProgress())
                {
                    // Records on the running session that a closing quote now follows the caret.
                    m_hintCollection.FollowingCharacter = '"';
                }
            }

            return true;
        }

        private void ProcessOpenCommentMark()
        {
            if (m_autoCompleteCore.InsertClosingCharacterForCommentMark)
            {
                InsertClosingCharacter("*/");
            }
        }

        private void ProcessOpenRoundBracket()
        {
            if (m_autoCompleteCore.InsertClosingCharacterForParenthesis)
            {
                InsertClosingCharacter(")");
            }
        }

        private void ProcessOpenSquaredBracket()
        {
            if (m_autoCompleteCore.InsertClosingCharacterForSquareBracket)
            {
                InsertClosingCharacter("]");

                if (IsInProgress())
                {
                    m_hintCollection.FollowingCharacter = ']';
                }
            }
        }

        private bool SuppressCloseSquaredBracket()
        {
            // True, swallowing the key, only when pairing is on and the engine reports suppression
            // at the caret; SuppressCloseRoundBracket does the same for ')'.
            return m_autoCompleteCore.InsertClosingCharacterForSquareBracket && SuppressClosingCharacters("]", ' ');
        }

        private bool SuppressCloseRoundBracket()
        {
            return m_autoCompleteCore.InsertClosingCharacterForParenthesis && SuppressClosingCharacters(")", ' ');
        }

        private bool SuppressClosingCharacters(string closingCharacters, char lastSymbol)
        {
            // Both helpers pass the active tab and the caret position to the engine.
            return m_autoCompleteCore.SuppressClosingCharacters(m_activeTabKey, m_autoCompleteProvider.GetLocation(), closingCharacters, lastSymbol);
        }

        private void InsertClosingCharacter(string closingCharacter)
        {
            m_autoCompleteCore.InsertClosingCharacter(m_activeTabKey, m_autoCompleteProvider.GetLocation(), closingCharacter);
        }

        #endregion //Action Handlers

        #region Timers handling
        private void AutoCompleteCodeFormEvent(object sender, EventArgs e)
        {
            // Stops first so each start fires once, and hides the definitions of the previous
            // hint.
            m_autoCompleteCodeFormTimer.Stop();

            m_autoCompleteCodeForm.Hide();

            if (!m_autoCompleteGridExForm.IsSelected)
            {
                return;
            }

            IHint hint = m_autoCompleteGridExForm.CurrentHint;

            if (hint == null)
            {
                return;
            }

            // The hint id stamps the form so a late script result for another hint is dropped by
            // UpdateCodeFormScript.
            m_autoCompleteCodeForm.HintId = hint.Id;
            bool oneOfTabInitialized = false;

            string fullDescription = hint.FullDescription;

            // The description tab is shown when the hint has a full description and removed
            // otherwise.
            if (!string.IsNullOrEmpty(fullDescription))
            {
                m_autoCompleteCodeForm.InitDescriptionTab(FULL_DESCRIPTION_TAB_NAME, fullDescription);
                oneOfTabInitialized = true;
            }
            else
            {
                m_autoCompleteCodeForm.RemoveDescriptionTab();
            }

            if (hint.ShowScript)
            {
                // The script tab is kept when the script is not loaded yet, or is loaded and
                // non-empty; an already loaded empty script removes it.
                if( !hint.ObjectScriptIsLoaded || !string.IsNullOrEmpty(hint.ObjectScript))
                {
                    string displayName = hint.DisplayName;
                    if (hint.ObjectScriptIsLoaded)
                    {
                        UpdateCodeFormScript(displayName, hint.ObjectScript, hint.ObjectScriptInHtml, hint.Id);
                    }
                    else
                    {
                        // Shows a placeholder and loads the script on a separate thread; the
                        // result replaces the placeholder through UpdateCodeFormScript if the same
                        // hint is still shown.
                        m_autoCompleteCodeForm.InitScriptTab(displayName, "Loading script...");
                        Thread loadingThread = new Thread(LoadObjectScriptThread) { Name = "Loading object script" };
                        loadingThread.Start(hint);
                    }
                    oneOfTabInitialized = true;
                }
                else
                {
                    m_autoCompleteCodeForm.RemoveScriptTab();
                }
            }
            else
            {
                m_autoCompleteCodeForm.RemoveScriptTab();
            }

            // The form appears only with at least one tab, sized and placed next to the grid
            // within the client area.
            if (oneOfTabInitialized)
            {
                m_autoCompleteCodeForm.SetTitle(hint.DisplayName);
                m_autoCompleteCodeForm.UpdateLocationAndSize(m_autoCompleteGridExForm.InternalBounds, AutocompleteProvider.GetClientAreaBounds());
                m_autoCompleteCodeForm.Show();
            }

            // Focus returns to the editor whether or not the form was shown.
            OnFocusParentTextBox();
        }

        #endregion //Timers handling

        #region UpdateObjectNamesHandler
        /// <summary>
        /// Caret location captured before a Left, Right or asterisk key takes effect.
        /// </summary>
        private class PartialNameUpdateData
        {
            private readonly Location m_locationBeforeUpdate;

            public PartialNameUpdateData(Location locationBeforeUpdate)
            {
                m_locationBeforeUpdate = locationBeforeUpdate;
            }

            public Location LocationBeforeUpdate
            {
                get { return m_locationBeforeUpdate; }
            }
        }

        private void OnPartialNameChanged()
        {
            // Nothing pending means nothing to check.
            if (m_partialNameUpdateData == null)
            {
                return;
            }

            Location location = m_autoCompleteProvider.GetLocation();

            // The session ends when the caret equals the recorded location or when the collection
            // cannot match the new position; the snapshot is cleared either way, so it is checked
            // only once.
            if (m_partialNameUpdateData.LocationBeforeUpdate == location || (m_hintCollection != null && !m_hintCollection.UpdateTypedCharacters(location)))
            {
                Deactivate();
            }

            m_partialNameUpdateData = null;
        }
        #endregion //UpdateObjectNamesHandler

        #region Keyboard handling

        private void ProcessPressedKey(bool keyUp = false)
        {
            // No character was recorded since the last key up, so there is nothing to react to.
            if (m_pressedChar == '\0')
            {
                return;
            }

            switch (m_pressedChar)
            {
                case '\x0008': // BackSpace
                    ProcessAction(AutocompleteAction.Back);
                    // Backspace clears the no-hints flag so automatic lists may be tried again.
                    s_hadHints = false;
                    break;
                case '\t': // Tab
                    ProcessAction(AutocompleteAction.Tab);
                    break;
                case ' ': // Space
                    ProcessAction(AutocompleteAction.Space);
                    break;
                case '.': // Dot
                    ProcessAction(AutocompleteAction.Dot);
                    break;
                case '(': // Open round bracket
                    ProcessAction(AutocompleteAction.OpenBracket);
                    break;
                case ')': // Close round bracket
                    ProcessAction(AutocompleteAction.CloseBracket);
                    break;
                case ':':
                    ProcessAction(AutocompleteAction.Colon);
                    break;
                case '@':
                    ProcessAction(AutocompleteAction.At);
                    break;
                case ',':
                    ProcessAction(AutocompleteAction.Comma);
                    break;
                case '*':
                    ProcessAction(AutocompleteAction.Astericks);
                    break;
            default:
                    // Only the last word before the caret is read; one shorter than two characters
                    // means a new word has started, so the no-hints flag is cleared, except after
                    // Enter.
                    string[] twoLastWords = GetLastWordsBeforeSpaces(1);
                    if (m_pressedChar != '\r' && twoLastWords.Length > 0 && twoLastWords[0].Length < 2)
                    {
                        s_hadHints = false;
                    }

                    // Not need if intellisense forms are visible
                    if (!IsVisible() && char.IsLetterOrDigit(m_pressedChar))
                    {
                        // On a letter or digit with no list open, an automatic list is tried
                        // unless the last attempt found nothing. Example: typing "xq" with no
                        // matches: after 'x' the word "X" clears the flag, the attempt finds
                        // nothing and sets it; after 'q' the word "XQ" keeps it set, so no new
                        // attempt is made.
                        if (keyUp)
                        {
                            if (!s_hadHints)
                            {
                                AutoShowAutocompleteFormIfNeed();
                            }

                            s_hadHints = m_hintCollection == null || m_hintCollection.GetHints().Count == 0;
                        }
                    }
                    break;
            }

            // The handled character becomes the previous one for the '/' then '*' check, and is
            // cleared so it is processed only once.
            m_previousPressedChar = m_pressedChar;
            m_pressedChar = '\0';
        }

        #endregion //Keyboard handling
    }
}
