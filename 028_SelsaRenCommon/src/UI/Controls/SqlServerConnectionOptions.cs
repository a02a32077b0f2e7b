using System;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.UI.Controls
{
	/// <summary>
	/// Edits a server connection's timeouts (in seconds) and whether the connection is encrypted.
	/// </summary>
	internal class SqlServerConnectionOptions : UserControl
	{
		private const int DefaultConnectionTimeout = 15;
		private const int DefaultExecutionTimeout = 7200;

		private readonly NumericUpDown spnConnectionTimeout = new NumericUpDown { Maximum = int.MaxValue, Dock = DockStyle.Fill, Name = "spnConnectionTimeout" };
		private readonly NumericUpDown spnExecutionTimeout = new NumericUpDown { Maximum = int.MaxValue, Dock = DockStyle.Fill, Name = "spnExecutionTimeout" };
		private readonly CheckBox chkEncrypt = new CheckBox { Text = "Encrypt connection", AutoSize = true, Name = "chkEncrypt" };

		public SqlServerConnectionOptions()
		{
			var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 3, AutoSize = true };
			table.ColumnStyles.Add(new ColumnStyle());
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			table.Controls.Add(new Label { Text = "Connection timeout (s):", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
			table.Controls.Add(spnConnectionTimeout, 1, 0);
			table.Controls.Add(new Label { Text = "Execution timeout (s):", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
			table.Controls.Add(spnExecutionTimeout, 1, 1);
			table.Controls.Add(chkEncrypt, 0, 2);
			table.SetColumnSpan(chkEncrypt, 2);
			Controls.Add(table);
		}

		public bool EncryptConnection
		{
			get { return chkEncrypt.Checked; }
			set { chkEncrypt.Checked = value; }
		}

		public int ConnectionTimeout
		{
			get { return (int)spnConnectionTimeout.Value; }
			set { spnConnectionTimeout.Value = value; }
		}

		public int ExecutionTimeout
		{
			get { return (int)spnExecutionTimeout.Value; }
			set { spnExecutionTimeout.Value = value; }
		}

		/// <summary>
		/// Sets the defaults a server entry starts with (15 s to connect, 7200 s to execute, not encrypted).
		/// </summary>
		public void Reset()
		{
			ConnectionTimeout = DefaultConnectionTimeout;
			ExecutionTimeout = DefaultExecutionTimeout;
			EncryptConnection = false;
		}

		/// <summary>
		/// Takes the typed values into the boxes; a box holds only whole seconds from 0 up.
		/// </summary>
		public bool ValidateValues()
		{
			foreach (NumericUpDown box in new[] { spnConnectionTimeout, spnExecutionTimeout })
			{
				decimal typed;
				if (!decimal.TryParse(box.Text, out typed) || typed < box.Minimum || typed > box.Maximum)
				{
					MetroMessage.Warning(this, "Enter a number of seconds from 0.", MessageBoxButtons.OK);
					box.Focus();
					return false;
				}
				box.Value = Math.Truncate(typed);
			}
			return true;
		}
	}
}
