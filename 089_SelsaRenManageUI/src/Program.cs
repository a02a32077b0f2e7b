/*
 * Entry point of the management application: it sets up a dated log file, hooks process-wide and
 * UI-thread exception handlers plus an exit handler that stops telemetry, and then runs startup.
 * Startup either handles a repository-delete command line and returns its result, or configures
 * skins, options and telemetry, may end after an update check, lets only one instance through a
 * named mutex, and builds the main form. An /audit argument can run an audit without the window;
 * otherwise the form runs once the trial notice passes. The process returns 0 except when the
 * repository delete fails.
 */
using SelsaRen.Common.Helpers;
using System;
using SelsaRen.Communications;
using SelsaRen.Enforce.UI;
using SelsaRen.Manage.Backup.Helpers;
using SelsaRen.Manage.Correlation;
using SelsaRen.Manage.Correlation.Shared;
using SelsaRen.Manage.DataQuery;
using SelsaRen.Manage.PropertyBag;
using SelsaRen.Manage.Shared.Extensions;
using SelsaRen.Manage.UI.Forms;
using DevExpress.Skins;
using DevExpress.UserSkins;
using SevenZipSharp;
using Microsoft.SqlServer.Management.Smo;
using SevenZipSharp.Interface;
using TaskScheduler = SelsaRen.Manage.UI.TaskSchedulerHelpers;
using System.Xml.Serialization;
using System.IO.Compression;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Activation;
using SelsaRen.Audit.Engine;
using SelsaRen.Communications.Protocol;
using SelsaRen.Common.Db;
using SelsaRen.Common.Discovery;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Excel;
using SelsaRen.Common.Misc;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Enforce.Engine;
using SelsaRen.Enforce.Enums;
using SelsaRen.Enforce.Interfaces;
using SelsaRen.Enforce.Shared;
using SelsaRen.Manage.CRD;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Helpers;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Interfaces;
using SelsaRen.Manage.Shared.Protocol;
using SelsaRen.Manage.UI.Classes;
using SelsaRen.Manage.UI.Classes.Installers;
using SelsaRen.Manage.UI.Controls;
using SelsaRen.Manage.UI.Properties;
using Resources = SelsaRen.Manage.UI.Properties.Resources;
using SelsaRen.Updater;
using System.Threading.Tasks;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Trace;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using SelsaRen.Common.Logging;
using System.Data.Entity.Core;

namespace SelsaRen.Manage.UI
{
    static class Program
    {
        /// <summary>
        /// Name of the mutex held while the main form runs, so a second launch that opens the same
        /// name finds it owned and exits.
        /// </summary>
        private const string APPLICATION_MUTEX = "SelsaRenManage";

        /// <summary>
        /// The user's Documents folder plus SelsaRen\SelsaRen Manage, computed once when the class
        /// initializes; nothing here creates the folder.
        /// </summary>
        public static readonly string DocumentsFolder = System.IO.Path.Combine(
            System.Environment.GetFolderPath(Environment.SpecialFolder.Personal),
            "SelsaRen",
            "SelsaRen Manage");

        public static readonly string AppName = Utils.AppName;

        /// <summary>
        /// Set to the main form just after it is built; until then it is null, so crashes raised
        /// earlier reach HandleCrash with no owner window.
        /// </summary>
        private static IWin32Window MainForm = null;

        /// <summary>
        /// Raw command-line arguments, assigned at the very start of RunSelsaRenManage before any
        /// branch.
        /// </summary>
        public static string[] tmpArgs;

        /// <summary>
        /// Stopping telemetry can throw; the failure is sent to telemetry and the log instead of
        /// escaping the exit event.
        /// </summary>
        private static void Application_ApplicationExit(object sender, EventArgs e)
        {
            try
            {
                Telemetry.Instance.Stop();
            }
            catch (Exception ex)
            {
                Telemetry.Instance.Exception(ex);
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// On the UI thread, SQL and Entity Framework errors are shown as the repository being
        /// unavailable, with telemetry but no log entry, while any other exception goes to the full
        /// crash path.
        /// </summary>
        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            if (e.Exception is SqlException)
            {
                Telemetry.Instance.Exception(e.Exception);
                MetroMessage.Info(null, Resources.CrdUnavailable);
            }
            else if (e.Exception is EntityException)
            {
                Telemetry.Instance.Exception(e.Exception);
                MetroMessage.Info(null, Resources.CrdUnavailable);
            }
            else
            {
                DisplayException(e.Exception);
            }
        }

        /// <summary>
        /// Unlike the UI-thread handler, this one also logs SQL and entity errors. ExceptionObject
        /// need not be an Exception, in which case the as-cast passes null on.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (e.ExceptionObject is SqlException)
            {
                Telemetry.Instance.Exception(e.ExceptionObject as Exception);
                Logger.Exception(e.ExceptionObject as Exception);
                MetroMessage.Info(null, Resources.CrdUnavailable);
            }
            else if (e.ExceptionObject is EntityException)
            {
                Telemetry.Instance.Exception(e.ExceptionObject as Exception);
                Logger.Exception(e.ExceptionObject as Exception);
                MetroMessage.Info(null, Resources.CrdUnavailable);
            }
            else
            {
                DisplayException(e.ExceptionObject as Exception);
            }
        }

        /// <summary>
        /// Becomes the process exit code: 0 when the database removal reports success, 1 when it
        /// reports false or throws.
        /// </summary>
        private static int DeleteRepository()
        {
            try
            {
                return CrdInstaller.DeleteDatabase() ? 0 : 1;
            }
            catch (Exception e)
            {
                Telemetry.Instance.Exception(e);
                Logger.Exception(e);
                return 1;
            }
        }

