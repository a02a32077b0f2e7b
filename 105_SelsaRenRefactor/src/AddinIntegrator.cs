/*
 * Connects a host query editor to the add-in's SQL formatting, refactoring and support features.
 * The constructor stores host callbacks for reading and writing editor text, cursor and selection
 * positions, the active session, opening new query windows, tab size, error markers and shortcuts.
 * Each public command reads what it needs through those callbacks and hands the work to
 * AddinWrapper. It then writes the result back to the editor or opens a new query window. Almost
 * every command catches its own exceptions, logs them and shows a warning, so a failing feature
 * does not reach the host.
 */
using SelsaRen.Refactor.Properties;

using System;
using System.Collections.Generic;
using System.Drawing;

using System.Windows.Forms;

using SelsaRen.Refactor.Forms.Options;
using SelsaRen.Refactor.Options;
using SelsaRen.Refactor.Tools.Snippets;

using SelsaRen.Common.Extensions;
using SelsaRen.Common.Formatting.ClientCode;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Db;
using SelsaRen.Common.ReactiveTelemetry;

using SelsaRen.Common.Formatting.Helpers;

using SelsaRen.Common.Formatting.SyntaxHighlighting;

using SelsaRen.Common.UI.Forms;

using Action = System.Action;

using SelsaRen.Common.UI.Classes;

using CollectAdditionalLogs = SelsaRen.Common.UI.Classes.LogFilesCollector.CollectAdditionalLogs;

using SelsaRen.Refactor;
using SelsaRen.Activation;

namespace SelsaRen.Refactor
{
    /// <summary>
    /// Caches a positive activation check for the life of the instance; a false result is never
    /// cached.
    /// </summary>
    public class AddinIntegrator    {        private bool m_activationValid;       

        #region Constructors        

        /// <summary>
        /// All callbacks are stored as given and none is checked for null here, so a null delegate
        /// only fails later when a command invokes it. HighlightErrors and HighlightUnusedVariables
        /// are the only places that test for null.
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
            Func<string, bool> isShortcutAvilable)
        {
            RefactorLogger.Instance.Info("SelsaRen Refactor startup invoked");

            MainWindow = mainWindow;
            GetActiveNode = getActiveNode;
            GetActiveCode = getActiveCode;
            SetActiveCode = setActiveCode;
            GetAllCode = getAllCode;
            GetActiveSession = getActiveSession;
            NewQueryWindow = newQueryWindow;
            GoToPositionInQuery = goToPositionInQuery;
            GetKeyboardCursorPosition = getKeyboardCursorPosition;
            GetActiveQueryWindowEndLocation = getActiveQueryWindowEndLocation;            
            GetSelectionStart = getSelectionStart;
            GetSelectionEnd = getSelectionEnd;            
            SetTabSize = setTabSize;
            AddMarkers = addMarkers;
            SetShortcuts = setShortcuts;
            IsShortcutAvilable = isShortcutAvilable;
        }

        /// <summary>
        /// Leaves every callback null, so a command other than those using static state would throw
        /// on its first callback.
        /// </summary>
        private AddinIntegrator()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Reads the index from the shared application options on every access; it is not cached on
        /// this instance.
        /// </summary>
        public int ActiveProfileIndex
        {
            get { return ApplicationOptions.Instance.Public.GetActiveProfileIndex(); }
        }

        public Func<string, bool> IsShortcutAvilable { get; set; }

        /// <summary>
        /// Builds a new list on each read in the order LanguageColl enumerates, so callers can
        /// change the list without touching the options. An empty collection gives an empty list,
        /// not null.
        /// </summary>
        public List<string> Languages
        {
            get
            {
                List<string> ret = new List<string>();
                foreach (LanguageSettings l in ApplicationOptions.Instance.Public.LanguageColl)
                {
                    ret.Add(l.Name);
                }
                return ret;
            }
        }

        /// <summary>
        /// Same pattern as Languages, over the formatting profiles; these names are what FormatSql
        /// accepts as formattingOptionsName.
        /// </summary>
        public List<string> Profiles
        {
            get
            {
                List<string> ret = new List<string>();
                foreach (FormattingOptions l in ApplicationOptions.Instance.Public.FormatColl)
                {
                    ret.Add(l.Name);
                }
                return ret;
            }
        }

        public Action SetShortcuts { get; set; }

