using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Audit.UI.Shared;
using SelsaRen.Audit.UI.Shared.Classes;
using SelsaRen.Audit.UI.Shared.Controls;
using Xunit;

namespace AuditUI.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void TheConsoleOpensOnItsConnectingPage_AndSaysSoWhenTheCentralServerCannotBeReached()
        {
            // the central server: this machine, on a port nothing listens on
            int port;
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            CentralConfig.Instance.CentralHostName = "localhost";
            CentralConfig.Instance.CentralPort = port;

            using (var form = new MainForm())
            {
                form.Show();
                var connecting = form.Controls.OfType<InitializeCommunicationControl>().Single();
                var status = connecting.Controls.OfType<LabelControl>().Single();
                var deadline = DateTime.Now.AddSeconds(60);
                while (!status.Text.Contains("cannot be reached") && DateTime.Now < deadline)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }

                Assert.Equal($"The central server localhost:{port} cannot be reached.", status.Text);
                Assert.True(connecting.Visible);
                Assert.False(form.Controls.OfType<Panel>().Single(p => p.Name == "pnlMainContainer").Visible);
            }
        }
    }
}