        /// <summary>
        /// Logging happens first, outside the try, so the record exists even if telemetry or the
        /// crash dialog then fails; those failures are caught and logged instead of escaping.
        /// </summary>
        private static void DisplayException(Exception e)
        {
            Logger.Fatal("UNHANDLED EXCEPTION");
            Logger.Exception(e);

            try
            {
                Telemetry.Instance.Exception(e);
                SelsaRen.Common.UI.ErrorHandlingSupport.HandleCrash(MainForm, e, true);
            }
            catch (Exception inner)
            {
                Telemetry.Instance.Exception(inner);
                Logger.Exception(inner);
            }
        }

        private static void InitializeLogging()
        {
            Logger.LogFolder = Utils.LogFolder;
            // The name carries the start date as eight digits, year then month then day, fixed at
            // startup, so a run that passes midnight keeps writing to the same file.
            Logger.LogFileName = string.Format("SelsaRenManage.{0}.log", DateTime.Now.ToString("yyyyMMdd"));
            Logger.Level = LoggingLevel.Debug;
            // 10 * 1024 * 1024 = 10,485,760 bytes.
            Logger.MaxLogSize = 10 * 1024 * 1024;
        }

        [System.STAThread()]
        static int Main(string[] args)
        {
            #region enable logging
            // Logging is configured first so the version line and any later startup error can be
            // written.
            InitializeLogging();
            #endregion

            #region version print to log
            Logger.Info("SelsaRen Manage {0}.{1}.{2}", Assembly.GetEntryAssembly().GetName().Version.Major, Assembly.GetEntryAssembly().GetName().Version.Minor, Assembly.GetEntryAssembly().GetName().Version.Build);
            #endregion

            // Handlers are attached before any skin, option or form setup, so failures from that
            // point on reach them.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            System.Windows.Forms.Application.ThreadException += Application_ThreadException;
            System.Windows.Forms.Application.ApplicationExit += Application_ApplicationExit;

            return RunSelsaRenManage(args);
        }

        private static int RunSelsaRenManage(string[] args)
        {
            tmpArgs = args;
            // Only a list of exactly one argument equal to this switch takes this path, returning
            // before skins, telemetry or the mutex are set up; any extra argument sends it into a
            // normal start.
            if (args.Length == 1 && args.FirstOrDefault() == "/Control=DeleteRepository")
            {
                return DeleteRepository();
            }

            try
            {
                System.Windows.Forms.Application.EnableVisualStyles();
                System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                BonusSkins.Register();
                SkinManager.EnableFormSkins();

                ProductInfo.Instance.Initialize(SelsaRenProductId.Manage);
                ManageOptions.Instance.Load();
                ManageOptions options = ManageOptions.Instance;

                // Telemetry is tagged Registered when activation state is Activated and Trial
                // otherwise.
                Telemetry.Instance.Initialize(ActivationManager.Instance().State == SelsaRen.Activation.ActivationState.Activated
                    ? "Registered"
                    : "Trial", ManageOptions.Instance);

                Telemetry.Instance.Start(false);

                SelsaRen.Common.UI.Theming.ApplyThemes(ManageOptions.Instance);

                // A true result ends the app with 0 before the mutex is taken or any form is
                // built.
                if (ProductUpdater.CheckForUpdatesAndRenewalAtStartup(null, ManageOptions.Instance, ActivationManager.Instance()))
                {
                    return 0;
                }

                // The mutex stays held for the whole using block, which spans Application.Run, so
                // other launches are turned away while this window is open.
                using (Mutex mt = new Mutex(false, APPLICATION_MUTEX))
                {
                    // WaitOne(0) does not wait: false means another instance holds the name, and
                    // this one quits with 0 and no message.
                    if (!mt.WaitOne(0, false))
                    {
                        return 0;
                    }

                    MainForm mainForm = new MainForm();
                    Program.MainForm = mainForm;

                    // Matches the first argument containing /audit anywhere in its text.
                    if (args.ToList().Any(x => x.Contains("/audit")))
                    {
                        var audit = args.ToList().Find(x => x.Contains("/audit"));
                        // Removes everything up to the first colon plus one more character: in
                        // "/audit: -a -b" the colon is at index 6, so Remove(0, 8) leaves "-a -b";
                        // with no colon IndexOf gives -1 and only the first character is dropped.
                        var commandSwitches = audit.Remove(0, audit.IndexOf(':') + 2);
                        SelsaRen.Manage.UI.MainForm.Instance.AuditExternalOptions = mainForm.ExtractAudit(commandSwitches);
                        // A null result, or one with StartGui true, falls through to the normal
                        // windowed start; only StartGui false runs the audit without the window
                        // and exits 0.
                        if (SelsaRen.Manage.UI.MainForm.Instance.AuditExternalOptions != null)
                            if (!SelsaRen.Manage.UI.MainForm.Instance.AuditExternalOptions.StartGui)
                            {
                                mainForm.MainAuditStart();
                                return 0;
                            }
                    }


                    // The message loop runs only when the trial notice call returns true;
                    // otherwise the method falls through to return 0.
                    if (SelsaRen.Common.UI.Classes.ActivationUI.ShowTrialNotice(mainForm, ActivationManager.Instance()))
                    {
                        System.Windows.Forms.Application.Run(mainForm);
                    }
                }
            }
            catch (Exception e)
            {
                // Startup errors are recorded but not shown, and the method still returns 0.
                Telemetry.Instance.Exception(e);
                Logger.Exception(e);
            }

            return 0;
        }
    }
}
