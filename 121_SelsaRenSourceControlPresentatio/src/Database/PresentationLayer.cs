/*
 * Gives a database object explorer its Windows Forms entry points for source control.
 * InvokeMenuCommand routes menu choices to linking and unlinking a database, committing, checking
 * out and locking objects, static data links and the various forms, while the other public methods
 * cover activation, updates, help pages and creating or upgrading the SQL framework objects. Every
 * member is static, so MainWindow, UISynchronizationContext and the list of sessions already
 * checked for a framework upgrade are shared by all callers. Long operations run between
 * Initializer.Start and Initializer.Stop, and failures are usually logged through AddinLogger and
 * reported with MetroMessage rather than rethrown.
 */
using SelsaRen.Activation;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SC;
using SelsaRen.Common.SC.Enums;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.NewImplementation;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SourceControl.UI.NewImplementation;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Forms;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Forms.Initializer;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Updater;
using SelsaRen.Diff;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.ActionCenter;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.DatabaseLayer;
using SelsaRen.SourceControl.Domain.DatabaseLayer.Framework;
using SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Service;
using SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Domain.Options.ConvertOldOptions;
using SelsaRen.SourceControl.Domain.Service.DatabaseVersion;
using SelsaRen.SourceControl.Domain.Telemetry;
using SelsaRen.SourceControl.Domain.Util;
using SelsaRen.SourceControl.Presentation.ActionCenter.View;
using SelsaRen.SourceControl.Presentation.Branches;
using SelsaRen.SourceControl.Presentation.History;
using SelsaRen.SourceControl.Presentation.InputCommentForm;
using SelsaRen.SourceControl.Presentation.MigrationScripts;
using SelsaRen.SourceControl.Presentation.ObjectStatus;
using SelsaRen.SourceControl.Presentation.Options;
using SelsaRen.SourceControl.Presentation.Options.ViewModels;
using SelsaRen.SourceControl.Presentation.Options.Views;
using SelsaRen.SourceControl.Presentation.Options.Views.Filtering;
using SelsaRen.SourceControl.Presentation.Properties;
using SelsaRen.SourceControl.Presentation.ShowLabels;
using SelsaRen.SourceControl.Presentation.StaticData;
using SelsaRen.SourceControl.Presentation.UI.Forms;
using SelsaRen.SourceControl.Presentation.ViewLogs;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using HelpNavigator = System.Windows.Forms.HelpNavigator;

using DatabaseInfo = SelsaRen.SourceControl.Domain.DatabaseLayer.DatabaseInfo;
using DatabaseModel = SelsaRen.Common.SC.Enums.DatabaseModel;
namespace SelsaRen.SourceControl.Presentation.Database
{
    /// <summary>
    /// All state lives in static members, so a value such as MainWindow applies to every caller in
    /// the process, and the upgrade-check list keeps its entries until
    /// ResetDatabasesCheckedForSQLFrameworkUpgrade removes them.
    /// </summary>
    public static class PresentationLayer
    {
        /// <summary>
        /// Both texts are searched for as substrings of
        /// PermissionInfo.MissingPermissionsMessageSharedModel to decide which shared-model
        /// permission hint to show. If neither substring is found, the database-level hint is
        /// chosen as the fallback.
        /// </summary>
        const string CONTROL_SERVER = "Control server";
        const string VIEW_ANY_DEFINITION = "View any definition";
        /// <summary>
        /// Sessions already examined by UpgradeSQLFramework in this process. A session is added
        /// before any upgrade work, so a database whose check ended early, through missing
        /// permissions or a failure, is not examined again until
        /// ResetDatabasesCheckedForSQLFrameworkUpgrade removes it. Lookups use
        /// DatabaseAndUserEquals, while removal matches ServerName and DisplayName.
        /// </summary>
        private static readonly List<MsSQLConnectionInfo> s_databasesCheckedForSQLFrameworkUpgrade = new List<MsSQLConnectionInfo>();

        /// <summary>
        /// Handed to LoginForm.Show when the source control engine reports a failed connection;
        /// this is the only place it is read.
        /// </summary>
        public static SynchronizationContext UISynchronizationContext { get; set; }

        /// <summary>
        /// Owner window for most messages and forms shown here. The Help.ShowHelp calls pass null
        /// instead, and CreateSQLFramework uses its parentForm argument when one is given.
        /// </summary>
        public static IWin32Window MainWindow { get; set; }

        public static void About()
        {
            ActivationUI.ShowAbout(MainWindow, ActivationManager.Instance(), -1);
        }

        public static void Activate()
        {
            // An already activated product only gets an information message; the activation dialog
            // and its telemetry are skipped.
            if (ActivationManager.Instance().State == ActivationState.Activated)
            {
                MetroMessage.Info(MainWindow, GUIStrings.ALREADY_ACTIVATED);
                return;
            }

            // The sensor is created before the dialog opens and disposed only after the outcome
            // has been added, so its data includes Success or Fail.
            var sensor = new FeatureSensor($"Integrator.MainMenu", "Activation");

            var success = ActivationUI.ShowActivation(MainWindow, ActivationManager.Instance(), false);

            sensor.AddData(new Dictionary<string, string>() {{"Status", success ? "Success" : "Fail"}});
            sensor.Dispose();
        }

        public static void ContactUs()
        {
            System.Windows.Forms.Help.ShowHelp(null, GUIStrings.CONTACT_US);
        }

        public static void ConvertOldOptions()
        {
            // ConvertOldOptions runs first; if it throws, MoveDataFolders is not attempted, and
            // the user sees the invalid options message instead of the exception text.
            try
            {
                OptionsConverter.ConvertOldOptions();
                OptionsConverter.MoveDataFolders();
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                MetroMessage.Info(MainWindow, GUIStrings.OPTIONS_FILE_IS_NOT_VALID);
            }
        }

        public static bool CopyFilesToDatabaseScripts(LinkDatabaseInfo linkDatabaseInfo)
        {
            // Copies the source control working folder (LocalProjectPath) into the database's
            // scripts folder (LocalPath). TryToLink treats a false result as a failed link, and
            // Link then removes what was already created.
            try
            {
                IOHelper.CopyDirectory(linkDatabaseInfo.SourceControlConnectionInfo.LocalProjectPath, linkDatabaseInfo.DatabaseInfo.LocalPath, false, true);
                return true;
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                MetroMessage.Info(MainWindow, ex.Message);
                return false;
            }
        }

        public static bool CreateSQLFramework(LinkDatabaseInfo linkDatabaseInfo, Form parentForm = null)
        {
            // The sensor records model, framework version and action before any work, and the
            // outcome fills in Status or ErrorMessage. Version is formatted with the invariant
            // culture, so the text does not depend on regional settings.
            var frameworkSensor = new FrameworkSensor()
            {
                Model = linkDatabaseInfo.DatabaseInfo.DatabaseModel,
                Version = Framework.VERSION.ToString(CultureInfo.InvariantCulture),
                Action = "Create"
            };

            try
            {
                // The progress indicator is stopped in the catch block before the error message
                // appears and again in finally, so it is down on both the success path and the
                // failure path.
                Initializer.Start(GUIStrings.CREATING_FRAMEWORK_OBJECTS);
                DatabaseHandler.CreateSQLFramework(linkDatabaseInfo);
                frameworkSensor.Status = true;
                return true;
            }
            catch (Exception ex)
            {
                Initializer.Stop();
                AddinLogger.Instance.Exception(ex);

                // A caller that is showing its own form can pass it as parentForm so that form
                // owns the message; otherwise MainWindow is used.
                MetroMessage.Info(parentForm ?? MainWindow, ex.Message);
                frameworkSensor.ErrorMessage = ex.Message;
                
                return false;
            }
            finally
            {
                Initializer.Stop();
                frameworkSensor.Dispose();
            }
        }

        public static void GetUpdates()
        {
            // ShowTrialNotice acts as a gate: the update check runs only when it returns true.
            if (ActivationUI.ShowTrialNotice(MainWindow, ActivationManager.Instance()))
            {
                ProductUpdater.CheckForUpdates(MainWindow, ActivationManager.Instance());
            }
        }

        public static void Help()
        {
            System.Windows.Forms.Help.ShowHelp(null, GUIStrings.HELP_ONLINE_LOCATION);
        }

