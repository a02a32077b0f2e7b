/*
 * Asks a messaging controller for server-side messages and shows the one it returns in a message
 * box or a modal browser window. Both check methods store the owner window and options in shared
 * fields of the singleton, create a new controller, subscribe to its event and start the check.
 * Any response is therefore shown with the owner and options of the latest call. Incoming
 * responses are moved onto the owner's thread before HandleResponse picks how to display them.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Activation;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.WebMessaging
{
    public class WebMessagingUI
    {
        private SelsaRen.Common.UI.IWebMessagingOptions m_options;
        private IWin32Window m_owner;

        /// <summary>
        /// <see cref="WebMessagingUI"/> singleton
        /// </summary>
        public static WebMessagingUI Instance => s_instance.Value;
        private static readonly Lazy<WebMessagingUI> s_instance = new Lazy<WebMessagingUI>(() =>
        {
            return new WebMessagingUI();
        });
        /// <summary>
        /// Checks and loads web messages
        /// </summary>
        /// <param name="owner"><see cref="IWin32Window"/> owner for web messages</param>
        /// <param name="activationManager">Contains license/activation data</param>
        /// <param name="options">Web messaging UI options</param>
        public void CheckAndShowMessage(IWin32Window owner, SelsaRen.Activation.ActivationManager activationManager, SelsaRen.Common.UI.IWebMessagingOptions options)
        {
            m_owner = owner;
            m_options = options;

            WebMessagingController controller = new WebMessagingController();
            // Defaults for free products or a missing activation manager: no expiration, zero
            // licenses and the Freeware state.
            DateTime subscriptionExpiration = DateTime.MaxValue;
            int licenses = 0;
            ProductState productState = ProductState.Freeware;

            if (!ProductInfo.Instance.IsFreeProduct && activationManager != null)
            {
                licenses = activationManager.NumberOfLicenses;
                subscriptionExpiration = activationManager.LicenseSubscriptionExpiration;
                productState = activationManager.State;
            }

            controller.OnMessageReceived += Controller_OnMessageReceived;

            controller.CheckForMessages(subscriptionExpiration, licenses, productState);
        }

        public void CheckAndShowMessageFromRequest(IWin32Window owner, WebMessagingRequest request, SelsaRen.Common.UI.IWebMessagingOptions options, string url = null)
        {
            m_owner = owner;
            m_options = options;

            WebMessagingController controller = new WebMessagingController();

            controller.OnMessageReceived += Controller_OnMessageReceived;

            controller.CheckForMessagesFromRequest(request, url);
        }


        /// <summary>
        /// Used to show web message popup if response is valid
        /// </summary>
        /// <param name="response"></param>
        internal void HandleResponse(WebMessagingResponse response)
        {
            // && binds tighter than ||, so a response is skipped only when it is null, or when its
            // Id parses as a Guid, it is dismissible, and either messaging is turned off or that
            // Id was already shown. A non-dismissible message, or one with an unparseable Id, is
            // shown even with messaging turned off.
            if (response == null ||
                Guid.TryParse(response.Id, out Guid id) &&
               (!m_options.ShowWebMessaging || WebMessagesTracker.Instance.AlreadyNotified(id)) &&
                response.Dismissible)
            {
                return;
            }

            // Display order: a short message comes first, with the link appended below it when
            // present. Otherwise the link opens in the browser window, and failing that, Content
            // is rendered as HTML. A response with none of these shows nothing.
            if(!string.IsNullOrEmpty(response.ShortMessage))
            {
                if(!string.IsNullOrEmpty(response.PPLink))
                {
                    //DevExpress message box hyperlink format is <href=link>text</href>
                    string shortMessageWithLink = string.Format("<href={0}>{0}</href>", response.PPLink);
                    MetroMessage.Info(m_owner, response.ShortMessage + Environment.NewLine + shortMessageWithLink);
                    return;
                }
                else
                {
                    MetroMessage.Info(m_owner, response.ShortMessage);
                    return;
                }
            }

            if (!string.IsNullOrEmpty(response.PPLink))
            {
                ShowInternalBrowser(m_owner, response.PPLink, true);
                return;
            }

            if (!string.IsNullOrEmpty(response.Content))
            {
                ShowInternalBrowser(m_owner, response.Content);
            }
        }

        private void Controller_OnMessageReceived(WebMessagingResponse response)
        {
            // When the event arrives on another thread, the method calls itself again on the
            // owner's thread through a blocking Invoke. HandleResponse then runs on the UI thread
            // whenever the owner supports this.
            if (m_owner is System.ComponentModel.ISynchronizeInvoke synchronize &&
                synchronize.InvokeRequired)
            {
                synchronize.Invoke(new Action(() => Controller_OnMessageReceived(response)), null);
                return;
            }

            HandleResponse(response);
        }

        private void ShowInternalBrowser(IWin32Window owner, string content, bool isLink = false)
        {
            BrowserForm form = new BrowserForm();
            WebBrowser browser = form.GetBrowser;
            form.StartPosition = FormStartPosition.CenterScreen;

            if (isLink)
            {
                browser.Navigate(content);
                form.ShowDialog(owner);
                return;
            }

            // A blank page is loaded and its document emptied before the HTML is assigned through
            // DocumentText; the null check covers a browser with no document yet.
            browser.Navigate("about:blank");

            if (browser.Document != null)
                browser.Document.Write(string.Empty);

            browser.DocumentText = content;

            form.ShowDialog(owner);
        }
    }
}
