/*
 * Exposes the add-in's user commands to the host. Most commands follow one pattern: check
 * preconditions, gather editor state through the stored delegates, and pass it to a static
 * AddinWrapper operation with MainWindow as the dialog owner. The result then replaces the active
 * code, or it opens in a new query window; an empty result does nothing. Every command except Save
 * and SendLogs catches its exceptions, logs them through AddinLogger and shows a warning, so
 * failures do not reach the host. Commands that only rewrite text require IsFormatSqlPossible, and
 * commands that need the database also require IsRefactorSqlPossible.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Common.Formatting;
using SelsaRen.Common.Formatting.ClientCode;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Refactor.Forms.Options;
using SelsaRen.Refactor.Options;
using SelsaRen.Refactor.Properties;

namespace SelsaRen.Refactor
{
    public partial class AddinIntegrator
    {
        #region METHODS
        public void About()
        {
            try
            {
                AddinWrapper.About(MainWindow);
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                AddinMessage.Instance.Warning(MainWindow,"Error opening About form", MessageBoxButtons.OK);
            }
        }


        /// <summary>
        /// Works on the node selected in the object tree rather than on the editor text, and checks
        /// no preconditions first.
        /// </summary>
        public void AddSurrogateKey()
        {
            try
            {
                SqlNode node = GetActiveNode();
                string res = AddinWrapper.AddSurrogateKey(node, MainWindow);

                // A null or empty script from the wrapper opens no window.
                if (!string.IsNullOrEmpty(res))
                {
                    // The new window uses the node's own session, not the editor's active session,
                    // and its title includes the node's object name.
                    NewQueryWindow("Add surrogate key to " + node.ObjectName, res, node.Session);
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                AddinMessage.Instance.Warning(MainWindow,"Error occured in Add surrogate key functionality", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Same flow as AddSurrogateKey: a non-empty script from the wrapper opens in a new window
        /// on the node's session.
        /// </summary>
        public void ChangeParameters()
        {
            try
            {
                SqlNode node = GetActiveNode();
                string res = AddinWrapper.ChangeParameters(node,MainWindow);

                if (!string.IsNullOrEmpty(res))
                {
                    NewQueryWindow("Change parameters of " + node.ObjectName, res, node.Session);
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                AddinMessage.Instance.Warning(MainWindow,"Error occured in Change parameters functionality", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// isStartup is passed straight through; errors are still shown as a warning even when the
        /// check runs at startup.
        /// </summary>
        public void CheckForUpdates(bool isStartup)
        {
            try
            {
                AddinWrapper.CheckForUpdates(MainWindow, isStartup);
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                AddinMessage.Instance.Warning(MainWindow,"Error checking for updates", MessageBoxButtons.OK);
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
                AddinLogger.Instance.Exception(ex);
                AddinMessage.Instance.Warning(MainWindow, GuiStrings.ERROR_OPENING_WEB_BROWSER, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Returns true only after the converted text is on the clipboard. It returns false when no
        /// editor is open, the query is blank, or an exception occurs.
        /// </summary>
        public bool CopyCodeAs(string languageName)
        {
            try
            {
                if (IsFormatSqlPossible())
                {
                    LanguageSettings language = ApplicationOptions.Instance.Public.LanguageColl.FindLanguage(languageName);
                    Clipboard.SetText(AddinWrapper.CopySqlCodeAs(ActiveCode, language));
                    return true;
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                AddinMessage.Instance.Warning(MainWindow,"Error occured in Copy code as relationship functionality", MessageBoxButtons.OK);
            }

            return false;
        }

        /// <summary>
        /// Returns true only when the language dialog closes with DialogResult.OK; it returns false
        /// on any other result or on an exception.
        /// </summary>
        public bool CustomizeLanguages()
        {
            try
            {
                return AddinWrapper.ShowLanguageOptions() == DialogResult.OK;
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                AddinMessage.Instance.Warning(MainWindow, "Error in Customize languages form", MessageBoxButtons.OK);
            }
            return false;
        }

        /// <summary>
        /// Passes ActiveCode as both text arguments, then three points in this order: the end of
        /// the query window, the end of the selection, and the start of the selection.
        /// </summary>
        public void EncapsulateCodeAsScalarInlineFunction()
        {
            try
            {
                if (IsRefactorSqlPossible())
                {
                    Session session = GetActiveSession();
                    AddinWrapper manager = AddinWrapper.EncapsulateCodeAsScalarInlineFunction(session, ActiveCode, ActiveCode, GetActiveQueryWindowEndLocation(), GetSelectionEnd(), GetSelectionStart(), MainWindow);
                    // ActiveCode is fetched again here. When it differs from RefactorResult, the
                    // editor receives ModifiedSourceString and the generated script opens in a new
                    // window on the same session. When they are equal, neither happens.
                    if (ActiveCode != manager.RefactorResult)
                    {
                        ActiveCode = manager.ModifiedSourceString;
                        NewQueryWindow("New query", manager.RefactorResult, session);
                    }
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                AddinMessage.Instance.Warning(MainWindow,"Error occured in Encapsulate code as scalar inline function functionality", MessageBoxButtons.OK);
            }
        }

        public void EncapsulateCodeAsStoredProcedure()
        {
            try
            {
                if (IsRefactorSqlPossible())
                {
                    Session session = GetActiveSession();
                    // Unlike the other encapsulate commands, passes the whole document (AllCode)
                    // as the first text argument and the active code as the second.
                    AddinWrapper manager = AddinWrapper.EncapsulateCodeAsStoredProcedure(session, AllCode, ActiveCode, GetActiveQueryWindowEndLocation(), GetSelectionEnd(), GetSelectionStart(), MainWindow);
                    if (ActiveCode != manager.RefactorResult)
                    {
                        ActiveCode = manager.ModifiedSourceString;
                        NewQueryWindow("New query", manager.RefactorResult, session);
                    }
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                AddinMessage.Instance.Warning(MainWindow,"Error occured in Encapsulate code as stored procedure functionality", MessageBoxButtons.OK);
            }
        }

        public void EncapsulateCodeAsTableInlineFunction()
        {
            try
            {
                if (IsRefactorSqlPossible())
                {
                    Session session = GetActiveSession();
                    // Same argument order and result handling as the scalar function command.
                    AddinWrapper manager = AddinWrapper.EncapsulateCodeAsTableInlineFunction(session, ActiveCode, ActiveCode, GetActiveQueryWindowEndLocation(), GetSelectionEnd(), GetSelectionStart(), MainWindow);
                    if (ActiveCode != manager.RefactorResult)
                    {
                        ActiveCode = manager.ModifiedSourceString;
                        NewQueryWindow("New query", manager.RefactorResult, session);
                    }
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                AddinMessage.Instance.Warning(MainWindow,"Error occured in Encapsulate code as table inline function functionality", MessageBoxButtons.OK);
            }
        }

        public void EncapsulateCodeAsView()
        {
            try
            {
                if (IsRefactorSqlPossible())
                {
                    Session session = GetActiveSession();
                    // Same argument order and result handling as the scalar function command.
                    AddinWrapper manager = AddinWrapper.EncapsulateCodeAsView(session, ActiveCode, ActiveCode, GetActiveQueryWindowEndLocation(), GetSelectionEnd(), GetSelectionStart(), MainWindow);
                    if (ActiveCode != manager.RefactorResult)
                    {
                        ActiveCode = manager.ModifiedSourceString;
                        NewQueryWindow("New query", manager.RefactorResult, session);
                    }
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                AddinMessage.Instance.Warning(MainWindow,"Error occured in Encapsulate code as view functionality", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// A null or empty profile name means the profile named by ActiveProfile is used.
        /// </summary>
        public void FormatSql(string formattingOptionsName)
        {
            try
            {
                if (IsFormatSqlPossible())
                {
                    var options =
                        string.IsNullOrEmpty(formattingOptionsName) ? ApplicationOptions.Instance.Public.FormatColl.GetProfileByName(ApplicationOptions.Instance.Public.ActiveProfile) : ApplicationOptions.Instance.Public.FormatColl.GetProfileByName(formattingOptionsName);

                    // A name that matches no profile gives null, and the code is then left
                    // unchanged with no message.
                    if (options != null)
                    {
                        // The wrapper receives the caret column (the X of the keyboard position)
                        // together with SetTabSize, GoToPositionInQuery and HighlightErrors as
                        // callbacks. Syntax errors come back as red markers, and the wrapper's
                        // return value replaces the editor text.
                        ActiveCode = AddinWrapper.FormatSql(options, ActiveCode, MainWindow, SetTabSize, GetKeyboardCursorPosition().X, GoToPositionInQuery, HighlightErrors);
                    }
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                AddinMessage.Instance.Warning(MainWindow,"Error formatting the code", MessageBoxButtons.OK);
            }
        }

        public void FormatSqlObjects()
        {
            try
            {
                SqlNode node = GetActiveNode();
                // Passes the whole profile collection, not a single profile.
                string res = AddinWrapper.FormatSqlObjects(node, ApplicationOptions.Instance.Public.FormatColl, MainWindow);

                if (!string.IsNullOrEmpty(res))
                {
                    NewQueryWindow("Formatting objects in " + node.ObjectName, res, node.Session);
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                // The choice rests on the exception text. Contains is case-sensitive, so only a
                // message containing exactly "Login failed" gets the permissions warning.
                if (ex.Message.Contains("Login failed"))
                {
                    AddinMessage.Instance.Warning(MainWindow, GuiStrings.FORMAT_SQL_OBJECTS_PERMISSIONS, MessageBoxButtons.OK);
                }
                else
                {
                    AddinMessage.Instance.Warning(MainWindow, "Error occured in Formatting SQL objects functionality", MessageBoxButtons.OK);
                }
            }
        }

        public void FormatSqlScripts()
        {
            try
            {
                AddinWrapper.FormatSqlScripts(MainWindow);
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                AddinMessage.Instance.Warning(MainWindow,"Error occured in Format SQL scripts functionality", MessageBoxButtons.OK);
            }
        }

        public void Help()
        {
            try
            {
                AddinWrapper.Help();
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                AddinMessage.Instance.Warning(MainWindow, GuiStrings.ERROR_OPENING_WEB_BROWSER, MessageBoxButtons.OK);
            }
        }

        public void ObfuscateSql()
        {
            try
            {
                // Needs a valid server and database connection like the other refactorings, and
                // then replaces the entire active code with the wrapper's output.
                if (IsRefactorSqlPossible())
                {
                    ActiveCode = AddinWrapper.ObfuscateSql(ActiveCode, ApplicationOptions.Instance.Public.ObfuscationOptions, MainWindow);
                }
            }
            catch (Exception ex)
            {             
                AddinLogger.Instance.Exception(ex);
                AddinMessage.Instance.Warning(MainWindow,"Error obfuscating the code", MessageBoxButtons.OK);
            }
        }

        public bool Options()
        {
            try
            {
                // The options form is a shared instance, so each call reattaches the host's
                // shortcut callbacks before the form is shown.
                OptionsForm.Instance.ShortcutOptions.IsShortcutAvilable = this.IsShortcutAvilable;
                OptionsForm.Instance.ShortcutOptions.SetShortcuts = this.SetShortcuts;
                // True only when the options dialog closes with DialogResult.OK.
                return AddinWrapper.ShowOptions(ActiveCode) == DialogResult.OK;
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                AddinMessage.Instance.Warning(MainWindow,"Error in Options form", MessageBoxButtons.OK);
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
                AddinLogger.Instance.Exception(ex);
                AddinMessage.Instance.Warning(MainWindow, GuiStrings.ERROR_OPENING_WEB_BROWSER, MessageBoxButtons.OK);
            }
        }

        public void QualifayObjectNames()
        {
            try
            {
                if (IsRefactorSqlPossible())
                {
                    Session session = GetActiveSession();
                    // Replaces the editor text with the qualified code before reformatting.
                    ActiveCode = AddinWrapper.QualifyObjectNames(session, ActiveCode, ActiveCode, GetActiveQueryWindowEndLocation(), GetSelectionEnd(), GetSelectionStart(), MainWindow);

                    // FormatSql checks the editor again and catches its own errors. A blank result
                    // shows the empty-query message, and a formatting failure shows its own
                    // warning instead of this command's.
                    FormatSql(ApplicationOptions.Instance.Public.ActiveProfile);
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                AddinMessage.Instance.Warning(MainWindow,"Error qualifying object names", MessageBoxButtons.OK);
            }
        }

        public void ReplaceOneToManyRelationship()
        {
            try
            {
                SqlNode node = GetActiveNode();
                string res = AddinWrapper.ReplaceOneToManyRelationship(node, MainWindow);
                if (!string.IsNullOrEmpty(res))
                {
                    NewQueryWindow("Replace one-to-many relationship of " + node.ObjectName, res, node.Session);
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                AddinMessage.Instance.Warning(MainWindow,"Error occured in Replace one-to-many relationship functionality", MessageBoxButtons.OK);
            }
        }

        public void SafeRename()
        {
            try
            {
                SqlNode node = GetActiveNode();
                string res = AddinWrapper.SafeRename(node, MainWindow);

                if (!string.IsNullOrEmpty(res))
                {
                    NewQueryWindow("Safe rename " + node.ObjectName, res, node.Session);
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                AddinMessage.Instance.Warning(MainWindow,"Error occured in Safe rename functionality", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Has no try block, so any exception from saving reaches the caller.
        /// </summary>
        public void Save()
        {
            ApplicationOptions.Instance.Save();
        }

        public void SendLogs()
        {
            // Also has no try block; the second argument is passed as null.
            SelsaRen.Common.UI.Forms.SendLogsForm.ShowSendLogsForm(MainWindow, null, AddinInfo.Instance);
        }


        public void SplitTable()
        {
            try
            {

                SqlNode node = GetActiveNode();
                string res = AddinWrapper.SplitTable(node, MainWindow);

                if (!string.IsNullOrEmpty(res))
                {
                    NewQueryWindow("Split table " + node.ObjectName, res, node.Session);
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                AddinMessage.Instance.Warning(MainWindow,"Error occured in Split table functionality", MessageBoxButtons.OK);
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
                AddinLogger.Instance.Exception(ex);
                AddinMessage.Instance.Warning(MainWindow, GuiStrings.ERROR_OPENING_WEB_BROWSER, MessageBoxButtons.OK);
            }
        }

        public void UnusedVariablesAndParameters()
        {
            try
            {
                if (IsRefactorSqlPossible())
                {
                    Session session = GetActiveSession();

                    // Reads the code without changing it; the findings come back as a list of
                    // SyntaxError.
                    IList<SyntaxError> unusedVariables = AddinWrapper.UnusedVariables(session, ActiveCode, ActiveCode, GetActiveQueryWindowEndLocation(), GetSelectionEnd(), GetSelectionStart(), MainWindow);
                    // Shows the findings as green markers; nothing happens if the host gave no
                    // marker callback.
                    HighlightUnusedVariables(unusedVariables);
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                AddinMessage.Instance.Warning(MainWindow,"Error finding unused variables and parameters", MessageBoxButtons.OK);
            }
        }

        public void WildcardExpansion()
        {
            try
            {
                if (IsRefactorSqlPossible())
                {
                    Session session = GetActiveSession();
                    // Same flow as QualifayObjectNames: replace the text, then reformat with the
                    // active profile.
                    ActiveCode = AddinWrapper.WildcardExpansion(session, ActiveCode, ActiveCode, GetActiveQueryWindowEndLocation(), GetSelectionEnd(), GetSelectionStart(), MainWindow);

                    FormatSql(ApplicationOptions.Instance.Public.ActiveProfile);
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                AddinMessage.Instance.Warning(MainWindow,"Error wildcard expansion", MessageBoxButtons.OK);
            }
        }

        #region private methods

        /// <summary>
        /// Does nothing when the host supplied no marker callback; red markers are used for
        /// formatting errors.
        /// </summary>
        private void HighlightErrors(IList<SyntaxError> errors)
        {
            if (AddMarkers != null)
            {
                AddMarkers(errors, System.Drawing.KnownColor.Red);
            }
        }

        private void HighlightUnusedVariables(IList<SyntaxError> errors)
        {
            if (AddMarkers != null)
            {
                AddMarkers(errors, System.Drawing.KnownColor.Green);
            }
        }

        /// <summary>
        /// Checks two cases in order. A null ActiveCode means no query editor is open, and text
        /// that is empty after Trim (for example "  \n") means an empty query. Each case shows its
        /// own info message and returns false.
        /// </summary>
        private bool IsFormatSqlPossible()
        {
            if (ActiveCode == null)
            {
                AddinMessage.Instance.Info(MainWindow, GuiStrings.NO_OPEN_QUERY_EDITOR);
                return false;
            }
            if (string.IsNullOrEmpty(ActiveCode.Trim()))
            {
                AddinMessage.Instance.Info(MainWindow, GuiStrings.QUERY_EMPTY);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs the text checks first. The active session must then exist and have a non-empty
        /// server name and database name; otherwise the invalid-connection message is shown.
        /// Callers fetch the session again afterwards, which is a separate host call.
        /// </summary>
        private bool IsRefactorSqlPossible()
        {
            if (!IsFormatSqlPossible())
            {
                return false;
            }
            Session session = GetActiveSession();
            if (session == null || string.IsNullOrEmpty(session.ServerName) || string.IsNullOrEmpty(session.DatabaseName))
            {
                AddinMessage.Instance.Info(MainWindow, GuiStrings.INVALID_CONNECTION_FOR_SQL_FILE);
                return false;
            }
            return true;
        }
        #endregion private methods


        #endregion METHODS
    }
}