        public static void InvokeMenuCommand(MenuEnum menuEnum, SQLObject sqlObject, LinkDatabaseInfo linkDatabaseInfo,
            bool isDatabaseNode, MsSQLConnectionInfo currentSession, Action<LinkedStatus> linkedStatusCallback,
            Action<LinkDatabaseInfo> changeDetectedCallback)
        {
            // Each case uses only the arguments it needs, so sqlObject, linkDatabaseInfo,
            // currentSession and the callbacks can go unused for a given command. A value not
            // listed here throws ArgumentOutOfRangeException.
            switch (menuEnum)
            {
                case MenuEnum.CommitChange:
                    CommitChange(sqlObject, linkDatabaseInfo);
                    break;
                case MenuEnum.CheckOut:
                    CheckOut(sqlObject, linkDatabaseInfo.DatabaseInfo);
                    break;
                case MenuEnum.CheckOutAndLock:
                    CheckOutAndLock(sqlObject, linkDatabaseInfo.DatabaseInfo);
                    break;
                case MenuEnum.ViewLogging:
                    // A database node shows the change log for the whole link; an object node
                    // filters it to sqlObject.
                    if (isDatabaseNode)
                        ChangeLogForm.ShowForm(linkDatabaseInfo);
                    else
                        ChangeLogForm.ShowForm(linkDatabaseInfo, sqlObject);
                    break;
                case MenuEnum.StaticDataLink:
                    new FeatureSensor("ObjectExplorer.ObjectStatus", "Link_static_data").Dispose();

                    // Static data can only be linked for a table with a primary key, so an empty
                    // key result stops here with an information message.
                    if (String.IsNullOrEmpty(StaticDataHandler.GetPrimaryKey(sqlObject.Schema, sqlObject.Name,
                        linkDatabaseInfo)))
                    {
                        MetroMessage.Info(MainWindow, GUIStrings.TABLES_WITHOUT_KEY_INFO);
                        break;
                    }

                    // An object excluded from linking cannot have its static data linked either.
                    if (linkDatabaseInfo.DatabaseInfo.SqlObjectInfoCollection[sqlObject].IsExcluded)
                    {
                        MetroMessage.Info(MainWindow, GUIStrings.NOT_ABLE_TO_STLINK_GLOBALLY_EX_OBJECT1);
                        break;
                    }

                    // After the linked status is set, StaticDataLinked is read back, and the
                    // message reports linked or unlinked from that result rather than from the
                    // request.
                    StaticDataHandler.SetStaticDataLinkedStatus(linkDatabaseInfo, new List<SQLObject> { sqlObject });

                    MetroMessage.Info(MainWindow, StaticDataHandler.StaticDataLinked(linkDatabaseInfo, sqlObject)
                        ? string.Format(GUIStrings.STATIC_DATA_SINGLE_ACTION_ADD, sqlObject.Name, "linked")
                        : string.Format(GUIStrings.STATIC_DATA_SINGLE_ACTION_ADD, sqlObject.Name, "unlinked"));

                    // The refresh banner is shown only when the Action Center is visible, but
                    // RefreshInfoMessageDisplayed is set on any existing instance, whether it is
                    // visible or not.
                    if (EventHandlerHelper.IsActionCenterVisible())
                    {
                        ActionCenter.View.ActionCenter.Instance?.ShowRefreshInfo(true,
                            GUIStrings.DATABASE_CHANGES_DETECTED_REFRESH_AC, false, linkDatabaseInfo);

                    }

                    if (ActionCenter.View.ActionCenter.Instance != null)
                    {
                        ActionCenter.View.ActionCenter.Instance.RefreshInfoMessageDisplayed =
                            GUIStrings.DATABASE_CHANGES_DETECTED_REFRESH_AC;
                    }

                    break;
                case MenuEnum.MigrationScripts:
                    MigrationScriptsForm.ShowForm(linkDatabaseInfo);
                    break;
                case MenuEnum.ObjectHistory:
                    HistoryForm.ShowForm(linkDatabaseInfo, sqlObject);
                    break;
                case MenuEnum.Labels:
                    Telemetry.Instance.FeatureClick(
                        "ObjectExplorer.Labels",
                        "Labels");
                    ShowLabelsForm.ShowForm(linkDatabaseInfo);
                    break;
                case MenuEnum.UndoCheckOutAndLock:
                    UndoCheckOutAndLock(sqlObject, linkDatabaseInfo.DatabaseInfo);
                    break;
                case MenuEnum.UnlinkObject:
                    // UnlinkObject excludes the object by passing state true, and LinkObject
                    // includes it by passing false. ExcludeInclude refuses to include an object
                    // that the global filter excludes.
                    ExcludeInclude(linkDatabaseInfo, sqlObject, true);
                    new FeatureSensor("ObjectExplorer.ObjectStatus", "UnlinkObject").Dispose();
                    break;
                case MenuEnum.LinkObject:
                    ExcludeInclude(linkDatabaseInfo, sqlObject, false);
                    new FeatureSensor("ObjectExplorer.ObjectStatus", "LinkObject").Dispose();
                    break;
                case MenuEnum.Branch:
                    CreateBranchFunctionality createBranchFunctionality=new CreateBranchFunctionality();
                    createBranchFunctionality.CreateBranchInvoke(linkDatabaseInfo);
                    break;
                case MenuEnum.Merge:
                    MergeBranchesFunctionality mergeBranchesFunctionality = new MergeBranchesFunctionality();
                    mergeBranchesFunctionality.MergeInvoke(linkDatabaseInfo);
                    break;
                case MenuEnum.ProjectHistory:
                    HistoryForm.ShowForm(linkDatabaseInfo);
                    break;
                case MenuEnum.UnlinkDatabase:
                    // The caller's linked status changes only when Unlink returns true; a declined
                    // prompt or any failure leaves it as it was.
                    if (!Unlink(currentSession))
                        break;

                    linkedStatusCallback(LinkedStatus.UnLinked);
                    break;               
                case MenuEnum.ObjectStatus:
                    ObjectStatusForm.ShowForm(linkDatabaseInfo);
                    break;
                case MenuEnum.Options:
                    // The flag is cleared before the modal options form opens. After the form
                    // closes, a true value therefore means something changed during this visit,
                    // and only then is changeDetectedCallback run.
                    CurrentSessionHelper.Instance.OptionsChanged = false;

                    OptionsForm.ShowForm(MainWindow);

                    if (CurrentSessionHelper.Instance.OptionsChanged)
                        changeDetectedCallback(linkDatabaseInfo);
                    break;
                case MenuEnum.ApplyAllToDatabase:
                    new FeatureSensor("ObjectExplorer.ObjectStatus", "Apply_all_from_object_explorer").Dispose();

                    ActionCenter.View.ActionCenter.ShowForm(linkDatabaseInfo, true);
                    break;
                case MenuEnum.GoOnline:
                    // The sensor name is chosen from the state before the toggle, so a database
                    // that is currently offline records going online.
                    if (linkDatabaseInfo.IsLinkedInOffline)
                        new FeatureSensor("ObjectExplorer.ObjectStatus", "Going_online_in_action_center").Dispose();
                    else
                        new FeatureSensor("ObjectExplorer.ObjectStatus", "Going_offline_in_action_center").Dispose();

                    // Only Git and Mercurial links may switch between offline and online. Other
                    // source control types get a message and keep their current mode.
                    if (linkDatabaseInfo.SourceControlConnectionInfo.SourceControlType != SCNativeType.GIT &&
                        linkDatabaseInfo.SourceControlConnectionInfo.SourceControlType != SCNativeType.Mercurial)
                    {
                        MetroMessage.Info(MainWindow, GUIStrings.CANNOT_GO_OFFLINE_WITH_NONDISTRIBUTED_SC);
                        break;
                    }

                    // The toggle changes linkDatabaseInfo in memory; nothing is saved here.
                    linkDatabaseInfo.IsLinkedInOffline = !linkDatabaseInfo.IsLinkedInOffline;

                    // When the Action Center is open, its view is refreshed, and GoOnline is
                    // called only after switching back to online.
                    if (EventHandlerHelper.IsActionCenterVisible())
                    {
                        ActionCenter.View.ActionCenter.Instance.UpdateActionCenterView(linkDatabaseInfo);

                        if (!linkDatabaseInfo.IsLinkedInOffline)
                        {
                            ActionCenter.View.ActionCenter.Instance.GoOnline(linkDatabaseInfo);
                        }
                    }                    
                    break;
                case MenuEnum.LinkDatabase:
                    // After a successful link, the Action Center is opened with link info read
                    // from currentSession, because the link now exists for that session; the
                    // linkDatabaseInfo argument is not used in this case.
                    if (Link(currentSession))
                    {
                        linkedStatusCallback(LinkedStatus.Linked);

                        var sensor = new FeatureSensor("Forms.ActionCenter",
                            "First_Action_center_opening_after_linking");

                        ActionCenter.View.ActionCenter.ShowForm(currentSession.GetLinkInfo(), false);
                        sensor.Dispose();
                    }
                    break;
                case MenuEnum.StaticDataForm:
                    StaticDataForm.ShowForm(MainWindow, currentSession);
                    break;      
                case MenuEnum.ActionCenter:
                    new FeatureSensor("ObjectExplorer.ObjectStatus", "Action_center").Dispose();
                    ActionCenter.View.ActionCenter.ShowForm(linkDatabaseInfo, false);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(menuEnum), menuEnum, null);
            }
        }

