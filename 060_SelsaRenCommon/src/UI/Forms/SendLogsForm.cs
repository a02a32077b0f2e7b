using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.UI.Classes;

namespace SelsaRen.Common.UI.Forms
{
	/// <summary>
	/// Offers to pack the product's log files (with the files the product adds through OnCollectAdditionalLogs) into an
	/// archive the user sends to support.
	/// </summary>
	public class SendLogsForm : XtraForm
	{
		private readonly Exception m_exception;

		public SendLogsForm(Exception exception)
		{
			m_exception = exception;
			Text = "Send logs";
			ClientSize = new Size(420, 150);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = false;
			var text = new Label
			{
				Dock = DockStyle.Fill,
				Padding = new Padding(10),
				Text = "The log files of the application will be packed into one archive, which you can send to support."
			};
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			var pack = new Button { Text = "Pack logs", AutoSize = true };
			pack.Click += (s, e) =>
			{
				if (LogFilesCollector.PackLogFiles(this, progress => OnCollectAdditionalLogs?.Invoke(progress) ?? new List<string>(), m_exception) != null)
					DialogResult = DialogResult.OK;
			};
			buttons.Controls.AddRange(new Control[] { cancel, pack });
			Controls.Add(text);
			Controls.Add(buttons);
			AcceptButton = pack;
			CancelButton = cancel;
		}

		/// <summary> More files to pack with the logs. </summary>
		public event LogFilesCollector.CollectAdditionalLogs OnCollectAdditionalLogs;

		public static void ShowSendLogsForm(IWin32Window owner, Exception exception = null, object productInfo = null)
		{
			using (var form = new SendLogsForm(exception))
				form.ShowDialog(owner);
		}
	}
}
