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
using SelsaRen.Common.ExceptionReporter;
using SelsaRen.Common.ExceptionCommon;
using SelsaRen.Refactor.Msvs.MenuItems;

namespace SelsaRen.Refactor.Msvs
{
    public class RefactorManager
    {
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr h, int msg,
            int wParam, int[] lParam);
        private const int EM_SETTABSTOPS = 0x00CB;
        private const string TEXT_DOCUMENT_OBJECT = "TextDocument";
        SelsaRen.Common.Formatting.ClientCode.LanguageSettingsCollection oldLanguages = new SelsaRen.Common.Formatting.ClientCode.LanguageSettingsCollection();

        private static RefactorManager instance = null;
        private static DTE2 application = null;

        FormattingOptionsProfile2 oldProfile = new FormattingOptionsProfile2();
        static SelsaRen.Refactor.Profile.FormatOptionsProfile2 currentOptions =
            new SelsaRen.Refactor.Profile.FormatOptionsProfile2();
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
                // The instance is created lazily with no lock, so this getter is meant to be
                // called from the UI thread only.
                if (instance == null)
                {
                    instance = new RefactorManager();
                } 

                // The product assembly is set again on every access, not only when the instance is
                // created.
                ProductInfo.SetApplicationAssembly(System.Reflection.Assembly.GetExecutingAssembly());

