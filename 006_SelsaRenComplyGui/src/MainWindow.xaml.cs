/*
 * Hosts the application's main window and drives startup and shutdown. Once the native window
 * exists it applies shared window sizing, and on the first activation it queues startup at idle
 * priority. Startup runs an update check, awaits program initialization, and closes the window if
 * that fails. Otherwise it adds the main control and cross-fades it in while the init panel fades
 * out. On closing, if either report tab has a non-empty CurrentExportedReportId, the user must
 * confirm with Yes or the close is cancelled.
 */
using SelsaRen.Activation;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Comply.Gui.Shared.Helpers;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace SelsaRen.Comply.Gui
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MetroWindow
    {
        #region Members

        /// <summary>
        /// Main control
        /// </summary>
        MainControl m_mainControl;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            SourceInitialized += MainWindow_SourceInitialized;
            Activated += MainWindow_Activated;
        }

        #region EventHandlers

        /// <summary>
        /// Event handler for source initialized
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event args</param>
        void MainWindow_SourceInitialized(object sender, EventArgs e)
        {
            SelsaRen.Comply.Shared.Ui.WindowSizing.WindowInitialized(this);
        }

        /// <summary>
        /// Event handler for window activated
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event args</param>
        void MainWindow_Activated(object sender, EventArgs e)
        {
            // Activated fires every time the window gains focus, so unsubscribing here makes
            // startup run only once.
            Activated -= MainWindow_Activated;

            // SystemIdle defers startup until the dispatcher has finished pending rendering and
            // input, so the window with its init panel is visible first.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                InitializeApplication();
            }),
            DispatcherPriority.SystemIdle);
        }

        #endregion

        /// <summary>
        /// Initializes global state
        /// </summary>
        async void InitializeApplication()
        {
            SelsaRen.Common.UpdaterService.AutoUpdater.CheckForUpdatesAtStart(3000);

            bool success = await MainProgram.Initialize();
            // Close() does not return from this method, so it returns explicitly after a failed
            // start.
            if (!success)
            {
                Close();
                return;
            }

            // The control is built only after a successful start, and it is initialized with its
            // view model before it joins the visual tree.
            m_mainControl = new MainControl();
            m_mainControl.ControlInitialize(new MainViewModel());
            root.Children.Add(m_mainControl);

            await PerformFadeInAnimaton(m_mainControl);
        }

        /// <summary>
        /// Performs animation togheter for window content and control on root window
        /// </summary>
        /// <param name="controlToFadeIn">UI control to fade in</param>
        async Task PerformFadeInAnimaton(UIElement controlToFadeIn)
        {
            // Both animations last 500 ms and share one storyboard, so the new control's opacity
            // rises from 0 to 1 while the init panel's falls from 1 to 0.
            var fadeInAnimation = new DoubleAnimation()
            {
                From = 0,
                To = 1,
                Duration = TimeSpan.FromMilliseconds(500)
            };

            Storyboard.SetTarget(fadeInAnimation, controlToFadeIn);
            Storyboard.SetTargetProperty(fadeInAnimation, new PropertyPath(OpacityProperty));

            var fadeoutAnimation = new DoubleAnimation()
            {
                From = 1,
                To = 0,
                Duration = TimeSpan.FromMilliseconds(500)
            };

            Storyboard.SetTarget(fadeoutAnimation, initPanel);
            Storyboard.SetTargetProperty(fadeoutAnimation, new PropertyPath(OpacityProperty));

            // The storyboard's Completed handler sets this event, which lets the awaiting code
            // find out when the animations have finished.
            ManualResetEvent allAnimationsComplete = new ManualResetEvent(false);
            var animation = new Storyboard();
            animation.Completed += (s, e) =>
            {
                // The init panel is removed only after its fade-out has ended, so it never
                // disappears abruptly.
                root.Children.Remove(initPanel);
                allAnimationsComplete.Set();
            };

            animation.Children.Add(fadeInAnimation);
            animation.Children.Add(fadeoutAnimation);

            animation.Begin();

            // Waiting on a pool thread keeps the UI thread free, because Completed is raised on
            // that thread. The 1000 ms timeout, twice the animation length, ends the await even if
            // Completed never fires.
            await Task.Factory.StartNew(() => allAnimationsComplete.WaitOne(1000));
        }

        /// <summary>
        /// Event handler for closing window
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event args</param>
        private void MetroWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var reportMainInstance = Reports.Home.MainInstance;
            // Without a reports home instance there is nothing to check, so the close goes ahead.
            if (reportMainInstance != null)
            {
                var commonReportContent = reportMainInstance.commonReportsTab.Content;
                var customReportContent = reportMainInstance.customReportsTab.Content;

                // A tab's content stays null until it is loaded. Guid.Empty means that tab has no
                // current exported report.
                if ((commonReportContent != null && ((Reports.CommonReports)commonReportContent).CurrentExportedReportId != Guid.Empty) ||
                    (customReportContent != null && ((Reports.CustomReports)customReportContent).CurrentExportedReportId != Guid.Empty))
                {
                    // Any answer other than Yes, including closing the dialog, keeps the window
                    // open.
                    if (MetroMessage.Question(Shared.Helpers.WindowHelper.GetWin32FromControl(this), "Cancel the exporting process?", System.Windows.Forms.MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes)
                {
                        e.Cancel = true;
                        return;
                    }
                }
            }
        }
    }
}
