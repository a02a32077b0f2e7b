using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.Misc;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.MsSQL.UI.Classes;
using SelsaRen.Common.MsSQL.UI.Controls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MsSQLUI.Tests
{
    public class ConnectionUITests
    {
        static ConnectionUITests()
        {
            // the stored connections live under the user's data folder: point it at a fresh temp folder
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "MsSQLUI.Tests." + Guid.NewGuid().ToString("N")));
            ProductInfo.Instance.Initialize(SelsaRenProductId.Test, new Version(1, 0));
        }

        [Fact]
        public void StoredConnections_AddOrUpdate_SavesTheList_NewInstanceReadsItBack()
        {
            var stored = new MsSQLStoredConnections();
            stored.AddOrUpdate(new MsSQLConnectionInfo("srv1", "db1", false, "sa", "secret", storeEncryptedPassword: true) { Timeout = 30 });
            stored.AddOrUpdate(new MsSQLConnectionInfo("srv2", "", true, "", "not kept"));
            stored.AddOrUpdate(new MsSQLConnectionInfo("SRV1", "db2", false, "sa", "secret", storeEncryptedPassword: true) { Timeout = 30 });

            MsSQLConnectionInfo[] loaded = new MsSQLStoredConnections().OrderBy(c => c.ServerName).ToArray();

            Assert.Equal(2, loaded.Length);
            Assert.Equal("db2", loaded[0].DatabaseName);
            Assert.False(loaded[0].TrustedConnection);
            Assert.Equal("sa", loaded[0].Login);
            Assert.Equal("secret", loaded[0].Password);
            Assert.Equal(30u, loaded[0].Timeout);
            Assert.Equal("srv2", loaded[1].ServerName);
            Assert.True(loaded[1].TrustedConnection);
            Assert.Equal(string.Empty, loaded[1].Password);
            Assert.NotEqual(-1, File.ReadAllText(Path.Combine(CommonSettings.CommonFolderPath, "MsSqlConnectionList.xml")).IndexOf("srv2"));
            Assert.Equal(-1, File.ReadAllText(Path.Combine(CommonSettings.CommonFolderPath, "MsSqlConnectionList.xml")).IndexOf("secret"));
        }

        [Fact]
        public void ConnectionControl_ShowsTheConnectionInfo_AndWritesTheEditsBack()
        {
            using (var form = new Form())
            using (var control = new MsSQLConnectionControl { Dock = DockStyle.Fill })
            {
                form.Controls.Add(control);
                form.Show();
                control.Initialize(new MsSQLConnectionInfo("srv1", "db1", false, "sa", "secret"));

                Control server = Find(control, "cmbServers"), user = Find(control, "edtUser"), password = Find(control, "edtPassword"), database = Find(control, "cmbDatabase");
                Assert.Equal("srv1", server.Text);
                Assert.Equal("sa", user.Text);
                Assert.Equal("secret", password.Text);
                Assert.Equal("db1", database.Text);
                Assert.Equal(1, ((ComboBox)Find(control, "cmbAuthentification")).SelectedIndex);

                server.Text = " srv2 ";
                user.Text = "bob ";
                password.Text = "pw";
                database.Text = "db2";
                Assert.True(control.ValidateUserInput(true));

                Assert.Equal("srv2", control.Session.ServerName);
                Assert.Equal("bob", control.Session.Login);
                Assert.Equal("pw", control.Session.Password);
                Assert.Equal("db2", control.Session.DatabaseName);
                Assert.False(control.Session.TrustedConnection);
                form.Close();
            }
        }

        [Fact]
        public void ConnectionControl_PickingAStoredServer_TakesItsStoredOptions()
        {
            MsSQLStoredConnections.Instance.AddOrUpdate(new MsSQLConnectionInfo("srv1", "", true, "", "") { Timeout = 45, Encrypt = true });
            using (var form = new Form())
            using (var control = new MsSQLConnectionControl { Dock = DockStyle.Fill })
            {
                form.Controls.Add(control);
                form.Show();
                control.Initialize(new MsSQLConnectionInfo("srv9", "db1", false, "sa", "secret"));

                ((ComboBox)Find(control, "cmbServers")).SelectedItem = "srv1";
                Assert.Equal(45u, control.Session.Timeout);
                Assert.True(control.Session.Encrypt);

                Find(control, "cmbServers").Text = "srv3";
                Find(control, "cmbDatabase").Text = "db1";
                Assert.True(control.ValidateUserInput(true));
                Assert.Equal("srv3", control.Session.ServerName);
                form.Close();
            }
        }

        private static Control Find(Control parent, string name)
        {
            return parent.Controls.Find(name, true).Single();
        }
    }
}
