using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Messages;
using SelsaRen.Audit.UI.Shared.Classes;
using SelsaRen.Common.Logging;

namespace SelsaRen.Audit.UI.Shared.Controls
{
    /// <summary>
    /// Shown in place of a window's pages while the connection to the central server is made: it connects through
    /// Communication to the host and port of CentralConfig, asks the central server whether this program needs an
    /// update (CommCheckGuiUpdate), and reports the outcome; when the server cannot be reached it says so and offers
    /// to try again. Used by the main form and the reports form.
    /// </summary>
    public class InitializeCommunicationControl : XtraUserControl
    {
        private readonly LabelControl m_status = new LabelControl { AutoSize = true, Location = new Point(24, 24) };
        private readonly FixServer m_retry = new FixServer { Location = new Point(24, 56), Visible = false };
        private AuditApplicationType m_applicationType;
        private bool m_subscribed;
        private bool? m_connected;

        /// <summary>Raised on the connection's outcome: true once connected and up to date.</summary>
        public event Action<bool> OnConnected;

        /// <summary>Raised instead of OnConnected(true) when the central server sends a newer version of this program.</summary>
        public event Action<byte[]> OnUpdateNeeded;

        public InitializeCommunicationControl()
        {
            Controls.Add(m_status);
            Controls.Add(m_retry);
            m_retry.OnFixClick += ChangeCentralConnection;
        }

        public void InitCentralConnection(AuditApplicationType applicationType)
        {
            m_applicationType = applicationType;
            Connect(false);
        }

        /// <summary>Connects again, to the central server CentralConfig names now.</summary>
        public void ChangeCentralConnection()
        {
            Connect(true);
        }

        private void Connect(bool reinitialize)
        {
            if (!m_subscribed)
            {
                Communication.Instance.OnCentralConnect += Communication_OnCentralConnect;
                m_subscribed = true;
            }

            m_connected = null;
            ShowStatus(string.Format("Connecting to the central server {0}:{1}...", CentralConfig.Instance.CentralHostName, CentralConfig.Instance.CentralPort), false);
            Task.Run(() =>
            {
                try
                {
                    Communication.Instance.InitializeConnection(reinitialize);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    Communication_OnCentralConnect(false);
                }
            });
        }

        private void Communication_OnCentralConnect(bool success)
        {
            // the manager reports its connection after every keep-alive: only a change is acted on
            if (m_connected == success)
                return;
            m_connected = success;

            if (!success)
            {
                ShowStatus(string.Format("The central server {0}:{1} cannot be reached.", CentralConfig.Instance.CentralHostName, CentralConfig.Instance.CentralPort), true);
                OnConnected?.Invoke(false);
                return;
            }

            var reply = Communication.Instance.SendMessage(new CommCheckGuiUpdate(m_applicationType));
            if (reply.Success && reply.Message.UpdateData != null && reply.Message.UpdateData.Length > 0)
            {
                OnUpdateNeeded?.Invoke(reply.Message.UpdateData);
                return;
            }

            ShowStatus(string.Empty, false);
            OnConnected?.Invoke(true);
        }

        /// <summary>A closed window's page stops listening to the one connection (its handlers would run on a disposed window).</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && m_subscribed)
            {
                Communication.Instance.OnCentralConnect -= Communication_OnCentralConnect;
                m_subscribed = false;
            }
            base.Dispose(disposing);
        }

        private void ShowStatus(string text, bool offerRetry)
        {
            if (IsDisposed)
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string, bool>(ShowStatus), text, offerRetry);
                return;
            }

            m_status.Text = text;
            m_retry.Visible = offerRetry;
        }
    }
}
