namespace SelsaRen.Refactor.Controls.Refactor
{
    partial class RefSequences
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.BindingSource m_bsSequences;
        private Janus.Windows.GridEX.GridEX grdSequences;
        private System.Windows.Forms.ContextMenuStrip cmsExpandCollapseAll;
        private SelsaRen.Common.Metro.AxMetroPanel pnlRefactorSequences;
        private System.Windows.Forms.ToolStripMenuItem tsmiCollapseAll;
        private System.Windows.Forms.ToolStripMenuItem tsmiExpandAll;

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
            this.components = new System.ComponentModel.Container();
            Janus.Windows.GridEX.GridEXLayout grdSequences_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RefSequences));
            this.grdSequences = new Janus.Windows.GridEX.GridEX();
            this.cmsExpandCollapseAll = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiExpandAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlRefactorSequences = new SelsaRen.Common.Metro.AxMetroPanel();
            ((System.ComponentModel.ISupportInitialize)(this.grdSequences)).BeginInit();
            this.cmsExpandCollapseAll.SuspendLayout();
            this.pnlRefactorSequences.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdSequences
            // 
            this.grdSequences.AlternatingColors = true;
            this.grdSequences.ColumnAutoResize = true;
            this.grdSequences.ColumnHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdSequences.ContextMenuStrip = this.cmsExpandCollapseAll;
            grdSequences_DesignTimeLayout.LayoutString = resources.GetString("grdSequences_DesignTimeLayout.LayoutString");
            this.grdSequences.DesignTimeLayout = grdSequences_DesignTimeLayout;
            this.grdSequences.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdSequences.EditorsControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.grdSequences.GroupByBoxVisible = false;
            this.grdSequences.GroupRowFormatStyle.ImageHorizontalAlignment = Janus.Windows.GridEX.ImageHorizontalAlignment.Near;
            this.grdSequences.GroupRowFormatStyle.ImageVerticalAlignment = Janus.Windows.GridEX.ImageVerticalAlignment.Center;
            this.grdSequences.Location = new System.Drawing.Point(0, 0);
            this.grdSequences.Name = "grdSequences";
            this.grdSequences.Size = new System.Drawing.Size(494, 289);
            this.grdSequences.TabIndex = 1;
            this.grdSequences.TabStop = false;
            this.grdSequences.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.GrdSequencesFormattingRow);
            // 
            // cmsExpandCollapseAll
            // 
            this.cmsExpandCollapseAll.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiExpandAll,
            this.tsmiCollapseAll});
            this.cmsExpandCollapseAll.Name = "contextMenuStrip1";
            this.cmsExpandCollapseAll.Size = new System.Drawing.Size(135, 48);
            this.cmsExpandCollapseAll.Opening += new System.ComponentModel.CancelEventHandler(this.CmsExpandCollapseAllOpening);
            this.cmsExpandCollapseAll.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.CmsExpandCollapseAllItemClicked);
            // 
            // tsmiExpandAll
            // 
            this.tsmiExpandAll.Name = "tsmiExpandAll";
            this.tsmiExpandAll.Size = new System.Drawing.Size(134, 22);
            this.tsmiExpandAll.Text = "Expand all";
            // 
            // tsmiCollapseAll
            // 
            this.tsmiCollapseAll.Name = "tsmiCollapseAll";
            this.tsmiCollapseAll.Size = new System.Drawing.Size(134, 22);
            this.tsmiCollapseAll.Text = "Collapse all";
            // 
            // pnlRefactorSequences
            // 
            this.pnlRefactorSequences.Controls.Add(this.grdSequences);
            this.pnlRefactorSequences.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRefactorSequences.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlRefactorSequences.Location = new System.Drawing.Point(0, 0);
            this.pnlRefactorSequences.Name = "pnlRefactorSequences";
            this.pnlRefactorSequences.Size = new System.Drawing.Size(494, 289);
            this.pnlRefactorSequences.TabIndex = 2;
            // 
            // RefSequences
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.pnlRefactorSequences);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "RefSequences";
            this.Size = new System.Drawing.Size(494, 289);
            ((System.ComponentModel.ISupportInitialize)(this.grdSequences)).EndInit();
            this.cmsExpandCollapseAll.ResumeLayout(false);
            this.pnlRefactorSequences.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