        /// <summary>
        /// Every read calls back into the host, so two reads in one method can return different
        /// text if the editor changed between them. Null from the host means no query editor is
        /// open.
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

        private Action<IList<SyntaxError>, KnownColor> AddMarkers { get; set; }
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

        #endregion

        #region Implementation

        public void About()
        {
            try
            {
                AddinWrapper.About(MainWindow);
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
                MetroMessage.Warning(MainWindow, "Error opening About form");
            }
        }

        /// <summary>
        /// While the flag is false, each call shows the trial notice again and stores its result.
        /// Once a call returns true, later calls return true without showing anything.
        /// </summary>
        public bool IsActivationValid()
        {
            if (!m_activationValid)
            {
                m_activationValid = ActivationUI.ShowTrialNotice(MainWindow, ActivationManager.Instance(null));
                
            }
            return m_activationValid;
        }

        /// <summary>
        /// No try/catch here, so an exception from Activate reaches the caller.
        /// </summary>
        public void Activate()
        {
            AddinWrapper.Activate(MainWindow);
        }

        /// <summary>
        /// Object-level refactorings such as this one work on the node the host reports, not on
        /// editor text. A null or empty script means nothing is opened. Otherwise the script opens
        /// in a new window titled with the object name and bound to the node's own session.
        /// </summary>
        public void AddSurrogateKey()
        {
            try
            {
                var node = GetActiveNode();
                var script = AddinWrapper.AddSurrogateKey(node, MainWindow);
                if (String.IsNullOrEmpty(script) == false)
                {
                    NewQueryWindow("Add surrogate key to " + node.ObjectName, script, node.Session);
                }
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
                MetroMessage.Warning(MainWindow, GuiStrings.GUI_ERROR_ADD_SURROGATE_KEY);
            }
        }

        public void ChangeParameters()
        {
            try
            {
                var node = GetActiveNode();
                var script = AddinWrapper.ChangeParameters(node, MainWindow);
                if (String.IsNullOrEmpty(script) == false)
                {
                    NewQueryWindow("Change parameters of " + node.ObjectName, script, node.Session);
                }
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
                MetroMessage.Warning(MainWindow, GuiStrings.GUI_ERROR_CHANGE_PARAMETERS);
            }
        }

        /// <summary>
        /// isStartup is passed through unchanged; any failure is logged and shown as a warning.
        /// </summary>
        public void CheckForUpdates(bool isStartup)
        {
            try
            {
                AddinWrapper.CheckForUpdates(MainWindow, isStartup);
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
                MetroMessage.Warning(MainWindow, "Error checking for updates");
            }
        }

        public void ContactUs()
        {
            try
            {
                AddinWrapper.ContactUs();
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
                MetroMessage.Warning(MainWindow, string.Format(GuiStrings.ERROR_OPENING_WEB_BROWSER, ex.Message));
            }
        }

        /// <summary>
        /// Returns true only when converted text was placed on the clipboard. An empty editor or
        /// any exception gives false. The telemetry event is sent before the editor check, so it is
        /// recorded even when nothing is copied.
        /// </summary>
        public bool CopyCodeAs(string languageName)
        {
            try
            {
                Telemetry.Instance.FeatureClick("Formatters", "Convert to code",
                    new Dictionary<string, string>{{ "Language", languageName }});            

                if (IsFormatSqlPossible())
                {
                    // The language is looked up by the name passed in; its result goes to
                    // CopySqlCodeAs unchecked.
                    var languageToUse =
                        ApplicationOptions.Instance.Public.LanguageColl.FindLanguage(languageName);

                    Clipboard.SetText(
                        AddinWrapper.CopySqlCodeAs(ActiveCode, languageToUse));
                    return true;
                }
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
                MetroMessage.Warning(MainWindow, GuiStrings.GUI_ERROR_COPY_CODE_AS);
            }
            return false;
        }

        public bool CustomizeLanguages()
        {
            try
            {
                // True only when the dialog closes with OK; cancelling, or an exception, gives
                // false.
                return AddinWrapper.ShowLanguageOptions()==System.Windows.Forms.DialogResult.OK ;
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
                MetroMessage.Warning(MainWindow, "Error in Customize languages form");
            }
            return false;
        }

