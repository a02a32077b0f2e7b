namespace SelsaRen.Refactor.Controls.Refactor
{
	partial class RefactorWarnings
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
			components = new System.ComponentModel.Container();
			Janus.Windows.GridEX.GridEXLayout grdWarnings_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RefactorWarnings));
			this.grbMain = new Janus.Windows.EditControls.UIGroupBox();
			this.lblNoWarningsDetected = new System.Windows.Forms.Label();
			this.grdWarnings = new Janus.Windows.GridEX.GridEX();
			this.cmsExpandCollapse = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmiExpandAll = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
			this.pnlRefactorWarnings = new SelsaRen.Common.Metro.AxMetroPanel();
			((System.ComponentModel.ISupportInitialize)(this.grbMain)).BeginInit();
			this.grbMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdWarnings)).BeginInit();
			this.cmsExpandCollapse.SuspendLayout();
			this.pnlRefactorWarnings.SuspendLayout();
			this.SuspendLayout();
			// 
			// grbMain
			// 
			this.grbMain.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.grbMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grbMain.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
			this.grbMain.Location = new System.Drawing.Point(0, 0);
			this.grbMain.Margin = new System.Windows.Forms.Padding(0);
			this.grbMain.Name = "grbMain";
			this.grbMain.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.grbMain.Size = new System.Drawing.Size(528, 242);
			this.grbMain.TabIndex = 0;
			this.grbMain.Resize += new System.EventHandler(this.GrbMainResize);
			this.grbMain.Visible = false;
			// 
			// lblNoWarningsDetected
			// 
			this.lblNoWarningsDetected.AutoSize = true;
			this.lblNoWarningsDetected.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblNoWarningsDetected.ForeColor = System.Drawing.SystemColors.AppWorkspace;
			this.lblNoWarningsDetected.Location = new System.Drawing.Point(209, 102);
			this.lblNoWarningsDetected.Name = "lblNoWarningsDetected";
			this.lblNoWarningsDetected.Size = new System.Drawing.Size(124, 13);
			this.lblNoWarningsDetected.TabIndex = 3;
			this.lblNoWarningsDetected.Text = "No warnings detected";
			this.lblNoWarningsDetected.Visible = false;
			// 
			// grdWarnings
			// 
			this.grdWarnings.AlternatingColors = true;
			this.grdWarnings.AutomaticSort = false;
			this.grdWarnings.ColumnAutoResize = true;
			this.grdWarnings.ColumnHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
			this.grdWarnings.ContextMenuStrip = this.cmsExpandCollapse;
			grdWarnings_DesignTimeLayout.LayoutString = resources.GetString("grdWarnings_DesignTimeLayout.LayoutString");
			this.grdWarnings.DesignTimeLayout = grdWarnings_DesignTimeLayout;
			this.grdWarnings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdWarnings.ExpandableCards = false;
			this.grdWarnings.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.grdWarnings.GroupByBoxVisible = false;
			this.grdWarnings.GroupMode = Janus.Windows.GridEX.GroupMode.Collapsed;
			this.grdWarnings.GroupRowFormatStyle.ImageHorizontalAlignment = Janus.Windows.GridEX.ImageHorizontalAlignment.Center;
			this.grdWarnings.GroupRowFormatStyle.ImageVerticalAlignment = Janus.Windows.GridEX.ImageVerticalAlignment.Top;
			this.grdWarnings.Location = new System.Drawing.Point(4, 4);
			this.grdWarnings.Name = "grdWarnings";
			this.grdWarnings.Size = new System.Drawing.Size(520, 234);
			this.grdWarnings.TabIndex = 2;
			this.grdWarnings.TableSpacing = 3;
			this.grdWarnings.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.GrdWarningsFormattingRow);
			// 
			// cmsExpandCollapse
			// 
			this.cmsExpandCollapse.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiExpandAll,
            this.tsmiCollapseAll});
			this.cmsExpandCollapse.Name = "contextMenuStrip1";
			this.cmsExpandCollapse.Size = new System.Drawing.Size(153, 70);
			this.cmsExpandCollapse.Opening += new System.ComponentModel.CancelEventHandler(this.CmsExpandCollapseOpening);
			this.cmsExpandCollapse.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ContextMenuStrip1ItemClicked);
			// 
			// tsmiExpandAll
			// 
			this.tsmiExpandAll.Name = "tmsiExpandAll";
			this.tsmiExpandAll.Size = new System.Drawing.Size(152, 22);
			this.tsmiExpandAll.Text = "Expand all";
			// 
			// tsmiCollapseAll
			// 
			this.tsmiCollapseAll.Name = "tmsiCollapseAll";
			this.tsmiCollapseAll.Size = new System.Drawing.Size(152, 22);
			this.tsmiCollapseAll.Text = "Collapse all";
			// 
			// pnlRefactorWarnings
			// 
			this.pnlRefactorWarnings.Controls.Add(this.lblNoWarningsDetected);
			this.pnlRefactorWarnings.Controls.Add(this.grdWarnings);
			this.pnlRefactorWarnings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlRefactorWarnings.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.pnlRefactorWarnings.Location = new System.Drawing.Point(0, 0);
			this.pnlRefactorWarnings.Name = "pnlRefactorWarnings";
			this.pnlRefactorWarnings.Size = new System.Drawing.Size(528, 242);
			this.pnlRefactorWarnings.TabIndex = 2;
			// 
			// RefactorWarnings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pnlRefactorWarnings);
			this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "RefactorWarnings";
			this.Size = new System.Drawing.Size(528, 242);
			this.Resize += new System.EventHandler(this.RefactorWarningsResize);
			((System.ComponentModel.ISupportInitialize)(this.grbMain)).EndInit();
			this.grbMain.ResumeLayout(false);
			this.grbMain.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdWarnings)).EndInit();
			this.cmsExpandCollapse.ResumeLayout(false);
			this.pnlRefactorWarnings.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private Janus.Windows.EditControls.UIGroupBox grbMain;
		private System.Windows.Forms.Label lblNoWarningsDetected;
		private Janus.Windows.GridEX.GridEX grdWarnings;
		private System.Windows.Forms.ContextMenuStrip cmsExpandCollapse;
		private System.Windows.Forms.ToolStripMenuItem tsmiExpandAll;
		private System.Windows.Forms.ToolStripMenuItem tsmiCollapseAll;
		private System.Windows.Forms.BindingSource m_bsWarnings;
		private SelsaRen.Common.Metro.AxMetroPanel pnlRefactorWarnings;
	}
}