        private static void ExcludeInclude(LinkDatabaseInfo linkDatabaseInfo ,SQLObject sqlObject, bool state)
        {
            // State true excludes sqlObject and false includes it again. Including is refused for
            // an object that the session's global filter excludes, and in that case nothing is
            // changed or saved.
            if (!state && SharedModify.GetGlobalFilter(linkDatabaseInfo.DatabaseInfo.CurrentSession).ContainsEx(sqlObject))
            {
                MetroMessage.Info(MainWindow,
                    GUIStrings.NOT_ABLE_TO_LINK_GLOBALLY_EX_OBJECT);
                return;
            }
            
            // Options are saved right after the change so the exclusion state persists.
            linkDatabaseInfo.DatabaseInfo.SqlObjectInfoCollection.Exclude(sqlObject, state);
            NewApplicationOptions.Instance.Save();
        }

        public static bool IsDatabaseAccessible(MsSQLConnectionInfo currentSession)
        {
            // The progress indicator is stopped on both outcomes before returning. On failure, the
            // message names the database and the server display name.
            Initializer.Start(GUIStrings.CHECK_ACCESSIBILITY);

            if (DatabaseHandler.IsDatabaseAccessible(currentSession))
            {
                Initializer.Stop();
                return true;
            }

            Initializer.Stop();
            MetroMessage.Info(MainWindow, string.Format(GUIStrings.DB_IS_NOT_ACCESSIBLE,
                currentSession.DatabaseName, currentSession.DisplayName));

            return false;
        }

        public static bool IsDatabaseInSharedModel(DatabaseInfo databaseInfo)
        {
            return databaseInfo.DatabaseModel == DatabaseModel.Shared;
        }

        public static bool IsDatabaseLinked(MsSQLConnectionInfo currentSession)
        {
            return DatabaseHandler.IsDatabaseLinked(currentSession);
        }

        public static bool IsEvaluated(MenuEnum menuEnum)
        {
            // Unlinking is always allowed, even when the evaluation has expired.
            if (menuEnum == MenuEnum.UnlinkDatabase)
                return true;

            // check becomes true for an Expired state, or for an Evaluated state whose renewal
            // notice has not been suppressed. Any other state passes straight through.
            bool check=false;
            if(ActivationManager.Instance().State==ActivationState.Expired)
            {
                check=true;
            }else if(ActivationManager.Instance().State==ActivationState.Evaluated)
            {
                check = !NewApplicationOptions.Instance.General.DontShowRenewal;
            }


            if (!check)
                return true;

            // Declining the trial notice blocks the command.
            if (!ActivationUI.ShowTrialNotice(MainWindow, ActivationManager.Instance()))
            {
                return false;
            }

            // After the notice is accepted, DontShowRenewal is set in memory; it is not saved
            // here. Example: Evaluated with the flag false shows the notice once, and later calls
            // return true without it. An Expired state still shows the notice on every call,
            // because its check ignores the flag.
            NewApplicationOptions.Instance.General.DontShowRenewal = true;
            return true;
        }

        public static void ManageUpdates()
        {
            // Errors from update management are logged and shown as a warning instead of reaching
            // the caller.
            try
            {
                ProductUpdater.ManageUpdates();
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                MetroMessage.Warning(MainWindow, GUIStrings.ERROR_MANAGE_UPDATES, MessageBoxButtons.OK);
            }
        }

        public static void ProductPage()
        {
            System.Windows.Forms.Help.ShowHelp(null, GUIStrings.PRODUCT_PAGE_URL);
        }

        public static void ResetDatabasesCheckedForSQLFrameworkUpgrade(MsSQLConnectionInfo session)
        {
            // Removing the entry lets the next UpgradeSQLFramework call examine this database
            // again. Matching is by ServerName and DisplayName, so every stored session with those
            // values is removed.
            s_databasesCheckedForSQLFrameworkUpgrade.RemoveAll(cs => cs.ServerName == session.ServerName && cs.DisplayName == session.DisplayName);

        }

        public static void SendLogs()
        {
            AddinLogger.SendLogs(MainWindow);
        }

        public static void SetDelegateOnSourceControlEngine()
        {
            // Each call subscribes both handlers once more, and an event handler that is added
            // twice runs twice.
            SourceControlImplementor.OnConnectionFailed += ShowLoginForm;

            SourceControlImplementor.OnException += ShowExceptionMessage;
        }

        private static void ShowExceptionMessage(Exception ex)
        {
            // Handler for SourceControlImplementor.OnException. It stops the progress indicator
            // first, then shows only the exception text.
            Initializer.Stop();

            MetroMessage.Info(MainWindow, ex.Message);
        }

        public static void SupportCenter()
        {
            System.Windows.Forms.Help.ShowHelp(null, GUIStrings.HELP_SUPPORT_CENTER);
        }

        public static void InitTheme()
        {
            Initializer.Theme = SelsaRen.SourceControl.Domain.ThemeOptions.Instance.Theme;
        }

        public static void UpgradeTfs(LinkDatabaseInfo linkDatabaseInfo)
        {
            // The flag is captured so that finally saves options only if this run changed it.
            var isUpgraded = NewApplicationOptions.Instance.General.IsTfsUpgraded;

            try
            {
                // Once IsTfsUpgraded is true, the method does nothing. The early return still
                // passes through finally, which saves nothing because the flag is unchanged.
                if (isUpgraded)
                    return;

                // Drivers whose SupportsProjectType is false are skipped without setting the flag,
                // so the check runs again on the next call.
                if (!linkDatabaseInfo.SourceControlConnectionInfo.Driver().InvokeSafe<bool>(sc => sc.SupportsProjectType))
                    return;

                Initializer.Start(GUIStrings.UPGRADING_TFS);

                // The result of CleanupOldWorkspaces decides the outcome. True sets the flag and
                // reports success; false reports failure and leaves the flag unset, so the next
                // call tries again.
                if (linkDatabaseInfo.SourceControlConnectionInfo.Driver().InvokeSafe(sc => sc.CleanupOldWorkspaces()))
                {
                    NewApplicationOptions.Instance.General.IsTfsUpgraded = true;

                    Initializer.Stop();
                    MetroMessage.Info(MainWindow, GUIStrings.TFS_UPGRADED_SUCCESSFULLY);
                }
                else
                {
                    Initializer.Stop();
                    MetroMessage.Info(MainWindow, GUIStrings.TFS_NOT_UPGRADED);
                }
            }
            catch (Exception ex)
            {
                // Unlike UpgradeSQLFramework, this method reports a failure and then rethrows it
                // to the caller.
                AddinLogger.Instance.Exception(ex);

                Initializer.Stop();
                MetroMessage.Info(MainWindow, GUIStrings.TFS_NOT_UPGRADED);
                throw;
            }
            finally
            {
                if (isUpgraded != NewApplicationOptions.Instance.General.IsTfsUpgraded)
                {
                    NewApplicationOptions.Instance.Save();
                }
            }
        }

