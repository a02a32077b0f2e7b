/*
 * Connects SQL formatting and refactoring to the Visual Studio host through EnvDTE, as one lazily
 * created manager. Initialize stores the DTE2 application in a static field and must run before
 * any method that touches the editor, since they all read it. Initialize also resets the shared
 * format options, loads copy-as-code settings and moves older options files into the current
 * settings folder. Formatting and copy-as-code read either the editor selection or the whole
 * document and send it through AddinWrapper or CopySqlCode. Each object refactoring builds a
 * SqlNode with a session from the selected object, runs an AddinWrapper dialog and opens any
 * result in a new text file tied to that object's connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data.SqlClient;
using System.Reflection;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelsaRen.Refactor.Msvs.Properties;
using EnvDTE80;
using EnvDTE;
using Janus.Windows.GridEX;
using SelsaRen.Refactor;
using SelsaRen.Refactor.Managers;
using SelsaRen.Refactor.ResultInformation;
using SelsaRen.Common.Formatting.ClientCode;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Health.SchemaHealthCheck;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Refactor.Forms.Options;
using SelsaRen.Common.ExceptionReporter;
using SelsaRen.Common.ExceptionCommon;
using SelsaRen.Refactor.Msvs.MenuItems;

namespace SelsaRen.Refactor.Msvs
{
    public partial class RefactorManager
    {
        /// <summary>
        /// Win32 SendMessage import; SetTabWidth uses it to send an edit-control message straight
        /// to a window handle.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr h, int msg,
            int wParam, int[] lParam);
        /// <summary>
        /// Win32 edit-control message that sets tab stops; its lParam is an array of stops in
        /// dialog template units.
        /// </summary>
        private const int EM_SETTABSTOPS = 0x00CB;
        /// <summary>
        /// Name passed to Document.Object to get the TextDocument automation object of an editor
        /// document.
        /// </summary>
        private const string TEXT_DOCUMENT_OBJECT = "TextDocument";
        SelsaRen.Common.Formatting.ClientCode.LanguageSettingsCollection oldLanguages = new SelsaRen.Common.Formatting.ClientCode.LanguageSettingsCollection();

        /// <summary>
        /// Created on the first read of Instance; the constructor is private, so Instance is the
        /// only way to get one.
        /// </summary>
        private static RefactorManager instance = null;
        /// <summary>
        /// Static host reference set only by Initialize; every editor operation below reads it, so
        /// calls made before Initialize see null.
        /// </summary>
        private static DTE2 application = null;

        /// <summary>
        /// Filled by LoadFormattingSettings from ApplicationOptions; MigrateTo2013 copies it into
        /// the profile it imports.
        /// </summary>
        FormattingOptionsProfile2 oldProfile = new FormattingOptionsProfile2();
        /// <summary>
        /// Static, so every caller shares one options object; Initialize resets it to defaults and
        /// the options dialog is given it.
        /// </summary>
        static FormatOptionsProfile2 currentOptions =
            new FormatOptionsProfile2();
        /// <summary>
        /// Get new instance of RefactorManager
        /// </summary>
        private RefactorManager() { }
        /// <summary>
        /// Return existing instance of RefactorManager
        /// </summary>
        public static RefactorManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RefactorManager();
                } 

                // The product is set again on every access, not only when the instance is
                // created.
                ProductInfo.Instance.Initialize(SelsaRenProductId.Refactor, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);

                return instance;
            }
        }

        /// <summary>
        /// Reads and writes the static field, so a value set through the instance is also what the
        /// static ShowFormattingOptionsDialog2 hands to the dialog.
        /// </summary>
        public FormatOptionsProfile2 CurrentOptions
        {
            get { return RefactorManager.currentOptions; }
            set
            {
                RefactorManager.currentOptions = value;
            }

        }

        private static FormattingOptionsSecond formatting = null;

        /// <summary>
        /// Logged when the editor text used as the example in the options dialog can't be read.
        /// </summary>
        private const string ERROR_EXTRACTING_USER_SQL_CODE = "Error getting user example for Formatting options form";

        /// <summary>
        /// Moves the content of the old options file to the new one
        /// </summary>
        private void MigrateOptionsFiles()
        {
            // The target folder must exist before any CopyTo into it, or the copy throws.
            if (!Directory.Exists(Helper.SettingsFolderCurrent))
            {
                Directory.CreateDirectory(Helper.SettingsFolderCurrent);
            }
            // Migration runs only when no current options file exists, so an existing file is
            // never replaced.
            FileInfo currentOptionsFile = new FileInfo(Helper.OptionsFilePathCurrent);
            if (!currentOptionsFile.Exists)
            {
                // First choice is Options.xml from the older settings folder, copied without
                // overwrite.
                FileInfo old2012OptionsFile = new FileInfo(Path.Combine(Helper.SettingsFolderOld, "Options.xml"));
                if (old2012OptionsFile.Exists)
                {
                    old2012OptionsFile.CopyTo(Helper.OptionsFilePathCurrent, false);
                }
                else
                {
                    // Fallback source is an Options.xml beside the calling assembly's binary.
                    string binFolderPath = Path.GetDirectoryName(Assembly.GetCallingAssembly().Location);
                    try
                    {
                        FileInfo oldOptionsFile = new FileInfo(Path.Combine(binFolderPath, "Options.xml"));
                        if (oldOptionsFile.Exists)
                        {
                            // Copies when there is no current file or the old file was written
                            // later than the current one; overwrite is allowed here.
                            if (File.Exists(Helper.OptionsFilePathCurrent) == false || File.GetLastWriteTime(oldOptionsFile.FullName) > File.GetLastWriteTime(Helper.OptionsFilePathCurrent))
                            {
                                oldOptionsFile.CopyTo(Helper.OptionsFilePathCurrent, true);
                            }
                            // The old file is renamed to Options.xml.old so it isn't taken up
                            // again; FileInfo.MoveTo throws if that name exists, so then it is
                            // copied over the .old file instead.
                            if (!File.Exists(Path.Combine(binFolderPath, "Options.xml.old")))
                            {
                                oldOptionsFile.MoveTo(Path.Combine(binFolderPath, "Options.xml.old"));
                            }
                            else 
                            {
                                oldOptionsFile.CopyTo(Path.Combine(binFolderPath, "Options.xml.old"), true);
                            }
                        }
                        // Runs whether or not an Options.xml was found; it only acts if the
                        // current options file exists by now.
                        MigrateTo2013();

                    }
                    catch (Exception ex)
                    {
                        // Errors are logged and not rethrown, so Initialize goes on after a failed
                        // migration.
                        LogHelper.LogException("Error migrating Options.xml;", ex);
                    }
                }
            }

        }


        /// <summary>
        /// Migrates 2012 data to 2013 related datafiles
        /// </summary>
        void MigrateTo2013()
        {
            // Any exception in this method is caught with no logging, so a failed conversion
            // leaves whatever was saved up to that point.
            try
            {
                FileInfo optionsFile = new FileInfo(Helper.OptionsFilePathCurrent);
                if (optionsFile.Exists)
                {
                    // Loads ApplicationOptions and fills oldProfile, which the imported profile is
                    // then copied from.
                    LoadFormattingSettings();
                    FormatOptionsProfile2 importedSettings = new FormatOptionsProfile2();
                    FormatOptionsProfile2 defaultSettings = new FormatOptionsProfile2();
                    importedSettings.CopySettings(oldProfile);
                    importedSettings.Name = "Imported profile";
                    // The new profile list holds the default profile first, then the copy of the
                    // loaded settings named "Imported profile".
                    defaultSettings.LoadDefaultSettings();
                    FormattingOptionsProfileCollection profiles2013 = new FormattingOptionsProfileCollection();
                    profiles2013.Add(defaultSettings);
                    if (importedSettings != null) profiles2013.Add(importedSettings);
                    // Replaces the whole FormatColl and saves the options at once.
                    SelsaRen.Refactor.Options.ApplicationOptions.Instance.Public.FormatColl = profiles2013;
                    SelsaRen.Refactor.Options.ApplicationOptions.Instance.Save();

                    // Only when CopySqlCode reports the file was read by LoadOldSettingsFromFile
                    // are its settings written back to the same path with SaveSettingsToFile.
                    if (CopySqlCode.Instance.LoadOldSettingsFromFile(Helper.OptionsFilePathCurrent))
                    {
                        CopySqlCode.Instance.SaveSettingsToFile(Helper.OptionsFilePathCurrent);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows a wait cursor while ApplicationOptions loads; the finally block restores it even
        /// if Load throws, and the exception then goes to the caller.
        /// </summary>
        internal void LoadFormattingSettings()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                SelsaRen.Refactor.Options.ApplicationOptions.Instance.Load();
                oldProfile.CopySettings(SelsaRen.Refactor.Options.ApplicationOptions.Instance);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Order: store the host, reset the shared options to defaults, load copy-as-code settings
        /// from the current file (default languages if that fails), then migrate older files.
        /// </summary>
        public void Initialize(DTE2 app)
        {
            application = app;

            currentOptions.LoadDefaultSettings();
            
            if (!CopySqlCode.Instance.LoadSettingsFromFile(Helper.OptionsFilePathCurrent))
            {
                CopySqlCode.Instance.SetDefaultLanguages();
            }

            MigrateOptionsFiles();
        }

        /// <summary>
        /// Writes the copy-as-code settings to the current options file, restoring the cursor even
        /// when the save throws.
        /// </summary>
        internal void SaveSqlCodeAsSettings()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                CopySqlCode.Instance.SaveSettingsToFile(Helper.OptionsFilePathCurrent);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

        }

        /// <summary>
        /// Formats the active document's selection, or the whole document when nothing is selected,
        /// and writes the result back in place.
        /// </summary>
        public static void FormatSQL(FormatOptionsProfile2 format)
        {
            try
            {
                DTE2 currApp = null;

                try
                {
                    currApp = application;
                }
                catch
                {
                    currApp = null;
                }

                // With no active document a message is shown and the method returns before the
                // wait cursor is set.
                if (currApp.ActiveDocument == null)
                {
                    Messages.ShowMessage(GuiStrings.NO_OPEN_QUERY_EDITOR, string.Empty);
                    return;
                }
                Cursor.Current = Cursors.WaitCursor;

                Document doc = application.ActiveDocument;
                // Only writable documents are changed; read-only ones are left as they are.
                if (doc != null && !doc.ReadOnly == true)
                {
                    // Accepts names ending in "sql", such as "Query1.sql", or starting with
                    // "mssql::"; any other document is left alone.
                    if (doc.FullName.EndsWith("sql") || doc.FullName.StartsWith("mssql::"))
                    {
                        TextDocument textDoc = doc.Object("TextDocument") as TextDocument;

                        TextSelection selection = doc.Selection as TextSelection;
                        // The selection text is the default source; when the selection is empty
                        // the whole document is read from an edit point at its start up to
                        // EndPoint.
                        string sourceSQL = selection.Text;
                        string formattedSQL = string.Empty;
                        if (selection.IsEmpty)
                        {
                            try
                            {
                                sourceSQL = textDoc.CreateEditPoint(null).GetText(textDoc.EndPoint);
                            }
                            catch (Exception ex)
                            {
                                LogHelper.LogException(ex);
                            }
                        }
                        
                        try
                        {
                            // A null result falls back to the source text, so the write-back below
                            // puts the same text back unchanged.
                            formattedSQL = AddinWrapper.FormatSql(format, sourceSQL, Utils.GetOwnerForm()) ?? sourceSQL;
                        }
                        catch (Exception ex)
                        {
                            // On a formatting error the source text is kept and a warning is
                            // shown, so the editor content stays as it was.
                            formattedSQL = sourceSQL;
                            Messages.ShowWarning("SQL script can't be formatted. Please ensure that you have entered a valid SQL script.", "Error");
                            LogHelper.LogException("Formatter: Exception thrown during formatting;", ex);
                        }

                        try
                        {
                            // The editor's tab size is overwritten for all languages, not only
                            // SQL, as the SSMS add-in does (the languages no longer carry a
                            // custom tab size).
                            EnvDTE.Properties props = currApp.get_Properties("TextEditor", "AllLanguages");
                            EnvDTE.Property prop = props.Item("TabSize");
                            // The profile's tab width becomes the editor TabSize for every
                            // language; a failure here is only logged and formatting still
                            // completes.
                            prop.Value = format.GeneralSpaceCountInTab; 
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogException("Error on changing TabSize in SSMS from axRefactor.", ex);
                        }
                        
                        // With no selection the whole document, from start to EndPoint, is
                        // replaced while keeping markers; otherwise the selection is replaced and,
                        // by vsInsertFlagsContainNewText, grows to hold the new text.
                        if (selection.IsEmpty)
                        {
                            textDoc.CreateEditPoint(null).ReplaceText(textDoc.EndPoint, formattedSQL, (int)vsEPReplaceTextOptions.vsEPReplaceTextKeepMarkers); 
                        }
                        else
                        {
                            selection.Insert(formattedSQL, (int)vsInsertFlags.vsInsertFlagsContainNewText); 
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so callers never see a failed format.
                LogHelper.LogException("Formatter: Exception thrown during formatting;", ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Sets one tab stop on an edit control; a tab width of 4 characters gives 16 dialog units,
        /// since an average character is 4 units wide.
        /// </summary>
        public static void SetTabWidth(IntPtr h, int tabWidth)
        {
            int[] keyMap = new int[1] { 4 * tabWidth };

            SendMessage(h, EM_SETTABSTOPS, 1, keyMap);
        }



        #region Squiggle methods
        // This is used for finding unused variables and parameters.
        public void RefreshSquiggle()
        {
            // docKey and syntaxHigh are set by RefactorSQL for the unused variables before this call.
            syntaxHigh.HighlightUnusedVariablesAndParametersInQuery(docKey, RefactorWrapper.RefactorResultForFindUnused);
            

        }
        #endregion




        private static SyntaxHighlighterProvider syntaxHighlighterProvider;
        RefactorWrapper refForHigh;
        DocumentKey docKey;
        SyntaxHighlighterProvider syntaxHigh;


        EnvDTE80.TextDocumentKeyPressEvents m_textDocKeyEvents;
        EnvDTE.DocumentEvents m_documentEvents;

        private void m_textDocKeyEvents_AfterKeyPress(string Keypress, EnvDTE.TextSelection Selection, bool InStatementCompletion)
        {
        }

        private void m_documentEvents_DocumentClosing(EnvDTE.Document Document)
        {
        }

        #region Refactor UI methods
        /// <summary>
        /// Show about box with license info
        /// </summary>
        public static void ShowAbout(IWin32Window win)
        {
            // Sets the product info again, as the Instance getter does, before the about box is
            // shown; errors are logged and rethrown.
            try
            {
                ProductInfo.Instance.Initialize(SelsaRenProductId.Refactor, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);
                AddinWrapper.About(win);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in ShowAbout", ex);
                throw;
            }
        }

        /// <summary>
        /// Prepares the Format Options form with the current options and the user's SQL code
        /// </summary>
        /// <param name="formatting">object that represents How SQL code will Be Formatted </param>
        public static void ShowFormattingOptionsDialog2(FormattingOptionsSecond formatting)
        {
            // Gathers the user's SQL, either the selection or the whole document, to use as the
            // example text in the format options form.
            Cursor.Current = Cursors.WaitCursor;
            DTE2 currApp = application;
            Document doc = application.ActiveDocument;
            string txt = string.Empty;

            // With no active document or a read failure the example stays an empty string.
            if (doc != null)
            {
                try
                {
                    TextDocument textDoc = doc.Object("TextDocument") as TextDocument;
                    TextSelection selection = doc.Selection as TextSelection;
                    if (selection.IsEmpty)
                    {
                        txt = textDoc.CreateEditPoint(null).GetText(textDoc.EndPoint);
                    }
                    else
                    {
                        txt = selection.Text;
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.LogException(ERROR_EXTRACTING_USER_SQL_CODE, ex);
                }
            }

            // The options and the example text are set before Init is called.
            formatting.FormattingOptions = RefactorManager.currentOptions;
            formatting.SetUserExampleSource(txt);
            formatting.Init();

            Cursor.Current = Cursors.Default;
        }

       
        #endregion

        /// <summary>
        /// A non-null menu replaces the cached one; a null menu means the cached one is refreshed,
        /// and if nothing is cached the call does nothing.
        /// </summary>
        internal void UpdateCopySqlCodeMenu(CopyCodeAsMenu menu, Dictionary<string, AddInMenuItemBase> menus, Microsoft.VisualStudio.CommandBars.CommandBar pluginCmdBar)
        {
            if (menu != null)
                copyCodeAsMenu = menu;

            if (copyCodeAsMenu == null)
                return;
            
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                copyCodeAsMenu.UpdateChildrenCommands(menus, pluginCmdBar);
                
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Same caching rule as the copy-as menu; the profile collection, prog id and shortcut data
        /// are passed on so the menu can rebuild its child commands.
        /// </summary>
        internal void UpdateFormatSQLMenu(FormatSqlMenu2 menu, Dictionary<string, AddInMenuItemBase> menus, string progId, FormattingOptionsProfileCollection profileCollection, bool isShortcut, string shortcutText, Microsoft.VisualStudio.CommandBars.CommandBar pluginCmdBar)
        {
            if (menu != null)
                formatSQLMenu = menu;

            if (formatSQLMenu == null)
                return;
            
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                formatSQLMenu.UpdateChildrenCommands(menus, progId, profileCollection, isShortcut, shortcutText, pluginCmdBar);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Same caching rule as the other menu updates; the wait cursor is restored even when the
        /// rebuild throws.
        /// </summary>
        internal void UpdateEncapsulateAsMenu(EncapsulateAsMenu menu, Dictionary<string, AddInMenuItemBase> menus, Microsoft.VisualStudio.CommandBars.CommandBar pluginCmdBar)
        {
            if (menu != null)
                encapsulateAsMenu = menu;

            if (encapsulateAsMenu == null)
                return;


            try
            {
                Cursor.Current = Cursors.WaitCursor;
                encapsulateAsMenu.UpdateChildrenCommands(menus, pluginCmdBar);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

        }

        /// <summary>
        /// Menus cached by the Update...Menu methods, so later calls can pass null to refresh the
        /// existing menu.
        /// </summary>
        FormatSqlMenu2 formatSQLMenu;
        CopyCodeAsMenu copyCodeAsMenu;
        EncapsulateAsMenu encapsulateAsMenu;

        /// <summary>
        /// Converts the selection, or the whole document if nothing is selected, with the given
        /// language settings and puts the result on the clipboard.
        /// </summary>
        internal void CopySqlCodeAs(SelsaRen.Common.Formatting.ClientCode.LanguageSettings lang)
        {
            LogHelper.LogInformation("Copy-SQL-Code-As Begin");
            try
            {
                DTE2 currApp = null;

                currApp = application;
                if (currApp == null)
                {
                    LogHelper.LogWarning("Error in CopySqlCodeAs");
                }

                // Here only names ending in "sql" are accepted; unlike FormatSQL, "mssql::" names
                // without that ending are refused.
                if (currApp.ActiveDocument == null || !currApp.ActiveDocument.Name.EndsWith("sql"))
                {
                    Messages.ShowMessage(GuiStrings.NO_OPEN_QUERY_EDITOR, string.Empty);
                    return;
                }
                Cursor.Current = Cursors.WaitCursor;

                Document doc = application.ActiveDocument;
                if (doc != null)
                {
                    TextSelection selection = doc.Selection as TextSelection;
                    string sourceSQL = selection.Text;
                    if (selection.IsEmpty)
                    {
                        try
                        {
                            TextDocument textDoc = doc.Object("TextDocument") as TextDocument;                            
                            sourceSQL = textDoc.CreateEditPoint(null).GetText(textDoc.EndPoint);
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogException(ex);
                        }

                    }
                    // Clipboard.SetText throws on a null or empty string; such an error is logged
                    // and rethrown below.
                    Clipboard.SetText(CopySqlCode.CopySql(sourceSQL, lang));
                    
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("RefactorManager.cs, Exception in CopySqlCodeAs().", ex);
                throw;
            }
            finally
            {
                LogHelper.LogInformation("Copy-SQL-Code-As End");
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Each refactoring below follows one pattern: check the connection of the selected object,
        /// run the AddinWrapper dialog and open any non-empty script in a new file.
        /// </summary>
        internal void SplitTable(MSVSObjectInformation obj)
        {
            LogHelper.LogInformation("Refactor SplitTable is called.");
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                if (Utils.CheckConnectionForSelectedNode(false, obj))
                {
                    // The node has no parent, takes its type from ObjectClass and gets a session
                    // built from the object's server, database and credentials.
                    string refactorResult = AddinWrapper.SplitTable(new SelsaRen.Common.Formatting.Helpers.SqlNode(obj.ObjectName, obj.ObjectSchema, null, null, obj.ObjectClass.ToString(), null, new SelsaRen.Common.Formatting.Helpers.Session(obj.Server, obj.Database, obj.Username, obj.Password)), Utils.GetOwnerForm());
                    if (!string.IsNullOrEmpty(refactorResult))
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        OpenNewFile(obj, refactorResult);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error during Split Table Refactor;", ex);
                throw;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

        }

        /// <summary>
        /// Unlike the other refactorings, the node here carries the parent name and schema and uses
        /// the caller's objType instead of ObjectClass.
        /// </summary>
        internal void SmartRename(MSVSObjectInformation obj, string objType)
        {
            LogHelper.LogInformation("Refactor SmartRename is called.");
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                if (Utils.CheckConnectionForSelectedNode(false, obj))
                {
                    // An empty or null result means no script was produced, so no file is opened.
                    string refactorResult = AddinWrapper.SafeRename(new SelsaRen.Common.Formatting.Helpers.SqlNode(obj.ObjectName, obj.ObjectSchema, obj.ParentName, obj.ParentSchema, objType, null, new SelsaRen.Common.Formatting.Helpers.Session(obj.Server, obj.Database, obj.Username, obj.Password)), Utils.GetOwnerForm());
                    if (!string.IsNullOrEmpty(refactorResult))
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        OpenNewFile(obj, refactorResult);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error during Smart Rename Refactor;", ex);
                throw;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }


        /// <summary>
        /// Same flow as SplitTable with ReplaceOneToManyRelationship; this one logs nothing at the
        /// start.
        /// </summary>
        internal void ReplaceOneToManyLinks(MSVSObjectInformation obj)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                if (Utils.CheckConnectionForSelectedNode(false, obj))
                {
                    string refactorResult = AddinWrapper.ReplaceOneToManyRelationship(new SelsaRen.Common.Formatting.Helpers.SqlNode(obj.ObjectName, obj.ObjectSchema, null, null, obj.ObjectClass.ToString(), null, new SelsaRen.Common.Formatting.Helpers.Session(obj.Server, obj.Database, obj.Username, obj.Password)), Utils.GetOwnerForm());
                    if (!string.IsNullOrEmpty(refactorResult))
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        OpenNewFile(obj, refactorResult);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error during CopyOneToManyLinks refactoring;", ex);
                throw;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Runs the AddinWrapper ChangeParameters dialog for the selected object.
        /// </summary>
        internal void RemoveParameter(MSVSObjectInformation obj, string parameterName)
        {
            LogHelper.LogInformation("Refactor RemoveParameter is called.");
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                if (Utils.CheckConnectionForSelectedNode(false, obj))
                {
                    string refactorResult = AddinWrapper.ChangeParameters(new SelsaRen.Common.Formatting.Helpers.SqlNode(obj.ObjectName, obj.ObjectSchema, null, null, obj.ObjectClass.ToString(), null, new SelsaRen.Common.Formatting.Helpers.Session(obj.Server, obj.Database, obj.Username, obj.Password)), Utils.GetOwnerForm());
                    if (!string.IsNullOrEmpty(refactorResult))
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        OpenNewFile(obj, refactorResult);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error during Remove Parameter Refactor;", ex);
                throw;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Same flow as SplitTable with the surrogate key dialog; errors are logged and rethrown to
        /// the caller.
        /// </summary>
        internal void AddSurrogateKey(MSVSObjectInformation obj)
        {
            LogHelper.LogInformation("Refactor AddSurrogateKey is called.");
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                if (Utils.CheckConnectionForSelectedNode(false, obj))
                {
                    string refactorResult = AddinWrapper.AddSurrogateKey(new SelsaRen.Common.Formatting.Helpers.SqlNode(obj.ObjectName, obj.ObjectSchema, null, null, obj.ObjectClass.ToString(), null, new SelsaRen.Common.Formatting.Helpers.Session(obj.Server, obj.Database, obj.Username, obj.Password)), Utils.GetOwnerForm());
                    if (!string.IsNullOrEmpty(refactorResult))
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        OpenNewFile(obj, refactorResult);
                    }
                }

            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error during Add Surrogate Key Refactor;", ex);
                throw;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Creates a new text file in the editor with the given caption and fills it with the
        /// content.
        /// </summary>
        private void OpenNewFile(string caption, string content)
        {
            EnvDTE.Document newDocument =
                application.ItemOperations.NewFile("General\\Text File", caption,
                "{FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF}").Document;

            TextSelection selection = newDocument.Selection as TextSelection;

            if (selection != null)
            {
                // Any text the new file starts with is cleared first, so the file holds only the
                // content, with the cursor left at its end.
                selection.SelectAll();
                selection.Text = "";

                selection.Insert(content, (int)vsInsertFlags.vsInsertFlagsCollapseToEnd);
            }
        }

        /// <summary>
        /// The new file's document key is mapped to the connection so later commands on that file
        /// use the same server and database.
        /// </summary>
        private void OpenNewFile(string caption, string content, ConnectionSettings connection)
        {
            OpenNewFile(caption, content);

            // Relies on the file just created being the active document.
            EnvDTE.Document newDocument = application.ActiveDocument;

            if (newDocument != null && connection != null)
            {
                DocumentKey docKey = new DocumentKey(newDocument);

                MsvsCommandTarget.ConnectionDict.Add(docKey, connection);
            }
        }

        private void OpenNewFile(MSVSObjectInformation obj, string content)
        {
            // For server "SRV", database "Sales" and a QualifiedName of "dbo.Orders", the caption
            // is "SRV.Sales.dbo.Orders.sql".
            string caption = string.Format("{0}.{1}.{2}.sql", obj.Server, obj.Database, obj.QualifiedName);
            ConnectionSettings connection = new ConnectionSettings(obj.Server, obj.Database, obj.Username, obj.Password);
            OpenNewFile(caption, content, connection);
        }

        /// <summary>
        /// Each call builds a new Shortcuts object and returns its answer for the command string
        /// and the host application.
        /// </summary>
        internal string InvokeOptions(string comm)
        {
            Shortcuts shortc = new Shortcuts();
            return shortc.CheckCommands(comm, application);
        }
    }
}
