/*
 * Connects a text editor, reached through IAutocompleteProvider, to an Autocomplete engine. It
 * turns key, mouse and wheel events into AutocompleteAction values and routes them through
 * ProcessAction. Hints are generated on a background thread started by PopulateListBox, then
 * passed to the hint grid form's UI thread, where ProcessNewHintCollection installs the new
 * HintCollection and UpdateListVisibility shows or hides the grid. A non-null m_hintCollection
 * marks an active hint session, and Deactivate ends it by hiding every popup and disposing the
 * collection. A timer opens a definitions form for the selected hint after a configured delay, and
 * quotes and brackets get closing characters inserted or stepped over before the editor sees the
 * key.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.Autocomplete;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Snippets;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Complete.Helpers;
using SelsaRen.Complete.Forms;
using SelsaRen.Complete.Types;
using SelsaRen.Common.Scripting;
using System.Text;


namespace SelsaRen.Complete
{
	public sealed partial class AutocompleteHelper : ISnippetSource, IDisposable
	{
		#region Constants

		private const string ON_KEYWORD_TEXT = "ON";
		/// <summary>
		/// Caption given to InitDescriptionTab when the selected hint has a non-empty full
		/// description.
		/// </summary>
		private const string FULL_DESCRIPTION_TAB_NAME = "Description";
        internal const int TEMPLATE_MAX_LENGTH = 4;
		#endregion

		#region Static fields

		/// <summary>
		/// Keywords that make AutoShowAutocompleteFormIfNeed ask for AfterKeyword hints instead of
		/// Manual ones. Lookups use the default case-sensitive comparer, so these entries must stay
		/// upper case to match the upper-cased words from GetLastWordsBeforeSpaces.
		/// </summary>
		private static readonly Dictionary<string, bool> s_autoWhereKeywords =
			CreateKeywordsDictionary(new[] { "WHERE", "HAVING", "ON" });

		/// <summary>
		/// Only these typed characters get closing-character handling; ProcessClosingSymbols
		/// returns false at once for any other character, so the key reaches the editor untouched.
		/// </summary>
		private static readonly char[] s_autoClosingProcessedSymbols = new[] { '\'', '\"', '[', ']', '(', ')', '*' };

		#endregion

		#region Fields

		/// <summary>
		/// True while the core reports a database load through ShowSplashScreen. During that time
		/// PopulateListBox refuses to start, the worker deactivates, and hint-count changes are
		/// ignored.
		/// </summary>
		private bool m_isDbLoadingInProgress = false;
		/// <summary>
		/// Holds only the most recent hint worker; each PopulateListBox call that gets past its
		/// guards replaces it.
		/// </summary>
		private Thread m_PopulateListBoxThread;
		/// <summary>
		/// Static, so it is shared by every helper instance. After a letter or digit key-up it
		/// becomes true when auto-show left no hints, and that blocks further auto-show on letters.
		/// It is cleared by backspace or when the word before the caret is shorter than two
		/// characters.
		/// </summary>
		private static bool s_hadHints;

		private readonly Autocomplete m_autoCompleteCore;
		private readonly IAutocompleteProvider m_autoCompleteProvider;

		private AutocompleteCodeForm m_autoCompleteCodeForm;
		private System.Windows.Forms.Timer m_autoCompleteCodeFormTimer;
		private AutoCompleteGridExForm m_autoCompleteGridExForm;
		private AutocompleteToolTipForm m_autoCompleteToolTipForm;

		/// <summary>
		/// Key of the editor tab, passed to every core call. While it is null, background loading,
		/// text-change forwarding and hint generation do nothing.
		/// </summary>
		private object m_activeTabKey;

		private FocusParentTextBox m_focusParentTextBoxHandler;

		/// <summary>
		/// The active hint session. IsInProgress means exactly that this is non-null. This class
		/// disposes it whenever it is replaced or cleared.
		/// </summary>
		private HintCollection m_hintCollection;

		/// <summary>
		/// Counts worker runs; every tenth run forces a full garbage collection with
		/// large-object-heap compaction.
		/// </summary>
		private int m_hintCunter;

		/// <summary>
		/// Tooltip array currently on screen. HideMouseToolTip compares it by reference against
		/// m_mouseToolTip.
		/// </summary>
		private string[] m_activeToolTip;
		/// <summary>
		/// Last tooltip requested by mouse hover. It is cleared on hide so that the same tooltip
		/// can be shown again later.
		/// </summary>
		private string[] m_mouseToolTip;

		private bool m_suppressShowHints;
		/// <summary>
		/// Character from the latest KeyPress. ProcessPressedKey reads it on key up and then resets
		/// it to '\0'.
		/// </summary>
		private char m_pressedChar;
		private char m_previousPressedChar;

		/// <summary>
		/// Caret location captured on Left, Right or '*'. OnPartialNameChanged checks it at the
		/// next key event and then clears it.
		/// </summary>
		private PartialNameUpdateData m_partialNameUpdateData;
		/// <summary>
		/// Owner window for snippet prompt dialogs; replaced by SetParentHwnd.
		/// </summary>
		private IWin32Window m_parent;

		/// <summary>
		/// Snippet queued by LoadSnippet and loaded when the hint grid next hides or closes.
		/// </summary>
		private Snippet m_snippetToLoad = null;

        #endregion

        /// <summary>
        /// Prompt form whose methods are handed to the core as its linked-server credential
        /// callbacks.
        /// </summary>
        private LinkedSrvUserCredentialsPromptForm m_linkedSrvUserCredentialsPromptForm;
		#region Constructors

		/// <summary>
		/// Uses the control's window handle as owner; a null control gives IntPtr.Zero.
		/// </summary>
		public AutocompleteHelper(IAutocompleteProvider autoCompleteProvider, Autocomplete autoCompleteCore, Control parentForm)
			: this(autoCompleteProvider, autoCompleteCore, GetControlHandle(parentForm))
        {
		}

		public AutocompleteHelper(IAutocompleteProvider autoCompleteProvider, Autocomplete autoCompleteCore, IntPtr ownerHandle)
			: this(autoCompleteProvider, autoCompleteCore, ownerHandle, false)
        {
		}

		#endregion

        /// <summary>
        /// Throws when the core is null; the provider is stored without a check. Registers this
        /// helper as the core's snippet source and credential, splash and status callback target,
        /// and creates the three popup forms owned by ownerHandle.
        /// </summary>
        public AutocompleteHelper(IAutocompleteProvider autoCompleteProvider, Autocomplete autoCompleteCore, IntPtr ownerHandle, bool setTopLevelForHintAndCodeForms)
        {
            if (autoCompleteCore == null)
            {
                throw new ArgumentNullException("autoCompleteCore");
            }

            m_autoCompleteProvider = autoCompleteProvider;
			m_autoCompleteCore = autoCompleteCore;
			m_autoCompleteCore.SnippetSource = this;

			// The timer starts stopped. DisplayDefinitionsBoxAfterDelay arms it, and each tick
			// runs AutoCompleteCodeFormEvent.
			m_autoCompleteCodeFormTimer = new System.Windows.Forms.Timer();
			m_autoCompleteCodeFormTimer.Stop();
			m_autoCompleteCodeFormTimer.Tick += AutoCompleteCodeFormEvent;

			m_autoCompleteGridExForm = new AutoCompleteGridExForm(this, ownerHandle);
			// Hint-count changes drive grid visibility, and the Hided event resumes the core's
			// text processing through OnAutoCompleteGridExFormHide.
			m_autoCompleteGridExForm.HintCountChanged += AutoCompleteGridExFormHintCountChanged;
			m_autoCompleteGridExForm.Hided += AutoCompleteGridExFormHided;
			m_autoCompleteCodeForm = new AutocompleteCodeForm(ownerHandle);
			m_autoCompleteToolTipForm = new AutocompleteToolTipForm(this, ownerHandle);
            // Closing the grid form also closes the definitions form.
            m_autoCompleteGridExForm.closeCodeForm += new Action(m_autoCompleteCodeForm.CloseCodeForm);
			m_parent = UIHelper.IntPtrToIWin32Window(ownerHandle);
            m_linkedSrvUserCredentialsPromptForm = new LinkedSrvUserCredentialsPromptForm();
            m_autoCompleteCore.PromptForUserCred = (autocomplete, connection) => m_linkedSrvUserCredentialsPromptForm.PromptForUserCredentials(autocomplete, connection);
            m_autoCompleteCore.NewCredentialsEntered = m_linkedSrvUserCredentialsPromptForm.NewCredentialsEntered;
            m_autoCompleteCore.ClearCredentialsForLinkedServer = m_linkedSrvUserCredentialsPromptForm.ClearCredentials;
            m_autoCompleteCore.ShowSplashScreen = ShowSplashScreen;
            m_autoCompleteCore.SetStatus = SetStatus;
        }



		/// <summary>
		/// Raised by OnAutoCompleteGridExFormHide each time the grid hides or is closed.
		/// </summary>
		public event EventHandler OnHiddenHintsForm;

		#region Properties

		public IAutocompleteProvider AutocompleteProvider
		{
			get { return m_autoCompleteProvider; }
		}

		public Autocomplete AutoCompleteCore
		{
			get { return m_autoCompleteCore; }
		}

		public object ActiveTabKey
		{
			get { return m_activeTabKey; }
			set
			{
				// Switching to another tab ends any active session first. Assigning null always
				// deactivates, even when the key was already null; assigning an equal key keeps
				// the session.
				if (value == null || !value.Equals(m_activeTabKey))
				{
					Deactivate();
				}

				m_activeTabKey = value;
			}
		}

		public FocusParentTextBox FocusParentTextBoxHandler
		{
			get { return m_focusParentTextBoxHandler; }
			set { m_focusParentTextBoxHandler = value; }
		}

		public bool SuppressShowHints
		{
			get { return m_suppressShowHints; }
			set { m_suppressShowHints = value; }
		}

		public string ConnectionString
		{
			get
			{
				return AutoCompleteCore.GetTabConnectionString(m_activeTabKey);
			}
		}

		internal HintCollection HintCollection
		{
			get { return m_hintCollection; }
		}

		/// <summary>
		/// Reads backwards from the caret and returns the run of '@' characters found there. The
		/// loop starts from a '\0' sentinel, appends the character read on the previous pass, and
		/// stops at the first character that is not '@'. For "SELECT @@" with the caret at the end
		/// it reads '@', '@', ' ' and returns "@@".
		/// </summary>
		private string LastAtWord
		{
			get
			{
				string result = string.Empty;
				using (IEnumerator<char> charEnumerator = AutocompleteProvider.GetCharacterReverseEnumerator())
				{
                    char serviceCharacter = '\0';
					while (serviceCharacter == '@' || serviceCharacter == '\0')
					{
						if (!charEnumerator.MoveNext())
						{
							break;
						}
                        // Skips the sentinel, so the non-'@' character that ends the loop is never
                        // appended.
                        if (serviceCharacter != '\0')
                        {
                            result += serviceCharacter;
                        }  
						serviceCharacter = charEnumerator.Current;
					}
				}
				char[] charArray = result.ToCharArray();
				Array.Reverse(charArray);
				result = new string(charArray);
				return result;
			}
		}

		/// <summary>
		/// Returns the letters just before the caret joined to the letters just after it. A
		/// parenthesis found first on either side is returned alone instead. For "BEG|IN x" the
		/// result is "BEG" + "IN" = "BEGIN"; for "END)|" it is ")". Digits and underscores end a
		/// word just as spaces do.
		/// </summary>
		private string Word
		{
			get
			{
				bool first = true;
                char serviceCharacter;
				string result = string.Empty;
				using (IEnumerator<char> charEnumerator = AutocompleteProvider.GetCharacterReverseEnumerator())
				{
					while (true)
					{
						if (!charEnumerator.MoveNext())
						{
							break;
						}
						serviceCharacter = charEnumerator.Current;
                        // Only the first character on each side is checked for a parenthesis, so
                        // "(" inside a word scan stops the scan like any other non-letter.
                        if (first)
                        {
                            if (serviceCharacter == '(' || serviceCharacter == ')')
                            {
                                return serviceCharacter.ToString();
                            }
                            first = false;
                        }
                        if (!Char.IsLetter(serviceCharacter))
						{
							break;
						}
						result = result + serviceCharacter;
					}
				}
				char[] charArray = result.ToCharArray();
				Array.Reverse(charArray);
                result = new string(charArray);
                string nextPart = string.Empty;
                // The forward scan always runs, even when the backward scan found nothing; for "x
                // |(" the result is "(".
                using (IEnumerator<char> charEnumerator = AutocompleteProvider.GetCharacterNextEnumerator())
                {
                    first = true;
                    while (true)
                    {
                        if (!charEnumerator.MoveNext())
                        {
                            break;
                        }
                        serviceCharacter = charEnumerator.Current;
                        if (first)
                        {
                            if (serviceCharacter == '(' || serviceCharacter == ')')
                            {
                                return serviceCharacter.ToString();
                            }
                            first = false;
                        }
                        if (!Char.IsLetter(serviceCharacter))
                        {
                            break;
                        }
                        nextPart = nextPart + serviceCharacter;
                    }

                    result = result + nextPart;
                }
                return result;
			}
		}

		#endregion

		#region Public methods

		public void SetTooltipDelayInterval(int value)
        {
            if (m_autoCompleteToolTipForm != null)
            {
                m_autoCompleteToolTipForm.SetInterval(value);
            }
        }

		/// <summary>
		/// Returns false when no tab is active; otherwise asks the core to prepare the tab and
		/// returns true.
		/// </summary>
		public bool LoadObjectsInBackground()
		{
			if (m_activeTabKey == null)
			{
				return false;
			}

			AutoCompleteCore.PrepareTab(m_activeTabKey);
			return true;
		}

        /// <summary>
        /// Re-parents all three popup forms and replaces the window used as owner for snippet
        /// dialogs.
        /// </summary>
        public void SetParentHwnd(IntPtr hwnd)
        {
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
            m_parent = UIHelper.IntPtrToIWin32Window(hwnd);
        }

		public void SetParentHandle(IntPtr handle)
		{
           m_autoCompleteGridExForm.SetParentHandle(handle);
		}

        /// <summary>
        /// False while a hint worker runs. PopulateListBox refuses to start, and hint-count events
        /// are ignored, until the worker's finally block sets it back to true.
        /// </summary>
        bool m_isCompleteParsing = true;
        private Stopwatch m_stopWatch = new Stopwatch();

		/// <summary>
		/// A session counts as in progress whenever a hint collection exists, whether or not the
		/// grid is visible.
		/// </summary>
		public bool IsInProgress()
		{
            return m_hintCollection != null;
		}

		public bool IsVisible()
		{
			return m_autoCompleteGridExForm.Visible;
		}

		public void ChangeTextProcess(Location deleteStartLocation, Location deleteEndLocation,
			Location insertStartLocation, Location insertEndLocation)
        {
            if (m_activeTabKey != null)
            {
                AutoCompleteCore.ChangeTextProcess(m_activeTabKey, deleteStartLocation, deleteEndLocation, insertStartLocation, insertEndLocation);
            }
		}

		/// <summary>
		/// Central dispatcher for editor events. A true result tells the caller the event was
		/// consumed and the key should be suppressed. Nothing is handled when completion is
		/// disabled, and a visible tooltip gets the first chance to consume the action. Actions
		/// that break out of the switch return false. Alphanumerical expects a char code, Click
		/// expects screen x and y, Scroll expects a row delta, and ShowMouseTooltip expects a
		/// Location in list; a null list throws.
		/// </summary>
		public bool ProcessAction(AutocompleteAction action, params object[] list)
		{
			if (!CompleteOptions.Instance.IsEnableComplete)
			{
				return false;
			}
			if (m_autoCompleteToolTipForm.Visible && m_autoCompleteToolTipForm.ProcessAction(action))
			{
				return true;
			}
			switch (action)
			{
				case AutocompleteAction.Dot:
					ProcessDot();
					break;
				case AutocompleteAction.Back:
					ProcessBack();
					break;
				case AutocompleteAction.Up:
					return ProcessUp();
				case AutocompleteAction.Down:
					return ProcessDown();
				case AutocompleteAction.Left:
					return ProcessLeftRightAction(true);
				case AutocompleteAction.Right:
					return ProcessLeftRightAction(false);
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
				// A colon is handled exactly like a space.
				case AutocompleteAction.Colon:
					ProcessSpace();
					break;
				// Commits the selected hint without any checkbox handling and always reports the
				// key as consumed.
				case AutocompleteAction.InsertSnippet:
					ProcessSelectedHint(CheckBoxAllowingAction.None, '\0');
					return true;
				case AutocompleteAction.BeforeReturn:
					return ProcessBeforeReturn();
				case AutocompleteAction.Return:
                    break;
				case AutocompleteAction.TemporaryShowForm:
					TemporaryHide(false);
					return true;
				case AutocompleteAction.TemporaryHideForm:
					TemporaryHide(true);
					return true;
				case AutocompleteAction.Alphanumerical:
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
                    ClearMarkers();
					ProcessClick((int)list[0], (int)list[1]);
					break;
				case AutocompleteAction.DoubleClick:
					ProcessDoubleClick();
					break;
				// Hints open only for one or two '@' characters, so runs of three or more are
				// ignored.
				case AutocompleteAction.At:
					var word = LastAtWord;
					if (word.Equals("@") || word.Equals("@@"))
					{
						ProcessAt();
					}
					break;
				case AutocompleteAction.Comma:
					ProcessComma();
					break;
				case AutocompleteAction.CtrlSpace:
					return ProcessCtrlSpace();
				case AutocompleteAction.CtrlShiftSpace:
					return ProcessCtrlShiftSpace();
				case AutocompleteAction.CtrlD:
					ProcessCtrlD();
					break;
				case AutocompleteAction.CtrlShiftY:
					ProcessCtrlShiftY();
					break;
				case AutocompleteAction.Escape:
					ProcessEscape();
					break;
				case AutocompleteAction.PageUp:
					return ProcessPageUp();
				case AutocompleteAction.PageDown:
					return ProcessPageDown();
				case AutocompleteAction.BeforeSpace:
					return ProcessBeforeSpace();
				case AutocompleteAction.BeforeTab:
					return ProcessBeforeTab();
				case AutocompleteAction.BeforeDot:
					return ProcessBeforeDot();
				case AutocompleteAction.BeforeComma:
					return ProcessBeforeComma();
				case AutocompleteAction.BeforeOpenBracket:
					return ProcessBeforeOpenBracket();
				case AutocompleteAction.BeforeCloseBracket:
					return ProcessBeforeCloseBracket();
				case AutocompleteAction.BeforeEquals:
					return ProcessBeforeEquals();
				case AutocompleteAction.BeforeLess:
					return ProcessBeforeLess();
				case AutocompleteAction.BeforeGreater:
					return ProcessBeforeGreater();
				case AutocompleteAction.CtrlAltK:
				case AutocompleteAction.CtrlOpenBrackets:
				case AutocompleteAction.CtrlShiftCloseBrackets:
					return ProcessSelectValue();
				case AutocompleteAction.CtrlAltShiftK:
				case AutocompleteAction.CtrlShiftOpenBrackets:
					return ProcessSelectColumn();
				case AutocompleteAction.CtrlCloseBrackets:
					return ProcessCtrlCloseBrackets();
				case AutocompleteAction.Deactivate:
					return ProcessDeactivate();
				case AutocompleteAction.HighlightAssociated:
					return ProcessHighlightAssociated();
				case AutocompleteAction.Scroll:
                    if (list == null)
                    {
                        throw new ArgumentNullException("list");
                    }
					return ProcessScrolling((int)list[0]);
				case AutocompleteAction.ShowMouseTooltip:
                    if (list == null)
                    {
                        throw new ArgumentNullException("list");
                    }
					return ProcessShowMouseTooltip((Location)list[0]);
				case AutocompleteAction.HideMouseTooltip:
					return ProcessHideMouseTooltip();
				case AutocompleteAction.Astericks:
					return ProcessAstericks();
			}
			return false;
		}

        private void ClearMarkers()
        {
            AutoCompleteCore.ClearMarkers(ActiveTabKey);
        }

		/// <summary>
		/// Maps a key-down to an action and returns whether the key was consumed. Navigation, Home,
		/// End and Delete are matched before modifiers are looked at. The modifier branches are
		/// exclusive and checked from the most specific combination down, and Alt alone maps
		/// nothing. Unmodified Space, Tab, period, comma and equals go to the Before actions, so a
		/// hint can be committed before the character is typed.
		/// </summary>
		public bool ProcessKeyDownEvent(Keys keyCode, bool altIsPressed, bool controlIsPressed, bool shiftIsPressed,
			bool shortcuts)
		{
			if (!CompleteOptions.Instance.IsEnableComplete)
			{
				return false;
			}

			// Settles a caret move recorded by Left, Right or '*' before the new key is handled.
			OnPartialNameChanged();

			switch (keyCode)
            {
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
			if (controlIsPressed && altIsPressed && shiftIsPressed)
			{
				switch (keyCode)
				{
					case Keys.K:
						return ProcessAction(AutocompleteAction.CtrlAltShiftK);
					case Keys.R:
						return ProcessAction(AutocompleteAction.CtrlAltShiftR);
				}
			}
			else if (controlIsPressed && altIsPressed)
			{
				switch (keyCode)
				{
					case Keys.K:
						return ProcessAction(AutocompleteAction.CtrlAltK);
				}
			}
			else if (altIsPressed)
			{
			}
			else if (controlIsPressed && shiftIsPressed)
			{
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
					case Keys.K:
						if (shortcuts)
                        {
							return ProcessAction(AutocompleteAction.CtrlAltShiftR);
						}
						break;
				}
			}
			else if (controlIsPressed)
			{
				switch (keyCode)
				{
					case Keys.Space:
						return ProcessAction(AutocompleteAction.CtrlSpace);
					case Keys.D:
						return ProcessAction(AutocompleteAction.CtrlD);
					case Keys.OemCloseBrackets:
						return ProcessAction(AutocompleteAction.CtrlCloseBrackets);
					case Keys.OemOpenBrackets:
						return ProcessAction(AutocompleteAction.CtrlOpenBrackets);
					case Keys.V:
					case Keys.X:
					case Keys.Y:
					case Keys.Z:
						return ProcessAction(AutocompleteAction.Deactivate);
					case Keys.Return:
						return ProcessAction(AutocompleteAction.InsertSnippet);
                    case Keys.ControlKey:
                        return ProcessAction(AutocompleteAction.TemporaryHideForm);
				}
			}
			else if (shiftIsPressed)
			{
				switch (keyCode)
				{
					// With Shift held, D9, D0, comma and period produce '(', ')', '<' and '>' on a
					// US layout, so each one gets the matching Before action.
					case Keys.D9:
						return ProcessAction(AutocompleteAction.BeforeOpenBracket);
					case Keys.D0:
						return ProcessAction(AutocompleteAction.BeforeCloseBracket);
					case Keys.Oemcomma:
						return ProcessAction(AutocompleteAction.BeforeLess);
					case Keys.OemPeriod:
						return ProcessAction(AutocompleteAction.BeforeGreater);
					case Keys.Insert:
						return ProcessAction(AutocompleteAction.Deactivate);
				}
			}
			else
			{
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
				}
			}
			return false;
		}

		/// <summary>
		/// Stores the typed character for ProcessPressedKey on key up. Enter maps to the Return
		/// action, which consumes nothing. Quotes and brackets may be swallowed by
		/// ProcessClosingSymbols. Any other character goes to the session filter.
		/// </summary>
		public bool ProcessKeyPressEvent(char keyCharacter)
		{
			if (!CompleteOptions.Instance.IsEnableComplete)
			{
				return false;
			}

			m_pressedChar = keyCharacter;

			if (keyCharacter == '\r')
			{
				return ProcessAction(AutocompleteAction.Return);
			}

			if (ProcessClosingSymbols(keyCharacter))
			{
				return true;
			}

			// Alphanumerical always returns false, so a typed character that reaches this line is
			// never suppressed.
			return ProcessAction(AutocompleteAction.Alphanumerical, (int)keyCharacter);
		}

		public string GetSelectedText()
		{
			return AutocompleteProvider.GetSelectedText();
		}

		public string GetTextFromClipboard()
		{
			return AutocompleteProvider.GetTextFromClipboard();
		}

		/// <summary>
		/// Runs the character-specific handling recorded at key press, then checks whether a
		/// recorded caret move changed the partial name.
		/// </summary>
		public void ProcessKeyUpEvent()
		{
			ProcessPressedKey(true);
			OnPartialNameChanged();
		}

		public void ProcessMouseWheelEvent(int mouseDelta)
		{
			// Each 120-unit wheel notch scrolls five rows against the wheel direction: -120 gives
			// 5, and 240 gives -10. Deltas under 120 divide to zero.
			int count = -(mouseDelta/120)*5;
			ProcessAction(AutocompleteAction.Scroll, count);
		}

		/// <summary>
		/// Returns true when the X coordinate lies within the form's horizontal extent or the Y
		/// coordinate lies within its vertical extent; either one is enough.
		/// </summary>
		public bool NeedFocus(Point focus)
		{
			if ((focus.X >= m_autoCompleteGridExForm.Location.X &&
			     focus.X <= m_autoCompleteGridExForm.Location.X + m_autoCompleteGridExForm.Width) ||
			    (focus.Y >= m_autoCompleteGridExForm.Location.Y &&
			     focus.Y <= m_autoCompleteGridExForm.Location.Y + m_autoCompleteGridExForm.Height))
			{
				return true;
			}
			return false;
		}

		public void Focus()
		{
			m_autoCompleteGridExForm.Focus();
		}

		/// <summary>
		/// Ends the session: stops the definitions timer, then hides the grid, the definitions form
		/// and the tooltip, and disposes the collection. Each step runs only when its target exists
		/// or is shown, so the method can be called repeatedly.
		/// </summary>
		public void Deactivate()
		{
			if (m_autoCompleteCodeFormTimer != null && m_autoCompleteCodeFormTimer.Enabled)
			{
				m_autoCompleteCodeFormTimer.Stop();
			}

			if (m_autoCompleteGridExForm != null && m_autoCompleteGridExForm.Visible)
			{
				m_autoCompleteGridExForm.Hide(true);
			}

			if (m_autoCompleteCodeForm != null && m_autoCompleteCodeForm.Visible)
			{
				m_autoCompleteCodeForm.Hide();
			}

			if (m_autoCompleteToolTipForm != null && m_autoCompleteToolTipForm.Visible)
			{
				HideToolTip();
			}

			if (m_hintCollection != null)
			{
				m_hintCollection.Dispose();
				m_hintCollection = null;
			}
		}

		/// <summary>
		/// Runs Deactivate on the hint form's UI thread, for the hint worker thread.
		/// </summary>
		private void DeactivateOnFormThread()
		{
			// Runs the worker's deactivation synchronously on the grid form's thread, because the
			// forms it hides belong to that thread.
			if (m_autoCompleteGridExForm.InvokeRequired)
			{
				m_autoCompleteGridExForm.Invoke((Action) Deactivate);
			}
			else
			{
				Deactivate();
			}
		}

		/// <summary>
		/// Acts only while the grid is visible; the grid and the definitions form are hidden or
		/// shown together.
		/// </summary>
		public void TemporaryHide(bool hide)
		{
			if (m_autoCompleteGridExForm != null && m_autoCompleteGridExForm.Visible)
			{
                if (hide)
                {
                    m_autoCompleteGridExForm.TemporaryHideForm(true);
                    m_autoCompleteCodeForm.TemporaryHideForm(true);
                }
                else
                {
                    m_autoCompleteGridExForm.TemporaryHideForm(false);
                    m_autoCompleteCodeForm.TemporaryHideForm(false);
                }
			}
		}

        
		/// <summary>
		/// Drops the session and disposes the core; the popup forms stay alive until Dispose.
		/// </summary>
		public void Free()
		{
			if (m_hintCollection != null)
			{
				m_hintCollection.Dispose();
				m_hintCollection = null;
			}
			AutoCompleteCore.Dispose();
		}

		/// <summary>
		/// Replaces a range of editor text with snippet text, re-invoking itself on the grid form's
		/// thread when needed. Nothing happens unless the core has both text-range delegates. The
		/// range runs from the first selection location to the last selection location for
		/// selection snippets, and to the caret otherwise. The name is checked for null only.
		/// </summary>
		public void InsertSnippet(string name, string text, bool isSelectionSnippet, bool isCaretSnippet,
			Location caretLocation)
		{
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

			if (m_autoCompleteGridExForm.InvokeRequired)
			{
				m_autoCompleteGridExForm.Invoke(
					new InsertSnippetHandler(InsertSnippet), name, text, isSelectionSnippet, isCaretSnippet, caretLocation);
			}
			else
			{
				if (AutoCompleteCore.DeleteTextRange != null && AutoCompleteCore.InsertTextRange != null)
				{
					Location start;
					Location end;

					if (isSelectionSnippet)
					{
						start = new Location(AutocompleteProvider.GetLastSelectionLocation());
                        end = new Location(AutocompleteProvider.GetFirstSelectionLocation());
					}
					else
					{
						start = new Location(AutocompleteProvider.GetLocation());
                        end = new Location(AutocompleteProvider.GetFirstSelectionLocation());
					}

					// The range is deleted and the text inserted at its earlier end.
					AutoCompleteCore.DeleteTextRange(m_activeTabKey, end, start);
                    // The third slot of this array is read back after insertion; when it holds an
                    // int, that value is used as the column offset for caret lines after the
                    // first.
                    var data = new object[] { m_activeTabKey, AutocompleteAction.InsertSnippet, 0 };
                    AutoCompleteCore.InsertTextRange(data, end, text);

					if (isCaretSnippet)
					{
                        // A missing or negative value counts as zero.
                        int lineActivation = data[2] is int ? (int)data[2] : 0;
                        if (lineActivation < 0)
                        {
                            lineActivation = 0;
                        }
                        
                        var endColumn = caretLocation.Line == 0 ? 
                            end.Column + caretLocation.Column :
                            caretLocation.Column + lineActivation;
                       
                        var cursorLocation = new Location(end.Position, end.Line + caretLocation.Line, endColumn);
                        // After the cursor is placed, the text from the cursor to a point seven
                        // columns further along is deleted.
                        var backLocation = new Location(end.Position + end.Column + 1, end.Line + caretLocation.Line, endColumn + 7);

                        AutoCompleteCore.SetCursor(m_activeTabKey, cursorLocation);
                        AutoCompleteCore.DeleteTextRange(m_activeTabKey, cursorLocation, backLocation);
					}
				}
			}
           
		}

        
		/// <summary>
		/// Re-invokes itself on the grid form's thread, installs the handler on the core, and
		/// requests object-only hints. It returns whether a hint worker was started, not whether
		/// any hints were found.
		/// </summary>
		public bool ShowSnippetObjectsHints(ProcessSnippetObjectHandler processSnippetObjectHandler)
		{
			if (m_autoCompleteGridExForm.InvokeRequired)
			{
				return (bool)
                    m_autoCompleteGridExForm.Invoke(
					new ShowSnippetObjectsHintsHandler(ShowSnippetObjectsHints), processSnippetObjectHandler);
			}
            
            AutoCompleteCore.ProcessSnippetObject = null;
			AutoCompleteCore.ProcessSnippetObject = processSnippetObjectHandler;
			return ShowAutoCompleteForm(new AutomaticGenerateHintsData(AutocompleteType.OnlyObjects), false);
		}

		public bool ShowSnippetHints()
		{
			return ShowAutoCompleteForm(new AutomaticGenerateHintsData(AutocompleteType.OnlySnippets), false);
		}

		/// <summary>
		/// Shows a modal prompt and returns the entered value, or null when the dialog is not
		/// confirmed with OK. It tries to resolve a Control for the owner so the dialog can be
		/// marshalled to that control's thread; any failure during resolution is swallowed, and the
		/// dialog is then shown against the raw window.
		/// </summary>
		public string GetSnippetVariableValue(string variableName, string promptText, string defaultValue, string title)
		{
			using (SnippetPromptForm form = new SnippetPromptForm(promptText, defaultValue, title))
			{
				var parent = m_parent as Control;
				try
				{
					if (parent == null)
					{
						parent = Control.FromHandle(m_parent.Handle);
					}
				}
				catch
				{
				}

				if (parent != null)
				{
					return ShowDialogForControl(form, parent);
				}
				else
				{
					return form.ShowDialog(m_parent) == DialogResult.OK ? form.Value : null;
				}
			}
		}

		/// <summary>
		/// Queues the snippet until the grid hides. While one is queued, later calls are ignored.
		/// </summary>
		public void LoadSnippet(Snippet snippet)
		{
			if (m_snippetToLoad == null)
			{
				m_snippetToLoad = snippet;
			}
		}


        /// <summary>
        /// Looks for a SQL object first and then a system function at the location, and returns
        /// null when neither matches. The core may update databaseContext.
        /// </summary>
        public object GetSqlObjectFromLocation(Location location, ref string databaseContext)
        {
            var sqlObject = AutoCompleteCore.GetSqlObjectFromLocation(m_activeTabKey, location, ref databaseContext);
            if (sqlObject != null)
            {
                return sqlObject;
            }

            var systemFunction = AutoCompleteCore.GetSqlObjectSystemFunction(m_activeTabKey, location);
            if (systemFunction != null)
            { 
                return systemFunction;
            }

            return null;
        }

        public string[] GetObjectToolTip(Location location)
        {
            return AutoCompleteCore.GetObjectToolTip(m_activeTabKey, location);
        }

        public Tuple<Location, Location> GetCurrentStatement(Location location)
        {
            return AutoCompleteCore.GetCurrentStatement(m_activeTabKey, location);
        }

		#endregion

		#region IDisposable

		/// <summary>
		/// Ends the session, then disposes the forms and the timer and detaches from the core. The
		/// core itself is disposed only by Free.
		/// </summary>
		public void Dispose()
		{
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

			m_autoCompleteCore.SnippetSource = null;
			GC.SuppressFinalize(this);
		}

		#endregion

		#region Internal methods

		/// <summary>
		/// Yields null children when there is no session.
		/// </summary>
		internal void GetChildHints(IHint hint, out IEnumerable<IHint> childs)
		{
			if (HintCollection == null)
			{
				childs = null;
				return;
			}
			childs = hint.GetChilds(HintCollection);
		}

		/// <summary>
		/// False when there is no session; otherwise the collection decides.
		/// </summary>
		internal bool CheckHint(IHint hint)
		{
			return m_hintCollection != null && m_hintCollection.CheckHint(hint);
		}

		internal bool UncheckHint(IHint hint)
		{
			return m_hintCollection != null && m_hintCollection.UncheckHint(hint);
		}

		/// <summary>
		/// Drops the session and then runs the same hide handling as the Hided event: core text
		/// processing resumes, OnHiddenHintsForm is raised, and any queued snippet is loaded.
		/// </summary>
		internal void FormClosed()
		{
			if (m_hintCollection != null)
			{
				m_hintCollection.Dispose();
				m_hintCollection = null;
			}

			OnAutoCompleteGridExFormHide();
		}

		internal void OnFocusParentTextBox()
		{
			// The property is read once, so the null check and the call use the same delegate.
			FocusParentTextBox focusParentTextBoxHandler = FocusParentTextBoxHandler;
			if (focusParentTextBoxHandler != null)
			{
				focusParentTextBoxHandler();
			}
		}

		/// <summary>
		/// Restarts the definitions delay after hiding any definitions form already showing; it
		/// does nothing when the option is off.
		/// </summary>
		internal void DisplayDefinitionsBoxAfterDelay()
		{
			if (!AutoCompleteCore.Options.DisplayDefinitionsBox)
			{
				return;
			}
			if (m_autoCompleteCodeForm != null && m_autoCompleteCodeForm.Visible)
			{
				m_autoCompleteCodeForm.Hide();
			}
			if (m_autoCompleteCodeFormTimer != null)
			{
				if (m_autoCompleteCodeFormTimer.Enabled)
				{
					m_autoCompleteCodeFormTimer.Stop();
				}
				// A configured delay of 0 becomes 1 ms, because a Windows Forms timer rejects an
				// interval below 1.
				m_autoCompleteCodeFormTimer.Interval = AutoCompleteCore.Options.DefinitionsBoxDelay == 0
					                                       ? 1
					                                       : AutoCompleteCore.Options.DefinitionsBoxDelay;
				m_autoCompleteCodeFormTimer.Start();
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Reading Handle forces the control's window to be created if it does not exist yet.
		/// </summary>
		private static IntPtr GetControlHandle(Control someControl)
		{
			if (someControl != null)
			{
				return someControl.Handle;
			}
			return IntPtr.Zero;
		}

		/// <summary>
		/// Duplicate words collapse into a single key.
		/// </summary>
		private static Dictionary<string, bool> CreateKeywordsDictionary(IEnumerable<string> strings)
		{
			Dictionary<string, bool> result = new Dictionary<string, bool>();
			foreach (string word in strings)
			{
				result[word] = true;
			}
			return result;
		}

		/// <summary>
		/// Treats null and empty arrays as equal and otherwise compares element by element with
		/// ordinal comparison. Example: null against an empty array gives true, and ["a"] against
		/// ["A"] gives false.
		/// </summary>
		private static bool SameToolTip(string[] tooltip1, string[] tooltip2)
		{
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

			for (int index = 0; index < tooltip1.Length; index++)
			{
				if (!String.Equals(tooltip1[index], tooltip2[index], StringComparison.Ordinal))
				{
					return false;
				}
			}

			return true;
		}

		private static void ProcessComma()
		{
		}

		/// <summary>
		/// Treats the coordinates as screen coordinates, converts them into the window's client
		/// coordinates with a native call, and tests them against the client rectangle.
		/// </summary>
		private static bool WindowContainsPoint(int xCoordinate, int yCoordinate, Control window)
		{
			NativeMethods.POINT point = new NativeMethods.POINT();
			point.X = xCoordinate;
			point.Y = yCoordinate;
			NativeMethods.ScreenToClientWrapper(window.Handle, ref point);
			return window.ClientRectangle.Contains(point.X, point.Y);
		}

		/// <summary>
		/// Calls itself again on the parent's thread when needed. It returns the entered value, or
		/// null when the dialog is not confirmed with OK.
		/// </summary>
		private static string ShowDialogForControl(SnippetPromptForm form, Control parent)
		{
			if (parent.InvokeRequired)
			{
				return parent.Invoke(new ShowDialogForControlHandler(ShowDialogForControl), form, parent) as string;
			}
			else
			{
                if (form.ShowDialog(parent) != DialogResult.OK)
                {
                    return null;
                }
                return form.Value;
			}
		}

		#endregion

		#region Private Methods handling actions

		/// <summary>
		/// Consumes the caret location recorded by Left, Right or '*'.
		/// </summary>
		private void OnPartialNameChanged()
		{
            if (m_partialNameUpdateData == null)
            {
                return;
            }
            var locationAfterUpdate = m_autoCompleteProvider.GetLocation();

            // Ends the session when the caret did not move, or when it moved and the collection
            // can no longer match the typed span at the new location.
            if (m_partialNameUpdateData.LocationBeforeUpdate == locationAfterUpdate ||
                m_hintCollection != null && !m_hintCollection.UpdateTypedCharacters(locationAfterUpdate))
            {
                Deactivate();
            }
            // Always cleared, so each recorded location is checked only once.
            m_partialNameUpdateData = null;
		}

		/// <summary>
		/// Handles the character recorded at key press. Special characters become actions, and
		/// other characters may open the list automatically. '(' opens hints only when both the
		/// space-or-dot option and the letter option are on, and '.' needs only the first.
		/// </summary>
		private void ProcessPressedKey(bool keyUp = false)
		{
			// Nothing is pending when no KeyPress preceded this key up, or when the character has
			// already been handled.
			if (m_pressedChar == '\0')
				return;

			char key = m_pressedChar;
			switch (key)
			{
				case '@':
					ProcessAction(AutocompleteAction.At);
					break;
				case '(':
					if (AutoCompleteCore.Options.ShowHintsAfterSpaceOrDot && AutoCompleteCore.Options.ShowHintsAfterLetter)
					{
                        ProcessAction(AutocompleteAction.OpenBracket);
					}
                    break;
				case ')':
					ProcessAction(AutocompleteAction.CloseBracket);
					break;
				case '.':
					if (AutoCompleteCore.Options.ShowHintsAfterSpaceOrDot)
					{
						ProcessAction(AutocompleteAction.Dot);
					}
					break;
				case ',':
					ProcessAction(AutocompleteAction.Comma);
					break;
				case '\t':
					ProcessAction(AutocompleteAction.Tab);
					break;
				case ' ':
					ProcessAction(AutocompleteAction.Space);
					break;
				case '\b':
					ProcessAction(AutocompleteAction.Back);
					s_hadHints = false;
					break;
				case ':':
					ProcessAction(AutocompleteAction.Colon);
					break;
				case '*':
					ProcessAction(AutocompleteAction.Astericks);
					break;
				default:
					string[] lastWords = GetLastWordsBeforeSpaces(1);
					// A last word shorter than two characters means a new word has just started,
					// so the auto-show block is lifted.
					if (m_pressedChar != '\r' && lastWords.Length > 0 && lastWords[0].Length < 2)
					{
						s_hadHints = false;
					}

					if (AutoCompleteCore.Options.ShowHintsAfterSpaceOrDot && AutoCompleteCore.Options.ShowHintsAfterLetter)
					{
						// Auto-show needs a hidden grid, a letter or digit, and a key-up call.
						if (!IsVisible() && Char.IsLetterOrDigit(m_pressedChar) && keyUp)
						{
							if (!s_hadHints)
							{
								AutoShowAutocompleteFormIfNeed();
							}
							// The worker has only just been started at this point, so this reads
							// whatever collection is current at this moment.
							s_hadHints = m_hintCollection == null || m_hintCollection.GetHints().Count == 0;
						}
					}
					break;
			}

			// Resetting the pending character makes repeated key ups without a new key press do
			// nothing.
			m_previousPressedChar = m_pressedChar;
			m_pressedChar = '\0';
		}

		/// <summary>
		/// Scans backwards from the caret, skips trailing whitespace, and splits words at
		/// whitespace, punctuation and character-class changes. It returns up to count upper-cased
		/// words in text order, with the word nearest the caret last. For "SELECT * FROM t WHERE "
		/// and count 4 it returns ["*", "FROM", "T", "WHERE"]. Letters, digits, '_', '@' and '\''
		/// are word characters.
		/// </summary>
		private string[] GetLastWordsBeforeSpaces(int count)
		{
			using (IEnumerator<char> charEnumerator = AutocompleteProvider.GetCharacterReverseEnumerator())
			{
				if (charEnumerator == null)
				{
					return new string[0];
				}

				// Holds the first non-whitespace character, or '\0' when the text before the caret
				// is empty or all whitespace.
				char charItem = '\0';
				while (charEnumerator.MoveNext())
				{
					charItem = charEnumerator.Current;
					if (!Char.IsWhiteSpace(charItem))
					{
						break;
					}
				}

				List<string> words = new List<string>();
				string word = string.Empty;
                CharType previousCharType = CharType.None;
			    while (true)
			    {
				    CharType charType;
				    if (charItem == '\0')
				    {
					    charType = CharType.None;
				    }
				    else if (Char.IsWhiteSpace(charItem))
				    {
					    charType = CharType.WhiteSpace;
				    }
				    else if (charItem == '_' || charItem == '@' || charItem == '\'' || Char.IsLetterOrDigit(charItem))
				    {
					    charType = CharType.Word;
				    }
				    else
				    {
					    charType = CharType.Other;
				    }

				    // A colon whose following character is also a colon is treated as a word
				    // character, so "::" stays together; "A::B" yields "A", "::", "B".
				    if (charType == CharType.Other && charItem == ':' && word.EndsWith(":"))
				    {
					    charType = previousCharType = CharType.Word;
				    }

				    // The collected word is flushed on punctuation, at the end of text, when the
				    // character class changes, or after a "::" pair when a non-colon character
				    // follows.
				    if ((charType == CharType.Other && Char.IsPunctuation(charItem) && word != null && word.Length > 0) ||
				        ((charType == CharType.None || previousCharType != CharType.None && charType != previousCharType ||
				          charItem != ':' && word.EndsWith(":")) && word != null && word.Length > 0))
				    {
					    // Characters were collected from right to left, so the word is reversed
					    // before it is stored.
					    char[] charArray = word.ToCharArray();
					    Array.Reverse(charArray);
					    word = new string(charArray);

					    words.Add(word.ToUpperInvariant());
					    word = string.Empty;

					    if (words.Count == count)
					    {
						    break;
					    }
				    }

				    if (charType == CharType.None)
				    {
					    break;
				    }
				    if (charType != CharType.WhiteSpace)
				    {
					    word += charItem;
				    }

				    previousCharType = charType;
				    // Running out of text gives '\0', which the next pass classifies as None; that
				    // pass flushes the last word and stops.
				    charItem = charEnumerator.MoveNext() ? charEnumerator.Current : '\0';
			    }
                words.Reverse();
				return words.ToArray();
			}
		}
        
		private void AddTypedCharacter(char character)
		{
			if (m_hintCollection != null)
			{
				m_hintCollection.AddTypedCharacter(character);
			}
		}

		/// <summary>
		/// Returns false when there is no session; otherwise the collection re-reads the typed span
		/// at the caret.
		/// </summary>
		private bool UpdateTypedCharacters()
		{
			if (m_hintCollection != null)
			{
				return m_hintCollection.UpdateTypedCharacters(AutocompleteProvider.GetLocation());
			}
			return false;
		}

		/// <summary>
		/// Starts a background thread that generates hints and returns whether it started. It
		/// refuses when no tab is active, hints are suppressed, a database load is running, or a
		/// previous worker has not finished.
		/// </summary>
		private bool PopulateListBox(AutomaticGenerateHintsData appliedContextsData)
		{
			if (m_activeTabKey == null || m_suppressShowHints)
			{
				return false;
			}

			if (m_isDbLoadingInProgress)
			{
				return false;
			}

            if (m_isCompleteParsing == false)
            {
                return false;
            }

			m_PopulateListBoxThread = new Thread(() =>
				{
                    m_isCompleteParsing = false;
					try
					{
						PopulateListBoxThreadDoWork(appliedContextsData);
					}
					catch (ThreadAbortException)
					{
						// ResetAbort cancels the automatic rethrow, so an aborted worker ends
						// quietly; any other exception is logged.
						Thread.ResetAbort();
					}
					catch (Exception exc)
					{
                        CompleteLogger.Instance.Exception(exc);
					}
					finally
					{
						// Reopens hint generation whatever way the worker ended.
						m_isCompleteParsing = true;
					}
				});

            // A background thread does not keep the process alive on exit.
            m_PopulateListBoxThread.IsBackground = true;
			m_PopulateListBoxThread.Start();

			return true;
		}

		/// <summary>
		/// Runs on the worker thread. It generates hints for the caret location, and when the caret
		/// is still in the same place it installs and shows them on the grid form's thread with a
		/// blocking Invoke. When the caret moved during generation, the result is discarded and the
		/// method calls itself again for the new location; this repeats until one pass finishes
		/// with the caret unmoved.
		/// </summary>
		private void PopulateListBoxThreadDoWork(AutomaticGenerateHintsData appliedContextsData)
		{
			m_hintCunter++;

            if (m_isDbLoadingInProgress)
            {
                DeactivateOnFormThread();
                return;
            }

			Location locationBeforeUpdate = m_autoCompleteProvider.GetLocation();
            var m_newHintCollection = AutoCompleteCore.GenerateHints(m_activeTabKey, locationBeforeUpdate,
				appliedContextsData.AutoCompleteType);

			if (m_newHintCollection != null)
			{
				Location locationAfterUpdate = m_autoCompleteProvider.GetLocation();
				// Line, column and position must all match the values captured before generation.
				if (locationAfterUpdate.Column == locationBeforeUpdate.Column &&
				    locationAfterUpdate.Line == locationBeforeUpdate.Line && 
					locationAfterUpdate.Position == locationBeforeUpdate.Position)
				{
					if (m_autoCompleteGridExForm.IsHandleCreated)
					{
						// Installation and visibility changes touch the forms, so they run on the
						// grid form's thread.
						m_autoCompleteGridExForm.Invoke((Action) (() =>
							{
								UpdateListVisibility(ProcessNewHintCollection(m_newHintCollection));
							}));
					}
					else
					{
						m_newHintCollection.Dispose();
						Deactivate();
						CompleteLogger.Instance.Info("Hintlist control handle not created");
					}
				}
				else
				{
					// The stale collection is disposed before the retry, so only the latest result
					// is kept.
					m_newHintCollection.Dispose();
					DeactivateOnFormThread();
					PopulateListBoxThreadDoWork(appliedContextsData);
				}
			}

			// Every tenth worker run compacts the large object heap once and forces a collection.
			if (m_hintCunter%10 == 0)
			{
				GCSettings.LargeObjectHeapCompactionMode = GCLargeObjectHeapCompactionMode.CompactOnce;
				GC.Collect();
			}
		}

		/// <summary>
		/// Runs on the grid form's thread. Updates are paused while the collection is checked and
		/// installed. It returns whether the grid should be visible: true when there are hints, or
		/// when shared scripting mode is on even with an empty list.
		/// </summary>
		private bool ProcessNewHintCollection(HintCollection newHintCollection)
		{
			newHintCollection.PauseUpdateHints();
			IList<IHint> hintList = newHintCollection.GetHints();
			// True when the current session still has hints or has not finished loading.
			bool hintIsNotLoaded = m_hintCollection != null &&
				                   (m_hintCollection.GetHints().Count > 0 || !m_hintCollection.HintsFullyLoaded);

			// An empty new list is dropped when it is fully loaded, or when the current session
			// still has something to show. Example: an empty, still-loading list with no session
			// is installed, and the grid appears later when hint-count changes report hints.
			if (hintList.Count == 0 && (newHintCollection.HintsFullyLoaded || hintIsNotLoaded))
			{
				newHintCollection.Dispose();
				return false;
			}

			if (m_hintCollection != null)
			{
				m_hintCollection.Dispose();
			}

			m_hintCollection = newHintCollection;
            m_autoCompleteGridExForm.InitializeHintCollection(hintList, m_hintCollection);
			m_hintCollection.Updated += m_autoCompleteGridExForm.HintsUpdatedHandler;
			m_hintCollection.ResumeUpdateHints();
			// A dropped collection was disposed while paused, so the resume here applies only to
			// an installed collection.
			return hintList.Count > 0 || Autocomplete.SharedScriptingMode;
		}

		/// <summary>
		/// Commits the grid's current row or toggles its checkbox. A result with HintFormClosed
		/// true means the hint text was inserted and the session ended.
		/// </summary>
		private SelectHintResult ProcessSelectedHint(CheckBoxAllowingAction allowingAction, char typedCharacter)
		{
			if (m_autoCompleteGridExForm.IsNotSelected)
			{
				return new SelectHintResult(false, null, false);
			}

			// With None, or when CheckCheckBox returns false, the hint text is inserted; OnlyCheck
			// passes true to CheckCheckBox.
			if (allowingAction == CheckBoxAllowingAction.None ||
			    !m_autoCompleteGridExForm.CheckCheckBox(allowingAction == CheckBoxAllowingAction.OnlyCheck))
			{
				IHint processedHint = m_autoCompleteGridExForm.CurrentHint;
				bool suppressKey = false;

				if (m_hintCollection != null)
				{
					// The collection decides whether the typed character should be suppressed
					// after insertion.
					suppressKey = m_hintCollection.InsertHintText(processedHint, typedCharacter);
				}

				Deactivate();
				// Procedures and functions get a parameter tooltip at the caret position after
				// insertion.
				if (processedHint.HintType == HintType.ProcedureOrFunction)
				{
					ShowParametersToolTip(AutocompleteProvider.GetLocation());
				}
				return new SelectHintResult(true, processedHint, suppressKey);
			}
			// After a checkbox toggle, the session ends when only one row is visible; otherwise
			// selection moves to the next column. OnlyCheck leaves the form open.
			if (allowingAction == CheckBoxAllowingAction.CheckOrUncheck)
			{
				if (m_autoCompleteGridExForm.VisibleRowCount == 1)
				{
					Deactivate();
				}
				else
				{
					m_autoCompleteGridExForm.SelectNextColumn();
				}
			}
			return new SelectHintResult(false, null, false);
        }

        #endregion

        #region Private Methods - ProcessAction

        /// <summary>
        /// Character classes used by GetLastWordsBeforeSpaces; None marks the end of the text.
        /// </summary>
        private enum CharType 
        { 
            None, 
            WhiteSpace, 
            Word, 
            Other 
        }

        /// <summary>
        /// Immutable outcome of ProcessSelectedHint; ProcessedHint is null whenever HintFormClosed
        /// is false.
        /// </summary>
        class SelectHintResult
        {
            #region Fields
            private readonly bool m_hintFormClosed;
            private readonly IHint m_processedHint;
            private readonly bool m_suppressKey;
            #endregion

            #region Constructor
            internal SelectHintResult(bool formClosed, IHint processedHint, bool suppressKey)
            {
                m_hintFormClosed = formClosed;
                m_processedHint = processedHint;
                m_suppressKey = suppressKey;
            }
            #endregion

            #region Public methods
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
            #endregion
        }

		/// <summary>
		/// Carries the kind of hints a worker should generate.
		/// </summary>
		private class AutomaticGenerateHintsData
		{
			#region Private data

			private readonly AutocompleteType m_autoCompleteType;

            #endregion

            #region Constructor

            internal AutomaticGenerateHintsData(AutocompleteType autoCompleteType)
            {
                m_autoCompleteType = autoCompleteType;
            }
            #endregion


            #region Internal properties
            internal AutocompleteType AutoCompleteType
            {
                get { return m_autoCompleteType; }
            }
			#endregion
		}

		/// <summary>
		/// Caret location captured before a key that may change the partial name being typed.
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
		#endregion

		#region Delegates

		/// <summary>
		/// The delegates below let methods re-invoke themselves through Control.Invoke on the
		/// owning thread.
		/// </summary>
		private delegate void InsertSnippetHandler(string name, string text, bool isSelectionSnippet, bool isCaretSnippet, Location caretLocation);

		private delegate string ShowDialogForControlHandler(SnippetPromptForm form, Control parent);

		private delegate bool ShowSnippetObjectsHintsHandler(ProcessSnippetObjectHandler processSnippetObjectHandler);

		private delegate void UpdateCodeFormScriptHandler(string displayName, string objectScript, bool objectScriptInHtml, int hintId);

		/// <summary>
		/// None inserts the hint unconditionally. CheckOrUncheck toggles a checkbox and then moves
		/// on or closes. OnlyCheck passes true to CheckCheckBox and leaves the form open.
		/// </summary>
		private enum CheckBoxAllowingAction
		{
			None = 0,
			CheckOrUncheck = 1,
			OnlyCheck = 2
		}
		#endregion

		#region Event handlers

		private void AutoCompleteGridExFormHintCountChanged(object sender, AutoCompleteGridExForm.HintCountChangedEventArgs e)
		{
			// Hint counts are ignored while a worker runs or a database load is in progress;
			// otherwise the grid is shown when hints exist and hidden when none are left.
			if (!m_isCompleteParsing || m_isDbLoadingInProgress)
			{
				return;
			}

			UpdateListVisibility(e.NewHintCount > 0);
		}

		private void AutoCompleteGridExFormHided(object sender, EventArgs e)
		{
			OnAutoCompleteGridExFormHide();
		}

		#endregion

		#region Handle AutocompleteForm events

		/// <summary>
		/// The core stops processing new text changes while the grid is shown;
		/// OnAutoCompleteGridExFormHide resumes it.
		/// </summary>
		private void OnAutoCompleteGridExFormShow()
		{
			if (AutoCompleteCore != null)
			{
				AutoCompleteCore.SuppressProcessNewTextChanges(m_activeTabKey);
			}
		}

        /// <summary>
        /// Splash callback for the core. Showing it marks a database load, which blocks hint
        /// generation.
        /// </summary>
        private void ShowSplashScreen(bool visible, string status, Action<object> stopHandlerAction, int progresSplashCounter = 0)
        {
            if (visible)
            {
                // Removing the handler before adding it keeps it registered at most once across
                // repeated show calls.
                ProgressSplashScreen.StopLoading -= stopHandlerAction;
                ProgressSplashScreen.StopLoading += stopHandlerAction;
                ProgressSplashScreen.ShowSplashScreen(status, false, 0);
                m_isDbLoadingInProgress = true;
            }
            else
            {
                // The splash closes, and the loading flag clears, only when the counter is zero;
                // otherwise both stay as they are.
                if (progresSplashCounter == 0)
                {
                    ProgressSplashScreen.CloseForm();
                    m_isDbLoadingInProgress = false;
                }
            }
        }

        private void SetStatus(string status)
        {
            ProgressSplashScreen.SetStatus(status);
        }
        
		/// <summary>
		/// Runs on every grid hide or close. It resumes core text processing, notifies subscribers,
		/// and then loads any queued snippet and clears the queue.
		/// </summary>
		private void OnAutoCompleteGridExFormHide()
		{
			if (AutoCompleteCore != null)
			{
				AutoCompleteCore.ResumeProcessNewTextChanges(m_activeTabKey);
			}

			if (OnHiddenHintsForm != null)
			{
				OnHiddenHintsForm(this, new EventArgs());
			}

			if (m_snippetToLoad != null)
			{
				SnippetsTextLoader.Instance.Load(m_snippetToLoad,
				                                 this);
				m_snippetToLoad = null;
			}
		}
		#endregion

		#region Update list visibility

		/// <summary>
		/// Returns at most length+1 characters ending just before the caret position, clamped to
		/// the text bounds. Example: text "SELECT", Position 4 and length 2 give end 3, start 1 and
		/// "ELE". Empty text gives an empty string.
		/// </summary>
		private string GetText(int length)
		{
			string text = AutocompleteProvider.GetAllText();
			Location location = AutocompleteProvider.GetLocation();
			int endPostion = (text.Length > location.Position - 1) ? location.Position - 1 : text.Length - 1;
			int startPosition = endPostion - length;
			if (startPosition < 0)
			{
				startPosition = 0;
			}
			return text.Substring(startPosition, endPostion - startPosition + 1);
		}

		/// <summary>
		/// Does nothing while a session is already shown. The word nearest the caret decides the
		/// kind of hints: WHERE, HAVING or ON, with the where-clause option on, give AfterKeyword
		/// hints; anything else gives Manual hints.
		/// </summary>
		private void AutoShowAutocompleteFormIfNeed()
		{
			if (IsInProgress() && IsVisible())
			{
				return;
			}

			string[] lastWords = GetLastWordsBeforeSpaces(4);
			string lastWord = lastWords.Length == 0 ? string.Empty : lastWords[lastWords.Length - 1];
			if (AutoCompleteCore.Options.ShowWhereClauseAutocompleteList && s_autoWhereKeywords.ContainsKey(lastWord))
			{
				ShowAutoCompleteForm(new AutomaticGenerateHintsData(AutocompleteType.AfterKeyword), false);
			}
			else
			{
				ShowAutoCompleteForm(new AutomaticGenerateHintsData(AutocompleteType.Manual), false);
			}
        }

		/// <summary>
		/// Classifies the last statement in up to 100001 characters before the caret.
		/// </summary>
		private bool IsExecuteStatement()
		{
			return SimpleLexicalHelper.GetLastStatementType(GetText(100000)) == StatementType.Execute;
		}

		/// <summary>
		/// Places a popup below the caret line and flips it above the line when there is not enough
		/// room below. maxWidth is the client width minus the popup's X minus 1.
		/// </summary>
		private ShowPopupInformation GetPopupPosition(Location location, Size popupSize)
		{
			Rectangle clientBound = AutocompleteProvider.GetClientAreaBounds();
			var left = clientBound.X;
			var right = clientBound.Width;
			var popupWidth = popupSize.Width;

			var top = clientBound.Y + 1;
			var bottom = clientBound.Height - (popupSize.Height + 1);

			var popupLocation = AutocompleteProvider.GetPopupPosition(location, AutocompletePopupPositionType.BelowLine);
			Point point = new Point(popupLocation.X, popupLocation.Y);
			int maxWidth = clientBound.Width - point.X - 1;

			// Example: with a client height of 600 and a popup height of 200, bottom is 399. A
			// below-line Y of 540 exceeds 529 and flips the popup, while a Y of 500 keeps it
			// below. A flipped position above the client top falls back to below.
			if (point.Y > bottom + 130)
			{
				point.Y = AutocompleteProvider.GetPopupPosition(location, AutocompletePopupPositionType.AboveLine).Y  - popupSize.Height;
				if (point.Y < top)
				{
					point.Y = popupLocation.Y;
				}
			}
			return new ShowPopupInformation(point, maxWidth);
		}

		/// <summary>
		/// Does nothing when a session is already shown, unless tryUpdate is set. It hides the
		/// tooltip and returns whether a worker was started.
		/// </summary>
		private bool ShowAutoCompleteForm(AutomaticGenerateHintsData appliedContextsData, bool tryUpdate = false)
		{
			if (IsInProgress() && IsVisible() && !tryUpdate)
			{
				return false;
			}
			HideToolTip();
			return PopulateListBox(appliedContextsData);
		}

		/// <summary>
		/// Shows the grid only when a session exists and the grid is hidden, and returns true only
		/// in that case. Hiding also stops the definitions timer and hides the definitions form.
		/// </summary>
		private bool UpdateListVisibility(bool makeVisible)
		{
			if (makeVisible)
			{
				if (IsInProgress() && !IsVisible())
				{
					HideToolTip();
					// Removing before adding keeps the focus handler subscribed once.
					m_autoCompleteGridExForm.FocusParentHandler -= FocusParentTextBoxHandler;
					m_autoCompleteGridExForm.FocusParentHandler += FocusParentTextBoxHandler;
					// Focus is returned to the editor both before and after Show, so typing
					// continues in the text box while the grid is open.
					OnFocusParentTextBox();
					m_autoCompleteGridExForm.Show(GetPopupPosition(AutocompleteProvider.GetLocation(),
					                                               m_autoCompleteGridExForm.Size));
					OnFocusParentTextBox();
					OnAutoCompleteGridExFormShow();
					return true;
				}
			}
			else if (IsVisible())
			{
				m_autoCompleteCodeFormTimer.Stop();
				m_autoCompleteCodeForm.Hide();
				m_autoCompleteGridExForm.Hide(false);
			}
			return false;
		}
		#endregion

		#region HintInfo functions

		/// <summary>
		/// Thread entry that reads the hint's script off the UI thread; UpdateCodeFormScript then
		/// moves the result to the form's thread.
		/// </summary>
		private void LoadObjectScriptThread(object hint)
		{
			IHint currentHint = hint as IHint;
			if (currentHint == null)
			{
				return;
			}
			UpdateCodeFormScript(currentHint.DisplayName, currentHint.ObjectScript, currentHint.ObjectScriptInHtml,
				currentHint.Id);
		}

		/// <summary>
		/// Applies a script only when the definitions form still shows the same hint id, so results
		/// loaded for an earlier hint are dropped. A null script is treated as empty. HTML scripts
		/// and empty scripts use InitScriptTabWithoutHtml, and all others use InitScriptTab.
		/// </summary>
		private void UpdateCodeFormScript(string displayName, string objectScript, bool objectScriptInHtml, int hintId)
		{
			if (m_autoCompleteCodeForm.InvokeRequired)
			{
				m_autoCompleteCodeForm.Invoke(
					new UpdateCodeFormScriptHandler(UpdateCodeFormScript), displayName, objectScript, objectScriptInHtml, hintId);
			}
			else
			{
				if (hintId == m_autoCompleteCodeForm.HintId)
				{
					if (objectScript == null)
					{
						objectScript = string.Empty;
					}
					if (objectScriptInHtml || objectScript.Length == 0)
					{
						m_autoCompleteCodeForm.InitScriptTabWithoutHtml(displayName, objectScript);
					}
					else
					{
						m_autoCompleteCodeForm.InitScriptTab(displayName, objectScript);
					}
				}
			}
		}
		#endregion

		#region Work with Tool tips

		/// <summary>
		/// Refuses, and hides any tooltip, while the grid is visible or the tooltip is empty.
		/// Content is replaced only when it differs. The tooltip is placed like the grid, using its
		/// maximum size, and the core is told a tooltip is shown.
		/// </summary>
		private bool ShowToolTip(string[] tooltip, Location location, int delayTime)
		{
			if (IsVisible() || tooltip == null || tooltip.Length == 0)
			{
				HideToolTip();
				return false;
			}

			if (!SameToolTip(tooltip, m_autoCompleteToolTipForm.ToolTip))
			{
				HideToolTip();
				m_autoCompleteToolTipForm.ToolTip = tooltip;
			}

			var popupPosition = GetPopupPosition(location, m_autoCompleteToolTipForm.MaxSize);
			popupPosition.DelayTime = delayTime;
			m_autoCompleteToolTipForm.Show(popupPosition);
			m_activeToolTip = tooltip;
            
			AutoCompleteCore.IsShowedToolTip = true;

            // When the host's own IntelliSense can be dismissed, it is, so two popups do not
            // overlap.
            if (AutoCompleteCore.DismissHostIntelliSense != null)
            {
                AutoCompleteCore.DismissHostIntelliSense();
            }

			return true;
		}

		private void HideToolTip()
		{
			m_autoCompleteToolTipForm.Hide();
			m_activeToolTip = null;
            
			AutoCompleteCore.IsShowedToolTip = false;
		}

		/// <summary>
		/// Needs both the object tooltip option and the after-parenthesis option.
		/// </summary>
		private bool ShowParametersToolTip(Location location)
		{
			if (!AutoCompleteCore.Options.ShowObjectToolTip || !AutoCompleteCore.Options.ShowObjectToolTipAfterOpenParenthesis)
			{
				return false;
			}

			var text = AutoCompleteCore.GetParametersToolTip(m_activeTabKey, location);

			return ShowToolTip(text, location, AutoCompleteCore.Options.ShowObjectToolTipAfterOpenParenthesisDelay);
		}

		/// <summary>
		/// Nothing happens when the hovered object yields the same tooltip as last time, so moving
		/// within one object does not restart the delay. The stored tooltip is updated even when
		/// ShowToolTip then declines.
		/// </summary>
		private bool ShowMouseToolTip(Location location)
		{
			if (!AutoCompleteCore.Options.ShowObjectToolTip)
			{
				return false;
			}
			var text = AutoCompleteCore.GetObjectToolTip(m_activeTabKey, location);

			if (SameToolTip(text, m_mouseToolTip))
			{
				return false;
			}

			m_mouseToolTip = text;

			return ShowToolTip(text, location, AutoCompleteCore.Options.ShowObjectToolTipDelay);
		}

		private bool HideMouseToolTip()
		{
			// Hides only when the visible tooltip is the mouse one, compared by reference, so a
			// parameter tooltip survives the mouse leaving. It returns whether anything was
			// hidden.
			bool changed = m_mouseToolTip != null && m_activeToolTip == m_mouseToolTip &&
			               m_autoCompleteToolTipForm.Visible;
			if (changed)
			{
				HideToolTip();
			}
			m_mouseToolTip = null;

			return changed;
		}

		#endregion

		#region Process Action

        private void ProcessDot()
		{
			ProcessSpaceSymbol();
		}

		private void ProcessOpenBracket()
		{
			ProcessSpaceSymbol();
		}

		/// <summary>
		/// After a backspace the typed span is re-read, and the session ends when the collection
		/// can no longer match it.
		/// </summary>
		private void ProcessBack()
		{
			if (IsInProgress() && !UpdateTypedCharacters())
			{
				Deactivate();
			}
		}

		/// <summary>
		/// While the grid is visible the selection moves and counts as a user choice; otherwise the
		/// session ends and the key reaches the editor.
		/// </summary>
		private bool ProcessUp()
		{
			if (IsVisible())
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
			if (IsVisible())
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
			if (IsVisible())
			{
				m_autoCompleteGridExForm.ScrollHintList(scrollDelta);
				return true;
			}

			Deactivate();
			return false;
		}

		private void ProcessCtrlShiftY()
		{
			ShowAutoCompleteForm(new AutomaticGenerateHintsData(AutocompleteType.GotoStatement), false);
		}

		private void ProcessCtrlD()
		{
			ShowAutoCompleteForm(new AutomaticGenerateHintsData(AutocompleteType.AllTypes), false);
		}

		private bool ProcessCtrlShiftSpace()
		{
			return ShowParametersToolTip(AutocompleteProvider.GetLocation());
		}

		private bool ProcessCtrlSpace()
		{
			ShowAutoCompleteForm(new AutomaticGenerateHintsData(AutocompleteType.Manual), false);
			return true;
		}

		private void ProcessAt()
		{
			Deactivate();
			ShowAutoCompleteForm(new AutomaticGenerateHintsData(AutocompleteType.OnlyVariables), false);
		}

		/// <summary>
		/// Coordinates are in screen space. While the definitions form is visible, a click ends the
		/// session only when it lands outside both forms; otherwise only the grid counts.
		/// </summary>
		private void ProcessClick(int x, int y)
		{
            if (m_autoCompleteCodeForm.Visible)
            {
                bool windowForCloseFound = !WindowContainsPoint(x, y, m_autoCompleteCodeForm);
                
                if (!WindowContainsPoint(x, y, m_autoCompleteGridExForm) && windowForCloseFound)
                {
                    Deactivate();
                }
            }
            else
            {
                if (!WindowContainsPoint(x, y, m_autoCompleteGridExForm))
                {
                    Deactivate();
                    
                }
            }
		}

		private void ProcessDoubleClick()
		{
			m_autoCompleteGridExForm.IsSelectedByUser = true;
			ProcessSelectedHint(CheckBoxAllowingAction.None, '\0');
			OnFocusParentTextBox();
		}

		/// <summary>
		/// Typed characters feed the session filter only while a session exists; control characters
		/// other than tab are ignored.
		/// </summary>
		private void ProcessAlphanumerical(int keyValue)
		{
			char pressedChar = (char) keyValue;
			if (!IsInProgress())
			{
				return;
			}
			if (char.IsControl(pressedChar) && pressedChar != '\t')
			{
				return;
			}
			AddTypedCharacter(pressedChar);
			m_autoCompleteGridExForm.SelectedBySystem = true;
		}

		private void ProcessSpace()
        {
			ProcessSpaceSymbol();
		}

		private void ProcessTab()
        {
            ProcessSpaceSymbol();
        }

		/// <summary>
		/// Formats the keyword first. With the grid visible, Enter tries to commit using OnlyCheck
		/// and '\n'. The key is suppressed when a hint was committed or a row is still selected,
		/// and the session always ends afterwards.
		/// </summary>
		private bool ProcessBeforeReturn()
		{
            FormatKeyword();
			bool suppressKey = false;
			if (IsVisible())
			{
				suppressKey = ProcessSelectedHint(CheckBoxAllowingAction.OnlyCheck, '\n').HintFormClosed ||
					      !m_autoCompleteGridExForm.IsNotSelected;
			}
			Deactivate();

			return suppressKey;
		}

		/// <summary>
		/// Builds the text before the caret one character at a time and looks up a snippet after
		/// each step, so the shortest matching suffix wins. For "x sel" with a snippet named "sel",
		/// the lookups are "l", "el" and "sel". The scan stops at '\r' and returns at '\n'.
		/// </summary>
		private void ProcessInsertSnippet()
		{
			Deactivate();
			if (AutoCompleteCore.SnippetsManager.Snippets.Count <= 0)
			{
				return;
			}
		    
            StringBuilder stringBuilder = new StringBuilder();
			using (IEnumerator<char> charEnumerator = AutocompleteProvider.GetCharacterReverseEnumerator())
			{
				while (charEnumerator.MoveNext())
				{
					if (charEnumerator.Current == '\r')
					{
						break;
					}
                    if (charEnumerator.Current == '\n')
                    {
                        return;
                    }
                    stringBuilder.Insert(0, charEnumerator.Current);
					Snippet snippet = AutoCompleteCore.SnippetsManager.GetSnippet(stringBuilder.ToString());
					if (snippet != null)
					{
						SnippetsTextLoader.Instance.Load(snippet, this);
						break;
					}
				}
			}
		}

		private void ProcessEscape()
		{
			Deactivate();
		}

		private bool ProcessPageUp()
		{
			if (IsVisible())
			{
				m_autoCompleteGridExForm.SelectPreviousPage();
				return true;
			}

			Deactivate();
			return false;
		}

		private bool ProcessPageDown()
		{
			if (IsVisible())
			{
				m_autoCompleteGridExForm.SelectNextPage();
				return true;
			}

			Deactivate();
			return false;
		}

		private bool ProcessBeforeSpace()
		{
            FormatKeyword();
			return ProcessInsertionKeyBeforeAction(AutoCompleteCore.Options.ChooseHintBySpace, true, ' ');
		}

        private void FormatKeyword()
        {
            m_autoCompleteCore.FormatKeyword(m_activeTabKey, m_autoCompleteProvider.GetLocation());
        }

		/// <summary>
		/// Tab is always suppressed after a commit when both ChooseHintByTab and SuppressTabKey are
		/// set.
		/// </summary>
		private bool ProcessBeforeTab()
		{
            FormatKeyword();
            return ProcessInsertionKeyBeforeAction(AutoCompleteCore.Options.ChooseHintByTab, true, '\t',
			                                       AutoCompleteCore.Options.ChooseHintByTab &&
			                                       AutoCompleteCore.Options.SuppressTabKey);
		}

		private bool ProcessBeforeDot()
		{
            FormatKeyword();
			return ProcessInsertionKeyBeforeAction(AutoCompleteCore.Options.ChooseHintByDot, true, '.');
		}

		private bool ProcessBeforeComma()
		{
			return ProcessInsertionKeyBeforeAction(AutoCompleteCore.Options.ChooseHintByComma, false, ',');
		}

		private bool ProcessBeforeOpenBracket()
		{
			return ProcessInsertionKeyBeforeAction(AutoCompleteCore.Options.ChooseHintByParentheses, false, '(');
		}

		/// <summary>
		/// A closing parenthesis may commit a hint but is never suppressed.
		/// </summary>
		private bool ProcessBeforeCloseBracket()
		{
			ProcessInsertionKeyBeforeAction(AutoCompleteCore.Options.ChooseHintByParentheses, false, ')');
			return false;
		}

		private bool ProcessBeforeEquals()
		{
			return ProcessInsertionKeyBeforeAction(AutoCompleteCore.Options.ChooseHintByComparison, false, '=');
		}

		private bool ProcessBeforeLess()
		{
			return ProcessInsertionKeyBeforeAction(AutoCompleteCore.Options.ChooseHintByComparison, false, '<');
		}

		private bool ProcessBeforeGreater()
		{
			return ProcessInsertionKeyBeforeAction(AutoCompleteCore.Options.ChooseHintByComparison, false, '>');
		}

		private bool ProcessSelectValue()
		{
			return AutoCompleteCore.SelectValue(m_activeTabKey, AutocompleteProvider.GetLocation());
		}

		private bool ProcessSelectColumn()
		{
			return AutoCompleteCore.SelectColumn(m_activeTabKey, AutocompleteProvider.GetLocation());
		}

		/// <summary>
		/// Highlights the partner token when the caret touches BEGIN, CASE, END or a parenthesis,
		/// and always reports the action as consumed.
		/// </summary>
		private bool ProcessHighlightAssociated()
		{
			var lastWord = Word;

			if (String.Equals(lastWord, "BEGIN", StringComparison.OrdinalIgnoreCase)
				|| String.Equals(lastWord, "CASE", StringComparison.OrdinalIgnoreCase)
				|| String.Equals(lastWord, "END", StringComparison.OrdinalIgnoreCase)
				|| lastWord == "(" || lastWord == ")"
			)
			{
				var location = AutocompleteProvider.GetLocation();
                AutoCompleteCore.ProcessPair(m_activeTabKey, location);
			}

			return true;
		}

		private bool ProcessCtrlCloseBrackets()
		{
			Location location = AutocompleteProvider.GetLocation();
			return AutoCompleteCore.CursorToAssociatedToken(m_activeTabKey, location);
		}

		private bool ProcessDeactivate()
		{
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

		/// <summary>
		/// Records the caret so the next key event can check whether '*' changed the partial name.
		/// </summary>
		private bool ProcessAstericks()
		{
			m_partialNameUpdateData = new PartialNameUpdateData(m_autoCompleteProvider.GetLocation());
			return true;
		}

		/// <summary>
		/// While the grid is visible and focused, Left collapses and Right expands the current row.
		/// Otherwise the caret is recorded, and the key goes on to the editor.
		/// </summary>
		private bool ProcessLeftRightAction(bool isLeft)
		{
			if (!IsInProgress())
			{
				return false;
			}
			if (IsVisible() && m_autoCompleteGridExForm.isFocused && m_autoCompleteGridExForm.SetCurrentRowExpanded(!isLeft))
			{
				return true;
			}
			m_partialNameUpdateData = new PartialNameUpdateData(m_autoCompleteProvider.GetLocation());
			return false;
		}

		/// <summary>
		/// Commits the selected hint before a typed character and returns true to suppress that
		/// character. It does nothing when the grid is hidden, nothing is selected, or the option
		/// is off. It also does nothing when checkboxes may not be toggled and the selected row has
		/// one.
		/// </summary>
		private bool ProcessInsertionKeyBeforeAction(bool optionIsSet, bool checkingIsAllowed, char typedCharacter, bool alwaysSuppressKey = false)
		{
			if (!IsVisible() ||
			    !m_autoCompleteGridExForm.IsSelected ||
				!optionIsSet ||
			    !checkingIsAllowed && m_autoCompleteGridExForm.IsSelectedRowContainsCheckBox)
			{
				return false;
			}
			var allowingAction = 
                checkingIsAllowed ? CheckBoxAllowingAction.CheckOrUncheck : CheckBoxAllowingAction.OnlyCheck;
			var selectHintResult = ProcessSelectedHint(allowingAction, typedCharacter);
			bool formIsClosed = selectHintResult.HintFormClosed;

			// When checkboxes may not be toggled and no hint was committed, the session ends and
			// the key is still suppressed.
			if (!formIsClosed && !checkingIsAllowed)
			{
				Deactivate();
			}

			// Example: Tab with ChooseHintByTab and SuppressTabKey commits a hint and returns
			// true. Space commits it, and the space is still typed unless InsertHintText asked for
			// suppression.
			if (formIsClosed)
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
			return true;
		}

        /// <summary>
        /// While a session is shown, starts a new Manual generation and passes whether it started
        /// to UpdateListVisibility. Otherwise the list opens automatically when the space-or-dot
        /// option is set.
        /// </summary>
        private void ProcessSpaceSymbol()
        {
            if (IsInProgress() && IsVisible())
            {
                UpdateListVisibility(PopulateListBox(new AutomaticGenerateHintsData(AutocompleteType.Manual)));
            }
            else if (AutoCompleteCore.Options.ShowHintsAfterSpaceOrDot)
            {
                AutoShowAutocompleteFormIfNeed();
            }
        }
		#endregion

		#region Process Action - Add or suppress skipped symbols

		private bool ProcessClosingSymbols(char keyCharacter)
		{
			var isCommentOrString = TokenType.Other;

			// if we pressed special symbols
			if (Array.IndexOf(s_autoClosingProcessedSymbols, keyCharacter) >= 0)
			{
				// Inside a comment only the single quote is processed further.
				isCommentOrString = m_autoCompleteCore.CurrentTerminalIsCommentOrString(m_activeTabKey, m_autoCompleteProvider.GetLocation());

				if (isCommentOrString == TokenType.Comment)
				{
					if (!'\''.Equals(keyCharacter))
					{
						return false;
					}
				}
			}
			else
			{
				return false;
			}

			switch (keyCharacter)
			{
				case '\'':
					return !ProcessSingleQuote(isCommentOrString == TokenType.Comment);
				case '\"':
					return !ProcessDoubleQuote();
				case '(':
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
					if (m_previousPressedChar.Equals('/'))
					{
						ProcessOpenCommentMark();
					}
					return false;
				default:
					return false;
			}
		}

		/// <summary>
		/// Returns false when an existing quote was stepped over. A closing quote is inserted only
		/// when the parameter is true, which the caller passes for comment tokens.
		/// </summary>
		private bool ProcessSingleQuote(bool onlySuppressProcessing)
		{
			if (m_autoCompleteCore.Options.InsertClosingCharacterForQuote)
			{
				if (SuppressClosingCharacters("'", '\''))
				{
					return false;
				}

				if (onlySuppressProcessing)
				{
					InsertClosingCharacter("'");
				}
			}
			return true;
		}

		/// <summary>
		/// Returns false when an existing double quote was stepped over; otherwise it inserts a
		/// closing quote and records '"' as the session's following character.
		/// </summary>
		private bool ProcessDoubleQuote()
		{
			if (m_autoCompleteCore.Options.InsertClosingCharacterForDoubleQuote)
			{
				if (SuppressClosingCharacters("\"", '\"'))
				{
					return false;
				}
				InsertClosingCharacter("\"");
                if (IsInProgress())
                {
				    m_hintCollection.FollowingCharacter = '\"';
                }
			}
			return true;
		}

		private void ProcessOpenCommentMark()
		{
			if (m_autoCompleteCore.Options.InsertClosingCharacterForCommentMark)
			{
				InsertClosingCharacter("*/");
			}
		}

		private void ProcessOpenRoundBracket()
		{
			if (m_autoCompleteCore.Options.InsertClosingCharacterForParenthesis)
			{
				InsertClosingCharacter(")");
			}
		}

		/// <summary>
		/// Inserts ']' and, during a session, records it as the collection's following character.
		/// </summary>
		private void ProcessOpenSquaredBracket()
		{
			if (m_autoCompleteCore.Options.InsertClosingCharacterForSquareBracket)
			{
				InsertClosingCharacter("]");
                if (IsInProgress())
                {
				m_hintCollection.FollowingCharacter = ']';
                }
			}
		}

		/// <summary>
		/// Suppresses a typed ']' only when bracket closing is enabled and the core reports one to
		/// step over.
		/// </summary>
		private bool SuppressCloseSquaredBracket()
		{
			return m_autoCompleteCore.Options.InsertClosingCharacterForSquareBracket &&
			       SuppressClosingCharacters("]", ' ');
		}

		private bool SuppressCloseRoundBracket()
		{
			return m_autoCompleteCore.Options.InsertClosingCharacterForParenthesis && SuppressClosingBrackets(")", ' ');
		}

		private bool SuppressClosingBrackets(string closingCharacters, char lastSymbol)
		{
            var result = m_autoCompleteCore.SuppressClosingBrackets(m_activeTabKey, m_autoCompleteProvider.GetLocation(), closingCharacters, lastSymbol);
            return result;
		}

		private bool SuppressClosingCharacters(string closingCharacters, char lastSymbol)
		{
			var result = m_autoCompleteCore.SuppressClosingCharacters(m_activeTabKey, m_autoCompleteProvider.GetLocation(), closingCharacters,
				lastSymbol);

            return result;
		}

		private void InsertClosingCharacter(string closingCharacter)
        {
            m_autoCompleteCore.InsertClosingCharacter(m_activeTabKey, m_autoCompleteProvider.GetLocation(), closingCharacter);
		}
		#endregion

		#region Handle codeform timer event

		/// <summary>
		/// One-shot timer tick that builds the definitions form for the grid's current hint. It
		/// needs the grid selected or focused, a current hint, and an active session.
		/// </summary>
		private void AutoCompleteCodeFormEvent(object sender, EventArgs e)
		{
			m_autoCompleteCodeFormTimer.Stop();
			m_autoCompleteCodeForm.Hide();

			if (!m_autoCompleteGridExForm.IsSelected && !m_autoCompleteGridExForm.isFocused)
			{
				return;
			}

			IHint currentHint = m_autoCompleteGridExForm.CurrentHint;
			if (currentHint == null || m_hintCollection == null)
			{
				return;
			}
			// The hint id is set before any script load starts, so UpdateCodeFormScript can
			// discard results for other hints.
			m_autoCompleteCodeForm.HintId = currentHint.Id;

			bool isInit = false;

			string fullDescription = currentHint.FullDescription;
			if (!string.IsNullOrEmpty(fullDescription))
			{
				m_autoCompleteCodeForm.InitDescriptionTab(FULL_DESCRIPTION_TAB_NAME, fullDescription);
				isInit = true;
			}
			else
			{
				m_autoCompleteCodeForm.RemoveDescriptionTab();
			}

			if (currentHint.ShowScript && (!currentHint.ObjectScriptInHtml))
			{
				// A script tab is shown while the script is not yet loaded or is loaded and
				// non-empty; a loaded empty script removes the tab.
				if (!currentHint.ObjectScriptIsLoaded || !string.IsNullOrEmpty(currentHint.ObjectScript))
				{
					string scriptName = currentHint.DisplayName;
					if (currentHint.ObjectScriptIsLoaded)
					{
						UpdateCodeFormScript(scriptName, currentHint.ObjectScript, currentHint.ObjectScriptInHtml,
						                     currentHint.Id);
					}
					else
					{
						// A placeholder is shown while a separate thread loads the script.
						m_autoCompleteCodeForm.InitScriptTab(scriptName, "Loading script...");

						Thread thread = new Thread(LoadObjectScriptThread)
							{Name = "Loading object script", };
						thread.Start(currentHint);
					}
					isInit = true;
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

			m_autoCompleteCodeForm.SelectCodeTab();
			if (isInit)
			{
				string databaseName;
				// Routines and views are titled without a database name; other hint types use the
				// session's current database.
				if (currentHint.HintType == HintType.Routine || currentHint.HintType == HintType.View)
				{
					databaseName = string.Empty;
				}
				else
				{
					databaseName = m_hintCollection.CurrentDatabaseName;
				}
				m_autoCompleteCodeForm.SetTitle(currentHint.DisplayName,
				                                GridExFormHelper.ImageIndexByType[currentHint.HintType], databaseName);
				m_autoCompleteCodeForm.SetParentHWnd(m_autoCompleteGridExForm.ParentHandle);
				// Removing before adding keeps the focus handler subscribed once.
				m_autoCompleteCodeForm.FocusParentHandler -= FocusParentTextBoxHandler;
				m_autoCompleteCodeForm.FocusParentHandler += FocusParentTextBoxHandler;
				m_autoCompleteCodeForm.Show();
				m_autoCompleteCodeForm.UpdateLocationAndSize(m_autoCompleteGridExForm.InternalBounds,
				                                             AutocompleteProvider.GetClientAreaBounds());
				m_autoCompleteCodeForm.Visible = true;
			}
			// Focus always returns to the editor, whether or not the form was shown.
			OnFocusParentTextBox();
		}
		#endregion
    }
}