        public static void UpgradeSQLFramework(LinkDatabaseInfo linkDatabaseInfo)
        {
            // IsUpgraded is captured so that finally saves options only when this call changed it.
            var uggraded = linkDatabaseInfo.DatabaseInfo.IsUpgraded;

            var frameworkSensor = new FrameworkSensor()
            {
                Model = linkDatabaseInfo.DatabaseInfo.DatabaseModel,
                Version = Framework.VERSION.ToString(CultureInfo.InvariantCulture),
                Action = "Upgrade"
            };

            try
            {
                var currentSession = linkDatabaseInfo.DatabaseInfo.CurrentSession;

                // Each database and user pair is examined at most once per process. Later calls
                // return at once, whatever the earlier outcome was.
                if(s_databasesCheckedForSQLFrameworkUpgrade.Any(session=>session.DatabaseAndUserEquals(currentSession)))
                {
                    return;
                }

                // The session is recorded before the IsUpgraded test, so a database already marked
                // as upgraded is also remembered and skips this lookup next time.
                s_databasesCheckedForSQLFrameworkUpgrade.Add(currentSession);

                if (uggraded)
                    return;

                // SQL Server 2005, 2008 and 2008 R2 are marked as upgraded without touching the
                // database. Example: a first call on a 2008 server adds the session and sets
                // IsUpgraded, and finally saves because the flag changed from false to true.
                switch (currentSession.GetSQLServerVersion())
                {
                    case SQLServerVersion.SQL2005:
                    case SQLServerVersion.SQL2008R2:
                    case SQLServerVersion.SQL2008:
                        linkDatabaseInfo.DatabaseInfo.IsUpgraded = true;
                        return;
                }

                // If this call throws, SQLFrameworkNeedsToUpgrade rethrows, and the catch below
                // reports the failure without marking the database as upgraded.
                if (!SQLFrameworkNeedsToUpgrade(linkDatabaseInfo))
                {
                    // A database that needs no upgrade still counts as a success in telemetry,
                    // with NoNeedToUpgrade recorded as the note, and it is marked as upgraded.
                    frameworkSensor.Status = true;
                    frameworkSensor.ErrorMessage = "NoNeedToUpgrade";

                    AddinLogger.Instance.Info("No need to upgrade SQL framework for database: " + linkDatabaseInfo.DatabaseInfo.ServerAndDb.Database);

                    linkDatabaseInfo.DatabaseInfo.IsUpgraded = true;
                    return;
                }

                // Missing permissions end the attempt after UserHasPermissionsToUpgrade has shown
                // its own message. IsUpgraded stays false, but the session is already in the
                // checked list.
                if (!UserHasPermissionsToUpgrade(linkDatabaseInfo, currentSession))
                {
                    frameworkSensor.PermissionsAreMissing = true;
                    return;
                }

                // The user is told about the upgrade before the progress indicator starts and the
                // upgrade runs.
                ShowUpgradeMessage(linkDatabaseInfo);

                Initializer.Start(GUIStrings.UPGRADING_FRAMEWORK_OBJECTS);

                DatabaseHandler.UpgradeSQLFramework(linkDatabaseInfo);
                frameworkSensor.Status = true;

                Initializer.Stop();
                MetroMessage.Info(MainWindow, GUIStrings.FRAMEWORK_UPGRADE_SUCCESSFUL);

                // IsUpgraded is set only after a successful upgrade. An exception from
                // DatabaseHandler skips this line and lands in the catch below.
                linkDatabaseInfo.DatabaseInfo.IsUpgraded = true;
            }
            catch (Exception ex)
            {
                // Failures are logged and reported but not rethrown, so the caller carries on
                // either way.
                AddinLogger.Instance.Exception(ex);

                Initializer.Stop();
                MetroMessage.Info(MainWindow, GUIStrings.FAILED_UPGRADE);
            }
            finally
            {
                frameworkSensor.Dispose();

                // Options are saved only when the flag changed, so early returns write nothing.
                if (uggraded != linkDatabaseInfo.DatabaseInfo.IsUpgraded)
                {
                    NewApplicationOptions.Instance.Save();
                }
            }
        }

        #region Private methods

        static void ShowUpgradeMessage(LinkDatabaseInfo linkDatabaseInfo)
        {
            // The shared-model text is used only for a Shared database on a server that is not a
            // cloud server. Dedicated databases, and Shared ones on a cloud server, get the
            // dedicated-model text.
            var message = GUIStrings.FRAMEWORK_OBJECTS_WILL_BE_UPGRADED_DEDICATED;

            if (linkDatabaseInfo.DatabaseInfo.DatabaseModel == DatabaseModel.Shared && !linkDatabaseInfo.DatabaseInfo.CurrentSession.IsCloudServer())
            {
                message = GUIStrings.FRAMEWORK_OBJECTS_WILL_BE_UPGRADED_SHARED;
            }

            MetroMessage.Info(MainWindow, message);
        }

        static bool CanUserLinkDatabase(MsSQLConnectionInfo currentSession, out PermissionInfo permissionInfo)
        {
            // permissionInfo is still null on exit if GetPermissionInfo threw. TryToLink uses it
            // only after a true result.
            permissionInfo = null;
            try
            {
                Initializer.Start(GUIStrings.CHEKING_PERMISSIONS);

                permissionInfo = DatabaseHandler.GetPermissionInfo(currentSession, false);

                // The nullable model is read once and passed to both checks;
                // CanUserLinkOnNotLinkedDatabase treats null as not linked.
                var linkedDatabaseModel = DatabaseHandler.IsDatabaseLinkedByOtherUser(currentSession);

                // Both checks must pass. Each one stops the progress indicator and shows its own
                // message before returning false.
                if (!CanUserLinkOnAlreadyLinkedDatabase(currentSession, permissionInfo, linkedDatabaseModel))
                    return false;

                if (!CanUserLinkOnNotLinkedDatabase(currentSession, permissionInfo, linkedDatabaseModel))
                    return false;

                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including one from the permission query, is shown as a formatted
                // warning and counts as not allowed. finally always stops the progress indicator.
                MetroMessage.Warning(MainWindow, SelsaRen.SourceControl.Domain.Common.UI.FormatExceptionMessage(ex), MessageBoxButtons.OK);
                return false;
            }
            finally
            {
                Initializer.Stop();
            }
        }

        static bool CanUserLinkOnAlreadyLinkedDatabase(MsSQLConnectionInfo currentSession, PermissionInfo permissionInfo,
            DatabaseModel? databaseModel)
        {
            // Only the dedicated-model rule applies here, so a database linked as Shared, or not
            // linked at all, passes.
            if (!CanUserLinkOnDedicatedDatabase(databaseModel))
                return false;

            return true;
        }

        static bool CanUserLinkOnDedicatedDatabase(DatabaseModel? databaseModel)
        {
            // For a nullable enum, null compares unequal to Dedicated, so an unlinked database
            // returns true just as a Shared one does.
            if (databaseModel != DatabaseModel.Dedicated)
                return true;

            Initializer.Stop();
            MetroMessage.Info(MainWindow, GUIStrings.DATABASE_ALREADY_DEDICATED);
            return false;
        }

        static bool CanUserLinkOnNotLinkedDatabase(MsSQLConnectionInfo currentSession, PermissionInfo permissionInfo,
            DatabaseModel? databaseModel)
        {
            // This check matters only for a database that nobody has linked yet; any linked model
            // returns true at once.
            if (databaseModel != null)
                return true;

            if (!CanUserLinkOnSelectedDatabase(currentSession))
                return false;

            return true;
        }

        static bool CanUserLinkOnSelectedDatabase(MsSQLConnectionInfo currentSession)
        {
            // Azure SQL and Azure V12 databases may always be linked. On other servers, linking is
            // refused when the name from FrameworkShared.GetFrameworkDatabaseName equals the
            // selected DatabaseName.
            if (currentSession.GetSQLServerVersion() == SQLServerVersion.SQLAzure
                || currentSession.GetSQLServerVersion() == SQLServerVersion.SQLAzureV12
                || FrameworkShared.GetFrameworkDatabaseName(currentSession) != currentSession.DatabaseName)
                return true;

            Initializer.Stop();
            MetroMessage.Info(MainWindow, GUIStrings.DATABASE_USED_FOR_FRAMEWORK_ONLY);
            return false;
        }

        static bool CanUserLinkWithAnyPermissions(MsSQLConnectionInfo currentSession, PermissionInfo permissionInfo)
        {
            // When HasPermissionsAnyModel is true, nothing is shown and linking may go on.
            if (permissionInfo.HasPermissionsAnyModel)
                return true;

            // The dedicated and shared missing-permission texts are each prefixed with a tab and a
            // bullet. The shared-model hint from GetSharedPermissionsMessageNotLinkedDatabase sits
            // between them.
            var message =
                string.Format(
                    GUIStrings.LACK_OF_PERMISSIONS, currentSession.DisplayName, currentSession.DatabaseName,
                    "\t• " + permissionInfo.MissingPermissionsMessageDedicatedModel,
                    GetSharedPermissionsMessageNotLinkedDatabase(currentSession, permissionInfo),
                    "\t• " + permissionInfo.MissingPermissionsMessageSharedModel);
            
            Initializer.Stop();
            MetroMessage.Info(MainWindow, message);

            return false;
        }

        static bool CheckIfMigrationScriptAttached(SQLObject sqlObject, LinkDatabaseInfo linkDatabaseInfo)
        {
            // The ?. operator yields null when the collection indexer returns null for the object.
            var migrationScriptGuid = linkDatabaseInfo.DatabaseInfo.SqlObjectInfoCollection[sqlObject]?.MigrationScriptGuid;
            var defaultGuid = Guid.Empty;

            // Only Guid.Empty returns false. Example: a stored empty Guid returns false, so
            // StopCommitChange lets the commit continue. A null result or any other Guid returns
            // true, and the commit is refused with the migration script message.
            if (migrationScriptGuid == null)
            {
                return true;
            }

            if (migrationScriptGuid == defaultGuid)
            {
                return false;
            }

            return true;
        }

        static void CheckOut(SQLObject sqlObject, DatabaseInfo databaseInfo)
        {
            try
            {
                // The shared record carries the owning database user and the checked-out and
                // edited flags that StopCheckOut tests.
                Objects getSharedObject = sqlObject.GetSharedObject(databaseInfo.CurrentSession);

                if (StopCheckOut(databaseInfo, getSharedObject))
                    return;

                // The server-side check-out happens first. The local SqlObjectInfoCollection entry
                // is updated only if that call did not throw.
                DatabaseHandler.CheckOut(getSharedObject, databaseInfo);

                databaseInfo.SqlObjectInfoCollection[sqlObject].CheckOut(true);
                var sensorData = new Dictionary<string, string> {{"ObjectType", sqlObject.Type.ToString() }};

                new FeatureSensor("ObjectExplorer.ObjectStatus", "CheckOut", sensorData).Dispose();
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                // The colon and line break put the inner message on its own line in the warning.
                var msg = ex.Message.Replace("with message", "with message: \r\n");

                MetroMessage.Warning(MainWindow, msg, MessageBoxButtons.OK);
            }
        }

