/*
 * Builds a Resources page on a DevExpress ribbon and handles its buttons: help and web pages,
 * sending logs, the about box, activation and update checks. The owner form given to the
 * constructor is the parent of each dialog and help window opened here. Whether that form is a
 * ReportsForm decides if the upgrade group can be shown. GenerateResourcesTab must run before
 * SetConnected, because SetConnected reads the buttons and the group it creates. Sending logs
 * either zips local logs into the collected-logs folder or asks the server to collect them, then
 * waits for zip files in that folder and attaches them to a mail popup.
 */
using SelsaRen.Audit.UI.Reports;
using SelsaRen.Audit.UI.Shared.Properties;
using SelsaRen.Audit.UI.Shared.Reports;
using SelsaRen.Audit;
using SelsaRen.Audit.Shared.Logging;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Messages;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Win32.Mapi2;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SelsaRen.Audit.UI.Shared.Classes
{
    /// <summary>
    /// Holds the ribbon, its owner form and every button and group it creates, so that later calls
    /// can change their visibility.
    /// </summary>
    public class ResourcesTab
    {
        #region Fields

        private RibbonPageGroup m_aboutGroup;
        private BarButtonItem m_bbiAbout;
        private BarButtonItem m_bbiActivate;
        private BarButtonItem m_bbiContactUs;
        private BarButtonItem m_bbiGetUpdates;
        private BarButtonItem m_bbiHelp;
        private BarButtonItem m_bbiProductPage;
        private BarButtonItem m_bbiSendLogs;
        private BarButtonItem m_bbiSupportCenter;
        /// <summary>
        /// Set once at construction; true when the owner form is a ReportsForm, which keeps the
        /// upgrade group hidden in SetConnected.
        /// </summary>
        private bool m_isReportingApp;
        private RibbonPage m_resourcesTab;
        private RibbonControl m_ribbon;
        private Form m_ribbonOwner;
        private RibbonPageGroup m_supportGroup;
        private RibbonPageGroup m_upgradeGroup;

        #endregion Fields

        #region Constructors

        public ResourcesTab(RibbonControl ribbon, Form ribbonOwner)
        {
            m_ribbon = ribbon;
            m_ribbonOwner = ribbonOwner;
            // This is a type test, so a form derived from ReportsForm also counts as the reporting
            // app.
            m_isReportingApp = m_ribbonOwner is ReportsForm;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Adds the Resources tab to Tabs
        /// </summary>
        public void GenerateResourcesTab()
        {
            #region Buttons

            // Each button is built the same way: large ribbon style, an image from the resources
            // and its click handler. Caption and tooltip are set later by SetButtonTooltip. Every
            // call creates new buttons and a new page, so calling this twice adds a second
            // Resources page.
            m_bbiHelp = new BarButtonItem();
            m_bbiHelp.RibbonStyle = RibbonItemStyles.Large;
            m_bbiHelp.ImageOptions.Image = Resources.HelpNew;
            m_bbiHelp.ItemClick += Help_ItemClick;
            
            m_bbiSendLogs = new BarButtonItem();
            m_bbiSendLogs.RibbonStyle = RibbonItemStyles.Large;
            m_bbiSendLogs.ImageOptions.Image = Resources.Mail_Details;
            m_bbiSendLogs.ItemClick += SendLogs_ItemClick;

            m_bbiSupportCenter = new BarButtonItem();
            m_bbiSupportCenter.RibbonStyle = RibbonItemStyles.Large;
            m_bbiSupportCenter.ImageOptions.Image = Resources.Support_Center;
            m_bbiSupportCenter.ItemClick += SupportCenter_ItemClick;

            m_bbiProductPage = new BarButtonItem();
            m_bbiProductPage.RibbonStyle = RibbonItemStyles.Large;
            m_bbiProductPage.ImageOptions.Image = Resources.Product_Page;
            m_bbiProductPage.ItemClick += ProductPage_ItemClick;

            m_bbiAbout = new BarButtonItem();
            m_bbiAbout.RibbonStyle = RibbonItemStyles.Large;
            m_bbiAbout.ImageOptions.Image = Resources.About;
            m_bbiAbout.ItemClick += About_ItemClick;

            m_bbiContactUs = new BarButtonItem();
            m_bbiContactUs.RibbonStyle = RibbonItemStyles.Large;
            m_bbiContactUs.ImageOptions.Image = Resources.ContactUsNew;
            m_bbiContactUs.ItemClick += ContactUs_ItemClick;

            m_bbiActivate = new BarButtonItem();
            m_bbiActivate.RibbonStyle = RibbonItemStyles.Large;
            m_bbiActivate.ImageOptions.Image = Resources.ActivateNew;
            m_bbiActivate.ItemClick += Activate_ItemClick;

            m_bbiGetUpdates = new BarButtonItem();
            m_bbiGetUpdates.RibbonStyle = RibbonItemStyles.Large;
            m_bbiGetUpdates.ImageOptions.Image = Resources.Execute;
            m_bbiGetUpdates.ItemClick += GetUpdates_ItemClick;

            SetButtonTooltip(m_bbiHelp, GuiStrings.Help, GuiStrings.HelpTooltip);
            SetButtonTooltip(m_bbiSendLogs, GuiStrings.SendLogs, GuiStrings.SendLogsTooltip);
            SetButtonTooltip(m_bbiSupportCenter, GuiStrings.SupportCenter, GuiStrings.SupportCenterTooltip);
            SetButtonTooltip(m_bbiProductPage, GuiStrings.ProductPage, GuiStrings.ProductPageTooltip);
            SetButtonTooltip(m_bbiAbout, GuiStrings.About, GuiStrings.AboutTooltip);
            SetButtonTooltip(m_bbiContactUs, GuiStrings.ContactUs, GuiStrings.ContactUsTooltip);
            SetButtonTooltip(m_bbiActivate, GuiStrings.Activate, GuiStrings.ActivateTooltip);
            SetButtonTooltip(m_bbiGetUpdates, GuiStrings.GetUpdates, GuiStrings.GetUpdatesTooltip);
            
            #endregion Buttons

            #region Groups

            // Registers all eight buttons in the ribbon's item collection; the groups below only
            // hold links to these items.
            m_ribbon.Items.AddRange(new BarItem[] { m_bbiHelp, m_bbiSendLogs, m_bbiSupportCenter, m_bbiProductPage, m_bbiAbout, m_bbiContactUs, m_bbiActivate, m_bbiGetUpdates });

            m_supportGroup = new RibbonPageGroup
            {
                Text = GuiStrings.Support,
                ShowCaptionButton = false
            };

            // Help, send logs, support center and product page go in the Support group.
            m_supportGroup.ItemLinks.AddRange(new BarItem[] { m_bbiHelp, m_bbiSendLogs, m_bbiSupportCenter, m_bbiProductPage });
            
            m_aboutGroup = new RibbonPageGroup
            {
                Text = GuiStrings.Information,
                ShowCaptionButton = false
            };

            m_aboutGroup.ItemLinks.AddRange(new BarItem[] { m_bbiAbout, m_bbiContactUs });

            m_upgradeGroup = new RibbonPageGroup
            {
                Text = GuiStrings.PurchaseAndUpgrade,
                ShowCaptionButton = false
            };

            m_upgradeGroup.ItemLinks.AddRange(new BarItem[] { m_bbiActivate, m_bbiGetUpdates });
            // Stops the ribbon from clipping the captions in the purchase and upgrade group.
            m_upgradeGroup.AllowTextClipping = false;
            #endregion Groups

            m_resourcesTab = new RibbonPage
            {
                Text = GuiStrings.Resources,
            };

            m_resourcesTab.Groups.AddRange(new RibbonPageGroup[] { m_supportGroup, m_aboutGroup, m_upgradeGroup });

            // The page shows on the ribbon only once it is added here, after its groups are
            // filled.
            m_ribbon.Pages.Add(m_resourcesTab);

        }

        /// <summary>
        /// Invoked when client is connected to server
        /// </summary>
        public void SetConnected(bool connected)
        {
            // Send logs, product page and about are shown only while connected. Help, support
            // center and contact keep the visibility they had at creation.
            m_bbiSendLogs.Visibility = connected ? BarItemVisibility.Always : BarItemVisibility.Never;
            m_bbiProductPage.Visibility = connected ? BarItemVisibility.Always : BarItemVisibility.Never;
            m_bbiAbout.Visibility = connected ? BarItemVisibility.Always : BarItemVisibility.Never;
            // In the reporting app this group stays hidden even when connected; for example,
            // connected = true with a ReportsForm owner gives false.
            m_upgradeGroup.Visible = connected && !m_isReportingApp;
        }
        /// <summary>
        /// Invoked when About button is clicked - opens About form
        /// </summary>
        private void About_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The please-wait window covers the creation of the activation object and is
                // hidden before the about box opens. The finally block hides it as well if
                // creation throws.
                ShowProgress(true);
                AuditActivation activation = new SelsaRen.Audit.UI.AuditActivation();
                ShowProgress(false);
                // The about box shows audited instances against licences.
                SelsaRen.Common.UI.Classes.ActivationUI.ShowAbout(m_ribbonOwner, activation, activation.NumberOfAuditedInstances);
            }
            catch (Exception ex)
            {
                // Errors are logged and shown in a message box instead of being rethrown.
                Logger.Exception(ex);
                MetroMessage.Exception(m_ribbonOwner, ex);
            }
            finally
            {
                ShowProgress(false);
            }


        }
        /// <summary>
        /// Invoked when Activate button is clicked - Opens Activation form
        /// </summary>
        private void Activate_ItemClick(object sender, ItemClickEventArgs e)
        {
            AuditActivation activation = new SelsaRen.Audit.UI.AuditActivation();
            // The licence count is checked only when ShowActivation returns true.
            if (SelsaRen.Common.UI.Classes.ActivationUI.ShowActivation(m_ribbonOwner, activation))
            {
                // Warns with the shortfall when audited instances exceed licences. For example, 7
                // audited and 5 licensed gives a message formatted with 2; equal counts give no
                // warning.
                if (activation.NumberOfAuditedInstances > activation.NumberOfLicenses)
                    MetroMessage.Warning(m_ribbonOwner, String.Format(GuiStrings.ExpandLicence, activation.NumberOfAuditedInstances - activation.NumberOfLicenses), MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// Invoked when Contact button is clicked - Opens Contact Page
        /// </summary>
        private void ContactUs_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Passes the fixed contact page address to Help.ShowHelp, with the owner form as
            // parent.
            Help.ShowHelp(m_ribbonOwner, "http://www.vendor.example/comp_contact.aspx");
        }

        /// <summary>
        /// Creates bug report mail 
        /// </summary>
        private bool CreateBugReportMail(IEnumerable<string> zippedLogs)
        {
            // Returns false when the popup reports failure or anything throws. SendLogs_ItemClick
            // then offers to open the logs folder instead.
            try
            {
                Mapi2 mapi = new Mapi2();
                mapi.AddRecipientTo("bugs@vendor.example");

                // Each zip path found by the caller becomes one attachment.
                foreach (var log in zippedLogs)
                {
                    mapi.AddAttachment(log);
                }

                // The subject is the product name, the formatted version and the word Logs.
                String subject = String.Format("{0} {1} Logs", "SelsaRen Audit", SelsaRen.Audit.Constants.FormattedVersion);

                ulong retValue = SendMailPopup(mapi, subject);

                // Return codes 0 and 1 both count as success; any value above 1, such as 2, makes
                // this method return false.
                if (retValue != 0 && retValue > 1)
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                SelsaRen.Common.Logging.Logger.Exception(ex);
                return false;
            }

        }
        /// <summary>
        /// Invoked when Get updates button is clicked - Checks for updates
        /// </summary>
        private void GetUpdates_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Passes null as the third argument. Any exception is only logged, and no message
                // is shown.
                SelsaRen.Updater.ProductUpdater.CheckForUpdates(m_ribbonOwner, ApplicationOptions.Instance, null);
            }
            catch (Exception ex)
            {
                SelsaRen.Common.Logging.Logger.Exception(ex);
            }
        }
        /// <summary>
        /// Invoked when Help button is clicked - opens help
        /// </summary>
        private void Help_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Opens the rebranded help address at its table of contents.
            Help.ShowHelp(m_ribbonOwner, AuditRebranding.HelpUrl, HelpNavigator.TableOfContents);
        }

        private void ProductPage_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Passes the fixed product page address to Help.ShowHelp, with the owner form as
            // parent.
            Help.ShowHelp(m_ribbonOwner, "http://www.vendor.example/sql_tools_audit.aspx");
        }
        /// <summary>
        /// Invoked when Send logs button is clicked - initiates collection of logs
        /// </summary>
        private void SendLogs_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ShowProgress(true);

                // The standalone app zips its logs locally; otherwise the server is asked to
                // collect them. Both paths then share the folder wait below.
                if (Reports.Reports.IsStandaloneApplication)
                {
                    // A null stream means nothing is written, but the code still goes on to look
                    // for existing zips in the folder.
                    var memoryStream = LoggerController.ZipLogFiles();
                    if (memoryStream != null)
                    {
                        var folder = AuditFileSystem.CollectedLogsFolder;
                        // The zip is named after the user's domain, so a domain CORP gives
                        // CORP.zip. WriteAllBytes replaces an existing file of that name.
                        var path = Path.Combine(folder, Environment.UserDomainName + ".zip");

                        if (!Directory.Exists(folder))
                            Directory.CreateDirectory(folder);

                        File.WriteAllBytes(path, memoryStream.ToArray());
                    }
                }
                else
                {
                    // The work runs on a worker thread, but .Result blocks the UI thread until
                    // both calls finish. An exception thrown inside arrives wrapped in an
                    // AggregateException and reaches the catch block.
                    var hasServerToSendFrom = Task.Run(() =>
                    {
                        var configurations = Communication.Instance.GetConfigurations();

                        var status = Communication.Instance.SendMessage(new CommLogsInitiateCollecting(), 30000);

                        // Because && binds tighter than ||, this is true when there is at least
                        // one configuration or when the collect message reports success.
                        return configurations != null && configurations.Any() || status.Success;
                    }).Result;


                    if (!hasServerToSendFrom)
                    {
                        MetroMessage.Warning(m_ribbonOwner, GuiStrings.CouldNotStartCollectingLogsMakeSureThereAreServersToCollectFrom, MessageBoxButtons.OK);
                        return;
                    }
                }

                var logsPath = AuditFileSystem.CollectedLogsFolder;
                // The search pattern comes from a resource string. GetFiles throws if the folder
                // does not exist, and that ends in the catch block.
                string[] logs = Directory.GetFiles(logsPath, GuiStrings.ExtensionZip);

                // TIMEOUT counts loop passes, not milliseconds. The folder is listed up to 120000
                // times with no pause, stopping at the first pass that finds a zip.
                const int TIMEOUT = 120000;
                for (var i = 0; i < TIMEOUT; i++)
                {
                    logs = Directory.GetFiles(logsPath, GuiStrings.ExtensionZip);
                    if (logs.Length > 0)
                    {
                        break;
                    }
                }

                // The early returns here and after the server check skip the ShowProgress(false)
                // below; the finally block hides the please-wait window on those paths.
                if (logs.Length == 0)
                {
                    // When no zip is found, the user is told and no mail is built.
                    MetroMessage.Info(m_ribbonOwner, GuiStrings.NoLogsFound);
                    return;
                }

                var mailCreated = CreateBugReportMail(logs);
                // The wait window is hidden before the question below can appear; the finally
                // block calls Hide again.
                ShowProgress(false);

                if (mailCreated == false)
                {
                    if (MetroMessage.Question(m_ribbonOwner, String.Format(GuiStrings.CouldNotOpenLogsFolder, Environment.NewLine), MessageBoxButtons.YesNo) == DialogResult.No)
                        return;
                    // When the user answers Yes, the logs folder is opened through the shell.
                    Process.Start(logsPath);
                }

            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                MetroMessage.Exception(m_ribbonOwner, ex);
            }
            finally
            {
                ShowProgress(false);
            }
        }
        /// <summary>
        /// Sends mail and opens mail popup
        /// </summary>
        private ulong SendMailPopup(Mapi2 mapi, string subject)
        {
            // Sends empty body text and null as the third argument; CreateBugReportMail judges the
            // returned code.
            return mapi.SendMailPopup(subject, string.Empty, null);
        }
        /// <summary>
        /// Sets the caption and tooltip text of the BarButtonItem
        /// </summary>
        private void SetButtonTooltip(BarButtonItem button, string caption, string tooltipText)
        {
            // Only the content text of the super tooltip is set, with no title; the caption goes
            // on the button itself.
            var tooltip = new SuperToolTip();
            var ars = new SuperToolTipSetupArgs();

            ars.Contents.Text = tooltipText;
            tooltip.Setup(ars);
            button.Caption = caption;
            button.SuperTip = tooltip;
        }

        private void ShowProgress(bool visible)
        {
            // Shows or hides the shared PleaseWait window, using the loading and please-wait
            // strings.
            if (visible)
                PleaseWait.Show(GuiStrings.Loading, GuiStrings.PleaseWait);
            else
                PleaseWait.Hide();
        }

        /// <summary>
        /// Invoked when Support center button is clicked - Opens Support center page
        /// </summary>
        private void SupportCenter_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Passes the fixed support page address to Help.ShowHelp, with the owner form as
            // parent.
            Help.ShowHelp(m_ribbonOwner, "http://www.vendor.example/support/");
        }

        #endregion Methods
    }
}
