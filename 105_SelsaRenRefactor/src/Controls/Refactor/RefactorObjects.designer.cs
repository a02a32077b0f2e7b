using SelsaRen.Common.Metro;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;
using System.ComponentModel;
using System.Windows.Forms;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Refactor.Controls.Refactor
{
    public class RefactorObjects : UserControl
    {
        private BindingSource m_bsObjects;
        private IContainer components;
        private UIGroupBox grbMain;
        private GridEX grdObjects;
        private AxMetroPanel pnlRefactiorObject;

        public RefactorObjects()
        {
            InitializeComponent();
        }

        public void InitObjectsControl(BindingSource bindingSource)
        {
            m_bsObjects = bindingSource;
            grdObjects.DataSource = m_bsObjects;

            if (m_bsObjects != null && m_bsObjects.Count != 0)
            {
                grdObjects.CollapseGroups();
                if (grdObjects.RowCount > 0) grdObjects.Row = 0;
            }

        }


        private void GrdObjectsFormattingRow(object sender, RowLoadEventArgs e)
        {
            ISqlObject row = (ISqlObject)e.Row.DataRow;
            if (row == null) return;

            e.Row.Cells[0].Image = Helper.GetFormattedImage(row);

        }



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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Janus.Windows.GridEX.GridEXLayout grdObjects_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RefactorObjects));
            this.grbMain = new Janus.Windows.EditControls.UIGroupBox();
            this.grdObjects = new Janus.Windows.GridEX.GridEX();
            this.pnlRefactiorObject = new SelsaRen.Common.Metro.AxMetroPanel();
            ((System.ComponentModel.ISupportInitialize)(this.grbMain)).BeginInit();
            this.grbMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdObjects)).BeginInit();
            this.pnlRefactiorObject.SuspendLayout();
            this.SuspendLayout();
            // 
            // grbMain
            // 
            this.grbMain.Controls.Add(this.grdObjects);
            this.grbMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grbMain.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
            this.grbMain.Location = new System.Drawing.Point(0, 0);
            this.grbMain.Margin = new System.Windows.Forms.Padding(0);
            this.grbMain.Name = "grbMain";
            this.grbMain.Size = new System.Drawing.Size(605, 294);
            this.grbMain.TabIndex = 0;
            // 
            // grdObjects
            // 
            this.grdObjects.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdObjects.AlternatingColors = true;
            this.grdObjects.ColumnAutoResize = true;
            this.grdObjects.ColumnHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
            grdObjects_DesignTimeLayout.LayoutString = resources.GetString("grdObjects_DesignTimeLayout.LayoutString");
            this.grdObjects.DesignTimeLayout = grdObjects_DesignTimeLayout;
            this.grdObjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdObjects.EditorsControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.grdObjects.GroupByBoxVisible = false;
            this.grdObjects.GroupTotals = Janus.Windows.GridEX.GroupTotals.Always;
            this.grdObjects.Location = new System.Drawing.Point(0, 0);
            this.grdObjects.Margin = new System.Windows.Forms.Padding(4);
            this.grdObjects.Name = "grdObjects";
            this.grdObjects.Size = new System.Drawing.Size(605, 294);
            this.grdObjects.TabIndex = 1;
            this.grdObjects.TabStop = false;
            this.grdObjects.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.GrdObjectsFormattingRow);
            // 
            // pnlRefactiorObject
            // 
            this.pnlRefactiorObject.Controls.Add(this.grbMain);
            this.pnlRefactiorObject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRefactiorObject.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlRefactiorObject.Location = new System.Drawing.Point(0, 0);
            this.pnlRefactiorObject.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pnlRefactiorObject.Name = "pnlRefactiorObject";
            this.pnlRefactiorObject.Size = new System.Drawing.Size(605, 294);
            this.pnlRefactiorObject.TabIndex = 2;
            // 
            // RefactorObjects
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.pnlRefactiorObject);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "RefactorObjects";
            this.Size = new System.Drawing.Size(605, 294);
            ((System.ComponentModel.ISupportInitialize)(this.grbMain)).EndInit();
            this.grbMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdObjects)).EndInit();
            this.pnlRefactiorObject.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