        static void CheckOutAndLock(SQLObject sqlObject, DatabaseInfo databaseInfo)
        {
            try
            {
                // No confirmation prompts are shown here, unlike CheckOut. The server call runs
                // first, and the local state is updated after it.
                DatabaseHandler.CheckOutAndLock(sqlObject.GetSharedObject(databaseInfo.CurrentSession), databaseInfo);
                databaseInfo.SqlObjectInfoCollection[sqlObject].ChekcOutAndLock(true);
                var sensorData = new Dictionary<string, string> {{"ObjectType", sqlObject.Type.ToString()}};

                new FeatureSensor("ObjectExplorer.ObjectStatus", "CheckOutAndLock", sensorData).Dispose();
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                var msg = ex.Message.Replace("with message", "with message: \r\n");

                MetroMessage.Warning(MainWindow, msg, MessageBoxButtons.OK);
            }
        }

        private static void CleanFailedLinking(MsSQLConnectionInfo currentSession, LinkDatabaseInfo linkDatabaseInfo)
        {
            // Each cleanup step is passed to Utils.SafeExecute on its own, in this order:
            // framework objects, the source control mapping and repository mapping, the scripts
            // folder, the stored link, and the saved options.
            Utils.SafeExecute(() => DatabaseHandler.DeleteSQLFramework(linkDatabaseInfo));
            Utils.SafeExecute(() =>
            {
                var sourceControlConnectionInfo = linkDatabaseInfo.SourceControlConnectionInfo;
                sourceControlConnectionInfo.Driver().InvokeSafe(sc => sc.RemoveMapping());
                sourceControlConnectionInfo.Driver().InvokeSafe(sc => sc.UnmapRepository());
            });
            // DeleteDatabaseFolder deletes the parent of the path it receives. LocalPath is passed
            // as in Unlink, so the same folder is removed, plus the next level if it is left empty.
            Utils.SafeExecute(() => DeleteDatabaseFolder(linkDatabaseInfo.DatabaseInfo.LocalPath));
            Utils.SafeExecute(() => NewApplicationOptions.Instance.LinksCollection.RemoveLink(currentSession));
            Utils.SafeExecute(() => NewApplicationOptions.Instance.Save());
        }

        static void CommitChange(SQLObject sqlObject, LinkDatabaseInfo linkDatabaseInfo)
        {
            try
            {
                // StopCommitChange applies the prompts and rules that can cancel the commit
                // (offline mode, an attached migration script, shared-model ownership) before any
                // scripting work starts.
                if (StopCommitChange(sqlObject, linkDatabaseInfo))
                    return;

                var scripter = new Scripting();
                var sqlObjects = new List<SQLObject>();
                sqlObjects.Add(sqlObject);

                var sourceControlConnectionInfo = linkDatabaseInfo.SourceControlConnectionInfo;

                // LINQ Select is deferred, so this query is evaluated when PartialReload
                // enumerates it and again at FirstOrDefault below, each time against
                // scripter.Objects as it stands at that moment.
                var objsOnDb = sqlObjects
                            .Select(o => scripter.Objects.OfType<ISqlObject>().FirstOrDefault(x => x.Name == o.Name && x.GetSchemaName() == o.Schema && x.ObjectClass == o.Type)?? null);
  
                scripter.PartialReload(linkDatabaseInfo.DatabaseInfo.CurrentSession.ConnectionString, objsOnDb);

                // The working copy is updated before the comparisons, so the file in the project
                // path includes commits made by other users.
                sourceControlConnectionInfo.Driver().InvokeSafe<bool>(sc => sc.GetLatest(true));

                var localObjectScript = SelsaRen.SourceControl.Domain.ActionCenter.FileHandler.GetCorrectScriptForTexturalObjects(objsOnDb.FirstOrDefault());

                // originSCScript compares the fresh database script with the copy kept under the
                // database LocalPath. areThereNewChangesFromOtherUsers compares that same copy
                // with the file in the source control working folder.
                var originSCScript = SelsaRen.SourceControl.Domain.ActionCenter.FileHandler.CompareScripts(localObjectScript,
                    IO.ReadFile(IO.GetObjectFilePath2(linkDatabaseInfo.DatabaseInfo.LocalPath, sqlObject.Type,
                        sqlObject.Schema, sqlObject.Name)));

                var areThereNewChangesFromOtherUsers = SelsaRen.SourceControl.Domain.ActionCenter.FileHandler.CompareScripts(
                    IO.ReadFile(IO.GetObjectFilePath2(linkDatabaseInfo.DatabaseInfo.LocalPath, sqlObject.Type,
                    sqlObject.Schema, sqlObject.Name)), 
                    IO.ReadFile(IO.GetObjectFilePath2(sourceControlConnectionInfo.LocalProjectPath, sqlObject.Type,
                    sqlObject.Schema, sqlObject.Name)));
            
                // When neither comparison returns true, the commit stops with a conflict message
                // that points to the Action Center.
                if (!originSCScript && !areThereNewChangesFromOtherUsers)
                {
                    MetroMessage.Info(MainWindow, GUIStrings.CONFLICT_DETECTED_RESOLVE_CONFLICT_IN_ACTION_CENTER);
                    return;
                }

                var comment = string.Empty;

                // AzureDevOpsWithGit skips the comment form, so comment stays empty and
                // DEFAULT_COMMENT is used. Cancelling the form returns early, and finally still
                // stops the progress indicator.
                if (sourceControlConnectionInfo.SourceControlType != SCNativeType.AzureDevOpsWithGit)
                {
                    var form = new SelsaRen.SourceControlUI.UI.Forms.InputCommentForm(sqlObject.Schema + "." + sqlObject.Name, sqlObject.Type, 0)
                    {
                        CommentRequired = NewApplicationOptions.Instance.ActionCenter.RequireComments
                    };

                    if (form.ShowDialog(MainWindow) != DialogResult.OK) return;

                    Initializer.Start(GUIStrings.APPLYING);
                    comment = form.Comment;
                }

                var scriptFilePath = IO.GetObjectFilePath2(sourceControlConnectionInfo.LocalProjectPath, sqlObject.Type, sqlObject.Schema,
                    sqlObject.Name);

                // GetCommitChangeType must run before WriteToFile below, because once the script
                // is written the file always exists and Add could never be chosen. RelativePath is
                // built from an empty root, so it is relative to the project.
                var commitObject = new CommitObject()
                {
                    CommitChangeType = GetCommitChangeType(scriptFilePath),
                    Path = scriptFilePath,
                    RelativePath = IO.GetObjectFilePath2("", sqlObject.Type, sqlObject.Schema, sqlObject.Name)
                };

                SelsaRen.SourceControl.Domain.Common.IO.WriteToFile(scriptFilePath, localObjectScript);

                // Offline links call Commit and online links call CommitChanges, both with
                // DEFAULT_COMMENT when no comment was entered.
                if ((linkDatabaseInfo.IsLinkedInOffline
                        ? sourceControlConnectionInfo.Driver().InvokeSafe(sc => sc.Commit(new List<CommitObject>() { commitObject },
                            string.IsNullOrEmpty(comment) ? GUIStrings.DEFAULT_COMMENT : comment))
                        : sourceControlConnectionInfo.Driver().InvokeSafe(sc => sc.CommitChanges(new List<CommitObject>() { commitObject }, string.IsNullOrEmpty(comment) ? GUIStrings.DEFAULT_COMMENT : comment))))
                {
                    // After a successful commit, the same script is written under the database
                    // LocalPath. That is the copy originSCScript compares against on the next
                    // commit.
                    CopyFileToFolder(localObjectScript,
                        IO.GetObjectFilePath2(linkDatabaseInfo.DatabaseInfo.LocalPath, sqlObject.Type, sqlObject.Schema,sqlObject.Name));

                    Initializer.Stop();
                    MetroMessage.Info(MainWindow, GUIStrings.COMMIT_SUCCESSFUL);

                    if (EventHandlerHelper.IsActionCenterVisible())
                    {
                        ActionCenter.View.ActionCenter.Instance?.ShowRefreshInfo(true,
                            GUIStrings.DATABASE_CHANGES_DETECTED_REFRESH_AC, false, linkDatabaseInfo);
                    }

                    if (ActionCenter.View.ActionCenter.Instance != null)
                    {
                        ActionCenter.View.ActionCenter.Instance.RefreshInfoMessageDisplayed =
                            GUIStrings.DATABASE_CHANGES_DETECTED_REFRESH_AC;
                    }

                    // ModifyManager is told about the committed object only when the commit call
                    // returned true.
                    ModifyManager.Instance.CommitedObjects(linkDatabaseInfo.DatabaseInfo, sqlObject, false);                    
                }

                // The CheckIn sensor is recorded after the success block, so it is recorded even
                // when the commit call returned false.
                var sensorData = new Dictionary<string, string>
                {
                    { "ObjectType", sqlObject.Type.ToString() }
                };
                new FeatureSensor("ObjectExplorer.ObjectStatus", "CheckIn", sensorData).Dispose();
            }
            catch (Exception ex)
            {
                // Exceptions are only logged; no message is shown, and finally stops the progress
                // indicator.
                AddinLogger.Instance.Exception(ex);
                return;
            }
            finally
            {
                Initializer.Stop();
            }
        }

