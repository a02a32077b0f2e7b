/*
 * Shows a fixed-size OK/Cancel dialog in which the user picks operation types from a tree, scoped
 * to either database or server operations. The constructor passes the values to the base form. The
 * Values property converts between the base form's object list and the typed m_values list. When
 * the form is first shown, FieldType chooses the window title and tree scope, and then m_values is
 * given to the tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.UI.Shared.Controls.Configure;
using static SelsaRen.Audit.UI.Shared.Controls.Configure.AdvancedFilter;
using SelsaRen.Audit.UI.Shared.Properties;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;

namespace SelsaRen.Audit.UI.Shared.Forms.AdvancedFilter
{
    /// <summary>
    /// Operations form
    /// </summary>
    public class OperationsForm : AdvancedFilterFieldBaseForm
    {
        /// <summary>
        /// Typed selection, assigned only through the Values setter and read by the getter and the
        /// Shown handler.
        /// </summary>
        private List<OperationType> m_values;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="values">Available values</param>
        /// <param name="server">Server</param>
        /// <param name="fieldType">Field type</param>
        public OperationsForm(List<object> values, string server = "", FieldType fieldType = FieldType.ServerOperation)
            : base(values, server, fieldType)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Values
        /// </summary>
        public override List<object> Values
        {
            // Builds a new list of boxed items on each read, so adding to or removing from the
            // returned list leaves m_values unchanged.
            get { return m_values.Select(p => (object)p).ToList(); }
            // Casts each element, so a list holding anything other than OperationType values
            // throws InvalidCastException and leaves m_values as it was.
            set { m_values = value.Select(p => (OperationType)p).ToList(); }
        }

        /// <summary>
        /// Opens when is form is shown
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void OperationsForm_Shown(object sender, EventArgs e)
        {
            // Any other FieldType matches neither case, so the designer defaults stay in place:
            // the "Server operations" title and the Server scope.
            switch (FieldType)
            {
                case FieldType.DatabaseOperation:
                    Text = GuiStrings.DatabaseOperations;
                    tlMain.OperationsToShow = OperationsTree.ShowOperations.Database;

                    break;
                case FieldType.ServerOperation:
                    Text = GuiStrings.ServerOperations;
                    tlMain.OperationsToShow = OperationsTree.ShowOperations.Server;
                    break;
            }
            tlMain.SetDataSource(m_values);
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the container only on an explicit Dispose call, not during finalization.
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
            lcMain = new LayoutControl();
            tlMain = new OperationsTree();
            btnClose = new SimpleButton();
            btnOk = new SimpleButton();
            lcgMain = new LayoutControlGroup();
            lciOk = new LayoutControlItem();
            lciCancel = new LayoutControlItem();
            esBottom = new EmptySpaceItem();
            lciMain = new LayoutControlItem();
            emptySpaceItem1 = new EmptySpaceItem();
            ((ISupportInitialize)(lcMain)).BeginInit();
            lcMain.SuspendLayout();
            ((ISupportInitialize)(lcgMain)).BeginInit();
            ((ISupportInitialize)(lciOk)).BeginInit();
            ((ISupportInitialize)(lciCancel)).BeginInit();
            ((ISupportInitialize)(esBottom)).BeginInit();
            ((ISupportInitialize)(lciMain)).BeginInit();
            ((ISupportInitialize)(emptySpaceItem1)).BeginInit();
            SuspendLayout();
            // 
            // lcMain
            // 
            lcMain.AllowCustomization = false;
            lcMain.Controls.Add(tlMain);
            lcMain.Controls.Add(btnClose);
            lcMain.Controls.Add(btnOk);
            lcMain.Dock = DockStyle.Fill;
            lcMain.Location = new Point(0, 0);
            lcMain.Name = "lcMain";
            lcMain.Root = lcgMain;
            lcMain.Size = new Size(314, 521);
            lcMain.TabIndex = 0;
            lcMain.Text = "layoutControl1";
            // 
            // tlMain
            // 
            tlMain.Location = new Point(3, 3);
            tlMain.Name = "tlMain";
            tlMain.OperationsToShow = OperationsTree.ShowOperations.Server;
            tlMain.ShowTitle = LayoutVisibility.Never;
            tlMain.Size = new Size(308, 477);
            tlMain.TabIndex = 6;
            // 
            // btnClose
            // 
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Location = new Point(229, 494);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(80, 22);
            btnClose.StyleController = lcMain;
            btnClose.TabIndex = 5;
            btnClose.Text = "Cancel";
            // 
            // btnOk
            // 
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Location = new Point(145, 494);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(80, 22);
            btnOk.StyleController = lcMain;
            btnOk.TabIndex = 4;
            btnOk.Text = "OK";
            // 
            // lcgMain
            // 
            lcgMain.EnableIndentsWithoutBorders = DefaultBoolean.True;
            lcgMain.GroupBordersVisible = false;
            lcgMain.Items.AddRange(new BaseLayoutItem[] { lciOk, lciCancel, esBottom, lciMain, emptySpaceItem1 });
            lcgMain.Location = new Point(0, 0);
            lcgMain.Name = "Root";
            lcgMain.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            lcgMain.Size = new Size(314, 521);
            lcgMain.TextVisible = false;
            // 
            // lciOk
            // 
            lciOk.Control = btnOk;
            lciOk.Location = new Point(140, 489);
            lciOk.MaxSize = new Size(84, 26);
            lciOk.MinSize = new Size(84, 26);
            lciOk.Name = "lciOk";
            lciOk.Size = new Size(84, 26);
            lciOk.SizeConstraintsType = SizeConstraintsType.Custom;
            lciOk.TextSize = new Size(0, 0);
            lciOk.TextVisible = false;
            // 
            // lciCancel
            // 
            lciCancel.Control = btnClose;
            lciCancel.Location = new Point(224, 489);
            lciCancel.MaxSize = new Size(84, 26);
            lciCancel.MinSize = new Size(84, 26);
            lciCancel.Name = "lciCancel";
            lciCancel.Size = new Size(84, 26);
            lciCancel.SizeConstraintsType = SizeConstraintsType.Custom;
            lciCancel.TextSize = new Size(0, 0);
            lciCancel.TextVisible = false;
            // 
            // esBottom
            // 
            esBottom.AllowHotTrack = false;
            esBottom.Location = new Point(0, 489);
            esBottom.Name = "esBottom";
            esBottom.Size = new Size(140, 26);
            esBottom.TextSize = new Size(0, 0);
            // 
            // lciMain
            // 
            lciMain.Control = tlMain;
            lciMain.Location = new Point(0, 0);
            lciMain.Name = "lciMain";
            lciMain.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 2);
            lciMain.Size = new Size(308, 479);
            lciMain.TextSize = new Size(0, 0);
            lciMain.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new Point(0, 479);
            emptySpaceItem1.MaxSize = new Size(0, 10);
            emptySpaceItem1.MinSize = new Size(10, 10);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new Size(308, 10);
            emptySpaceItem1.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // OperationsForm
            // 
            AcceptButton = btnOk;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnClose;
            ClientSize = new Size(314, 521);
            Controls.Add(lcMain);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "OperationsForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Server operations";
            Shown += OperationsForm_Shown;
            ((ISupportInitialize)(lcMain)).EndInit();
            lcMain.ResumeLayout(false);
            ((ISupportInitialize)(lcgMain)).EndInit();
            ((ISupportInitialize)(lciOk)).EndInit();
            ((ISupportInitialize)(lciCancel)).EndInit();
            ((ISupportInitialize)(esBottom)).EndInit();
            ((ISupportInitialize)(lciMain)).EndInit();
            ((ISupportInitialize)(emptySpaceItem1)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private IContainer components;
        private LayoutControl lcMain;
        private LayoutControlGroup lcgMain;
        private SimpleButton btnClose;
        private SimpleButton btnOk;
        private LayoutControlItem lciOk;
        private LayoutControlItem lciCancel;
        private EmptySpaceItem esBottom;
        private OperationsTree tlMain;
        private LayoutControlItem lciMain;
        private EmptySpaceItem emptySpaceItem1;
    }
}