        /// <summary>
        /// Telemetry is sent outside the try block, so an exception there escapes to the caller.
        /// IsRefactorSqlPossible needs non-blank editor text and a session with both server and
        /// database names set.
        /// </summary>
        public void EncapsulateCodeAsScalarInlineFunction()
        {
            Telemetry.Instance.FeatureClick("Formatters", "Encapsulate as scalar inline function");
            try
            {
                if (IsRefactorSqlPossible())
                {
                    var session = GetActiveSession();
                    // The current editor text is passed twice, then the window end location,
                    // selection end and selection start, in that order, along with the owner
                    // window.
                    var refactoringObject = AddinWrapper.EncapsulateCodeAsScalarInlineFunction(session,
                        ActiveCode,
                        ActiveCode,
                        GetActiveQueryWindowEndLocation(),
                        GetSelectionEnd(),
                        GetSelectionStart(),
                        MainWindow);
                    // A fresh read of the editor is compared with the generated result. Only when
                    // they differ is the editor replaced with ModifiedSourceString and the result
                    // opened in a new query window on the same session.
                    if (ActiveCode != refactoringObject.RefactorResult)
                    {
                        ActiveCode = refactoringObject.ModifiedSourceString;
                        NewQueryWindow("New query", refactoringObject.RefactorResult, session);
                    }
                }
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
                MetroMessage.Warning(MainWindow, GuiStrings.GUI_ERROR_ENCAPSULATE_AS_SCALAR_INLINE_FUNCTIONALITY);
            }
        }

        public void EncapsulateCodeAsStoredProcedure()
        {
            Telemetry.Instance.FeatureClick("Formatters", "Encapsulate as stored procedure");            

            try
            {
                if (IsRefactorSqlPossible())
                {
                    var session = GetActiveSession();
                    // Unlike the other encapsulations, the first text argument here is AllCode,
                    // the host's full text, while the second is still ActiveCode.
                    var refactoringObject = AddinWrapper.EncapsulateCodeAsStoredProcedure(session,
                        AllCode,
                        ActiveCode,
                        GetActiveQueryWindowEndLocation(),
                        GetSelectionEnd(),
                        GetSelectionStart(),
                        MainWindow);
                    if (ActiveCode != refactoringObject.RefactorResult)
                    {
                        ActiveCode = refactoringObject.ModifiedSourceString;
                        NewQueryWindow("New query", refactoringObject.RefactorResult, session);
                    }
                }
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
                MetroMessage.Warning(MainWindow, GuiStrings.GUI_ERROR_ENCAPSULATE_AS_STORED_PROCEDURE);
            }
        }

        public void EncapsulateCodeAsTableInlineFunction()
        {
            Telemetry.Instance.FeatureClick("Formatters", "Encapsulate as table inline function");            

            try
            {
                if (IsRefactorSqlPossible())
                {
                    var session = GetActiveSession();
                    // Same argument order and write-back rule as the scalar function variant.
                    var refactoringObject = AddinWrapper.EncapsulateCodeAsTableInlineFunction(session,
                        ActiveCode,
                        ActiveCode,
                        GetActiveQueryWindowEndLocation(),
                        GetSelectionEnd(),
                        GetSelectionStart(),
                        MainWindow);
                    if (ActiveCode != refactoringObject.RefactorResult)
                    {
                        ActiveCode = refactoringObject.ModifiedSourceString;
                        NewQueryWindow("New query", refactoringObject.RefactorResult, session);
                    }
                }
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
                MetroMessage.Warning(MainWindow, GuiStrings.GUI_ERROR_ENCAPSULATE_AS_SCALAR_INLINE_FUNCTIONALITY);
            }
        }

        public void EncapsulateCodeAsView()
        {
            Telemetry.Instance.FeatureClick("Formatters", "Encapsulate as view");            
            try
            {
                if (IsRefactorSqlPossible())
                {
                    var session = GetActiveSession();
                    // The view variant follows the same pattern: the editor text is passed twice
                    // and the result is written back only when it differs.
                    var refactoringObject = AddinWrapper.EncapsulateCodeAsView(session,
                        ActiveCode,
                        ActiveCode,
                        GetActiveQueryWindowEndLocation(),
                        GetSelectionEnd(),
                        GetSelectionStart(),
                        MainWindow);
                    if (ActiveCode != refactoringObject.RefactorResult)
                    {
                        ActiveCode = refactoringObject.ModifiedSourceString;
                        NewQueryWindow("New query", refactoringObject.RefactorResult, session);
                    }

                }
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
                MetroMessage.Warning(MainWindow, GuiStrings.GUI_ERROR_ENCAPSULATE_AS_VIEW);
            }
        }