        private static void CopyFileToFolder(string script, string path)
        {
            IO.WriteToFile(path, script);
        }

        private static void DeleteDatabaseFolder(string databaseScriptsPath)
        {
            // Deletes the parent of the given path rather than the path itself, then removes that
            // parent's parent if it is left empty. Example: for A\B\C, folder A\B is deleted with
            // its contents, and A is deleted if nothing else remains in it.
            string parentPath = string.Empty;

            try
            {
                parentPath = Path.GetDirectoryName(databaseScriptsPath);

                var baseDirPath = Path.GetDirectoryName(parentPath);

                // The main folder goes through DeleteDirectoryWithReadOnlyFiles. The base folder
                // is removed with Directory.Delete, which only deletes an empty directory, hence
                // the emptiness check.
                Utility.DeleteDirectoryWithReadOnlyFiles(new DirectoryInfo(parentPath));

                if (Directory.Exists(baseDirPath) && Directory.GetFileSystemEntries(baseDirPath).Length == 0)
                    Directory.Delete(baseDirPath);
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so Unlink goes on to DeleteSQLFramework.
                // parentPath is still empty if GetDirectoryName threw.
                AddinLogger.Instance.Error("Unable to delete data folder: " + parentPath);
                AddinLogger.Instance.Exception(ex);
            }
        }

        private static void DeleteSQLFramework(LinkDatabaseInfo linkDatabaseInfo)
        {
            // Unlike CreateSQLFramework, this method shows no message and rethrows, which leaves
            // the report to Unlink's catch block. The sensor keeps the error text and is disposed
            // in finally.
            var frameworkSensor = new FrameworkSensor()
            {
                Model = linkDatabaseInfo.DatabaseInfo.DatabaseModel,
                Version = Framework.VERSION.ToString(CultureInfo.InvariantCulture),
                Action = "Delete"
            };

            try
            {
                DatabaseHandler.DeleteSQLFramework(linkDatabaseInfo);
                frameworkSensor.Status = true;
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                frameworkSensor.ErrorMessage = ex.Message;
                throw;
            }
            finally
            {
                frameworkSensor.Dispose();
            }
        }

        private static Dictionary<string, string> GetAdditionalData(LinkDatabaseInfo linkDatabaseInfo, bool success = true)
        {
            // Builds the telemetry fields for a link attempt: the source control type with spaces
            // removed, password storage, whether a default branch name was used, protocol and
            // model, plus two flags added only for TFS.
            var sourceControlConnectionInfo = linkDatabaseInfo.SourceControlConnectionInfo;
            var data = new Dictionary<string, string>() {{"Status", success ? "Success" : "Fail"}};
            data.Add("Type", sourceControlConnectionInfo.SourceControlType.ToString().Replace(" ", string.Empty));
            var remember = sourceControlConnectionInfo.StoreEncryptedPassword ? "True" : "False";
            data.Add("RememberPassword", remember);
            // DefaultBranchUsed is True only for an exact, case-sensitive match with one of the
            // three listed names; an empty or null branch gives False.
            var defaultBranch =
                !string.IsNullOrEmpty(sourceControlConnectionInfo.ActiveBranch) &&
                new[] { "master", "DefaultCollection", "default" }.Contains(sourceControlConnectionInfo.ActiveBranch)
                    ? "True"
                    : "False";
            data.Add("DefaultBranchUsed", defaultBranch);

            if (sourceControlConnectionInfo.SourceControlType == SCNativeType.TFS)
            {
                data.Add("UseWindowsAuth", sourceControlConnectionInfo.UseWindowsAuth ? "True" : "False");
                data.Add("TfsCheckInPolicy", sourceControlConnectionInfo.CheckInPolicy ? "True" : "False");
            }

            data.Add("Protocol", sourceControlConnectionInfo.Protocol.ToString());
            data.Add("Model", linkDatabaseInfo.DatabaseInfo.DatabaseModel.ToString());

            return data;
        }

        private static CommitChangeType GetCommitChangeType(string path)
        {
            // The change type is Add when the file is not yet in the working folder, and Modify
            // when it is.
            if (!File.Exists(path))
                return CommitChangeType.Add;

            return CommitChangeType.Modify;
        }

        private static LinkDatabaseInfo GetLinkDatabaseInfo(SetupParameters setupParameters)
        {
            try
            {
                // Returns null after logging and showing the error. TryToLink treats null as a
                // failed link, and Link then skips cleanup because nothing was created yet.
                return Utility.GetDatabaseInfo(setupParameters);
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                MetroMessage.Info(MainWindow, ex.Message);
                return null;
            }
        }

        static SetupParameters GetSetupParameters(MsSQLConnectionInfo currentSession, PermissionInfo permissionInfo)
        {
            // Fills in the linking wizard's defaults: the framework database name, whether another
            // user already linked the database in the shared model, and a local root folder
            // derived from the server and database names. IsDatabaseLinkedByOtherUser is queried
            // here again, separately from CanUserLinkDatabase.
            return new SetupParameters()
            {
                ProductInfo = SelsaRen.Common.Misc.ProductInfo.Instance,
                DatabaseSetupInfo = new DatabaseSetupInfo()
                {
                    CurrentSession = currentSession,
                    FrameworkDatabase = FrameworkShared.GetFrameworkDatabaseName(currentSession),
                    IsAlreadyLinkedAsShared =
                        DatabaseHandler.IsDatabaseLinkedByOtherUser(currentSession) == DatabaseModel.Shared
                },
                SourceControlConnectionInfo = new SourceControlConnectionInfo()
                {
                    LocalRootPath = Utility.GetDataDirectory(currentSession.ServerName, currentSession.DatabaseName)
                },
                PermissionInfo = permissionInfo
            };
        }

        static string GetSharedPermissionMessageOnSharedDatabase(MsSQLConnectionInfo currentSession,
            PermissionInfo permissionInfo)
        {
            // Chooses the server-level variant when the missing shared permissions include View
            // any definition, and the database-level variant otherwise. Replace turns the
            // two-character sequence backslash-t in the resource text into a real tab.
            var frameworkDb = FrameworkShared.GetFrameworkDatabaseName(currentSession);

            if (permissionInfo.MissingPermissionsMessageSharedModel.Contains(VIEW_ANY_DEFINITION))
            {
                return string.Format(GUIStrings.SHARED_PERMISSIONS_SERVER_DB_USER,
                    currentSession.DisplayName, frameworkDb).Replace("\\t", "\t");
            }
            else
            {
                return string.Format(GUIStrings.SHARED_PERMISSIONS_DB_USER,
                     currentSession.DisplayName, frameworkDb).Replace("\\t", "\t");
            }
        }

        static string GetSharedPermissionsMessageNotLinkedDatabase(MsSQLConnectionInfo currentSession,
            PermissionInfo permissionInfo)
        {
            // Order matters here. A message that mentions Control server gets the server hint even
            // if View any definition is also missing; only then is View any definition checked,
            // and the database-only hint is the fallback. Example: a message listing both selects
            // SHARED_PERMISSIONS_SERVER.
            if (permissionInfo.MissingPermissionsMessageSharedModel.Contains(CONTROL_SERVER))
            {
                return GUIStrings.SHARED_PERMISSIONS_SERVER.Replace("\\t", "\t");
            }
            else if (permissionInfo.MissingPermissionsMessageSharedModel.Contains(VIEW_ANY_DEFINITION))
            {
                return string.Format(GUIStrings.SHARED_PERMISSIONS_SERVER_DB.Replace("\\t", "\t"),
                    FrameworkShared.GetFrameworkDatabaseName(currentSession));
            }
            else
            {
                return string.Format(GUIStrings.SHARED_PERMISSIONS_DB.Replace("\\t", "\t"),
                    FrameworkShared.GetFrameworkDatabaseName(currentSession));
            }
        }

