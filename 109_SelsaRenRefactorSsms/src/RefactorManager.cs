/*
 * Holds the add-in's shared state as a lazily created singleton: the host DTE2 object, the shared
 * formatting profile and the menu objects it refreshes. Initialize stores the host, loads the
 * copy-as settings and then migrates any older Options.xml into the current settings folder,
 * turning it into a two-profile collection. The editor commands read the active document's
 * selection, or the whole text when nothing is selected, and either format it back in place or
 * transform it onto the clipboard. The refactor commands build a SqlNode with a Session from the
 * connection details, call AddinWrapper, and open any non-empty script it returns in a new query
 * window. Most operations show a wait cursor and restore the default one in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelsaRen.Common;
using SelsaRen.Common.Formatting.ClientCode;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Refactor.Auxiliary;
using SelsaRen.Refactor.Forms.Options;
using SelsaRen.Refactor.Options;
using SelsaRen.Refactor.Properties;
using SelsaRen.Refactor.Ssms.MenuItems;
using SelsaRen.Refactor.Ssms.Properties;
using SelsaRen.Refactor.Ssms.SsmsLibrary;
using SelsaRen.Activation;
using SelsaRen.Refactor.Profile;
using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.VisualStudio.CommandBars;
using Graphic = SelsaRen.Refactor.Properties.Graphics;
using MLog = SelsaRen.Refactor.Ssms.LogHelper;
using GuiStrings = SelsaRen.Refactor.Ssms.Properties.GuiStrings;
using VsHelpers = Microsoft.VisualStudio.TextManager.Interop;

namespace SelsaRen.Refactor.Ssms
{
    /// <summary>
    /// Main Refactor object
    /// 
    /// This object represents the "Refactor manager" that manages lifetime and 
    /// invoking all Refactor features. This manager is also in charge of the SSMS 
    /// menu entries.
    /// </summary>
    /// <remarks>The object design is Singleton</remarks>
    public partial class RefactorManager
    {
        /// <summary>
        /// Singleton instance
        /// </summary>
        private static RefactorManager s_instance;
        /// <summary>
        /// Host automation object set by Initialize; the editor commands read its active document,
        /// and InvokeOptions passes it on to Shortcuts.
        /// </summary>
        private static DTE2 s_application;

        private static FormattingOptionsSecond s_formatting;
        private static SyntaxHighlighterProvider s_syntaxHighlighterProvider;
        /// <summary>
        /// Win32 edit-control message that sets tab stops; sent by SetTabWidth through the
        /// SendMessage import below.
        /// </summary>
        private const int EM_SETTABSTOPS = 0x00CB;

        /// <summary>
        /// Remembered from the last non-null menu passed to UpdateFormatSQLMenu, so later calls
        /// with a null menu still refresh the same item.
        /// </summary>
        private MenuItems.FormatSqlMenu2 m_formatSqlMenu;
        /// <summary>
        /// Kept the same way by UpdateCopySqlCodeMenu: a null argument reuses the stored menu, and
        /// while none is stored the update is skipped.
        /// </summary>
        private CopyCodeAsMenu m_copyCodeAsMenu;
        private RefactorWrapper m_refForHigh;
        /// <summary>
        /// Document key that RefreshSquiggle hands to the highlighter.
        /// </summary>
        private DocumentKey m_docKey;
        /// <summary>
        /// Highlighter whose Markers dictionary maps each document key to its line markers; both
        /// editor event handlers check it and its dictionary for null before use.
        /// </summary>
        private SyntaxHighlighterProvider m_syntaxHigh;
        /// <summary>
        /// Stored and reused by UpdateEncapsulateAsMenu in the same way as the other two menu
        /// fields.
        /// </summary>
        private EncapsulateAsMenu m_encapsulateAsMenu;

        private TextDocumentKeyPressEvents m_textDocKeyEvents;
        private DocumentEvents m_documentEvents;

        #region Dll import functions

        /// <summary>
        /// The int[] lParam is marshalled as a pointer to the array's first element, which is the
        /// form EM_SETTABSTOPS expects for its tab-stop list.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr h, int msg, int wParam, int[] lParam);

        #endregion Dll import functions'

        /// <summary>
        /// Logged when the sample SQL for the formatting options dialog cannot be read from the
        /// editor.
        /// </summary>
        private const string ERROR_EXTRACTING_USER_SQL_CODE = @"Error getting user example for Formatting options form";
        /// <summary>
        /// Name passed to Document.Object to obtain the TextDocument automation object, whose edit
        /// points give access to the full text.
        /// </summary>
        private const string TEXT_DOCUMENT_OBJECT = "TextDocument";

        private LanguageSettingsCollection oldLanguages = new LanguageSettingsCollection();
        /// <summary>
        /// Snapshot filled by LoadFormattingSettings; the migration copies it into the imported
        /// profile, so it must be loaded before that copy.
        /// </summary>
        private readonly FormattingOptionsProfile2 m_oldProfile = new FormattingOptionsProfile2();
        /// <summary>
        /// Static, so the instance property below and the static dialog method share one profile
        /// object; Initialize resets it to default settings.
        /// </summary>
        private static FormatOptionsProfile2 s_currentOptions = new FormatOptionsProfile2();

        /// <summary>
        /// Gets the singleton instance of the Refactor Manager
        /// </summary>
        public static RefactorManager Instance
        {
            // The instance is created on first access and the same object is returned afterwards.
            get
            {
                if (s_instance == null)
                {
                    s_instance = new RefactorManager();
                }
                // The product info is set on every access, not only at creation, so the common
                // libraries and the licence screens always see this add-in as the product.
                SelsaRen.Common.Misc.ProductInfo.Instance.Initialize(SelsaRenProductId.Refactor, Assembly.GetExecutingAssembly().GetName().Version);
                return s_instance;
            }
        }

        /// <summary>
        /// Reads and replaces the static profile, so a value set here is what
        /// ShowFormattingOptionsDialog2 later hands to the dialog.
        /// </summary>
        public FormatOptionsProfile2 CurrentOptions
        {
            get { return s_currentOptions; }
            set { s_currentOptions = value; }
        }

        /// <summary>
        /// Prevent instantiating of this class (singleton)
        /// </summary>
        private RefactorManager() { }

        /// <summary>
        /// Checks for the migration from Options.xml files get current.
        /// Should add if any future changes are made to options.xml files
        /// </summary>
        void MigrateOptionsFiles()
        {
            // The folder must exist before any of the copies below can write the current options
            // file into it.
            if (!Directory.Exists(Helper.SettingsFolderCurrent))
            {
                Directory.CreateDirectory(Helper.SettingsFolderCurrent);
            }

            var optionsFile = new FileInfo(Helper.OptionsFilePathCurrent);

            // Migration only runs when no current options file exists, so an existing current file
            // is never replaced and later starts skip all of this.
            if (!optionsFile.Exists)
            {
                // First source: Options.xml in the older settings folder. It is copied without
                // overwrite and the method returns, so the assembly-folder file and the profile
                // conversion are not looked at in that case.
                var optionsFile2010 = new FileInfo(Path.Combine(Helper.SettingsFolderOld, "Options.xml"));
                if (optionsFile2010.Exists)
                {
                    optionsFile2010.CopyTo(Helper.OptionsFilePathCurrent, false);
                    return;
                }

                // Second source: Options.xml in the folder of the assembly that called this
                // method.
                string dllLocation = Path.GetDirectoryName(System.Reflection.Assembly.GetCallingAssembly().Location);
                try
                {
                    var old2011OptionsFile = new FileInfo(Path.Combine(dllLocation, "Options.xml"));
                    if (old2011OptionsFile.Exists)
                    {
                        // The copy overwrites the current file when it is missing or older than
                        // the source; File.Exists re-reads the disk instead of the cached FileInfo
                        // above.
                        if (!File.Exists(Helper.OptionsFilePathCurrent) || (File.GetLastWriteTime(old2011OptionsFile.FullName) > File.GetLastWriteTime(Helper.OptionsFilePathCurrent)))
                        {
                            old2011OptionsFile.CopyTo(Helper.OptionsFilePathCurrent, true);
                        }

                        // Renaming the source to Options.xml.old keeps it from being found on the
                        // next start. MoveTo cannot replace an existing file, so when the .old
                        // file already exists it is overwritten by a copy instead and the source
                        // stays where it is.
                        if (!File.Exists(Path.Combine(dllLocation, "Options.xml.old")))
                        {
                            old2011OptionsFile.MoveTo(Path.Combine(dllLocation, "Options.xml.old"));

                        }
                        else
                        {
                            old2011OptionsFile.CopyTo(Path.Combine(dllLocation, "Options.xml.old"), true);
                        }

                        // Converts the file just copied into a profile collection and re-saves the
                        // copy-as settings in the current format.
                        MigrateTo2013();
                    }
                }
                catch (Exception exceptionGBuild)
                {
                    // Any file-system error is only logged, so Initialize carries on with whatever
                    // settings are already loaded.
                    LogHelper.LogException("Error migrating Options.xml;", exceptionGBuild);
                }
            }
        }

        /// <summary>
        /// Turns the copied options file into a profile collection: the defaults come first and the
        /// loaded settings follow as "Imported profile". The collection is saved through
        /// ApplicationOptions. Any exception is swallowed without logging, so a failed conversion
        /// leaves no trace.
        /// </summary>
        void MigrateTo2013()
        {
            try
            {
                // If old option file exists
                var optionsFilePathCurrent = new FileInfo(Helper.OptionsFilePathCurrent);
                // Checked again because the copy in MigrateOptionsFiles may not have produced the
                // file.
                if (optionsFilePathCurrent.Exists)
                {
                    // Must run before CopySettings below, since it is what fills m_oldProfile from
                    // the file.
                    LoadFormattingSettings();
                    var importedProfile = new FormatOptionsProfile2();
                    var defaultProfile = new FormatOptionsProfile2();
                    FormattingOptionsProfileCollection col;

                    importedProfile.CopySettings(m_oldProfile);
                    importedProfile.Name = "Imported profile";
                    defaultProfile.LoadDefaultSettings();

                    col = new FormattingOptionsProfileCollection
                              { 
                                  defaultProfile, 
                                  importedProfile 
                              };

                    ApplicationOptions.Instance.Public.FormatColl = col;
                    ApplicationOptions.Instance.Save();

                    // The copy-as settings are written back to the same path only when the old
                    // format loads, that is when LoadOldSettingsFromFile returns true.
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
        /// Loads ApplicationOptions from disk and copies it into m_oldProfile. The wait cursor is
        /// restored even on failure, but the exception still reaches the caller.
        /// </summary>
        internal void LoadFormattingSettings()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ApplicationOptions.Instance.Load();
                m_oldProfile.CopySettings(ApplicationOptions.Instance);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Called once by SSMS right after the add-in is loaded
        /// </summary>
        /// <param name="app"> </param>
        public void Initialize(DTE2 app)
        {
            // Stored first so that every later command sees the host rather than falling back to
            // ServiceCache.
            s_application = app;
            // The shared profile starts from default settings here; nothing in this method loads
            // saved profile values into it.
            s_currentOptions.LoadDefaultSettings();
            // When the copy-as settings cannot be loaded, which includes the first start when no
            // options file exists yet, the default language list is used.
            if (!CopySqlCode.Instance.LoadSettingsFromFile(Helper.OptionsFilePathCurrent))
            {
                CopySqlCode.Instance.SetDefaultLanguages();
            }


            // Runs last, so on a first start the defaults chosen above are in place while the
            // migration reads and rewrites the options file.
            MigrateOptionsFiles();
        }

        /// <summary>
        /// Writes the copy-as language settings to the same current options file that the migration
        /// also writes.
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
        /// Formats the SQL.
        /// </summary>
        public static void FormatSQL(FormatOptionsProfile2 format)
        {
            // Formats either the selection or, when nothing is selected, the whole document, and
            // writes the result back through the editor. Unexpected exceptions are logged and not
            // rethrown, so callers never see a formatting failure.
            try
            {
                // Falls back to the host from ServiceCache when Initialize has not stored one.
                var app = s_application ?? (ServiceCache.ExtensibilityModel.DTE as DTE2);
                if (app.ActiveDocument == null)
                {
                    Messages.ShowMessage(GuiStrings.NO_OPEN_QUERY_EDITOR, String.Empty);
                    return;
                }
                Cursor.Current = Cursors.WaitCursor;
                Document activeDocument = s_application.ActiveDocument;
                // Read-only documents and documents whose full name does not end in "sql" are
                // skipped without any message.
                if ((activeDocument != null) && (!activeDocument.ReadOnly) && (StringUtility.EndsWith(activeDocument.FullName, "sql")))
                {
                    var textDocument = activeDocument.Object(TEXT_DOCUMENT_OBJECT) as TextDocument;
                    var selection = activeDocument.Selection as TextSelection;

                    string scriptToFormat = selection.Text;
                    if (selection.IsEmpty)
                    {
                        try
                        {
                            // With no TextDocument the script stays as the empty selection text.
                            if (textDocument != null)
                                scriptToFormat = textDocument.CreateEditPoint(null).GetText(textDocument.EndPoint);
                        }
                        catch (Exception even)
                        {
                            LogHelper.LogException(even);
                        }
                    }

                    string formated;
                    try
                    {
                        // On a formatter exception a warning is shown and the original script is
                        // used, so the editor text is rewritten with itself.
                        formated = AddinWrapper.FormatSql(format, scriptToFormat, ServiceCache.MainShellWindow);
                    }
                    catch (Exception ex)
                    {
                        formated = scriptToFormat;

                        Messages.ShowWarning(GuiStrings.SCRIPT_CANNOT_BE_FORMATTED, String.Empty);
                        LogHelper.LogException(@"Formatter: Exception thrown during formatting;", ex);
                    }

                    try
                    {
                        // The editor's tab size for all languages is set to the profile's space
                        // count, so tab-based indentation in the result shows at that width; a
                        // failure here is only logged and does not stop the rewrite.
                        var propertiesVs = app.Properties["TextEditor", "AllLanguages"];
                        var property = propertiesVs.Item("TabSize");

                        property.Value = format.GeneralSpaceCountInTab;
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogException(@"Error on changing TabSize in SSMS from telleDex.", ex);
                    }

                    // On parser errors 105's FormatSql shows them itself and returns null; the
                    // document is then left unchanged.
                    if (formated != null)
                    {
                        // An empty selection replaces everything from the start edit point to
                        // EndPoint; otherwise the result replaces the selection and
                        // vsInsertFlagsContainNewText leaves the inserted text selected.
                        if (selection.IsEmpty && textDocument != null)
                            textDocument.CreateEditPoint(null).ReplaceText(textDocument.EndPoint, formated, (int) vsEPReplaceTextOptions.vsEPReplaceTextAutoformat);
                        else
                            selection.Insert(formated, (int)vsInsertFlags.vsInsertFlagsContainNewText);
                    }
                }
            }
            catch (Exception o)
            {
                LogHelper.LogException(@"Formatter: Exception thrown during formatting;", o);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// EM_SETTABSTOPS measures tab stops in dialog units, a quarter of the average character
        /// width, so a width of 4 characters becomes 16 units. A count of 1 sets a single stop that
        /// repeats at that interval.
        /// </summary>
        public static void SetTabWidth(IntPtr h, int tabWidth)
        {
            SendMessage(h,EM_SETTABSTOPS, 1, new[] {tabWidth*4});
        }

        /// <summary>
        /// Re-runs unused variable and parameter highlighting for m_docKey using the last stored
        /// find-unused result.
        /// </summary>
        public void RefreshSquiggle()
        {
            m_syntaxHigh.HighlightUnusedVariablesAndParametersInQuery(m_docKey, RefactorWrapper.RefactorResultForFindUnused);
        }

        void m_textDocKeyEvents_AfterKeyPress(string keypress, TextSelection selection, bool inStatementCompletion)
        {
            var dockey = new DocumentKey(((_DTE) selection.DTE).ActiveDocument);
            if (m_syntaxHigh != null && m_syntaxHigh.Markers != null)
            {
                if (m_syntaxHigh.Markers.ContainsKey(dockey))
                {
                    List<VsHelpers.IVsTextLineMarker> toRemove = null;
                    List<VsHelpers.IVsTextLineMarker> markers;
                    if (m_syntaxHigh.Markers.TryGetValue(dockey, out markers))
                    {
                        foreach (var marker in markers)
                        {
                            var spans = new [] { new VsHelpers.TextSpan() };
                            marker.GetCurrentSpan(spans);
                            var span = spans[0];
                            if (selection.TopPoint.Line >= span.iStartLine + 1 && selection.BottomPoint.Line <= span.iEndLine + 1 &&
                                selection.TopPoint.LineCharOffset >= span.iStartIndex && selection.BottomPoint.LineCharOffset <= span.iEndIndex + 2)
                            {
                                if (toRemove == null)
                                {
                                    toRemove = new List<VsHelpers.IVsTextLineMarker>();
                                }
                                toRemove.Add(marker);
                            }
                        }

                        // Only the hit markers are invalidated, but the whole dictionary entry for
                        // the document is removed, so its other markers are no longer tracked
                        // here.
                        if (toRemove != null)
                        {
                            foreach (var marker in toRemove)
                            {
                                marker.Invalidate();
                            }
                            m_syntaxHigh.Markers.Remove(dockey);
                            toRemove.Clear();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drops the closing document's marker list from the dictionary without invalidating the
        /// markers, so entries for closed documents do not pile up.
        /// </summary>
        void m_documentEvents_DocumentClosing(Document document)
        {
            var dockey = new DocumentKey(document);
            if (m_syntaxHigh != null && m_syntaxHigh.Markers != null)
            {
                if (m_syntaxHigh.Markers.ContainsKey(dockey))
                {
                    m_syntaxHigh.Markers.Remove(dockey);
                }
            }
        }

        /// <summary>
        /// Shows the about dialog
        /// </summary>
        /// <param name="win">Parent window handle</param>
        public static void ShowAbout(IWin32Window win)
        {
            // Product info is set again before the dialog opens; any error is logged and rethrown
            // to the caller.
            try
            {
                SelsaRen.Common.Misc.ProductInfo.Instance.Initialize(SelsaRenProductId.Refactor, Assembly.GetExecutingAssembly().GetName().Version);
                AddinWrapper.About(win);
            }
            catch (Exception exceptionGBuild)
            {
                MLog.LogException(@"Error in ShowAbout", exceptionGBuild);
                throw;
            }
        }

        /// <summary>
        /// Shows the format options dialog.
        /// </summary>
        public static void ShowFormattingOptionsDialog2(FormattingOptionsSecond formatting)
        {
            // Collects sample SQL for the dialog, either the selection or the whole document. If
            // reading it fails the error is logged and the sample stays empty. Options and sample
            // are assigned before Init is called on the dialog.
            Cursor.Current = Cursors.WaitCursor;
            var app = s_application ?? (ServiceCache.ExtensibilityModel.DTE as DTE2);
            Document activeDocument = s_application.ActiveDocument;
            string selectedText = string.Empty;

            if (activeDocument != null)
            {
                try
                {
                    var textDocument = activeDocument.Object(TEXT_DOCUMENT_OBJECT) as TextDocument;
                    var selection = activeDocument.Selection as TextSelection;
                    if (selection.IsEmpty)
                    {
                        selectedText = textDocument.CreateEditPoint(null).GetText(textDocument.EndPoint);
                    }
                    else
                    {
                        selectedText = selection.Text;
                    }
                }
                catch (Exception exceptionGBuild)
                {
                    MLog.LogException(ERROR_EXTRACTING_USER_SQL_CODE, exceptionGBuild);
                }
            }

            formatting.FormattingOptions = s_currentOptions;
            formatting.SetUserExampleSource(selectedText);
            formatting.Init();


            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Updates the Copy SQL code menu item with all "copy as" languages
        /// </summary>
        /// <param name="menu">Copy sql code menu object</param>
        internal void UpdateCopySqlCodeMenu(MenuItems.CopyCodeAsMenu menu, Dictionary<string, AddInMenuItemBase> menus, string progId, CommandBar pluginCmdBar)
        {
            // A non-null menu replaces the stored one; with neither a new nor a stored menu the
            // call does nothing.
            if (menu != null)
            {
                m_copyCodeAsMenu = menu;
            }
            if (m_copyCodeAsMenu == null)
            {
                return;
            }
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                m_copyCodeAsMenu.UpdateChildrenCommands(menus, progId, pluginCmdBar);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Updates the Format SQL menu item 
        /// </summary>
        /// <param name="menu">Format SQL menu object</param>
        /// <param name="menus"> </param>
        /// <param name="progId"> </param>
        /// <param name="profileCollection"> </param>
        /// <param name="isShortcut"> </param>
        /// <param name="shortcutText"> </param>
        /// <param name="pluginCmbBar"> </param>
        internal void UpdateFormatSQLMenu(FormatSqlMenu2 menu, Dictionary<string, AddInMenuItemBase> menus, string progId, FormattingOptionsProfileCollection profileCollection, bool isShortcut, string shortcutText, CommandBar pluginCmbBar)
        {
            // Same store-or-reuse pattern as the copy menu, also passing the profile collection
            // and shortcut settings for the child commands.
            if (menu != null)
            {
                m_formatSqlMenu = menu;
            }
            if (m_formatSqlMenu == null)
            {
                return;
            }
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                m_formatSqlMenu.UpdateChildrenCommands(menus, progId, profileCollection, isShortcut, shortcutText, pluginCmbBar);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Updates the Encapsulate As menu item
        /// </summary>
        /// <param name="menu">Encapsulate as menu object</param>
        /// <param name="menus"> </param>
        /// <param name="progId"> </param>
        /// <param name="pluginCmdBar"> </param>
        internal void UpdateEncapsulateAsMenu(EncapsulateAsMenu menu, Dictionary<string, AddInMenuItemBase> menus, string progId, CommandBar pluginCmdBar)
        {
            // Same store-or-reuse pattern; nothing happens until a menu has been supplied at least
            // once.
            if (menu != null)
            {
                m_encapsulateAsMenu = menu;
            }
            if (m_encapsulateAsMenu == null)
            {
                return;
            }
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                m_encapsulateAsMenu.UpdateChildrenCommands(menus, progId, pluginCmdBar);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies the selected SQL script to clipboard, transform as specified
        /// </summary>
        /// <param name="lang">Transformation language</param>
        internal void CopySqlCodeAs(LanguageSettings lang)
        {
            // Copies the selection, or the whole document when nothing is selected, to the
            // clipboard after CopySqlCode.CopySql transforms it for the chosen language. The
            // finally block logs "End" even on the early return when no document is open. Other
            // exceptions are logged and rethrown.
            LogHelper.LogInformation("Copy-SQL-Code-As Begin");
            try
            {
                var app = s_application ?? (ServiceCache.ExtensibilityModel.DTE as DTE2);
                if (app.ActiveDocument == null)
                {
                    Messages.ShowMessage(GuiStrings.NO_OPEN_QUERY_EDITOR, String.Empty);
                    return;
                }
                Cursor.Current = Cursors.WaitCursor;
                Document activeDocument = s_application.ActiveDocument;
                if (activeDocument != null)
                {
                    var textSelection = activeDocument.Selection as TextSelection;
                    if (textSelection != null)
                    {
                        var textSelectionText = textSelection.Text;
                        if (textSelection.IsEmpty)
                        {
                            try
                            {
                                var textDocument = activeDocument.Object(TEXT_DOCUMENT_OBJECT) as TextDocument;
                                // If the full text cannot be read, the empty selection text is
                                // what gets transformed and copied.
                                textSelectionText = textDocument.CreateEditPoint(null).GetText(textDocument.EndPoint);
                            }
                            catch (Exception even)
                            {
                                LogHelper.LogException(even);
                            }
                        }

                        Clipboard.SetText(CopySqlCode.CopySql(textSelectionText, lang));
                    }
                    else
                    {
                        // Shown when the active document has no text selection object.
                        Messages.ShowWarning(GuiStrings.WARNING_INVALID_TSQL_CODE);
                    }
                }
            }
            catch (Exception exceptionGBuild)
            {
                MLog.LogException("RefactorManager.cs, Exception in CopySqlCodeAs().", exceptionGBuild);
                throw;
            }
            finally
            {
                LogHelper.LogInformation("Copy-SQL-Code-As End");
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Performs a SmartRename Refactor
        /// </summary>
        internal void SmartRename(string objectType, string server, string database, string userName, string password, string parentSchema, string parentName, string objectSchema, string objectName) 
        {
            // Passes the object together with its parent schema and name to
            // AddinWrapper.SafeRename. A non-empty returned script is opened in a new query
            // window; a null or empty one opens nothing. Exceptions are logged and rethrown.
            LogHelper.LogInformation("Refactor SmartRename is called.");

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                string refactorResult = AddinWrapper.SafeRename(new SqlNode(objectName, objectSchema, parentName, parentSchema, objectType, null, new Session(server, database, userName, password)), ServiceCache.MainShellWindow);
                if (!string.IsNullOrEmpty(refactorResult))
                {
                    Cursor.Current = Cursors.WaitCursor;
                    SsmsManager.OpenQuery(refactorResult, false);
                }
            }
            catch (Exception exceptionGBuild)
            {
                MLog.LogException("Error during safe rename Refactor;", exceptionGBuild);
                throw;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Same pattern as SmartRename but with no parent, calling ReplaceOneToManyRelationship and
        /// opening any non-empty result as a new query.
        /// </summary>
        internal void CopyOneToManyLinks(string objectType, string server, string database, string userName, string password, string objectSchema, string objectName)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                string refactorResult = AddinWrapper.ReplaceOneToManyRelationship(new SqlNode(objectName, objectSchema, null, null, objectType, null, new Session(server, database, userName, password)), ServiceCache.MainShellWindow);
                if (!string.IsNullOrEmpty(refactorResult))
                {
                    Cursor.Current = Cursors.WaitCursor;
                    SsmsManager.OpenQuery(refactorResult, false);
                }
            }
            catch (Exception exceptionGBuild)
            {
                MLog.LogException("Error during CopyOneToManyLinks refactoring;", exceptionGBuild);
                throw;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Performs a RemoveParameter Refactor
        /// </summary>
        internal void RemoveParameter(string objectType, string server, string database, string userName, string password, string objectSchema, string objectName,
            string parameterName) 
        {
            // Builds the node without a parent and calls AddinWrapper.ChangeParameters with only
            // that node and the shell window.
            LogHelper.LogInformation("Refactor RemoveParameter is called.");

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                string refactorResult = AddinWrapper.ChangeParameters(new SqlNode(objectName, objectSchema, null, null, objectType, null, new Session(server, database, userName, password)), ServiceCache.MainShellWindow);
                if (!string.IsNullOrEmpty(refactorResult))
                {
                    Cursor.Current = Cursors.WaitCursor;
                    SsmsManager.OpenQuery(refactorResult, false);
                }
            }
            catch (Exception exceptionGBuild)
            {
                MLog.LogException("Error during Remove Parameter Refactor;", exceptionGBuild);
                throw;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Takes the object type as its last argument, unlike the other refactor commands;
        /// otherwise it follows the same call, open-result and rethrow pattern.
        /// </summary>
        internal void AddSurrogateKey(string server, string database, string userName, string password, string objectSchema, string objectName, string objectType)
        {
            try
            {
                LogHelper.LogInformation("Refactor AddSurrogateKey is called.");
                Cursor.Current = Cursors.WaitCursor;
                string refactorResult = AddinWrapper.AddSurrogateKey(new SqlNode(objectName, objectSchema, null, null, objectType, null, new Session(server, database, userName, password)), ServiceCache.MainShellWindow);
                if (!string.IsNullOrEmpty(refactorResult))
                {
                    Cursor.Current = Cursors.WaitCursor;
                    SsmsManager.OpenQuery(refactorResult, false);
                }
            }
            catch (Exception exceptionGBuild)
            {
                MLog.LogException("Error during Add surrogate key Refactor;", exceptionGBuild);
                throw;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Performs a Split Table Refactor
        /// </summary>
        internal void SplitTable(string objectType, string server, string database, string userName, string password, string objectSchema, string objectName) 
        {
            // Same node-building and result-handling pattern, calling AddinWrapper.SplitTable.
            LogHelper.LogInformation("Refactor SplitTable is called.");

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                string refactorResult = AddinWrapper.SplitTable(new SqlNode(objectName, objectSchema, null, null, objectType, null, new Session(server, database, userName, password)), ServiceCache.MainShellWindow);
                if (!string.IsNullOrEmpty(refactorResult))
                {
                    Cursor.Current = Cursors.WaitCursor;
                    SsmsManager.OpenQuery(refactorResult, false);
                }
            }
            catch (Exception exceptionGBuild)
            {
                MLog.LogException("Error during Split table Refactor;", exceptionGBuild);
                throw;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Passes the command string and the stored host to Shortcuts.CheckCommands and returns the
        /// path it gives back unchanged.
        /// </summary>
        internal string InvokeOptions(string comm)
        {
            Shortcuts shortcut = new Shortcuts();
            string resultPath = shortcut.CheckCommands(comm, s_application);

            return resultPath;
        }
    }
}