                return instance;
            }
        }

        public SelsaRen.Refactor.Profile.FormatOptionsProfile2 CurrentOptions
        {
            get { return RefactorManager.currentOptions; }
            set
            {
                RefactorManager.currentOptions = value;
            }

        }

        private static FormattingOptionsSecond formatting = null;

        private const string ERROR_EXTRACTING_USER_SQL_CODE = "Error getting user example for Formatting options form";

        /// <summary>
        /// Moves the content of the old options file to the new one
        /// </summary>
        private void MigrateOptionsFiles()
        {
            // The settings folder must exist before any CopyTo into OptionsFilePathCurrent below,
            // or the copy throws.
            if (!Directory.Exists(Helper.SettingsFolderCurrent))
            {
                Directory.CreateDirectory(Helper.SettingsFolderCurrent);
            }
            FileInfo currentOptionsFile = new FileInfo(Helper.OptionsFilePathCurrent);
            if (!currentOptionsFile.Exists)
            {
                FileInfo old2012OptionsFile = new FileInfo(Helper.OptionsFile2010Path);
                // A file from the earlier settings location is copied as is, without overwriting,
                // and no further migration runs in that case.
                if (old2012OptionsFile.Exists)
                {
                    old2012OptionsFile.CopyTo(Helper.OptionsFilePathCurrent, false);
                }
                else
                {
                    // GetCallingAssembly names the assembly that called this method, which here is
                    // this add-in's own assembly because the call comes from Initialize.
                    string binFolderPath = Path.GetDirectoryName(Assembly.GetCallingAssembly().Location);
                    try
                    {
                        FileInfo oldOptionsFile = new FileInfo(Path.Combine(binFolderPath, "Options.xml"));
                        if (oldOptionsFile.Exists)
                        {
                            // The bin-folder file is copied only when no current file exists or
                            // the old one is newer, so newer user settings are not overwritten.
                            if (File.Exists(Helper.OptionsFilePathCurrent) == false || File.GetLastWriteTime(oldOptionsFile.FullName) > File.GetLastWriteTime(Helper.OptionsFilePathCurrent))
                            {
                                oldOptionsFile.CopyTo(Helper.OptionsFilePathCurrent, true);
                            }
                            // The old file is renamed to .old so the migration does not run again
                            // from it; if a .old file already exists it is overwritten with a copy
                            // instead.
                            if (!File.Exists(Path.Combine(binFolderPath, "Options.xml.old")))
                            {
                                oldOptionsFile.MoveTo(Path.Combine(binFolderPath, "Options.xml.old"));
                            }
                            else 
                            {
                                oldOptionsFile.CopyTo(Path.Combine(binFolderPath, "Options.xml.old"), true);
                            }
                        }
                        // Runs even when no Options.xml was found in the bin folder; MigrateTo2013
                        // itself returns quietly when the current options file is missing.
                        MigrateTo2013();

                    }
                    catch (Exception ex)
                    {
                        // Migration failures are only logged, so start-up goes on with default
                        // settings.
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
            try
            {
                FileInfo optionsFile = new FileInfo(Helper.OptionsFilePathCurrent);
                if (optionsFile.Exists)
                {
                    // oldProfile must be loaded first, because CopyOldSettings reads from it.
                    LoadFormattingSettings();
                    SelsaRen.Refactor.Profile.FormatOptionsProfile2 importedSettings = new SelsaRen.Refactor.Profile.FormatOptionsProfile2();
                    SelsaRen.Refactor.Profile.FormatOptionsProfile2 defaultSettings = new SelsaRen.Refactor.Profile.FormatOptionsProfile2();
                    importedSettings.CopyOldSettings(oldProfile, "Imported profile");
                    defaultSettings.LoadDefaultSettings();
                    FormattingOptionsProfileCollection profiles2013 = new FormattingOptionsProfileCollection();
                    // The default profile is added before the imported one, so it comes first in
                    // the saved collection.
                    profiles2013.Add(defaultSettings);
                    if (importedSettings != null) profiles2013.Add(importedSettings);
                    profiles2013.Save();

                    // The file is rewritten only when the old-format settings were read
                    // successfully.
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

        internal void LoadFormattingSettings()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                oldProfile.LoadSettings();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Must run before any other member that uses the static application field. The order
        /// matters: defaults are loaded first, then the copy-as-code settings, and migration runs
        /// last.
        /// </summary>
        public void Initialize(DTE2 app)
        {
            application = app;

            SelsaRen.Common.Misc.LayoutStorage.Initialize(Helper.LayoutsFilePathCurrent);

            currentOptions.LoadDefaultSettings();
            
            // If the settings file is missing or cannot be read, the built-in language list is
            // used instead.
            if (!CopySqlCode.Instance.LoadSettingsFromFile(Helper.OptionsFilePathCurrent))
            {
                CopySqlCode.Instance.SetDefaultLanguages();
            }

            // Migration runs after the settings above have loaded, so settings migrated here are
            // not read into CopySqlCode until the next start.
            MigrateOptionsFiles();
        }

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

        public static void FormatSQL(SelsaRen.Refactor.Profile.FormatOptionsProfile2 format)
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

                // currApp is the static application field, which Initialize sets; if Initialize
                // has not run it is null and this line throws, landing in the outer catch, so the
                // user sees no message.
                if (currApp.ActiveDocument == null)
                {
                    Messages.ShowMessage(GuiStrings.NO_OPEN_QUERY_EDITOR, string.Empty);
                    return;
                }
                Cursor.Current = Cursors.WaitCursor;

                Document doc = application.ActiveDocument;
                // Only writable documents are formatted; a read-only document is silently left
                // alone.
                if (doc != null && !doc.ReadOnly == true)
                {
                    // The document is treated as SQL when its name ends in "sql" or it is a query
                    // window whose name starts with "mssql::"; anything else is skipped without a
                    // message.
                    if (doc.FullName.EndsWith("sql") || doc.FullName.StartsWith("mssql::"))
                    {
                        TextDocument textDoc = doc.Object("TextDocument") as TextDocument;

                        TextSelection selection = doc.Selection as TextSelection;
                        string sourceSQL = selection.Text;
                        string formattedSQL = string.Empty;
                        // With no selection the whole document is formatted; otherwise only the
                        // selected text is, and only that range is replaced below.
                        if (selection.IsEmpty)
                        {
                            try
                            {
                                // If reading the whole text fails, sourceSQL keeps the (empty)
                                // selection text, so the formatter runs on an empty string.
                                sourceSQL = textDoc.CreateEditPoint(null).GetText(textDoc.EndPoint);
                            }
                            catch (Exception ex)
                            {
                                LogHelper.LogException(ex);
                            }
                        }
                        
                        // A fresh formatter is created on each call and stored in the static
                        // field, so the last used instance stays reachable after the call.
                        formatting = new FormattingOptionsSecond();
                        
                        formatting.FormattingOptions2 = format;
                        try
                        {
                            // On a formatter failure the source text is written back unchanged, so
                            // the document content is kept and only a warning is shown.
                            formattedSQL = formatting.FormatSql(sourceSQL);
                        }
                        catch (Exception ex)
                        {
                            formattedSQL = sourceSQL;
                            Messages.ShowWarning("SQL script can't be formatted. Please ensure that you have entered a valid SQL script.", "Error");
                            LogHelper.LogException("Formatter: Exception thrown during formatting;", ex);
                        }

                        try
                        {
                            SelsaRen.Common.Formatting.ClientCode.LanguageSettings ls =
                                SelsaRen.Common.Formatting.ClientCode.LanguageSettingsCollection.GetLanguage("Unknown");

                            // The editor's tab size is overwritten for all languages, not only
                            // SQL, and only when the "Unknown" language settings ask for a custom
                            // tab size.
                            if (ls != null && ls.UseCustomTabSize)
                            {
                                EnvDTE.Properties props = currApp.get_Properties("TextEditor", "AllLanguages");
                                EnvDTE.Property prop = props.Item("TabSize");
                                prop.Value = formatting.FormattingOptions2.GeneralSpaceCountInTab; 
                            }
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogException("Error on changing TabSize in SSMS from axRefactor.", ex);
                        }
                        
                        if (selection.IsEmpty)
                        {
                            // KeepMarkers replaces the whole document text while keeping editor
                            // markers such as breakpoints and bookmarks.
                            textDoc.CreateEditPoint(null).ReplaceText(textDoc.EndPoint, formattedSQL, (int)vsEPReplaceTextOptions.vsEPReplaceTextKeepMarkers); 
                        }
                        else
                        {
                            // ContainNewText leaves the inserted formatted text selected, so a
                            // second format call applies to the same range.
                            selection.Insert(formattedSQL, (int)vsInsertFlags.vsInsertFlagsContainNewText); 
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception not caught inside (including a null application) is only logged
                // here and never reaches the caller, unlike the refactoring commands, which log
                // and rethrow.
                LogHelper.LogException("Formatter: Exception thrown during formatting;", ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        public static void SetTabWidth(IntPtr h, int tabWidth)
        {
            // EM_SETTABSTOPS measures tab stops in dialog template units, where 4 units are one
            // average character width; a tab width of 4 gives 16.
            int[] keyMap = new int[1] { 4 * tabWidth };

            // wParam 1 with a single-element array sets one tab stop that repeats across the whole
            // line.
            SendMessage(h, EM_SETTABSTOPS, 1, keyMap);
        }



        #region Squiggle methods
        // This is used for finding unused variables and parameters.
        public void RefreshSquiggle()
        {
            // refForHigh, docKey and syntaxHigh are never assigned in this class, so this call
            // depends on them having been set some other way.
            syntaxHigh.HighlightUnusedVariablesAndParametersInQuery(docKey, refForHigh.RefactorResultForFindUnused);
            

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
            try
            {
                ProductInfo.SetApplicationAssembly(System.Reflection.Assembly.GetExecutingAssembly());
                SelsaRen.Common.UI.Forms.Activate.HelpFile = "http://docs.vendor.example/help/refactor2011/HTML/refactor.htm";
                SelsaRen.Common.UI.Forms.Activate.HelpTopicName = "http://docs.vendor.example/help/refactor2011/HTML/refactor.htm#activating_refactor.htm";
                SelsaRen.Common.UI.Forms.AboutForm.DefaultLicencedText = SelsaRen.Refactor.Msvs.Properties.GuiStrings.ABOUT_FREE_LICENSEE;
                SelsaRen.Common.UI.Forms.AboutForm.Show(win, null, Resources.Icon); 
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in ShowAbout", ex);
                // The exception is rethrown after logging so the caller can still handle it.
                throw;
            }
        }

        /// <summary>
        /// Prepares the Format Options form with the current options and the user's SQL code
        /// </summary>
        /// <param name="formatting">object that represents How SQL code will Be Formatted </param>
        public static void ShowFormattingOptionsDialog2(FormattingOptionsSecond formatting)
        {
            Cursor.Current = Cursors.WaitCursor;
            DTE2 currApp = application;
            Document doc = application.ActiveDocument;
            string txt = string.Empty;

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

            // The shared static options object is handed over as is, so any change the form makes
            // affects CurrentOptions directly.
            formatting.FormattingOptions2 = RefactorManager.currentOptions;
            formatting.SetUserExampleSource(txt);

            Cursor.Current = Cursors.Default;
        }

       
        #endregion

        internal void UpdateCopySqlCodeMenu(CopyCodeAsMenu menu, Dictionary<string, AddInMenuItemBase> menus, Microsoft.VisualStudio.CommandBars.CommandBar pluginCmdBar)
        {
            // A non-null menu replaces the stored one; a null argument refreshes the menu stored
            // on an earlier call, and nothing happens if none was ever stored.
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

        internal void UpdateFormatSQLMenu(FormatSqlMenu2 menu, Dictionary<string, AddInMenuItemBase> menus, string progId, FormattingOptionsProfileCollection profileCollection, bool isShortcut, string shortcutText, Microsoft.VisualStudio.CommandBars.CommandBar pluginCmdBar)
        {
            // Same storing rule as UpdateCopySqlCodeMenu: null means reuse the earlier menu.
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

        internal void UpdateEncapsulateAsMenu(EncapsulateAsMenu menu, Dictionary<string, AddInMenuItemBase> menus, Microsoft.VisualStudio.CommandBars.CommandBar pluginCmdBar)
        {
            // Same storing rule as UpdateCopySqlCodeMenu: null means reuse the earlier menu.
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

        FormatSqlMenu2 formatSQLMenu;
        CopyCodeAsMenu copyCodeAsMenu;
        EncapsulateAsMenu encapsulateAsMenu;

        internal void CopySqlCodeAs(SelsaRen.Common.Formatting.ClientCode.LanguageSettings lang)
        {
            LogHelper.LogInformation("Copy-SQL-Code-As Begin");
            try
            {
                DTE2 currApp = null;

                currApp = application;
                // A null application is only logged here; the next line then throws, and that
                // exception is rethrown by the catch below.
                if (currApp == null)
                {
                    LogHelper.LogWarning("Error in CopySqlCodeAs");
                }

                // Unlike FormatSQL, only names ending in "sql" are accepted; the "mssql::" query
                // windows are not.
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
                    // With no selection and a failed read, the empty selection text is converted
                    // and put on the clipboard.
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

        internal void SplitTable(MSVSObjectInformation obj)
        {
            LogHelper.LogInformation("Refactor SplitTable is called.");
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Every refactoring first checks the connection for the selected node; when that
                // check fails, nothing is shown and nothing is logged here.
                if (Utils.CheckConnectionForSelectedNode(false, obj))
                {
                    using (SplitTableForm split = new SplitTableForm(obj.ObjectClass.ToString(), obj.Server, obj.Database, obj.Username, obj.Password, obj.ObjectSchema, obj.ObjectName))
                    {
                        // The checks are tried in a fixed order and the first matching status
                        // shows its warning; the dialog opens only when none of them match.
                        if (split.InitialConditionStatus == RequirementsStatus.SystemObjectNotSupported)
                        {
                            Messages.ShowWarning(GuiStrings.GUI_SYSTEM_OBJECT_CANNOT_BE_REFACTORED);
                        }
                        else
                            if (split.InitialConditionStatus == RequirementsStatus.ObjectNotFound)
                            {
                                Messages.ShowWarning(GuiStrings.OBJECT_NOT_FOUND);
                            }
                            else
                                if (split.InitialConditionStatus == RequirementsStatus.FileRelatedTable)
                                {
                                    Messages.ShowWarning(GuiStrings.FILE_TABLES_CANNOT_BE_REFACTORED);
                                }
                                else
                                    if (split.InitialConditionStatus == RequirementsStatus.YukonRelatedTable)
                                    {
                                        Messages.ShowWarning(GuiStrings.THE_2000_OBJECT_CANNOT_BE_REFACTORED);
                                    }
                                    else
                                        if (split.NullObjects)
                                        {
                                            Messages.ShowWarning(GuiStrings.SCHEMA_OBJECT_VALIDITY_ERROR);
                                        }
                                        else
                                        {
                                            if (split.ShowDialog(Utils.GetOwnerForm()) == DialogResult.OK)
                                            {
                                                // ShowDialog changes the cursor, so the wait cursor
                                                // is set again before the script is generated.
                                                Cursor.Current = Cursors.WaitCursor;

                                                OpenNewFile(obj, split.RefactorResult);
                                            }
                                        }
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

        internal void SmartRename(MSVSObjectInformation obj, string objType)
        {
            LogHelper.LogInformation("Refactor SmartRename is called.");
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                if (Utils.CheckConnectionForSelectedNode(false, obj))
                {
                    // Both the parent and the object names are passed, because a renamed object
                    // may be a sub-object such as a column.
                    using (SmartRenameForm smartRename = new SmartRenameForm(objType, obj.Server, obj.Database, obj.Username, obj.Password, obj.ParentSchema, obj.ParentName, obj.ObjectSchema, obj.ObjectName))
                    {
                        if (smartRename.InitialConditionStatus == RequirementsStatus.SystemObjectNotSupported)
                        {
                            Messages.ShowWarning(GuiStrings.GUI_SYSTEM_OBJECT_CANNOT_BE_REFACTORED);
                        }
                        else
                            if (smartRename.InitialConditionStatus == RequirementsStatus.SmartRenameObjectNotSupported)
                            {
                                Messages.ShowWarning(GuiStrings.GUI_CANNOT_REFACTOR_SMART_RENAME);
                            }
                            else
                                if (smartRename.InitialConditionStatus == RequirementsStatus.ObjectNotFound)
                                {
                                    Messages.ShowWarning(GuiStrings.OBJECT_NOT_FOUND);
                                }
                                else
                                    if (smartRename.InitialConditionStatus == RequirementsStatus.FileRelatedTable)
                                    {
                                        Messages.ShowWarning(GuiStrings.FILE_TABLES_CANNOT_BE_REFACTORED);
                                    }
                                    else
                                        if (smartRename.InitialConditionStatus == RequirementsStatus.YukonRelatedTable)
                                        {
                                            Messages.ShowWarning(GuiStrings.THE_2000_OBJECT_CANNOT_BE_REFACTORED);
                                        }
                                        else
                                            if (smartRename.NullObjects)
                                            {
                                                Messages.ShowWarning(GuiStrings.SCHEMA_OBJECT_VALIDITY_ERROR);
                                            }
                                            else
                                            {
                                                if (smartRename.ShowDialog(Utils.GetOwnerForm()) == DialogResult.OK)
                                                {
                                                    Cursor.Current = Cursors.WaitCursor;

                                                    OpenNewFile(obj, smartRename.RefactorResult);
                                                }
                                            }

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


        internal void ReplaceOneToManyLinks(MSVSObjectInformation obj)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                if (Utils.CheckConnectionForSelectedNode(false, obj))
                {
                    RefactorWrapper wrap = new RefactorWrapper();
                    // The requirements are checked against the database before the form is built,
                    // so a failing table never opens the dialog.
                    CheckRequirementsResult validate = wrap.DoesTableMeetsRequirementsForRefactor((RefactoringType)RefactoringTypes.CopyOneToManyLinks,
                        true, obj.Server, obj.Database, obj.Username, obj.Password, obj.ObjectSchema, obj.ObjectName);
                    
                    if (!validate.RequirementsFulfilled)
                    {
                        string error;
                        switch (validate.Reason)
                        {
                            case RequirementsStatus.SystemObjectNotSupported:
                                error = GuiStrings.GUI_SYSTEM_OBJECT_CANNOT_BE_REFACTORED;
                                break;
                            case RequirementsStatus.ObjectNotFound:
                                error = GuiStrings.OBJECT_NOT_FOUND;
                                break;
                            case RequirementsStatus.FileRelatedTable:
                                error = GuiStrings.FILE_TABLES_CANNOT_BE_REFACTORED;
                                break;
                            case RequirementsStatus.YukonRelatedTable:
                                error = GuiStrings.THE_2000_OBJECT_CANNOT_BE_REFACTORED;
                                break;
                            case RequirementsStatus.RequiredUniqueConstraintMissing:
                                error = GuiStrings.GUI_COPY_ONE_TO_MANY_LINKS_TABLE_HAS_NO_PK;
                                break;
                            case RequirementsStatus.RequiredForeignKeyMissing:
                                error = GuiStrings.GUI_COPY_ONE_TO_MANY_LINKS_TABLE_HAS_NO_PK_FK;
                                break;
                            case RequirementsStatus.RequiredForeignKeyWithoutOtherLOBColumns:
                                error = GuiStrings.GUI_COPY_ONE_TO_MANY_LINKS_TABLE_HAS_ONLY_SF;
                                break;
                            // Any reason not listed above, including reasons that belong to other
                            // refactorings, gets the "no foreign key" message.
                            default:
                                error = GuiStrings.GUI_COPY_ONE_TO_MANY_LINKS_TABLE_HAS_NO_FK;
                                break;
                        }
                        Messages.ShowWarning(error, string.Empty);                        
                    }
                    else
                    {
                        using (CopyOneToManyLinksForm copyOneToManyLinksForm = new CopyOneToManyLinksForm(obj.Server,
                            obj.Database, obj.Username, obj.Password, obj.ObjectSchema, obj.ObjectName, obj.ObjectClass.ToString()))
                        {
                            if (!copyOneToManyLinksForm.ThisObjectExists)
                            {
                                Messages.ShowWarning(GuiStrings.SCHEMA_OBJECT_VALIDITY_ERROR);
                            }
                            else if (copyOneToManyLinksForm.ShowDialog(Utils.GetOwnerForm()) == DialogResult.OK)
                            {
                                Cursor.Current = Cursors.WaitCursor;

                                OpenNewFile(obj, copyOneToManyLinksForm.RefactorResult);
                            }
                        }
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

        internal void RemoveParameter(MSVSObjectInformation obj, string parameterName)
        {
            LogHelper.LogInformation("Refactor RemoveParameter is called.");
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                if (Utils.CheckConnectionForSelectedNode(false, obj))
                {
                    // For a sub-object such as a parameter node, the parent routine's schema and
                    // name are used.
                    using (RemoveParametersForm removeParameterForm = new RemoveParametersForm(obj.Server, 
                        obj.Database, obj.Username, obj.Password, 
                        obj.IsSubObject == true ? obj.ParentSchema : obj.ObjectSchema, 
                        obj.IsSubObject == true ? obj.ParentName : obj.ObjectName, 
                        obj.ObjectClass.ToString(), parameterName))
                    {
                        if (removeParameterForm.InitialConditionStatus == RequirementsStatus.SystemObjectNotSupported)
                        {
                            Messages.ShowWarning(GuiStrings.GUI_SYSTEM_OBJECT_CANNOT_BE_REFACTORED);
                        }
                        else
                            if (removeParameterForm.InitialConditionStatus == RequirementsStatus.ObjectNotFound)
                        {
                            Messages.ShowWarning(GuiStrings.OBJECT_NOT_FOUND);
                        }
                        else if (removeParameterForm.NullObject)
                        {
                            Messages.ShowWarning(GuiStrings.SCHEMA_OBJECT_VALIDITY_ERROR);
                        }
                        else if (removeParameterForm.ShowDialog(Utils.GetOwnerForm()) == DialogResult.OK)
                        {
                            Cursor.Current = Cursors.WaitCursor;

                            OpenNewFile(obj, removeParameterForm.RefactorResult);
                        }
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

        internal void AddSurrogateKey(MSVSObjectInformation obj)
        {
            LogHelper.LogInformation("Refactor AddSurrogateKey is called.");
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                if (Utils.CheckConnectionForSelectedNode(false, obj))
                {
                    RefactorWrapper wrap = new RefactorWrapper();
                    CheckRequirementsResult validate = wrap.DoesTableMeetsRequirementsForRefactor((RefactoringType)RefactoringTypes.AddSurrogateKey, 
                        true, obj.Server, obj.Database, obj.Username, obj.Password, obj.ObjectSchema, obj.ObjectName);
                    
                    if (!validate.RequirementsFulfilled)
                    {
                        // Reasons for which GetMessageForAddSkFailedCondition has no text produce
                        // a warning with an empty message.
                        string error = GetMessageForAddSkFailedCondition(validate.Reason);
                        Messages.ShowWarning(error, string.Empty);
                    }
                    else
                    {
                        using (AddSurrogateKeyForm addSKRefactor = new AddSurrogateKeyForm(obj.Server,
                        obj.Database, obj.Username, obj.Password, obj.ObjectSchema, obj.ObjectName, obj.ObjectClass.ToString()))
                        {
                            // A default key name is suggested unless the table already has a
                            // unique constraint on a key that is not the suggested one.
                            addSKRefactor.InsertDefaultName = validate.Reason == RequirementsStatus.UniqueConstraintOnNonSuggestedKey ? false : true;

                            // We should check this here again because the form can still get null objects.
                            if (addSKRefactor.NullObject == false)
                            {
                                // The wait cursor is reset before the modal dialog so the user
                                // does not see it while editing.
                                Cursor.Current = Cursors.Default;
                                if (addSKRefactor.ShowDialog(Utils.GetOwnerForm()) == DialogResult.OK)
                                {
                                    Cursor.Current = Cursors.WaitCursor;

                                    OpenNewFile(obj, addSKRefactor.RefactorResult);
                                }
                            }
                            else
                            {
                                string error = GetMessageForAddSkFailedCondition(addSKRefactor.InitialConditionStatus);
                                Messages.ShowWarning(error);
                            }
                        }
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

        private void OpenNewFile(string caption, string content)
        {
            // Opens an unsaved text-file window; the all-F GUID is passed as the view kind
            // argument of ItemOperations.NewFile.
            EnvDTE.Document newDocument =
                application.ItemOperations.NewFile("General\\Text File", caption,
                "{FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF}").Document;

            TextSelection selection = newDocument.Selection as TextSelection;

            if (selection != null)
            {
                // Any template text in the new window is cleared first, so the window holds only
                // the given content.
                selection.SelectAll();
                selection.Text = "";

                selection.Insert(content, (int)vsInsertFlags.vsInsertFlagsCollapseToEnd);
            }
        }

        private void OpenNewFile(string caption, string content, ConnectionSettings connection)
        {
            OpenNewFile(caption, content);

            // This relies on the window just opened being the active document.
            EnvDTE.Document newDocument = application.ActiveDocument;

            if (newDocument != null && connection != null)
            {
                DocumentKey docKey = new DocumentKey(newDocument);

                // The document is linked to its connection here. Dictionary.Add throws if the same
                // DocumentKey is already present.
                MsvsCommandTarget.ConnectionDict.Add(docKey, connection);
            }
        }

        private void OpenNewFile(MSVSObjectInformation obj, string content)
        {
            // Example: server "srv", database "db" and qualified name "dbo.T" give the caption
            // "srv.db.dbo.T.sql".
            string caption = string.Format("{0}.{1}.{2}.sql", obj.Server, obj.Database, obj.QualifiedName);
            ConnectionSettings connection = new ConnectionSettings(obj.Server, obj.Database, obj.Username, obj.Password);
            OpenNewFile(caption, content, connection);
        }

        /// <summary>
        /// Returns an empty string for the reasons that have no message text here, and for any
        /// reason not listed.
        /// </summary>
        private string GetMessageForAddSkFailedCondition(RequirementsStatus statusToCheck)
        {
            string message = string.Empty;

            switch (statusToCheck)
            {
                case RequirementsStatus.RequiredUniqueConstraintMissing:
                case RequirementsStatus.PrimaryKeyExists:
                    message = GuiStrings.GUI_ADD_SURROGATE_KEY_NO_PK;
                    break;
                case RequirementsStatus.NaturalKeyExists:
                    break;
                case RequirementsStatus.RequiredNaturalColumnMissing:
                    message = GuiStrings.GUI_ADD_SURROGATE_KEY_NO_NATURAL_COLUMNS;
                    break;
                case RequirementsStatus.SystemObjectNotSupported:
                    message = GuiStrings.GUI_SYSTEM_OBJECT_CANNOT_BE_REFACTORED;
                    break;
                case RequirementsStatus.NaturalKeyOnyOneColumn:
                    break;
                case RequirementsStatus.NonSuggestedKeyType:
                    break;
                case RequirementsStatus.ObjectNotFound:
                    message = GuiStrings.OBJECT_NOT_FOUND;
                    break;
                case RequirementsStatus.HierarchyIDMissing:
                    break;
                case RequirementsStatus.NaturalKeyNotUnique:
                    break;
                case RequirementsStatus.AllNaturalColumnsNotAllowNulls:
                    break;
                case RequirementsStatus.ColumnTypeNotSupportedInNK:
                    break;
                case RequirementsStatus.FileRelatedTable:
                    message = GuiStrings.FILE_TABLES_CANNOT_BE_REFACTORED;
                    break;
                case RequirementsStatus.YukonRelatedTable:
                    message = GuiStrings.THE_2000_OBJECT_CANNOT_BE_REFACTORED;
                    break;
                case RequirementsStatus.SmartRenameObjectNotSupported:
                    break;
                default:
                    break;
            }

            return message;
        }

        internal string InvokeOptions(string comm)
        {
            Shortcuts shortc = new Shortcuts();
            return shortc.CheckCommands(comm, application);
        }
    }
}