        static bool Link(MsSQLConnectionInfo currentSession)
        {
            // One sensor covers the whole attempt and is disposed on each of the three exits:
            // success, nothing created, or cleanup after a partial link.
            var sensor = new FeatureSensor("Forms.SetupWizardForm", "LinkingToSC");

            if (TryToLink(currentSession, out LinkDatabaseInfo linkDatabaseInfo))
            {
                AddinLogger.Instance.Info(string.Format("Database '{0}' is linked in the {1} development model",
                       linkDatabaseInfo.DatabaseInfo.ServerAndDb.Database,
                       linkDatabaseInfo.DatabaseInfo.DatabaseModel));

                var serverVersion = currentSession.GetSQLServerVersion();

                AddinLogger.Instance.Info("SQL Server version: '" +
                                          serverVersion.ToString() +
                                          "'");

                AddinLogger.Instance.Info("SQL Server name: '" +
                                          linkDatabaseInfo.DatabaseInfo.ServerAndDb.Server +
                                          "'");

                sensor.AddData(new Dictionary<string, string>() {{"Status", "Success"}});
                sensor.AddData(GetAdditionalData(linkDatabaseInfo));
                sensor.Dispose();
                return true;
            }

            // A null linkDatabaseInfo means TryToLink stopped before building the link info (a
            // permission refusal, a cancelled wizard, or a failed GetLinkDatabaseInfo), so there
            // is nothing to clean up.
            if (linkDatabaseInfo == null)
            {
                sensor.Dispose();
                return false;
            }

            // A non-null value with a false result means a later step failed or threw. The
            // framework objects, mappings, folder and stored link are therefore removed again.
            CleanFailedLinking(currentSession, linkDatabaseInfo);
            sensor.AddData(GetAdditionalData(linkDatabaseInfo, false));
            sensor.Dispose();
            return false;
        }

        static bool RemoveMapping(SourceControlConnectionInfo sourceControlConnectionInfo)
        {
            try
            {
                // Removing the mapping is optional and is offered only when the driver supports
                // it. The progress indicator is stopped for the question and restarted only if the
                // user agrees.
                if (sourceControlConnectionInfo.Driver().InvokeSafe<bool>(sc => sc.SupportRemoveMapping()))
                {
                    Initializer.Stop();
                    if (MetroMessage.Question(MainWindow, GUIStrings.DELETE_LINKING_INFORMATION, MessageBoxButtons.YesNo)
                        == DialogResult.Yes)
                    {
                        Initializer.Start(GUIStrings.REMOVING_LINK);

                        sourceControlConnectionInfo.Driver().InvokeSafe(sc => sc.RemoveMapping());
                    }
                }

                // UnmapRepository runs whether or not the mapping was removed, and the method
                // returns true even when the user answered No.
                sourceControlConnectionInfo.Driver().InvokeSafe(sc => sc.UnmapRepository());

                return true;
            }
            catch (Exception ex)
            {
                Initializer.Stop();

                AddinLogger.Instance.Exception(ex);

                MetroMessage.Info(MainWindow, ex.Message);
                return false;
            }
        }

        private static void ShowLoginForm(SourceControlConnectionInfo sourceControlConnectionInfo)
        {
            // Handler for OnConnectionFailed. The progress indicator's state and text are saved,
            // and it is hidden while the login form is shown. It is restarted with the same text
            // only if it was running before.
            var wasInitializerStarted = Initializer.Started;
            var initializerMessage = Initializer.Text;

            Initializer.Stop();

            LoginForm.Show(MainWindow, sourceControlConnectionInfo, UISynchronizationContext);

            if (wasInitializerStarted)
            {
                Initializer.Start(initializerMessage);
            }
        }

        static bool SQLFrameworkNeedsToUpgrade(LinkDatabaseInfo linkDatabaseInfo)
        {
            // When the check succeeds, the handler's answer is passed through unchanged.
            try
            {
                return DatabaseHandler.SQLFrameworkNeedsToUpgrade(linkDatabaseInfo);
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                // Called only for the permission messages it shows; its result is ignored, and
                // the exception is rethrown so the caller stops the upgrade attempt.
                UserHasPermissionsToUpgrade(linkDatabaseInfo, linkDatabaseInfo.DatabaseInfo.CurrentSession);
                throw;
            }
        }

        static bool StopCheckOut(DatabaseInfo databaseInfo, Objects objectLoaded)
        {
            // True means stop. An object owned by the current database user never prompts. For
            // another user's object, up to three confirmations follow: checked out, checked out
            // and edited, then edited. Example: an object that is checked out and edited needs
            // three Yes answers, while one with neither flag set returns false with no prompt.
            if (!DatabaseHandler.IsOtherUser(databaseInfo.CurrentSession, objectLoaded.DatabaseUser))
                return false;

            if (objectLoaded.IsCheckedOut)
            {
                if (MetroMessage.Warning(MainWindow, string.Format(GUIStrings.OBJECT_CHECKEDOUT_CHECKOUT,
                    objectLoaded.DatabaseUser), MessageBoxButtons.YesNo) != DialogResult.Yes)
                    return true;
            }

            if (objectLoaded.IsCheckedOut && objectLoaded.IsEdited)
            {
                if (MetroMessage.Warning(MainWindow, string.Format(GUIStrings.OBJECT_CHECKEDOUT_EDITED_CHECKOUT,
                    objectLoaded.DatabaseUser), MessageBoxButtons.YesNo) != DialogResult.Yes)
                    return true;
            }

            if (!objectLoaded.IsEdited) return false;
            
            if (MetroMessage.Warning(MainWindow, string.Format(GUIStrings.OBJECT_EDITED_CHECKOUT,
                objectLoaded.DatabaseUser), MessageBoxButtons.YesNo) == DialogResult.Yes) return false;
            
            return true;
        }

