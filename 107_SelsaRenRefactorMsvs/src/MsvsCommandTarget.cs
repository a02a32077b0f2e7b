/*
 * Implements the add-in's side of the Visual Studio extensibility interfaces. It builds the
 * add-in's popup menu, runs each command the host sends to Exec, and keeps database connection
 * settings for open SQL editors. Exec tests the command name against "{ProgID}.{name}" prefixes in
 * a fixed order, so the first matching branch wins. Editor-based refactorings first pass
 * CallQueryEditorRefactor, which caches settings per document in a static dictionary and remembers
 * the last ones confirmed. Schema refactorings read the Server Explorer selection into an
 * MSVSObjectInformation and go to an Invoke method. AddToMainMenu fills the static s_menus map and
 * the menu fields that Exec's option and shortcut branches reuse, and refactoring failures end in
 * HandleExceptionForRefactors.
 */
using System;
using System.Windows.Forms;
using Extensibility;
using EnvDTE;
using EnvDTE80;
using SelsaRen.Refactor;
using SelsaRen.Refactor.Msvs.Properties;
using SelsaRen.Common.Formatting;
using System.Text;
using System.Reflection;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.VisualBasic;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Data.Interop;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.DataAccess;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Refactor.Msvs.MenuItems;
using SelsaRen.Refactor.Forms;
using SelsaRen.Refactor.Forms.Options;
using SelsaRen.Refactor.Options;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.MsSQL.UI.Forms;
using System.Data;
using SelsaRen.Refactor.Profile;
using System.Resources;
using System.Runtime.InteropServices;
namespace SelsaRen.Refactor.Msvs 
{
	/// <summary>
	/// Target implementation for the MS Visual Studio command set.
	/// </summary>
	public partial class MsvsCommandTarget : IDTExtensibility2, IDTCommandTarget
	{
		/// <summary>
		/// IsSqlDocument tests Document.Language with an ordinal, case-sensitive Contains against
		/// this text, so any language name holding it counts as SQL. SQL_FILE_EXT is the second
		/// test, applied to the file name.
		/// </summary>
		internal const string SQL_LANGUAGE = "SQL";
		internal const string SQL_FILE_EXT = ".sql";
		internal const string MAIN_MENU_ID = "SelsaRen";
		internal const string MENU_ID = "SelsaRen Refactor";
		internal const string DOCUMENT_KIND = "Document"; 
		internal const string MSVS2010_SQL_CONTEXT_MENU_ID = "Sql Editor Context Menu";
		internal const string MSVS_SQL_CONTEXT_MENU_ID = "Code Window";
		private const string IPC_CHANNEL_NAME = "Visual Studio";
		private const string MAIN_MENU_NAME = "SelsaRen";
		/// <summary>
		/// Caption of the add-in's sub-popup; the ampersand marks its access key. MENU_ID becomes
		/// the name of that popup's CommandBar.
		/// </summary>
		private const string MENU_NAME = "SelsaRen &Refactor";
		/// <summary>
		/// Command names, after the "{ProgID}." prefix, that Exec routes to schema refactorings.
		/// Each *_CONTEXT name leads to the same Invoke method as its plain counterpart.
		/// DeleteAllOldCommands removes the registered *_CONTEXT commands by the same literal
		/// names.
		/// </summary>
		private const string NAME_SMART_RENAME_CONTEXT = "SmartRenameContext";
		private const string NAME_CHANGE_PARAMETERS_CONTEXT = "ChangeParametersContext";
		private const string NAME_ADD_SURROGATE_KEY_CONTEXT = "AddSurrogateKeyContext";
		private const string NAME_REPLACE_ONE_TO_MANY_CONTEXT = "ReplaceOneToManyContext";
		private const string NAME_SPLIT_TABLE_CONTEXT = "SplitTableContext";
		private const string NAME_SMART_RENAME = "SmartRename";
		private const string NAME_CHANGE_PARAMETERS = "ChangeParameters";
		private const string NAME_ADD_SURROGATE_KEY = "AddSurrogateKey";
		private const string NAME_REPLACE_ONE_TO_MANY = "ReplaceOneToMany";
		private const string NAME_SPLIT_TABLE = "SplitTable";
		/// <summary>
		/// IsSqlWindow compares this ordinally with the VB TypeName of window.Object, but only for
		/// hosts that IsMsvs2012 or IsMsvs2013 accept.
		/// </summary>
		private const string WINDOW_OBJECT_TYPE_NAME = "TextWindow";
		/// <summary>
		/// Static map from "{ProgID}.{ShortName}" to each menu item object, shared by every
		/// instance. AddToMainMenu clears and refills it, the Activate branch of Exec looks an item
		/// up by the full command name, and DoesCommandBeginGroup scans it by button text.
		/// </summary>
		private static readonly Dictionary<string, AddInMenuItemBase> s_menus = new Dictionary<string, AddInMenuItemBase>();
		/// <summary>
		/// Settings from the most recent OK in the connection dialog, in any document. They prefill
		/// the dialog for a document that has no entry of its own yet.
		/// </summary>
		private static ConnectionSettings s_lastConnectionSettings;
		/// <summary>
		/// Per-document connection settings for query-editor refactorings, keyed by a DocumentKey
		/// built from the active document. Each constructor call replaces this static dictionary
		/// with an empty one, so settings cached before a new instance is created are dropped.
		/// </summary>
		private static Dictionary<DocumentKey, ConnectionSettings> s_connectionDictForQe;
		/// <summary>
		/// Holds the most recently constructed instance; ActiveMsvsCommandTarget returns it.
		/// </summary>
		private static MsvsCommandTarget s_activeMsvsCommandTarget;
		private FormatSqlMenu2 m_formatSqlMenu2;
		private FormatSqlMenu2 m_formatSqlMenu2Context;
		private Control m_marshallingControl;
		private DTE2 m_dte;
		private AddIn m_addIn;
		private CommandBarPopup m_addInMainMenu;
		private CommandBarPopup m_addInMenu;
		private CommandBar m_codeWindowContextCommandBar;
		private CommandBarControl m_sqlEditorContextMenu;
		private CommandBarPopup m_commandBarPopupSelsaRenRefactor;
		private CommandBarControl m_commandBarControlSmartRename;
		private CommandBarControl m_commandBarControlChangeParameters;
		private CommandBarControl m_commandBarControlAddSurrogateKey;
		private CommandBarControl m_commandBarControlReplaceOneToMany;
		private CommandBarControl m_commandBarControlSplitTable;
		private CommandBarControl m_codeWindowContextSqlMenu;
		private CommandBarEvents m_apexRefactorItemHandler;
		/// <summary>
		/// Per-command shortcut switches copied from the saved shortcut options by LoadSchortcuts.
		/// UpdateShortcuts binds a key only when the switch is true and the paired m_txt* text is
		/// non-empty.
		/// </summary>
		private bool m_chkSplit;
		private bool m_chkRename;
		private bool m_chkSurogate;
		private bool m_chkParameters;
		private bool m_chkOneMany;
		private bool m_chkFormatCode;
		private bool m_chkUnusedVar;
		private bool m_chkWildCards;
		private bool m_chkObjNames;
		private bool m_chkEncapsulateProc;
		private bool m_chkEncapsulateScalarFunc;
		private bool m_chkEncapsulateTableFunc;
		private bool m_chkEncapsulateView;
		private bool m_chkScript;
		/// <summary>
		/// Shortcut key texts paired with the m_chk* switches above. They start empty, so the
		/// Length checks in UpdateShortcuts do not meet null before LoadSchortcuts has run.
		/// </summary>
		private string m_txtSplit = string.Empty;
		private string m_txtRename = string.Empty;
		private string m_txtSurogate = string.Empty;
		private string m_txtParameters = string.Empty;
		private string m_txtOneMany = string.Empty;
		private string m_txtFormatCode = string.Empty;
		private string m_txtUnusedVar = string.Empty;
		private string m_txtWildCards = string.Empty;
		private string m_txtObjNames = string.Empty;
		private string m_txtEncapsulateProc = string.Empty;
		private string m_txtEncapsulateScalarFunc = string.Empty;
		private string m_txtEncapsulateTableFunc = string.Empty;
		private string m_txtEncapsulateView = string.Empty;
		private string m_txtScript = string.Empty;
		/// <summary>
		/// Formatting profiles behind the format commands. LoadProfiles replaces it from the saved
		/// options, the Options branch of Exec replaces it with the dialog's collection, and the
		/// FormatProfile branch indexes into it by the command name suffix.
		/// </summary>
		FormattingOptionsProfileCollection m_profileCollection;
		WindowEvents m_windowsEvents;
		#region Construction/Destruction
		/// <summary>
		/// Initializes a new instance of MsvsCommandTarget.
		/// </summary>
		public MsvsCommandTarget()
		{
			// Each new instance becomes the one ActiveMsvsCommandTarget exposes and resets the
			// shared connection cache.
			s_activeMsvsCommandTarget = this;
			s_connectionDictForQe = new Dictionary<DocumentKey, ConnectionSettings>();
		}
		/// <summary>
		/// Gets the DTE Visual Studio object.
		/// </summary>
		public DTE2 GetDteObject
		{
			get { return m_dte; }
		}
		/// <summary>
		/// Gets the currently active instance of MsvsCommandTarget.
		/// </summary>
		public static MsvsCommandTarget ActiveMsvsCommandTarget
		{
			get { return s_activeMsvsCommandTarget; }
		}
		/// <summary>
		/// Gets the channel name.
		/// </summary>
		public string IpcChannelName
		{
			get { return IPC_CHANNEL_NAME; }
		}
		/// <summary>
		/// Gets or sets the MarshallingControl.
		/// </summary>
		public Control MarshallingControl
		{
			get { return m_marshallingControl; }
			set { m_marshallingControl = value; }
		}
		/// <summary>
		/// Returns the connection setting for the current DocumentKey.
		/// </summary>
		public static Dictionary<DocumentKey, ConnectionSettings> ConnectionDict
		{
			// Returns the live static cache rather than a copy, so a caller that changes it
			// changes what CallQueryEditorRefactor sees.
			get { return s_connectionDictForQe; }
		}
		#endregion
		#region IDTCommandTarget
		/// <summary>
		/// Implement this interface to perform the command behavior for the command.  The host calls your implementation automatically when the user invokes the command from the user interface. 
		/// </summary>
		/// <param name="cmdName">A string representing the name of the command in the "single word" format {extendability connection name}.{command name}, where command name is the name of the action taken, such as AddNewItem. You can use the IndexOf method to determine whether cmdName is a supported command.</param>
		/// <param name="executeOption">Option to indicate whether the command should execute. If a member of vsCommandExecOption is specified, a wizard, or other modal user interface, will appear. The default is vsCommandExecOptionDoDefault.</param>
		/// <param name="variantIn">A pointer to variant arguments used to execute the command. Most commands will ignore this value and should specify vsCommandExecOptionDoDefault. Contains the new value for a command that changes the system configuration, such as that set by the View.ShowWindow command.</param>
		/// <param name="variantOut">A pointer to output variant values. Force a modal user interface to appear</param>
		/// <param name="handled">Specifies whether the given command name is handled or not.</param>
		public void Exec(string CmdName, vsCommandExecOption ExecuteOption, ref object VariantIn, ref object VariantOut, ref bool Handled)
		{
			try
			{
				// Product information is initialized on every command, with the version taken from
				// this assembly, before any branch runs.
				SelsaRen.Common.Misc.ProductInfo.Instance.Initialize(SelsaRen.Common.Misc.SelsaRenProductId.Refactor, Assembly.GetExecutingAssembly().GetName().Version);
				LogHelper.LogInformation(StringUtility.Format("Executing command {0}", CmdName));
				// Starts unhandled. Most branches set it to true once they take the command, and
				// the catch block sets it after any exception. The finally block logs whatever
				// value it ends with.
				Handled = false;
				// Each test builds "{ProgID}.{name}" and checks it as a prefix of CmdName in the
				// order written. A new command whose name begins with an existing name would
				// therefore be caught by the earlier branch. ChangeConnection passes force=true,
				// so the connection dialog appears even when the document already has settings.
				if (StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, "ChangeConnection")))
				{
					this.CallQueryEditorRefactor(true);
					Handled = true;
				}
				else if (StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, "RefactorAbout")))
				{
					RefactorManager.ShowAbout(Utils.GetOwnerForm());
					Handled = true;
				}
				else if (StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, "Options")))
				{
					FormattingOptionsSecond fouptions = new FormattingOptionsSecond();
					RefactorManager.ShowFormattingOptionsDialog2(fouptions);
					// The dialog's collection is kept before the dialog result is known, so it
					// stays even after Cancel. The ShortcutOptions branch later reuses it to
					// rebuild the format menus.
					m_profileCollection = fouptions.Collection;
					// On OK, both format menus are rebuilt from the edited profiles together with
					// the current format shortcut switch and text.
					if (fouptions.ShowDialog() == DialogResult.OK)
					{
						RefactorManager.Instance.UpdateFormatSQLMenu(m_formatSqlMenu2, s_menus, m_addIn.ProgID, fouptions.Collection, m_chkFormatCode, m_txtFormatCode, m_addInMenu.CommandBar);
						RefactorManager.Instance.UpdateFormatSQLMenu(m_formatSqlMenu2Context, s_menus, m_addIn.ProgID, fouptions.Collection, m_chkFormatCode, m_txtFormatCode, m_addInMenu.CommandBar);
					}
					Handled = true;
				}
				else if (StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, "ShortcutOptions")))
				{
				    FormattingOptionsSecond roForm = new FormattingOptionsSecond();
				    // A shortcut counts as available when CheckShortcuts returns an empty string
				    // for it, which lets the dialog reject keys that are already taken.
				    roForm.ShortcutOptions.IsShortcutAvilable = shortcut => CheckShortcuts(shortcut).Length == 0;
				    roForm.Init();
			        if (roForm.ShowDialog() == DialogResult.OK)
			        {
			            UpdateShortcuts();
			            // Skips rebuilding the format menus while no profile collection has been
			            // set.
			            if (m_profileCollection != null)
			            {
			                RefactorManager.Instance.UpdateFormatSQLMenu(m_formatSqlMenu2, s_menus, m_addIn.ProgID, m_profileCollection, m_chkFormatCode, m_txtFormatCode, m_addInMenu.CommandBar);
			                RefactorManager.Instance.UpdateFormatSQLMenu(m_formatSqlMenu2Context, s_menus, m_addIn.ProgID, m_profileCollection, m_chkFormatCode, m_txtFormatCode, m_addInMenu.CommandBar);
			            }
			        }
				    Handled = true;
				}
				else if (StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, "CopyCodeTemplates")))
				{
					LanguageOptions langOptions = new LanguageOptions();
					if (langOptions.ShowDialog(Utils.GetOwnerForm()) == DialogResult.OK)
					{
						RefactorManager.Instance.SaveSqlCodeAsSettings();
						RefactorManager.Instance.UpdateCopySqlCodeMenu(null, s_menus, m_addInMenu.CommandBar);
					}
					Handled = true;
				}
				else if (StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, "SupportForum")))
				{
					AddinWrapper.SupportCenter();
					Handled = true;
				}
				else if (StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, "Activate")))
				{	
					// Runs only when the product is not yet activated. When it already is, this
					// branch leaves Handled false.
					if (SelsaRen.Activation.ActivationManager.Instance(null).State != SelsaRen.Activation.ActivationState.Activated)
					{
						if (SelsaRen.Common.UI.Classes.ActivationUI.ShowActivation(Utils.GetOwnerForm(), SelsaRen.Activation.ActivationManager.Instance(null), false))
						{
							LogHelper.LogInformation("Product activated");
							try
							{
								// s_menus is keyed by the full command name, so CmdName itself
								// finds the activation item. A missing key or a failed delete is
								// only logged and does not undo the activation.
								s_menus[CmdName].DeleteCommand();
							}
							catch (Exception ex)
							{
								LogHelper.LogException("Error removing activation menu", ex);
							}
						}
						Handled = true;
					}
				}
				else if (StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, "CheckForUpdates")))
				{
					AddinWrapper.CheckForUpdates(Utils.GetOwnerForm(), false);
					Handled = true;
				}
				else if (StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, "Help")))
				{
					AddinWrapper.Help();
					Handled = true;
				}
				else if (StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, "FormatSql2")))
				{
				}
				else if (StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, "ExpandWildcards")))
				{
					// With force=false, the connection dialog appears only when the active
					// document has no cached settings. A false result, from a cancelled dialog or
					// a non-SQL document, skips the refactoring but still marks the command
					// handled.
					if (CallQueryEditorRefactor(false))
						RefactorManager.Instance.RefactorSQL(RefactoringType.ExpandWildcards);
					Handled = true;
				}
				else if (StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, "QualifyObjectName")))
				{
					if (CallQueryEditorRefactor(false))
						RefactorManager.Instance.RefactorSQL(RefactoringType.QualifyName);
					Handled = true;
				}
				else if (StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, "EncapsulateAsView")))
				{
					// The evaluation guard runs before the connection check. Returning here leaves
					// Handled false, and the finally block still logs the command.
					if (!ShowEvaluationFormWrapper()) return;
					if(CallQueryEditorRefactor(false))
						RefactorManager.Instance.RefactorSQL(RefactoringType.EncapsulateAsView);
					Handled = true;
				}
				else if (StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, "EncapsulateAsSP")))
				{
					if (!ShowEvaluationFormWrapper()) return;
					if (CallQueryEditorRefactor(false))
						RefactorManager.Instance.RefactorSQL(RefactoringType.EncapsulateAsSp);
					Handled = true;
				}
				else if (StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, "EncapsulateAsTableInlineFunction")))
				{
					if (!ShowEvaluationFormWrapper()) return;
					
					if (CallQueryEditorRefactor(false))
						RefactorManager.Instance.RefactorSQL(RefactoringType.EncapsulateAsTableInlineFunction);
					Handled = true;
				}
				else if (StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, "EncapsulateAsScalarInlineFunction")))
				{
					if (!ShowEvaluationFormWrapper()) return;
					
					if (CallQueryEditorRefactor(false))
						RefactorManager.Instance.RefactorSQL(RefactoringType.EncapsulateAsScalarInlineFunction);
					Handled = true;
				}
				else if (StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, "FindUnusedVariablesAndParameters")))
				{
					if (!ShowEvaluationFormWrapper()) return;
					
					if (CallQueryEditorRefactor(false))
						RefactorManager.Instance.RefactorSQL(RefactoringType.FindUnusedVariablesAndParameters);
					Handled = true;
				}
				else if (StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, "CopyCodeLang")))
				{
					SelsaRen.Common.Formatting.ClientCode.LanguageSettings fo = null;
					// Language commands carry their list index as a "_{i}" suffix; for example,
					// "{ProgID}.CopyCodeLang_2" selects LangSettingList[2]. Because the underscore
					// is part of the suffix, "_12" does not match i = 2, so indexes of ten and
					// above stay distinct. With no match, Handled stays false.
					for (int i = 0; i < CopySqlCode.Instance.LangSettingList.Count; i++)
					{
						// Check if we recognize Language menu commands.

						if (StringUtility.EndsWith(CmdName, StringUtility.Format("_{0}", i)))
						{
							fo = CopySqlCode.Instance.LangSettingList[i];
							break;
						}
					}
					if (fo != null)
					{
						// The chosen language setting is switched on before the copy runs.
						fo.IsEnable = true;
						RefactorManager.Instance.CopySqlCodeAs(fo);
						Handled = true;
					}
				}
				else if (StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, "FormatProfile")))
				{
					FormatOptionsProfile2 p = null;
					// Profiles are reloaded from the saved options before the lookup, replacing
					// any collection kept by the Options branch, so the index in the command name
					// refers to the stored order. The suffix match works as in the CopyCodeLang
					// branch.
					LoadProfiles();
					for (int i = 0; i < m_profileCollection.Count; i++)
					{
						if (StringUtility.EndsWith(CmdName, StringUtility.Format("_{0}", i)))
						{
							p = m_profileCollection[i];
							break;
						}
					}
					if (p != null)
					{
						RefactorManager.FormatSQL(p);
						Handled = true;
					}
				}
				else if (StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, GuiStrings.BATCH_FORMATTING_MENU_SHORTNAME)))
				{
					// Opens the batch formatting dialog modally; this branch does not set Handled.
					BatchFormattingForm d = new BatchFormattingForm();
					d.ShowDialog();
				}
				else
				{
					// Any command not matched above is treated as a schema refactoring on the
					// Server Explorer selection, which is read through the window's UIHierarchy.
					Window window = m_dte.Windows.Item(EnvDTE.Constants.vsWindowKindServerExplorer);
					UIHierarchy hier = (UIHierarchy)window.Object;

					// With no selection, the user is warned and the command returns unhandled.
					if (hier.SelectedItems == null)
					{
						Messages.ShowWarning(GuiStrings.NONE_SELECTED_IN_SERVER_EXPLORER);
						return;
					}

					// The selection is wrapped once here and passed to whichever Invoke method
					// matches. A name that matches none of them leaves Handled false.
					MSVSObjectInformation msvsObj = new MSVSObjectInformation(m_dte, hier);
					if (StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, NAME_SMART_RENAME_CONTEXT)) ||
						StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, NAME_SMART_RENAME)))
					{
						InvokeSmartRename(msvsObj);
						Handled = true;
					}
					else if (StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, NAME_ADD_SURROGATE_KEY_CONTEXT)) ||
						StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, NAME_ADD_SURROGATE_KEY)))
					{

						InvokeAddSurrogateKey(msvsObj);
						Handled = true;
					}
					else if (StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, NAME_CHANGE_PARAMETERS_CONTEXT)) ||
						StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, NAME_CHANGE_PARAMETERS)))
					{
						InvokeChangeParameters(msvsObj);
						Handled = true;
					}
					else if (StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, NAME_REPLACE_ONE_TO_MANY_CONTEXT)) ||
						StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, NAME_REPLACE_ONE_TO_MANY)))
					{
						InvokeReplaceOneToManyLinks(msvsObj);
						Handled = true;
					}
					else if (StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, NAME_SPLIT_TABLE_CONTEXT)) ||
						StringUtility.StartsWith(CmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, NAME_SPLIT_TABLE)))
					{
						InvokeSplitTable(msvsObj);
						Handled = true;
					}
				}
			}
			catch (Exception ex)
			{
				LogHelper.LogException("Exception in EXEC", ex);
				// Errors are logged first, then shown through the same handler the refactorings
				// use, which masks passwords in some messages.
				HandleExceptionForRefactors(ex);

				//in order to avoid showing original MSVS error message when exception is thrown
				Handled = true;
			}
			finally
			{
				// Runs on every path, including the early returns, so each command leaves one log
				// line with its final Handled state.
				LogHelper.LogInformation(StringUtility.Format("Command {0} {1}", CmdName, Handled ? "handled" : "not handled"));
			}
		}
		/// <summary>
		/// Called when the add-in that extends Visual Studio occurs.
		/// </summary>
		/// <param name="custom">Current Data (parameters passed) other that Default parameters</param>
		public void OnAddInsUpdate(ref Array custom)
		{
		}
		/// <summary>
		/// Called when the add-in that extends Visual Studio is about to shut down.
		/// </summary>
		/// <param name="custom">Current Data (parameters passed) other that Default parameters</param>
		public void OnBeginShutdown(ref Array custom)
		{
		}
		/// <summary>
		/// Called when the host application has completed loading.
		/// </summary>
		/// <param name="custom">Current Data (parameters passed) other that Default parameters</param>
		public void OnStartupComplete(ref Array custom)
		{
		}
		/// <summary>
		/// Implement this interface to update the status and name of the command represented by your implementation.  The host calls your implementation automatically when it is requested by the user interface, for example, when the host requests information on the menu command that represents the command. 
		/// </summary>
		/// <param name="commandName">A string containing the command name for which the status is being obtained in the format {extendability connection progid}.{command name}.</param>
		/// <param name="neededText">The status of the command and whether text is requested.</param>
		/// <param name="status">When this method returns, contains a bitwise combination of vsCommandStatus values.</param>
		/// <param name="commandText">When this method returns, contains text based on requested command information.</param>
		public void QueryStatus(string commandName, vsCommandStatusTextWanted neededText, ref vsCommandStatus status, ref object commandText)
		{
		}
		#endregion
		#region Helpers
		/// <summary>
		/// Each version helper tests the start of DTE.Version ordinally, ignoring case. For
		/// example, a version string beginning "10." passes only IsMsvs2010.
		/// </summary>
		internal bool IsMsvs2005()
		{
			return m_dte.Version.StartsWith("8.", System.StringComparison.OrdinalIgnoreCase);
		}
		internal bool IsMsvs2008()
		{
			return m_dte.Version.StartsWith("9.", System.StringComparison.OrdinalIgnoreCase);
		}
		internal bool IsMsvs2010()
		{
			return m_dte.Version.StartsWith("10.", System.StringComparison.OrdinalIgnoreCase);
		}
		internal bool IsMsvs2012()
		{
			return m_dte.Version.StartsWith("11.", System.StringComparison.OrdinalIgnoreCase);
		}
		internal bool IsMsvs2013()
		{
			return m_dte.Version.StartsWith("12.", System.StringComparison.OrdinalIgnoreCase);
		}
        /// <summary>
        /// Returns false for a null window, document or DTE, and for any window whose document
        /// fails IsSqlDocument. For hosts accepted by IsMsvs2012 or IsMsvs2013, a SQL document is
        /// not enough: the window's Object must also be a COM object whose VB TypeName equals
        /// WINDOW_OBJECT_TYPE_NAME. Other versions accept the SQL document alone. Exceptions from
        /// the COM calls are logged and give false.
        /// </summary>
        internal bool IsSqlWindow(EnvDTE.Window window)
        {
            if (window == null || window.Document == null || window.DTE == null)
                return false;

            try
            {
                if (!IsSqlDocument(window.Document))
                    return false;

                if (!this.IsMsvs2012() && !this.IsMsvs2013())
                    return true;

                object obj = window.Object;

                return obj != null && Marshal.IsComObject(obj) && Information.TypeName(obj).Equals(WINDOW_OBJECT_TYPE_NAME, StringComparison.Ordinal);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in MsvsCommandTarget::IsSqlWindow", ex);
            }
            
            return false;
        }
        /// <summary>
        /// Click handler for the refactor popup. It reads the Server Explorer selection, resets
        /// every item through EnableAll, and then hides the items that do not fit the selected
        /// object. When the selection is not applicable, the items stay visible but disabled.
        /// </summary>
        protected void apexRefactor_Click(object CommandaBarControl, ref bool handled, ref bool cancelDefault)
		{
			Window window = m_dte.Windows.Item(EnvDTE.Constants.vsWindowKindServerExplorer);
			UIHierarchy hier = (UIHierarchy)window.Object;			
			MSVSObjectInformation msvsObj = new MSVSObjectInformation(m_dte, hier);

			EnableAll(msvsObj.IsApplicable);
			if (msvsObj.IsApplicable)
			{
				// Sub-objects of functions and procedures keep Smart Rename and Change Parameters,
				// while sub-objects of other classes keep only Smart Rename. Surrogate key,
				// one-to-many and split table are hidden for every sub-object.
				if (msvsObj.IsSubObject)
				{
					if (msvsObj.ObjectClass != SqlObjClass.Function && msvsObj.ObjectClass != SqlObjClass.Procedure)
					{
						if (m_commandBarControlChangeParameters != null)
						{
							m_commandBarControlChangeParameters.Enabled = false;
							m_commandBarControlChangeParameters.Visible = false;
						}
					}
					if (m_commandBarControlAddSurrogateKey != null)
					{
						m_commandBarControlAddSurrogateKey.Enabled = false;
						m_commandBarControlAddSurrogateKey.Visible = false;
					}
					if (m_commandBarControlReplaceOneToMany != null)
					{
						m_commandBarControlReplaceOneToMany.Enabled = false;
						m_commandBarControlReplaceOneToMany.Visible = false;
					}
					if (m_commandBarControlSplitTable != null)
					{
						m_commandBarControlSplitTable.Enabled = false;
						m_commandBarControlSplitTable.Visible = false;
					}
				}
				else
				{
					// Top-level objects: a table keeps every item, a view hides the whole popup.
					switch (msvsObj.ObjectClass)
					{
						// Procedures and functions keep Smart Rename and Change Parameters.
						// Classes not listed in this switch keep every item as EnableAll left it.
						case SqlObjClass.Procedure:
						case SqlObjClass.Function:
							if (m_commandBarControlAddSurrogateKey != null)
							{
								m_commandBarControlAddSurrogateKey.Enabled = false;
								m_commandBarControlAddSurrogateKey.Visible = false;
							}
							if (m_commandBarControlReplaceOneToMany != null)
							{
								m_commandBarControlReplaceOneToMany.Enabled = false;
								m_commandBarControlReplaceOneToMany.Visible = false;
							}
							if (m_commandBarControlSplitTable != null)
							{
								m_commandBarControlSplitTable.Enabled = false;
								m_commandBarControlSplitTable.Visible = false;
							}
							break;
						case SqlObjClass.Table:
							break;
						case SqlObjClass.View:
							m_commandBarPopupSelsaRenRefactor.Visible = false;
							EnableAll(false);
							break;
					}
				}
			}
		}
        /// <summary>
        /// Checks if the current document is a SQL one.
        /// </summary>
        /// <param name="document">Visual Studio 'Document'.</param>
        /// <returns>Returns true if the object type is SQL.</returns>
        private static bool IsSqlDocument(Document document)
        {
            if (document != null)              
            {
                try
                {
                    // && binds tighter than ||, so a document counts as SQL when its language name
                    // contains SQL_LANGUAGE, or else when its full path ends with ".sql" in any
                    // case, for example "Query1.SQL". Reading either property can throw from COM;
                    // that is logged and gives false.
                    return  document.Language != null && document.Language.Contains(SQL_LANGUAGE) ||
                            document.FullName != null && document.FullName.EndsWith(SQL_FILE_EXT, StringComparison.OrdinalIgnoreCase);
                }
                catch (Exception ex)
                {
                    LogHelper.LogException("Error in MsvsCommandTarget::IsSqlDocument {0}", ex);
                }

            }

            return false;
        }

		/// <summary>
		/// Looks for the Server Explorer data connection whose name compares equal to
		/// connectionName. It opens that connection through the data connection manager and shows
		/// its connection string in a message. Only the first match is used, and no match shows
		/// nothing.
		/// </summary>
		private void GetSelectedDataConnectionString(string connectionName)
		{
			ServiceProvider serviceProvider = new ServiceProvider((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)m_dte);
			IVsDataConnectionsService service = (IVsDataConnectionsService)serviceProvider.GetService(typeof(IVsDataConnectionsService));
			IVsDataConnectionManager manager = (IVsDataConnectionManager)serviceProvider.GetService(typeof(IVsDataConnectionManager));
			IVsDataProviderManager providerManager = (IVsDataProviderManager)serviceProvider.GetService(typeof(IVsDataProviderManager));

			string connectionTitle;
			string conString;
			Guid providerGuid;

			for (int i = 0; i < service.Count; ++i)
			{
				connectionTitle = service.GetConnectionName(i);

				if (StringUtility.Compare(connectionName, connectionTitle, true) == 0)
				{
					providerGuid = service.GetProvider(i);
					conString = service.GetConnectionString(i);

					IVsDataConnection dataConnection = manager.GetDataConnection(ref providerGuid, conString, true);
					Messages.ShowMessage(GetConnectionString(dataConnection), String.Empty);
					break;
				}
			}
		}
		/// <summary>
		/// Reads ObjectStore, Connection, ConnectionSupport and ConnectionString in turn, each as a
		/// field or property of any visibility. Every step depends on the object from the previous
		/// one. If any member is missing, the exception is logged and null is returned.
		/// </summary>
		private string GetConnectionString(IVsDataConnection objIVsDataConnection)
		{
			string sRetConnectionString = null;
			try
			{
				// Since the connection is not publicly exposed, using reflection to
				// get the connection from the data connection passed in.
					object OSC = objIVsDataConnection.GetType().InvokeMember("ObjectStore", 
						BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | 
						BindingFlags.GetField | BindingFlags.GetProperty, 
						null, objIVsDataConnection, null);

					object CO = OSC.GetType().InvokeMember("Connection", 
						BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | 
						BindingFlags.GetField | BindingFlags.GetProperty, 
						null, OSC, null);

					object Support = CO.GetType().InvokeMember("ConnectionSupport", 
						BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | 
						BindingFlags.GetField | BindingFlags.GetProperty, 
						null, CO, null);

					// The final value is cast to string; a value of another type throws and ends
					// in the same null result.
					sRetConnectionString = 
						(string) Support.GetType().InvokeMember("ConnectionString", 
						BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | 
						BindingFlags.GetField | BindingFlags.GetProperty, 
						null, Support, null);

				
			}
			catch (Exception ex)
			{
				LogHelper.LogException("Exception in GetConnectionString", ex);
			}
			return sRetConnectionString;
		}
		/// <summary>
		/// Extracts the base SQL connection info from the current query editor
		/// </summary>
		/// <returns>True - if the connection could be extracted, otherwise false</returns>
		private bool CallQueryEditorRefactor(bool force)
		{		
			// A missing or non-SQL active document shows a message and returns false. Cached
			// settings return true at once unless force is set. Otherwise the connection dialog
			// opens prefilled from this document's settings, or else from the last ones used; OK
			// stores the result and returns true, and Cancel returns false.
			if (IsSqlDocument(m_dte.ActiveDocument))
			{
				DocumentKey key = new DocumentKey(m_dte.ActiveDocument);
				ConnectionSettings settings;
				// TryGetValue leaves settings null when the document has no entry.
				s_connectionDictForQe.TryGetValue(key, out settings);
				// For example, the first refactoring in a new query window finds no entry and
				// shows the dialog prefilled from another window's last connection. A second
				// refactoring in the same window returns here without a dialog, while
				// ChangeConnection (force=true) shows the dialog again.
				if (!force && settings != null)
				{
					return true;
				}

				// Falls back to the last settings confirmed in any document, so the dialog still
				// starts prefilled.
				if (settings == null)
				{
					settings = s_lastConnectionSettings;
				}

				// With no settings at all, the dialog starts from an empty connection info.
				// Otherwise, Windows authentication is passed on as a trusted connection.
				MsSQLConnectionInfo connectionInfo = settings == null ? new MsSQLConnectionInfo() : new MsSQLConnectionInfo(settings.ServerName, settings.Database, settings.AuthenticationType == AuthenticationType.Windows, settings.Login, settings.Password);
				using (MsSQLConnectionForm connectToDbblForm = new MsSQLConnectionForm(connectionInfo))
				{
					if (connectToDbblForm.ShowDialog(Utils.GetOwnerForm()) == DialogResult.OK)
					{
						// A trusted connection is stored with null login and password, so a later
						// prefill from it carries no credentials.
						ConnectionSettings connected = connectionInfo.TrustedConnection
							? new ConnectionSettings(connectionInfo.ServerName, connectionInfo.DatabaseName, null, null)
							: new ConnectionSettings(connectionInfo.ServerName, connectionInfo.DatabaseName, connectionInfo.Login, connectionInfo.Password);
						// Remove before Add replaces an existing entry. Add alone would throw on a
						// key already present, as when force re-prompts for a document that
						// already has settings.
						s_connectionDictForQe.Remove(key);
						s_connectionDictForQe.Add(key, connected);
						s_lastConnectionSettings = connected;

						return true;
					}
				}

				return false;
			}
			// Reached only when the active document is not a SQL document, which includes having
			// no active document.
			Messages.ShowMessage(GuiStrings.NO_OPEN_QUERY_EDITOR, String.Empty);

			return false;
		}
		/// <summary>
		/// Sets Enabled to <paramref name="enabled"/> but always sets Visible to true. Callers hide unsuitable items
		/// afterwards, and items that were never created (null) are skipped.
		/// </summary>
		private void EnableAll(bool enabled)
		{
			if (m_commandBarControlSmartRename != null)
			{
				m_commandBarControlSmartRename.Enabled = enabled;
				m_commandBarControlSmartRename.Visible = true;
			}
			if (m_commandBarControlChangeParameters != null)
			{
				m_commandBarControlChangeParameters.Enabled = enabled;
				m_commandBarControlChangeParameters.Visible = true;
			}
			if (m_commandBarControlAddSurrogateKey != null)
			{
				m_commandBarControlAddSurrogateKey.Enabled = enabled;
				m_commandBarControlAddSurrogateKey.Visible = true;
			}
			if (m_commandBarControlReplaceOneToMany != null)
			{
				m_commandBarControlReplaceOneToMany.Enabled = enabled;
				m_commandBarControlReplaceOneToMany.Visible = true;
			}
			if (m_commandBarControlSplitTable != null)
			{
				m_commandBarControlSplitTable.Enabled = enabled;
				m_commandBarControlSplitTable.Visible = true;
			}
		}
		/// <summary>
		/// Returns true, so the early returns that callers guard with it are not taken.
		/// </summary>
		private  bool ShowEvaluationFormWrapper()
		{
			return true;
		}
		#endregion
		#region Refactors invokation
		/// <summary>
		/// First asks Helper for the object's kind and stops with a warning for the codes listed
		/// below. An exception in that lookup is reported but does not stop the refactoring, which
		/// then runs only for applicable functions and procedures.
		/// </summary>
		private void InvokeChangeParameters(MSVSObjectInformation obj)
		{
			LogHelper.LogInformation("Refactor ChangeParameters is called.");
			if (!ShowEvaluationFormWrapper()) return;
			try
			{
				string clrObject = Helper.IsClrFunctionOfType(obj.ConnectionString, obj.ObjectName);
				// Any other code, including null, falls through the switch to the applicability
				// check.
				switch (clrObject)
				{
					case "AF":
						Messages.ShowWarning(GuiStrings.GUI_AGGREGATE_CANNOT_MODIFY);
						return;
					case "FS":
					case "FT":
						Messages.ShowWarning(GuiStrings.GUI_CLR_FUNC_CANNOT_MODIFY);
						return;
					case "PC":
						Messages.ShowWarning(GuiStrings.GUI_CLR_PROC_CANNOT_MODIFY);
						return;
				}
			}
			catch (Exception ex)
			{
				LogHelper.LogException("Exception in InvokeChangeParameters", ex);
				HandleExceptionForRefactors(ex, obj);
			}

			// Sub-objects are not excluded here, so a parameter under a function or procedure also
			// reaches RemoveParameter, with null as its second argument.
			if (obj.IsApplicable && (obj.ObjectClass == SqlObjClass.Function || obj.ObjectClass == SqlObjClass.Procedure))
			{
				try
				{
					RefactorManager.Instance.RemoveParameter(obj, null);
				}
				catch (Exception ex)
				{
					LogHelper.LogException("Exception in InvokeChangeParameters", ex);
					HandleExceptionForRefactors(ex, obj);
				}
			}
			else
				Messages.ShowWarning(GuiStrings.GUI_CANNOT_REFACTOR_CHANGE_PARAMMETERS);
		}

		/// <summary>
		/// Runs only for an applicable top-level table; anything else gets a warning. The result is
		/// false on every path, and Exec ignores it.
		/// </summary>
		private bool InvokeAddSurrogateKey(MSVSObjectInformation obj)
		{
			LogHelper.LogInformation("Refactor AddSurrogateKey is called.");
			if (!ShowEvaluationFormWrapper()) return false;
			if (obj.IsApplicable && obj.ObjectClass == SqlObjClass.Table && !obj.IsSubObject)
			{
				try
				{
					RefactorManager.Instance.AddSurrogateKey(obj);
				}
				catch (Exception ex)
				{
					LogHelper.LogException("Exception in InvokeAddSurrogateKey", ex);
					HandleExceptionForRefactors(ex, obj);
				}
			}
			else
				Messages.ShowWarning(GuiStrings.GUI_CANNOT_REFACTOR_ADD_SK);
			return false;
		}

		/// <summary>
		/// Uses the same gate as InvokeAddSurrogateKey: an applicable table that is not a
		/// sub-object, otherwise a warning.
		/// </summary>
		private void InvokeReplaceOneToManyLinks(MSVSObjectInformation obj)
		{
			LogHelper.LogInformation("Refactor CopyOneToManyLinks is called.");
			if (!ShowEvaluationFormWrapper()) return;
			if (obj.IsApplicable && obj.ObjectClass == SqlObjClass.Table && !obj.IsSubObject)
			{
				try
				{
					RefactorManager.Instance.ReplaceOneToManyLinks(obj);
				}
				catch (Exception ex)
				{
					LogHelper.LogException("Exception in InvokeReplaceOneToManyLinks", ex);
					HandleExceptionForRefactors(ex, obj);
				}
			}
			else
				Messages.ShowWarning(GuiStrings.GUI_CANNOT_REFACTOR_REPLACE_ONE_TO_MANY);
		}

		/// <summary>
		/// Uses the same table-only gate as the other table refactorings. Failures go to the
		/// overload that also checks the selected node's connection on permission errors.
		/// </summary>
		private void InvokeSplitTable(MSVSObjectInformation obj)
		{
			LogHelper.LogInformation("Refactor SplitTable is called.");
			if (!ShowEvaluationFormWrapper()) return;
			if (obj.IsApplicable && obj.ObjectClass == SqlObjClass.Table && !obj.IsSubObject)
			{
				try
				{
					RefactorManager.Instance.SplitTable(obj);
				}
				catch (Exception ex)
				{
					LogHelper.LogException("Exception in SplitTable", ex);
					HandleExceptionForRefactors(ex, obj);
				}
			}
			else
				Messages.ShowWarning(GuiStrings.GUI_CANNOT_REFACTOR_SPLIT_TABLE);
		}

		/// <summary>
		/// Accepts tables, views, functions and procedures, both top-level and as sub-objects.
		/// </summary>
		private void InvokeSmartRename(MSVSObjectInformation obj)
		{
			LogHelper.LogInformation("Refactor SmartRename is called.");

			if(!ShowEvaluationFormWrapper()) return;

			if (obj.IsApplicable && (obj.ObjectClass == SqlObjClass.Table || obj.ObjectClass == SqlObjClass.View || obj.ObjectClass == SqlObjClass.Function || obj.ObjectClass == SqlObjClass.Procedure))
			{
				try
				{
					// The type string comes from the class: a top-level table gives "Table" from
					// the enum name. A sub-object of a table or view gives "Column", and a
					// sub-object of a function or procedure gives "Parameter".
					string type = obj.ObjectClass.ToString();
					if (obj.IsSubObject)
					{
						switch (obj.ObjectClass)
						{
							case SqlObjClass.Table:
							case SqlObjClass.View:
								type = "Column";
								break;
							case SqlObjClass.Function:
							case SqlObjClass.Procedure:
								type = "Parameter";
								break;
						}
					}
					RefactorManager.Instance.SmartRename(obj, type);
				}
				catch (Exception ex)
				{
					LogHelper.LogException("Exception in InvokeSmartRename", ex);
					HandleExceptionForRefactors(ex, obj);
				}
			}
			else
				Messages.ShowWarning(GuiStrings.GUI_CANNOT_REFACTOR_SMART_RENAME);
		}
		#endregion
		#region Exception handling
		/// <summary>
		/// Picks how to show a failure by testing the message in order. Server-disabled and
		/// insufficient-permission messages are shown with the password masked by MaskPassword, and
		/// incorrect-input messages are masked inline. Messages containing "Keyword not supported"
		/// give a fixed OLE DB warning, and anything else goes to the exception reporter.
		/// </summary>
		private void HandleExceptionForRefactors(Exception ex)
		{
			if (Helper.IsServerDisabled(ex.Message) || Helper.IsInsufficientPermission(ex.Message))
			{
				Messages.ShowException(new Exception(MaskPassword(ex.Message)));
			}
			else if (Helper.AreInputParameterIncorrect(ex.Message))
			{
				string msg = ex.Message;
				try
				{
					if (msg.Contains("password="))
					{
						//removing password
						int indexPassword = msg.IndexOf("password=");
						int indexInitialCat = msg.IndexOf(";initial catalog");
						msg = msg.Replace(msg.Substring(indexPassword, (indexInitialCat - indexPassword)), "password=****;initial catalog");
					}
				}
				catch
				{
				}
				// A new Exception carries only the text, so the dialog shows the edited message
				// rather than the original exception.
				Messages.ShowException(new Exception(msg));
			}
			else if (ex.Message.Contains("Keyword not supported"))
			{
				Messages.ShowWarning(GuiStrings.OLEDB_COMMAND_NOT_SUPPORTED);
			}
			else
			{
				Utils.DisplayExceptionReporter(ex);
			}
		}
		/// <summary>
		/// Overload for Server Explorer refactorings. On an insufficient-permission message it
		/// shows the masked text and then calls Utils.CheckConnectionForSelectedNode for the
		/// selected object. Every other message goes to the general handler above, which also
		/// covers server-disabled messages.
		/// </summary>
		private void HandleExceptionForRefactors(Exception ex, MSVSObjectInformation obj)
		{
			if (Helper.IsInsufficientPermission(ex.Message))
			{
				Messages.ShowException(new Exception(MaskPassword(ex.Message)));
				Utils.CheckConnectionForSelectedNode(true, obj);
			}
			else
			{
				HandleExceptionForRefactors(ex);
			}
		}
		/// <summary>
		/// Returns the message unchanged when it has no "password=", and also when masking throws,
		/// because the empty catch falls through to the final return.
		/// </summary>
		private static string MaskPassword(string msg)
		{
			try
			{
				// The text from "password=" up to ";initial catalog" is masked. For example,
				// "...;password=abc;initial catalog=db" becomes "...;password=****;initial
				// catalog=db". Both markers are matched case-sensitively.
				if (msg.Contains("password="))
				{
					//removing password
					int indexPassword = msg.IndexOf("password=");
					int indexInitialCat = msg.IndexOf(";initial catalog");
					// IndexOf returns -1 when ";initial catalog" is absent, which is below any
					// password index. This branch therefore covers both a missing marker and one
					// that appears before the password.
					if (indexInitialCat < indexPassword)
					{
						// Without the catalog marker, the text up to the next ';' is masked.
						int indexEnd = msg.IndexOf(';', indexPassword);
						// With no later ';', the mask runs to the end of the text. Examples:
						// "password=abc;x" becomes "password=****;x", and "a;password=abc" becomes
						// "a;password=****".
						if (indexEnd < 0) indexEnd = msg.Length;
						return msg.Substring(0, indexPassword) + "password=****" + msg.Substring(indexEnd);
					}
					return msg.Replace(msg.Substring(indexPassword, (indexInitialCat - indexPassword)), "password=****;initial catalog");
				}
			}
			catch
			{
			}
			return msg;
		}
		#endregion
		#region UI Helpers
		/// <summary>
		/// Returns RefactorManager.Instance.InvokeOptions for the key; callers treat an empty
		/// string as meaning the key is free.
		/// </summary>
		string CheckShortcuts(string shortcut)
		{
			return RefactorManager.Instance.InvokeOptions(shortcut);
		}
		/// <summary>
		/// Keeps text and returns true when the key is free; otherwise it clears text through the
		/// ref parameter and returns false.
		/// </summary>
		bool ReturnShortcuts(ref string text)
		{
			if (RefactorManager.Instance.InvokeOptions(text).Length == 0)
			{
				return true;
			}

			text = String.Empty;

			return false;
		}
		/// <summary>
		/// Reloads the saved options and copies each shortcut switch and key text into the matching
		/// fields. UpdateShortcuts calls it first, and AddToMainMenu calls it before creating menus
		/// that take these values as constructor arguments. The format switch and text feed
		/// UpdateFormatSQLMenu rather than a command binding.
		/// </summary>
		private void LoadSchortcuts()
		{
			ApplicationOptions.Instance.Load();
			m_chkSplit = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckSplitTable;
			m_chkRename = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckSmartRename;
			m_chkSurogate = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckAddKey;
			m_chkParameters = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckChangeParameters;
			m_chkOneMany = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckReplaceRelationship;
			m_chkFormatCode = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckFormatSql;
			m_chkUnusedVar = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckFindUnused;
			m_chkWildCards = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckExpandWildcards;
			m_chkObjNames = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckQualifyName;
			m_chkScript = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckFormatFiles;

			m_txtSplit = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.SplitTable;
			m_txtRename = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.SmartRename;
			m_txtSurogate = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.AddKey;
			m_txtParameters = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.ChangeParameters;
			m_txtOneMany = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.ReplaceRelationship;
			m_txtFormatCode = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.FormatSql;
			m_txtUnusedVar = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.FindUnused;
			m_txtWildCards = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.ExpandWildcards;
			m_txtObjNames = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.QualifyName;
			m_txtScript = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.FormatFiles;

			// The four encapsulate switches and texts only feed UpdateShortcuts, since
			// EncapsulateAsMenu is built without them.
			m_chkEncapsulateProc = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckStoredProcedure;
			m_chkEncapsulateScalarFunc = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckScalarInline;
			m_chkEncapsulateTableFunc = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckTableInline;
			m_chkEncapsulateView = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckEncapsulateView;

			m_txtEncapsulateProc = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.StoredProcedure;
			m_txtEncapsulateScalarFunc = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.ScalarInline;
			m_txtEncapsulateTableFunc = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.TableInline;
			m_txtEncapsulateView = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.EncapsulateView;
		}
        /// <summary>
        /// Rebinds each refactoring command to its saved key. A command gets a single "Global::"
        /// binding when its switch is on and its text is non-empty; otherwise an empty array clears
        /// its bindings. For example, with m_chkSplit true and m_txtSplit "Ctrl+Shift+T",
        /// SplitTable is bound to "Global::Ctrl+Shift+T". An exception during any lookup stops the
        /// remaining bindings and reaches Exec's handler.
        /// </summary>
        private void UpdateShortcuts()
        {
            LoadSchortcuts();
            
            Command command = m_dte.Commands.Item(m_addIn.ProgID + ".SplitTable", -1);
            if (m_chkSplit && m_txtSplit.Length > 0)
                command.Bindings = new Object[] { "Global::" + m_txtSplit }; 
            else
                command.Bindings = new object[] { };

            command = m_dte.Commands.Item(m_addIn.ProgID + ".SmartRename", -1);
            if (m_chkRename && m_txtRename.Length > 0)
                command.Bindings = new Object[] { "Global::" + m_txtRename };
            else
                command.Bindings = new object[] { };

            command = m_dte.Commands.Item(m_addIn.ProgID + ".AddSurrogateKey", -1);
            if (m_chkSurogate && m_txtSurogate.Length > 0)
                command.Bindings = new Object[] { "Global::" + m_txtSurogate };
            else
                command.Bindings = new object[] { };

            command = m_dte.Commands.Item(m_addIn.ProgID + ".ChangeParameters", -1);
            if (m_chkParameters && m_txtParameters.Length > 0)
                command.Bindings = new Object[] { "Global::" + m_txtParameters };
            else
                command.Bindings = new object[] { };

            command = m_dte.Commands.Item(m_addIn.ProgID + ".ReplaceOneToManyLink", -1);
            if (m_chkOneMany && m_txtOneMany.Length > 0)
                command.Bindings = new Object[] { "Global::" + m_txtOneMany };
            else
                command.Bindings = new object[] { };

            // Batch formatting uses the FormatFiles switch and text, which LoadSchortcuts stores
            // in m_chkScript and m_txtScript.
            command = m_dte.Commands.Item(m_addIn.ProgID + ".BatchFormatting", -1);
            if (m_chkScript && m_txtScript.Length > 0)
                command.Bindings = new Object[] { "Global::" + m_txtScript };
            else
                command.Bindings = new object[] { };

            command = m_dte.Commands.Item(m_addIn.ProgID + ".FindUnusedVariablesAndParameters", -1);
            if (m_chkUnusedVar && m_txtUnusedVar.Length > 0)
                command.Bindings = new Object[] { "Global::" + m_txtUnusedVar };
            else
                command.Bindings = new object[] { };

            command = m_dte.Commands.Item(m_addIn.ProgID + ".ExpandWildcards", -1);
            if (m_chkWildCards && m_txtWildCards.Length > 0)
                command.Bindings = new Object[] { "Global::" + m_txtWildCards };
            else
                command.Bindings = new object[] { };

            command = m_dte.Commands.Item(m_addIn.ProgID + ".QualifyObjectName", -1);
            if (m_chkObjNames && m_txtObjNames.Length > 0)
                command.Bindings = new Object[] { "Global::" + m_txtObjNames };
            else
                command.Bindings = new object[] { };

            command = m_dte.Commands.Item(m_addIn.ProgID + ".EncapsulateAsSP", -1);
            if (m_chkEncapsulateProc && m_txtEncapsulateProc.Length > 0)
                command.Bindings = new Object[] { "Global::" + m_txtEncapsulateProc };
            else
                command.Bindings = new object[] { };

            command = m_dte.Commands.Item(m_addIn.ProgID + ".EncapsulateAsScalarInlineFunction", -1);
            if (m_chkEncapsulateScalarFunc && m_txtEncapsulateScalarFunc.Length > 0)
                command.Bindings = new Object[] { "Global::" + m_txtEncapsulateScalarFunc };
            else
                command.Bindings = new object[] { };

            command = m_dte.Commands.Item(m_addIn.ProgID + ".EncapsulateAsTableInlineFunction", -1);
            if (m_chkEncapsulateTableFunc && m_txtEncapsulateTableFunc.Length > 0)
                command.Bindings = new Object[] { "Global::" + m_txtEncapsulateTableFunc };
            else
                command.Bindings = new object[] { };

            command = m_dte.Commands.Item(m_addIn.ProgID + ".EncapsulateAsView", -1);
            if (m_chkEncapsulateView && m_txtEncapsulateView.Length > 0)
                command.Bindings = new Object[] { "Global::" + m_txtEncapsulateView };
            else
                command.Bindings = new object[] { };
        }

		/// <summary>
		/// Leaves m_profileCollection with at least one profile. Saved profiles are used when any
		/// exist; otherwise one profile with default settings is created, stored in the options and
		/// saved, so the next load finds it.
		/// </summary>
		private void LoadProfiles()
		{
			m_profileCollection = new FormattingOptionsProfileCollection();

			/*People normally become aware of creating profiles from Preferences, where we show the
            user the option to set the default profile. Since many users never get to Preferences
            we wanted to make the profile load automatically on first launch. Therefore, when the 
            info from the profile is shown in the pop-up there will always be info for loaded profile.*/
			ApplicationOptions.Instance.Load();
			ApplicationOptions.Instance.Load();
			if (ApplicationOptions.Instance.Public.FormatColl.Count > 0)
			{
				m_profileCollection = ApplicationOptions.Instance.Public.FormatColl;
			}
			else
			{
				m_profileCollection = new FormattingOptionsProfileCollection();

				FormatOptionsProfile2 ProfileDefaultStyle = new FormatOptionsProfile2();
				ProfileDefaultStyle.LoadDefaultSettings();
				m_profileCollection.Add(ProfileDefaultStyle);
				ApplicationOptions.Instance.Public.FormatColl = m_profileCollection;
				ApplicationOptions.Instance.Save();
			}
		}

		/// <summary>
		/// Adds a button to the main menu.
		/// </summary>
		private void AddToMainMenu()
		{
			try
			{
				// Shortcuts and profiles are loaded first because several menu constructors take
				// the shortcut fields and the format menu is built from m_profileCollection.
				LoadSchortcuts();
				LoadProfiles();
				// A missing command bars object or active menu bar throws; the outer catch logs it
				// and rethrows to the caller.
				CommandBars commandBars = m_dte.CommandBars as CommandBars;
				if (commandBars == null) throw (new Exception("DTE.CommandBars object is unavailable."));

				CommandBar menuBarCommandBar = commandBars.ActiveMenuBar;
				if (menuBarCommandBar == null) throw (new Exception("MenuBar CommandBar object is unavailable."));

				try
				{
					// Reuses a top-level popup that already has this name. The Controls indexer
					// throws when none exists, and that exception is the path that creates the
					// popup.
					m_addInMainMenu = menuBarCommandBar.Controls[MAIN_MENU_NAME] as CommandBarPopup;
				}
				catch (Exception)
				{
					// The new popup is inserted at the index of the menu whose command bar is
					// named "Tools", or at index 1 when none is found. If several match, the last
					// one found wins.
					int indexToolsMenu = 1;
					foreach (CommandBarControl cmdCtrl in menuBarCommandBar.Controls)
					{
						if (cmdCtrl.Type == MsoControlType.msoControlPopup)
						{
							CommandBarPopup popup = (CommandBarPopup)cmdCtrl;

							if (popup.CommandBar.Name == "Tools")
							{
								indexToolsMenu = cmdCtrl.Index;
							}
						}
					}
					// The index is passed as the Before position, and the final true adds the
					// popup as a temporary control.
					m_addInMainMenu = menuBarCommandBar.Controls.Add(MsoControlType.msoControlPopup, System.Type.Missing, System.Type.Missing, indexToolsMenu, true) as CommandBarPopup;
					if (m_addInMainMenu == null) throw (new Exception("addInMainMenu CommandBar object couldn't be created."));

					try
					{
						// Setting the command bar name can fail; that is only logged, and the
						// caption is still set so the menu shows its text.
						m_addInMainMenu.CommandBar.Name = MAIN_MENU_NAME;
					}
					catch (Exception ex)
					{
						LogHelper.LogException(ex);
					}
					m_addInMainMenu.Caption = MAIN_MENU_NAME;
				}

				// The add-in's own popup goes at position 1 of the top-level popup, with the same
				// set-name-then-caption handling.
				m_addInMenu = m_addInMainMenu.CommandBar.Controls.Add(MsoControlType.msoControlPopup, System.Type.Missing, System.Type.Missing, 1, true) as CommandBarPopup;
				if (m_addInMenu == null) throw (new Exception("AddInMenu CommandBar object couldn't be created."));

				try
				{
					m_addInMenu.CommandBar.Name = MENU_ID;
				}
				catch (Exception ex)
				{
					LogHelper.LogException(ex);
				}
				m_addInMenu.Caption = MENU_NAME;

				// Cleared before refilling because Dictionary.Add throws on a key already present,
				// so a second build would otherwise fail on the first item.
				s_menus.Clear();

				AboutMenu aboutMenu = new AboutMenu(m_dte, m_addIn);
				aboutMenu.AddCommand(m_addInMenu.CommandBar);
				// Every item follows the same steps: create it, add its control to the popup, then
				// register it under "{ProgID}.{ShortName}", the form Exec compares against. Two
				// items with the same ShortName would make Add throw and abort the build.
				s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, aboutMenu.ShortName), aboutMenu);
				
				HelpMenu helpMenu = new HelpMenu(m_dte, m_addIn);
				helpMenu.AddCommand(m_addInMenu.CommandBar);
				s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, helpMenu.ShortName), helpMenu);

				SupportForumMenu supportForumMenu = new SupportForumMenu(m_dte, m_addIn);
				supportForumMenu.AddCommand(m_addInMenu.CommandBar);
				s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, supportForumMenu.ShortName), supportForumMenu);

				CheckForUpdatesMenu checkForUpdatesMenu = new CheckForUpdatesMenu(m_dte, m_addIn);
				checkForUpdatesMenu.AddCommand(m_addInMenu.CommandBar);
				s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, checkForUpdatesMenu.ShortName), checkForUpdatesMenu);

				ShortcutOptionsMenu shortCutOptMenu = new ShortcutOptionsMenu(m_dte, m_addIn);
				shortCutOptMenu.AddCommand(m_addInMenu.CommandBar);
				s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, shortCutOptMenu.ShortName), shortCutOptMenu);

				QualifyObjectNameMenu qualifyObjNameMenu = new QualifyObjectNameMenu(m_dte, m_addIn, m_chkObjNames, m_txtObjNames);
				qualifyObjNameMenu.AddCommand(m_addInMenu.CommandBar);
				s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, qualifyObjNameMenu.ShortName), qualifyObjNameMenu);

				ExpandWildcardsMenu expandWildCMenu = new ExpandWildcardsMenu(m_dte, m_addIn, m_chkWildCards, m_txtWildCards);
				expandWildCMenu.AddCommand(m_addInMenu.CommandBar);
				s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, expandWildCMenu.ShortName), expandWildCMenu);

				EncapsulateAsMenu encapsulateAsMenu = new EncapsulateAsMenu(m_dte, m_addIn);
				encapsulateAsMenu.AddCommand(m_addInMenu.CommandBar);
				s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, encapsulateAsMenu.ShortName), encapsulateAsMenu);
				// The encapsulate, copy-code and format menus are each followed by a
				// RefactorManager update. Each update receives s_menus and the popup's command bar
				// after its parent item is registered.
				RefactorManager.Instance.UpdateEncapsulateAsMenu(encapsulateAsMenu, s_menus, m_addInMenu.CommandBar);

				FindUnusedVariablesAndParametersMenu findUnusedVarAndParamMenu = new FindUnusedVariablesAndParametersMenu(m_dte, m_addIn, m_chkUnusedVar, m_txtUnusedVar);
				findUnusedVarAndParamMenu.AddCommand(m_addInMenu.CommandBar);
				s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, findUnusedVarAndParamMenu.ShortName), findUnusedVarAndParamMenu);

				CopyCodeAsMenu copyCodeAsMenu = new CopyCodeAsMenu(m_dte, m_addIn);
				copyCodeAsMenu.AddCommand(m_addInMenu.CommandBar);
				s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, copyCodeAsMenu.ShortName), copyCodeAsMenu);
				RefactorManager.Instance.UpdateCopySqlCodeMenu(copyCodeAsMenu, s_menus, m_addInMenu.CommandBar);

				BatchFormattingMenu bfcodeMenu = new BatchFormattingMenu(m_dte, m_addIn, m_chkScript, m_txtScript);
				bfcodeMenu.AddCommand(m_addInMenu.CommandBar);
				s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, bfcodeMenu.ShortName), bfcodeMenu);

				m_formatSqlMenu2 = new FormatSqlMenu2(m_dte, m_addIn);
				m_formatSqlMenu2.AddCommand(m_addInMenu.CommandBar);
				s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, m_formatSqlMenu2.ShortName), m_formatSqlMenu2);
				// The format menu is built from the profiles loaded above, together with the
				// format shortcut switch and text.
				RefactorManager.Instance.UpdateFormatSQLMenu(m_formatSqlMenu2, s_menus, m_addIn.ProgID, m_profileCollection, m_chkFormatCode, m_txtFormatCode, m_addInMenu.CommandBar);


				ReplaceOneToManyLinkMenu oneToManyMenu = new ReplaceOneToManyLinkMenu(m_dte, m_addIn, m_chkOneMany, m_txtOneMany);
				oneToManyMenu.AddCommand(m_addInMenu.CommandBar);
				s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, oneToManyMenu.ShortName), oneToManyMenu);

				ChangeParametersMenu changeParamsMenu = new ChangeParametersMenu(m_dte, m_addIn, m_chkParameters, m_txtParameters);
				changeParamsMenu.AddCommand(m_addInMenu.CommandBar);
				s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, changeParamsMenu.ShortName), changeParamsMenu);

				AddSurrogateKeyMenu addSkMenu = new AddSurrogateKeyMenu(m_dte, m_addIn, m_chkSurogate, m_txtSurogate);
				addSkMenu.AddCommand(m_addInMenu.CommandBar);
				s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, addSkMenu.ShortName), addSkMenu);

				SmartRenameMenu renameMenu = new SmartRenameMenu(m_dte, m_addIn, m_chkRename, m_txtRename);
				renameMenu.AddCommand(m_addInMenu.CommandBar);
				s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, renameMenu.ShortName), renameMenu);

				SplitTableMenu splitMenu = new SplitTableMenu(m_dte, m_addIn, m_chkSplit, m_txtSplit);
				splitMenu.AddCommand(m_addInMenu.CommandBar);
				s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, splitMenu.ShortName), splitMenu);

				ChangeConnectionMenu changeConnection = new ChangeConnectionMenu(m_dte, m_addIn);
				changeConnection.AddCommand(m_addInMenu.CommandBar);
				s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, changeConnection.ShortName), changeConnection);

				// Separators are applied only after all items exist. Each top-level control, and
				// each control inside a sub-popup, takes BeginGroup from the registered item with
				// the same button text. Only one level of nested popups is visited.
				foreach (CommandBarControl itemInstance in m_addInMenu.Controls)
				{
					itemInstance.BeginGroup = DoesCommandBeginGroup(itemInstance.Caption, s_menus);
					CommandBarPopup pop = itemInstance as CommandBarPopup;
					if (pop != null)
					{
						foreach (CommandBarControl subitemInstance in pop.Controls)
							subitemInstance.BeginGroup = DoesCommandBeginGroup(subitemInstance.Caption, s_menus);
					}
				}
			}
			catch (Exception ex)
			{
				LogHelper.LogException("Error creating main menu commands", ex);
				throw;
			}
		}
		/// <summary>
		/// Returns SeparatorMenu of the first registered item whose ButtonText compares equal to
		/// the caption through StringUtility.Compare with true, or false when no item matches.
		/// </summary>
		private bool DoesCommandBeginGroup(string commandCaption, Dictionary<string, AddInMenuItemBase> dict)
		{
			bool group = false;
			foreach (KeyValuePair<string, AddInMenuItemBase> keyVal in dict)
			{
				if (StringUtility.Compare(keyVal.Value.ButtonText, commandCaption, true) == 0)
				{
					group = keyVal.Value.SeparatorMenu;
					break;
				}
			}
			return group;
		}
		/// <summary>
		/// Deletes the registered *_CONTEXT commands one at a time. Each lookup and delete sits in
		/// its own empty catch, so a command that does not exist does not stop the others.
		/// </summary>
		private void DeleteAllOldCommands()
		{
			try
			{
				Command command = m_dte.Commands.Item(m_addIn.ProgID + ".SplitTableContext", -1);
				if (command != null)
				{
					command.Delete();
				}
			}
			catch
			{
			}
			try
			{
				Command command = m_dte.Commands.Item(m_addIn.ProgID + ".SmartRenameContext", -1);
				if (command != null)
				{
					command.Delete();
				}
			}
			catch
			{
			}
			try
			{
				Command command = m_dte.Commands.Item(m_addIn.ProgID + ".ChangeParametersContext", -1);
				if (command != null)
				{
					command.Delete();
				}
			}
			catch
			{
			}
			try
			{
				Command command = m_dte.Commands.Item(m_addIn.ProgID + ".AddSurrogateKeyContext", -1);
				if (command != null)
				{
					command.Delete();
				}
			}
			catch
			{
			}
			try
			{
				Command command = m_dte.Commands.Item(m_addIn.ProgID + ".ReplaceOneToManyContext", -1);
				if (command != null)
				{
					command.Delete();
				}
			}
			catch
			{
			}
		}
		private string GetToolbarName(string name)
		{
			try
			{
				// Reads a string resource named after the host's locale: the two-letter language
				// code plus "Tools", with Chinese cultures using the parent culture's name
				// instead. For example, a German locale looks up "deTools".
				System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager("iucon.ssms.ObjectFinder.CommandBar", Assembly.GetExecutingAssembly());
				CultureInfo cultureInfo = new CultureInfo(m_dte.LocaleID);
				string resourceTag = cultureInfo.TwoLetterISOLanguageName == "zh" ? cultureInfo.Parent.Name : cultureInfo.TwoLetterISOLanguageName;
				string resourceName = resourceTag + "Tools";
				return resourceManager.GetString(resourceName);
			}
			catch (System.Resources.MissingManifestResourceException)
			{
			}
			catch (Exception ex)
			{
				LogHelper.LogException("Error in SsmsCommandTarget::GetToolbarName", ex);
			}
			// Missing resources fall back silently to the given name; other failures are logged
			// first and then fall back the same way.
			return name;
		}

		/// <summary>
		/// Window activation handler: the SQL context-menu item is visible only while the newly
		/// focused window passes IsSqlWindow. Nothing changes when no window gained focus or the
		/// item was never created, and errors are logged.
		/// </summary>
		public void WindowActivated(EnvDTE.Window gotFocus, EnvDTE.Window lostFocus)
		{
            try
            {
                if (gotFocus != null && m_codeWindowContextSqlMenu != null)
                {
                    if (IsSqlWindow(gotFocus))
                        m_codeWindowContextSqlMenu.Visible = true;
                    else
                        m_codeWindowContextSqlMenu.Visible = false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in MsvsCommandTarget::WindowActivated", ex);
            }
		}

		#endregion
	}
}
