using System;
using System.Data;
using System.Data.Sql;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;

namespace SelsaRen.Common.MsSQL.UI.Forms {
	/// <summary>
	/// Lists the SQL Server instances that answer on the network and lets the user pick one.
	/// </summary>
	public class MsSQLServersForm : XtraForm {

		private readonly ListBox lstServers = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
		private readonly LabelControl lblStatus = new LabelControl { Dock = DockStyle.Top, Text = "Searching for servers..." };

		public MsSQLServersForm() {
			var btnOk = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK };
			var btnCancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel };
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
			buttons.Controls.AddRange(new Control[] { btnCancel, btnOk });
			lstServers.DoubleClick += (s, e) => { if (lstServers.SelectedItem != null) { DialogResult = DialogResult.OK; } };

			Controls.Add(lstServers);
			Controls.Add(lblStatus);
			Controls.Add(buttons);

			AcceptButton = btnOk;
			CancelButton = btnCancel;
			ClientSize = new System.Drawing.Size(320, 300);
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Browse servers";
		}

		public MsSQLConnectionInfo SelectedServer =>
			lstServers.SelectedItem is string serverName ? new MsSQLConnectionInfo { ServerName = serverName } : null;

		protected override async void OnLoad(EventArgs e) {
			base.OnLoad(e);

			string[] servers = await Task.Run(() => FindServers());
			if (IsDisposed) {
				return;
			}

			lstServers.Items.AddRange(servers);
			lblStatus.Text = servers.Length + " server(s) found";
		}

		private static string[] FindServers() {
			try {
				DataTable sources = SqlDataSourceEnumerator.Instance.GetDataSources();
				var servers = new string[sources.Rows.Count];
				for (int i = 0; i < servers.Length; i++) {
					string server = sources.Rows[i]["ServerName"] as string;
					string instance = sources.Rows[i]["InstanceName"] as string;
					servers[i] = string.IsNullOrEmpty(instance) ? server : server + "\\" + instance;
				}
				Array.Sort(servers, StringComparer.OrdinalIgnoreCase);
				return servers;
			}
			catch (Exception ex) {
				Logger.Exception(ex);
				return new string[0];
			}
		}
	}
}