        /// <summary>
        /// An empty name means the active profile. Telemetry tests for an exact empty string.
        /// Profile selection uses IsNullOrEmpty, so a null name also falls back to the active
        /// profile there.
        /// </summary>
        public void FormatSql(string formattingOptionsName)
        {
            try
            {
                Telemetry.Instance.FeatureClick("Formatters", "FormatSQL",
                    new Dictionary<string, string>{{ "Profile",
                        ApplicationOptions.Instance.Public.FormatColl.GetProfileNameForTelemetry(
                            formattingOptionsName == String.Empty ? 
                            ApplicationOptions.Instance.Public.ActiveProfile :
                            formattingOptionsName)}});            

                if (IsFormatSqlPossible())
                {
                    FormattingOptions behaviorOfFormatting;
                    if (string.IsNullOrEmpty(formattingOptionsName))
                    {
                        behaviorOfFormatting = ApplicationOptions.Instance.Public.FormatColl.GetProfileByName(
                            ApplicationOptions.Instance.Public.ActiveProfile);
                    }
                    else
                    {
                        behaviorOfFormatting = ApplicationOptions.Instance.Public.FormatColl.GetProfileByName(
                            formattingOptionsName);
                    }

                    // An unknown profile name gives null, and then the editor is left untouched
                    // with no message.
                    if (behaviorOfFormatting != null)
                    {
                        // The editor text is replaced with the formatted output. Only the X
                        // coordinate of the keyboard cursor is passed. The wrapper gets the host's
                        // tab size and go-to-position callbacks, plus a delegate that marks syntax
                        // errors in red.
                        ActiveCode =
                            AddinWrapper.FormatSql(behaviorOfFormatting, ActiveCode, MainWindow, SetTabSize,
                                GetKeyboardCursorPosition().X, GoToPositionInQuery, 
                                delegate(IList<SyntaxError> errors) { HighlightErrors(errors); });
                    }
                }
            }
            catch (UnsupportedSqlServerException ex)
            {
                MetroMessage.Warning(null, ex.ConstructProductMessage());
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
                MetroMessage.Warning(MainWindow, "Error formatting the code");
            }
        }

