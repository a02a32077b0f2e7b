using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Communication;
using SelsaRen.Audit.Shared.Messages;
using SelsaRen.Audit.UI.Shared.Classes;
using SelsaRen.Audit.UI.Shared.Controls;
using Xunit;

namespace AuditUI.Tests
{
    public class CentralRetryTests
    {
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static void Pump(Func<bool> until, int seconds)
        {
            var deadline = DateTime.Now.AddSeconds(seconds);
            while (!until() && DateTime.Now < deadline)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        [Fact]
        public void TheRetryLinkConnectsOnce_ToTheCentralServerNamedSince()
        {
            int port = FreePort();
            var central = new ServerCommunicationManager(new CentralCommunicationId("localhost", port));
            central.MessageReceived += (sender, e) =>
            {
                if (e.Message is CommCheckGuiUpdate)
                    e.ResponseMessage = new ReplyMessage<CommMessageBase>(e.Message);
            };
            central.Start();
            CentralConfig.Instance.CentralHostName = "localhost";
            CentralConfig.Instance.CentralPort = FreePort();
            var outcomes = new List<bool>();
            try
            {
                using (var form = new Form())
                {
                    var connecting = new InitializeCommunicationControl();
                    connecting.OnConnected += outcomes.Add;
                    form.Controls.Add(connecting);
                    form.Show();
                    connecting.InitCentralConnection(AuditApplicationType.MainGui);
                    var retry = connecting.Controls.OfType<FixServer>().Single();
                    Pump(() => retry.Visible, 60);
                    var link = retry.Controls.Find("hlFixServer", true).OfType<HyperlinkLabelControl>().Single();
                    Assert.Equal("Server is not connectable. Click <href=here>here</href> to fix the issue.", link.Text);

                    // the central server's address corrected, the link clicked
                    CentralConfig.Instance.CentralPort = port;
                    outcomes.Clear();
                    typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(link, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
                    Pump(() => outcomes.Count > 0, 60);
                    // two keep-alives later: neither the old manager's failures nor the new one's pings act again
                    Pump(() => false, 12);

                    Assert.Equal(new[] { true }, outcomes);
                    Assert.False(retry.Visible);
                }
            }
            finally
            {
                // the console's one connection is left as a start without a central server leaves it
                CentralConfig.Instance.CentralPort = FreePort();
                Communication.Instance.InitializeConnection(true);
                central.Stop();
            }
        }
    }
}
