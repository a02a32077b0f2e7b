namespace SelsaRen.Common.UI.Controls
{
	partial class AxDateFormat
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Janus.Windows.GridEX.GridEXLayout gexCurrentFormat_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxDateFormat));
			Janus.Windows.GridEX.GridEXLayout cmbDateFormats_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
			this.gexCurrentFormat = new Janus.Windows.GridEX.GridEX();
			this.cmbDateFormats = new Janus.Windows.GridEX.EditControls.MultiColumnCombo();
			((System.ComponentModel.ISupportInitialize)(this.gexCurrentFormat)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbDateFormats)).BeginInit();
			this.SuspendLayout();
			// 
			// gexCurrentFormat
			// 
			this.gexCurrentFormat.AcceptsEscape = false;
			this.gexCurrentFormat.CellToolTip = Janus.Windows.GridEX.CellToolTip.TruncatedText;
			this.gexCurrentFormat.ColumnAutoResize = true;
			this.gexCurrentFormat.ColumnHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
			gexCurrentFormat_DesignTimeLayout.LayoutString = resources.GetString("gexCurrentFormat_DesignTimeLayout.LayoutString");
			this.gexCurrentFormat.DesignTimeLayout = gexCurrentFormat_DesignTimeLayout;
			this.gexCurrentFormat.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.NextCell;
			this.gexCurrentFormat.GroupByBoxVisible = false;
			this.gexCurrentFormat.HasEditorsControlStyle = true;
			this.gexCurrentFormat.Location = new System.Drawing.Point(2, 2);
			this.gexCurrentFormat.Name = "gexCurrentFormat";
			this.gexCurrentFormat.ScrollBars = Janus.Windows.GridEX.ScrollBars.None;
			this.gexCurrentFormat.Size = new System.Drawing.Size(276, 20);
			this.gexCurrentFormat.TabIndex = 9;
			this.gexCurrentFormat.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlNavigation;
			this.gexCurrentFormat.UpdateMode = Janus.Windows.GridEX.UpdateMode.CellUpdate;
			this.gexCurrentFormat.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gexCurrentFormat_CellValueChanged);
			this.gexCurrentFormat.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.gexCurrentFormat_FormattingRow);
			this.gexCurrentFormat.CellEdited += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gexCurrentFormat_CellEdited);
			// 
			// cmbDateFormats
			// 
			this.cmbDateFormats.ComboStyle = Janus.Windows.GridEX.ComboStyle.DropDownList;
			cmbDateFormats_DesignTimeLayout.LayoutString = resources.GetString("cmbDateFormats_DesignTimeLayout.LayoutString");
			this.cmbDateFormats.DesignTimeLayout = cmbDateFormats_DesignTimeLayout;
			this.cmbDateFormats.DisplayMember = "Format";
			this.cmbDateFormats.Location = new System.Drawing.Point(0, 0);
			this.cmbDateFormats.Name = "cmbDateFormats";
			this.cmbDateFormats.SelectedIndex = -1;
			this.cmbDateFormats.SelectedItem = null;
			this.cmbDateFormats.SelectInDataSource = true;
			this.cmbDateFormats.Size = new System.Drawing.Size(296, 20);
			this.cmbDateFormats.TabIndex = 8;
			this.cmbDateFormats.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
			this.cmbDateFormats.ValueMember = "Format";
			this.cmbDateFormats.ValueChanged += new System.EventHandler(this.cmbDateFormats_ValueChanged);
			// 
			// AxDateFormat
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gexCurrentFormat);
			this.Controls.Add(this.cmbDateFormats);
			this.Name = "AxDateFormat";
			this.Size = new System.Drawing.Size(296, 20);
			((System.ComponentModel.ISupportInitialize)(this.gexCurrentFormat)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbDateFormats)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private Janus.Windows.GridEX.GridEX gexCurrentFormat;
		private Janus.Windows.GridEX.EditControls.MultiColumnCombo cmbDateFormats;
	}
}
