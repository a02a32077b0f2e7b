/*
 * Holds the callbacks into the host editor that the add-in's commands use to read and write query
 * text, find the selected object, open new query windows, move the caret and add markers. The
 * public constructor stores each delegate in a private property. The command methods in the other
 * part of the class reach the editor only through these properties, so every read of ActiveCode or
 * AllCode calls the host again rather than using a stored copy. Profile and language lists come
 * from ApplicationOptions.Instance.Public, not from the host.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.ClientCode;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Refactor.Options;

namespace SelsaRen.Refactor
{
    public partial class AddinIntegrator
    {
        /// <summary>
        /// Each argument is stored exactly as given, with no null check. A command that later
        /// invokes a null delegate throws inside its own try block and is reported as a logged
        /// warning. AddMarkers is the only delegate tested for null before use.
        /// </summary>
        public AddinIntegrator(IWin32Window mainWindow,
            Func<SqlNode> getActiveNode,
            Func<string> getActiveCode,
            Action<string> setActiveCode,
            Func<string> getAllCode,
            Func<Session> getActiveSession,
            Action<string, string, Session> newQueryWindow,
            Action<Point> goToPositionInQuery,
            Func<Point> getKeyboardCursorPosition,
            Func<Point> getActiveQueryWindowEndLocation,
            Func<Point> getSelectionStart,
            Func<Point> getSelectionEnd, 
            Action<int> setTabSize, 
            Action<IList<SyntaxError>, KnownColor> addMarkers, 
            Action setShortcuts,
            Func<string, bool> isShortcutAvilable
            )
        {
            AddinLogger.Instance.Info("SelsaRen Refactor startup invoked");

            //Setting references
            MainWindow = mainWindow;

            //Document
            GetActiveNode = getActiveNode;
            GetActiveCode = getActiveCode;
            SetActiveCode = setActiveCode;
            GetAllCode = getAllCode;
            AddMarkers = addMarkers;

            //Code window
            GetActiveSession = getActiveSession;
            NewQueryWindow = newQueryWindow;

            GoToPositionInQuery = goToPositionInQuery;
            GetKeyboardCursorPosition = getKeyboardCursorPosition;
            GetActiveQueryWindowEndLocation = getActiveQueryWindowEndLocation;
            GetSelectionStart = getSelectionStart;
            GetSelectionEnd = getSelectionEnd;
            SetTabSize = setTabSize;

            SetShortcuts = setShortcuts;
            IsShortcutAvilable = isShortcutAvilable;
        }

        /// <summary>
        /// Leaves every delegate null and can only be called from inside the class.
        /// </summary>
        private AddinIntegrator()
        {
        }

        
        #region METHODS

        /// <summary>
        /// Read from the shared options on every get, so it reflects the profile that is active at
        /// that moment.
        /// </summary>
        public int ActiveProfileIndex
        {
            get
            {
                return ApplicationOptions.Instance.Public.GetActiveProfileIndex();
            }
        }

        /// <summary>
        /// Host test of whether a shortcut text is free; Options copies it onto the shared options
        /// form before showing it.
        /// </summary>
        public Func<string, bool> IsShortcutAvilable { get; set; }

        /// <summary>
        /// Builds a new list on every read, in LanguageColl order, so a caller that edits the list
        /// does not change the options.
        /// </summary>
        public List<string> Languages
        {
            get
            {
                List<string> list = new List<string>();

                foreach (LanguageSettings lang in ApplicationOptions.Instance.Public.LanguageColl)
                {
                    // These names are what CopyCodeAs passes to FindLanguage.
                    list.Add(lang.Name);
                }

                return list;
            }
        }

        /// <summary>
        /// Builds a new list of FormatColl names on every read; any of these names can be passed to
        /// FormatSql, which looks profiles up by name.
        /// </summary>
        public List<string> Profiles
        {
            get
            {
                List<string> list = new List<string>();

                foreach (FormattingOptions prof in ApplicationOptions.Instance.Public.FormatColl)
                {
                    list.Add(prof.Name);
                }

                return list;
            }
        }

        /// <summary>
        /// Host action handed to the options form together with IsShortcutAvilable.
        /// </summary>
        public Action SetShortcuts { get; set; }
        #endregion METHODS

        #region PROPERTIES
        /// <summary>
        /// Each get calls the host and each set writes back to the editor at once, so two reads in
        /// one command are two separate host calls.
        /// </summary>
        private string ActiveCode
        {
            get
            {
                return GetActiveCode();
            }
            set
            {
                SetActiveCode(value);
            }
        }

        /// <summary>
        /// Takes the markers and their colour; red is used for syntax errors and green for unused
        /// variables.
        /// </summary>
        private Action<IList<SyntaxError>, KnownColor> AddMarkers { get; set; }

        /// <summary>
        /// Read-only; only EncapsulateCodeAsStoredProcedure uses it.
        /// </summary>
        private string AllCode
        {
            get
            {
                return GetAllCode();
            }
        }

        private Func<string> GetActiveCode { get; set; }
        private Func<SqlNode> GetActiveNode { get; set; }
        private Func<Point> GetActiveQueryWindowEndLocation { get; set; }
        private Func<Session> GetActiveSession { get; set; }
        private Func<string> GetAllCode { get; set; }
        private Func<Point> GetKeyboardCursorPosition { get; set; }
        private Func<Point> GetSelectionEnd { get; set; }
        private Func<Point> GetSelectionStart { get; set; }
        private Action<Point> GoToPositionInQuery { get; set; }
        private IWin32Window MainWindow { get; set; }
        private Action<string, string, Session> NewQueryWindow { get; set; }
        private Action<string> SetActiveCode { get; set; }
        private Action<int> SetTabSize { get; set; }
        #endregion PROPERTIES
    }
}