        static bool StopCommitChange(SQLObject sqlObject, LinkDatabaseInfo linkDatabaseInfo)
        {
            // An offline commit needs confirmation, and answering No stops it.
            if (linkDatabaseInfo.IsLinkedInOffline
                && MetroMessage.Question(MainWindow, GUIStrings.WORK_OFFLINE_COMMIT_MESSAGE,
                    MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return true;
            }

            // A true result from CheckIfMigrationScriptAttached blocks the commit with an
            // information message.
            if (CheckIfMigrationScriptAttached(sqlObject, linkDatabaseInfo))
            {
                MetroMessage.Info(MainWindow, string.Format(GUIStrings.COMMIT_NOT_ALLOWED_WHILE_MIG_EXISTS_FOR_THAT_OBJ));
                return true;
            }


            // The remaining ownership rules apply only to shared-model databases; databases in any
            // other model commit without them.
            if (!IsDatabaseInSharedModel(linkDatabaseInfo.DatabaseInfo))
                return false;

            var policy = linkDatabaseInfo.DatabaseInfo.GetSharedPolicy();
            var sharedObject = sqlObject.GetSharedObject(linkDatabaseInfo.DatabaseInfo.CurrentSession);
            var isOtherDatabaseUser =
                DatabaseHandler.IsOtherUser(linkDatabaseInfo.DatabaseInfo.CurrentSession, sharedObject.DatabaseUser);

            // If the shared policy forbids committing other users' changes, another user's object
            // is refused outright. Otherwise the user is warned and may go on.
            if (!policy.CommitOtherChanges && isOtherDatabaseUser)
            {
                MetroMessage.Info(MainWindow,
                    string.Format(GUIStrings.OBJECT_EDITED_BY_ANOTHER_COMMIT, sqlObject.Name, sharedObject.DatabaseUser));
                return true;
            }

            if (!isOtherDatabaseUser)
                return false;

            var message = string.Format(GUIStrings.OBJECT_EDITED_COMMIT, sqlObject.Name, sharedObject.DatabaseUser);

            // The warning text is picked by state, with later matches replacing earlier ones:
            // edited by default, then checked out, then checked out and locked. Only a Yes answer
            // lets the commit proceed.
            if (sharedObject.IsCheckedOut && !sharedObject.IsLocked)
                message = string.Format(GUIStrings.OBJECT_CHECKEDOUT_EDITED_COMMIT, sqlObject.Name,
                    sharedObject.DatabaseUser);

            if (sharedObject.IsCheckedOut && sharedObject.IsLocked)
                message = string.Format(GUIStrings.OBJECT_CHECKEDOUT_LOCKED_EDITED_COMMIT, sqlObject.Name,
                    sharedObject.DatabaseUser);

            return MetroMessage.Warning(MainWindow, message, MessageBoxButtons.YesNo) == DialogResult.Yes ? false : true;
        }

        static bool StopUndoCheckOutAndLock(DatabaseInfo databaseInfo, Objects objectFromTable)
        {
            // Only another user's checked-out object asks for confirmation, with different texts
            // for edited and unedited objects; every other case returns false.
            if (!DatabaseHandler.IsOtherUser(databaseInfo.CurrentSession, objectFromTable.DatabaseUser))
                return false;

            if (objectFromTable.IsEdited && objectFromTable.IsCheckedOut &&
                MetroMessage.Warning(MainWindow, string.Format(GUIStrings.OBJECT_CHECKEDOUT_AND_EDITED_UNDO,
                    objectFromTable.DatabaseUser), MessageBoxButtons.YesNo) != DialogResult.Yes)
                return true;

            if (!objectFromTable.IsEdited
                && objectFromTable.IsCheckedOut
                && MetroMessage.Warning(MainWindow, string.Format(GUIStrings.OBJECT_CHECKEDOUT_UNDO, objectFromTable.DatabaseUser),
                    MessageBoxButtons.YesNo) != DialogResult.Yes)
                return true;
            
            return false;
        }

        static bool TryToLink(MsSQLConnectionInfo currentSession, out LinkDatabaseInfo linkDatabaseInfo)
        {
            linkDatabaseInfo = null;
            try
            {
                // The steps run in order, and each false result aborts the link: permissions, the
                // linking wizard, building the link info, creating the framework objects, and
                // copying the working folder. The link is added to the options and saved only
                // after all of them succeed.
                if (!CanUserLinkDatabase(currentSession, out PermissionInfo permissionInfo))
                    return false;

                var objectFilterViewModel = new ObjectFilterViewModel();
                // The filter shown in the wizard hides its repository tab. Its Model becomes the
                // object collection of the new link below.
                objectFilterViewModel.ShowRepoTab = false;
                var objectFilter = new ObjectFilter(currentSession, objectFilterViewModel);

                var optionFormDiff = new ScriptOption(new SelsaRen.Diff.Engine.Options.Options());
                optionFormDiff.AddDefaultsFooter();

                FeatureSensor setupWizardTelemetry = new FeatureSensor("Forms", "SetupWizardForm");
                SetupParameters setupParameters =
                    LinkingWizardForm.ShowSetup(GetSetupParameters(currentSession, permissionInfo), false, objectFilter, optionFormDiff);
                setupWizardTelemetry.Dispose();

                // A null result means the wizard was cancelled. linkDatabaseInfo is still null, so
                // Link skips cleanup.
                if (setupParameters == null)
                    return false;

                linkDatabaseInfo = GetLinkDatabaseInfo(setupParameters);

                if (linkDatabaseInfo == null)
                    return false;

                // When the wizard left no filter model or no comparison options, a fresh
                // collection for the session and default options are used instead.
                linkDatabaseInfo.DatabaseInfo.SqlObjectInfoCollection = objectFilterViewModel.Model ?? new SqlObjectInfoCollection(currentSession);
                linkDatabaseInfo.ComparisonOptions = optionFormDiff.ComparisonOptions.Options ?? new SelsaRen.Diff.Engine.Options.Options();

                // From here on linkDatabaseInfo is set, so a false result or an exception makes
                // Link call CleanFailedLinking.
                if (!CreateSQLFramework(linkDatabaseInfo))
                    return false;

                if (!CopyFilesToDatabaseScripts(linkDatabaseInfo))
                    return false;

                NewApplicationOptions.Instance.LinksCollection.AddLink(linkDatabaseInfo);
                NewApplicationOptions.Instance.Save();
                return true;
            }
            catch (Exception ex)
            {
                // Exceptions are reported here, and the out value keeps whatever was assigned
                // before the throw.
                AddinLogger.Instance.Exception(ex);
                MetroMessage.Info(MainWindow, ex.Message);
                return false;
            }
        }

        static void UndoCheckOutAndLock(SQLObject sqlObject, DatabaseInfo databaseInfo)
        {
            try
            {
                // StopUndoCheckOutAndLock prompts only for another user's checked-out object.
                // DatabaseHandler.UndoCheckOutAndLock runs first, and the local entry is then
                // cleared with ChekcOutAndLock(false).
                var objectFromTable = sqlObject.GetSharedObject(databaseInfo.CurrentSession);
                if (StopUndoCheckOutAndLock(databaseInfo, objectFromTable))
                    return;

                DatabaseHandler.UndoCheckOutAndLock(databaseInfo, objectFromTable);
                databaseInfo.SqlObjectInfoCollection[sqlObject].ChekcOutAndLock(false);
                var sensorData = new Dictionary<string, string> {{"ObjectType", sqlObject.Type.ToString() }};

                new FeatureSensor("ObjectExplorer.ObjectStatus", "UndoCheckOutAndLock", sensorData).Dispose();
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                var msg = ex.Message.Replace("with message", "with message: \r\n");

                MetroMessage.Warning(MainWindow, msg, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Deletes all information from DB and from the hard drive about current connection
        /// </summary>
        static bool Unlink(MsSQLConnectionInfo currentSession)
        {
            // The success path and both failure paths add a Status before disposing the sensor;
            // the failure paths also add a Reason.
            var sensor = new FeatureSensor("ObjectExplorer.DatabaseOptions", "Unlink");

            try
            {
                var linkInfo = currentSession.GetLinkInfo();

                // Any answer other than Yes, including Cancel, leaves the link untouched.
                if (MetroMessage.Question(MainWindow, string.Format(GUIStrings.DISCONNECT_DATABASE_FROM_SOURCE_CONTROL, currentSession.DatabaseName), MessageBoxButtons.YesNoCancel)
                    != DialogResult.Yes)
                    return false;

                Initializer.Start(GUIStrings.REMOVING_LINK);

                // The stored link is removed and saved before the source control mapping is
                // touched, so a later failure still leaves the database unlinked in the options.
                NewApplicationOptions.Instance.LinksCollection.RemoveLink(currentSession);
                NewApplicationOptions.Instance.Save();
                
                if (!RemoveMapping(linkInfo.SourceControlConnectionInfo))
                {
                    sensor.AddData(new Dictionary<string, string>() { {"Status", "Fail"}, {"Reason", "RemovingMappingFailed"} });
                    sensor.Dispose();
                    return false;
                }
                // DeleteDatabaseFolder logs its own failures, while DeleteSQLFramework rethrows
                // into the catch below.
                DeleteDatabaseFolder(linkInfo.DatabaseInfo.LocalPath);
                DeleteSQLFramework(linkInfo);

                sensor.AddData(new Dictionary<string, string>() { {"Status", "Success"} });
                sensor.Dispose();

                ActionCenter.View.ActionCenter.Instance.History.Remove(linkInfo);

                return true;
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                Initializer.Stop();

                // After a failure, answering Yes opens the help topic on unlinking.
                if (MetroMessage.Question(MainWindow,
                        string.Format(GUIStrings.REMOVE_LINK_DATABASE_NOT_DONE, currentSession.DatabaseName), MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
                {
                    System.Windows.Forms.Help.ShowHelp(null, GUIStrings.HELP_UNLINK_DATABASE);
                }
                sensor.AddData(new Dictionary<string, string>() { { "Status", "Fail" }, { "Reason", "ExceptionThrown" }, { "Error", ex.Message } });
                sensor.Dispose();
                return false;
            }
            finally
            {
                Initializer.Stop();
            }
        }

        static bool UserHasPermissionsToUpgrade(LinkDatabaseInfo linkDatabaseInfo, MsSQLConnectionInfo currentSession)
        {
            // Permissions are queried with true here, whereas CanUserLinkDatabase passes false.
            var permissionInfo = DatabaseHandler.GetPermissionInfo(currentSession, true);
            var serverVersion = currentSession.GetSQLServerVersion();

            // Only the model the database is linked in is checked: Shared needs shared-model
            // permissions and Dedicated needs dedicated-model ones. For Shared, Azure SQL and
            // Azure V12 get a different message from other servers. Any other combination returns
            // true.
            if (linkDatabaseInfo.DatabaseInfo.DatabaseModel == DatabaseModel.Shared
                && !permissionInfo.HasPermissionsSharedModel)
            {
                if (serverVersion == SQLServerVersion.SQLAzure || serverVersion == SQLServerVersion.SQLAzureV12)
                {
                    MetroMessage.Info(MainWindow, string.Format(GUIStrings.SHARED_PERMISSIONS_MISSING_ON_UPGRADE,
                        permissionInfo.MissingPermissionsMessageSharedModel));
                }
                else
                {
                    MetroMessage.Info(MainWindow, string.Format(GUIStrings.SHARED_PERMISSIONS_MISSING_ON_UPGRADE_MULTI,
                        permissionInfo.MissingPermissionsMessageSharedModel));
                }

                return false;
            }

            if (linkDatabaseInfo.DatabaseInfo.DatabaseModel == DatabaseModel.Dedicated
                && !permissionInfo.HasPermissionsDedicatedModel)
            {
                MetroMessage.Info(MainWindow, string.Format(GUIStrings.DEDICATED_PERMISSIONS_MISSING_ON_UPGRADE,
                    permissionInfo.MissingPermissionsMessageDedicatedModel));
                return false;
            }

            return true;    
        }

        #endregion
    }
}