        public void FormatSqlObjects()
        {
            try
            {
                // Passes the whole FormatColl so the formatting can use the profiles.
                var node = GetActiveNode();
                var script = AddinWrapper.FormatSqlObjects(node, ApplicationOptions.Instance.Public.FormatColl, MainWindow);
                if (String.IsNullOrEmpty(script) == false)
                {
                    NewQueryWindow("Formatting objects in " + node.ObjectName, script, node.Session);
                }
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);

                // The choice of message depends only on the exception text. For example, a message
                // containing "Login failed" shows the permissions notice, and any other failure
                // shows the general error.
                if (ex.Message.Contains("Login failed"))
                {
                    MetroMessage.Warning(MainWindow, GuiStrings.FORMAT_SQL_OBJECTS_PERMISSIONS);
                }
                else
                {
                    MetroMessage.Warning(MainWindow, GuiStrings.GUI_ERROR_FORMATING_SQL_OBJECTS);
                }
            }
        }

        /// <summary>
        /// The wrapper works only with the owner window here; nothing from the editor is read.
        /// </summary>
        public void FormatSqlScripts()
        {
            try
            {
                AddinWrapper.FormatSqlScripts(MainWindow);
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
                MetroMessage.Warning(MainWindow, GuiStrings.GUI_ERROR_FORMAT_SQL_SCRIPTS);
            }
        }

        /// <summary>
        /// Help, ContactUs, ProductPage and SupportCenter share one pattern: failures are logged
        /// and the warning includes the exception message in a browser-error text.
        /// </summary>
        public void Help()
        {
            try
            {
                AddinWrapper.Help();
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
                MetroMessage.Warning(MainWindow, string.Format(GuiStrings.ERROR_OPENING_WEB_BROWSER, ex.Message));
            }
        }

        /// <summary>
        /// Needs the same connection check as the refactorings. The active code is replaced with
        /// the wrapper's output, which uses the public options' settings for this command.
        /// </summary>
        public void ObfuscateSql()
        {
            try
            {
                Telemetry.Instance.FeatureClick("Formatters", "Obfuscation");                

                if (IsRefactorSqlPossible())
                {
                    ActiveCode = AddinWrapper.ObfuscateSql(ActiveCode, ApplicationOptions.Instance.Public.ObfuscationOptions, MainWindow);
                }
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
                MetroMessage.Warning(MainWindow, "Error obfuscating the code");
            }
        }

        /// <summary>
        /// The host's shortcut callbacks are copied into the shared shortcut options on every call,
        /// before the dialog opens. This replaces whatever was stored there before. The result is
        /// true only for an OK close.
        /// </summary>
        public bool Options()
        {
            try
            {
                FormattingOptionsSecond.Instance.ShortcutOptions.IsShortcutAvilable = IsShortcutAvilable;                
                FormattingOptionsSecond.Instance.ShortcutOptions.SetShortcuts = SetShortcuts;
                

                return AddinWrapper.ShowOptions(ActiveCode) == System.Windows.Forms.DialogResult.OK;
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
                MetroMessage.Warning(MainWindow, "Error in Options form");
            }
            return false;
        }

        public void ProductPage()
        {
            try
            {
                AddinWrapper.ProductPage();
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
                MetroMessage.Warning(MainWindow, string.Format(GuiStrings.ERROR_OPENING_WEB_BROWSER, ex.Message));
            }
        }

        /// <summary>
        /// Telemetry for this command is sent outside the try block.
        /// </summary>
        public void QualifayObjectNames()
        {
            Telemetry.Instance.FeatureClick("Formatters", "Qualifay object names");
            
            try
            {
                if (IsRefactorSqlPossible())
                {
                    var session = GetActiveSession();
                    // The wrapper's return value overwrites the editor with no comparison.
                    // FormatSql then reformats it with the active profile.
                    var modified = AddinWrapper.QualifyObjectNames(session,
                        ActiveCode,
                        ActiveCode,
                        GetActiveQueryWindowEndLocation(),
                        GetSelectionEnd(),
                        GetSelectionStart(),                        
                        MainWindow);
                    ActiveCode = modified;
                    // FormatSql has its own try/catch, so its failures show its own warning and
                    // never reach the catches below. It also sends a second telemetry event.
                    FormatSql(ApplicationOptions.Instance.Public.ActiveProfile);
                }
            }            
            catch (UnsupportedSqlServerException ex)
            {
                MetroMessage.Warning(null, ex.ConstructProductMessage());
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
                MetroMessage.Warning(MainWindow, "Error qualifying object names");
            }
        }

        public void ReplaceOneToManyRelationship()
        {
            try
            {
                var node = GetActiveNode();
                var script = AddinWrapper.ReplaceOneToManyRelationship(node, MainWindow);
                if (String.IsNullOrEmpty(script) == false)
                {
                    NewQueryWindow("Replace one-to-many relationship of " + node.ObjectName, script, node.Session);
                }
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
                MetroMessage.Warning(MainWindow, GuiStrings.GUI_ERROR_REPLACE_ONE_TO_MANY);
            }
        }

        /// <summary>
        /// The third argument is passed as null here.
        /// </summary>
        public void SafeRename()
        {
            try
            {
                var node = GetActiveNode();
                var script = AddinWrapper.SafeRename(node, MainWindow, null);
                if (String.IsNullOrEmpty(script) == false)
                {
                    NewQueryWindow("Safe rename " + node.ObjectName, script, node.Session);
                }
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
                MetroMessage.Warning(MainWindow, GuiStrings.GUI_ERROR_SAFE_RENAME);
            }
        }

        /// <summary>
        /// Save and SendLogs have no try/catch, so their exceptions reach the caller.
        /// </summary>
        public void Save()
        {
            ApplicationOptions.Instance.Save();
        }

        public void SendLogs()
        {
            LogFilesCollector.PackLogFiles(MainWindow, null);
        }

        public void SplitTable()
        {
            try
            {
                var node = GetActiveNode();
                var script = AddinWrapper.SplitTable(node, MainWindow);
                if (String.IsNullOrEmpty(script) == false)
                {
                    NewQueryWindow("Split table " + node.ObjectName, script, node.Session);
                }
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
                MetroMessage.Warning(MainWindow, GuiStrings.GUI_ERROR_SPLIT_TABLE);
            }
        }

        public void SupportCenter()
        {
            try
            {
                AddinWrapper.SupportCenter();
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
                MetroMessage.Warning(MainWindow, string.Format(GuiStrings.ERROR_OPENING_WEB_BROWSER, ex.Message));
            }
        }


        /// <summary>
        /// Nothing in the editor text changes here. The wrapper returns positions as SyntaxError
        /// entries, which are then marked in green.
        /// </summary>
        public void UnusedVariablesAndParameters()
        {
            Telemetry.Instance.FeatureClick("Formatters", "Unused variables and parameters");            
            
            try
            {
                if (IsRefactorSqlPossible())
                {
                    var errors = AddinWrapper.UnusedVariables(GetActiveSession(),
                        ActiveCode,
                        ActiveCode,
                        GetActiveQueryWindowEndLocation(),
                        GetSelectionEnd(),
                        GetSelectionStart(),
                        MainWindow);
                    HighlightUnusedVariables(errors);
                }
            }
            catch (UnsupportedSqlServerException ex)
            {
                MetroMessage.Warning(null, ex.ConstructProductMessage());
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
                MetroMessage.Warning(MainWindow, "Error finding unused variables and parameters");
            }
        }

        public void WildcardExpansion()
        {
            Telemetry.Instance.FeatureClick("Formatters", "Wildcard expansion");            
            
            try
            {
                if (IsRefactorSqlPossible())
                {
                    var session = GetActiveSession();
                    // Follows the same write-then-reformat sequence as QualifayObjectNames: the
                    // result replaces the editor text and is formatted with the active profile.
                    var modified = AddinWrapper.WildcardExpansion(session,
                        ActiveCode,
                        ActiveCode,
                        GetActiveQueryWindowEndLocation(),
                        GetSelectionEnd(),
                        GetSelectionStart(),
                        MainWindow);
                    ActiveCode = modified;
                    FormatSql(ApplicationOptions.Instance.Public.ActiveProfile);
                }
            }
            catch (UnsupportedSqlServerException ex)
            {
                MetroMessage.Warning(null, ex.ConstructProductMessage());
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
                MetroMessage.Warning(MainWindow, "Error wildcard expansion");
            }
        }

        /// <summary>
        /// Failures are only logged; unlike the other commands, no warning is shown.
        /// </summary>
        public void ShowRenewalForm()
        {
            try
            {
                AddinWrapper.ShowRenewalForm(MainWindow);
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Red markers are used for syntax errors from formatting. Nothing happens when the host
        /// gave no marker callback.
        /// </summary>
        private void HighlightErrors(IList<SyntaxError> errors)
        {
            if (AddMarkers != null)
                AddMarkers(errors, KnownColor.Red);
        }

        /// <summary>
        /// Green markers are used for unused variables and parameters, kept apart from the red
        /// syntax errors.
        /// </summary>
        private void HighlightUnusedVariables(IList<SyntaxError> errors)
        {
            if (AddMarkers != null)
                AddMarkers(errors, KnownColor.Green);
        }

        /// <summary>
        /// Reads the editor twice through the host callback. A null result reports that no editor
        /// is open. Text that trims to empty, for example "  \n", reports an empty query. Each
        /// failing case shows an info message and returns false.
        /// </summary>
        private bool IsFormatSqlPossible()
        {
            if (ActiveCode == null)
            {
                MetroMessage.Info(MainWindow, GuiStrings.NO_OPEN_QUERY_EDITOR);
                return false;
            }

            if (String.IsNullOrEmpty(ActiveCode.Trim()))
            {
                MetroMessage.Info(MainWindow, GuiStrings.QUERY_EMPTY);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds a connection rule on top of the editor checks. For example, a session whose
        /// DatabaseName is empty fails, showing the invalid-connection message and returning false.
        /// A session with both names set passes.
        /// </summary>
        private bool IsRefactorSqlPossible()
        {
            if (IsFormatSqlPossible() == false)
                return false;

            var session = GetActiveSession();
            if (session == null ||
                String.IsNullOrEmpty(session.ServerName) ||
                String.IsNullOrEmpty(session.DatabaseName))
            {
                MetroMessage.Info(MainWindow, GuiStrings.INVALID_CONNECTION_FOR_SQL_FILE);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Logs any failure and shows a warning, matching CheckForUpdates.
        /// </summary>
        public void ManageUpdates()
        {
            try
            {
                AddinWrapper.ManageUpdates(MainWindow);
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
                MetroMessage.Warning(MainWindow, "Error managing updates");
            }
        }

        #endregion
    }
}
