/*
 * Shows a license-limit dialog that lists servers with check boxes, where the user marks enough
 * servers for removal to fit within the allowed count. Setting Servers or ServersAllowed, and
 * every check change, recomputes the description text and whether OK is enabled. The item-check
 * handler keeps the list of marked server names that ServersToRemove exposes.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Defrag.UI.Controls;
using SelsaRen.Defrag.UI.Properties;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;

namespace SelsaRen.Defrag.UI
{
    public class ServerListManagementForm : DevExpress.XtraEditors.XtraForm
    {
        int m_serversAllowed;
        readonly List<string> m_serversToRemove = new List<string>();

        System.ComponentModel.IContainer components;
        Panel panel1;
        FlowLayoutPanel flowLayoutPanel1;
        SimpleButton btnOk;
        SimpleButton btnCancel;
        TableLayoutControl tableLayoutControl1;
        LayoutControlGroup layoutControlGroup1;
        CheckedListBoxControl clbServers;
        LayoutControlItem layoutControlItem1;
        SimpleLabelItem lblDescription;

        public ServerListManagementForm()
        {
            InitializeComponent();
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility
            (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public string[] Servers
        {
            // Falls back to an empty array when the data source is unset or is not a string array,
            // so callers can read Length without a null check.
            get { return clbServers.DataSource as string[] ?? new string[0]; }

            set
            {
                clbServers.DataSource = value;
                UpdateControls();
            }
        }

        public IEnumerable<string> ServersToRemove
        {
            get { return m_serversToRemove; }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility
            (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public int ServersAllowed
        {
            get
            {
                return m_serversAllowed;
            }

            set
            {
                m_serversAllowed = value;
                UpdateControls();
            }
        }

        void UpdateControls()
        {
            // The three format arguments are the server count, the allowed count and how many must
            // be removed; for 6 servers with 5 allowed they are 6, 5 and 1.
            lblDescription.Text = string.Format
                (Resources.ServerListLicenseWarningFormat, Servers.Length, ServersAllowed,
                 Servers.Length - ServersAllowed);
            
            // OK is enabled once the checked count reaches the excess; when ServersAllowed is at
            // least the server count, the excess is zero or negative and OK is enabled with
            // nothing checked.
            btnOk.Enabled = clbServers.CheckedItemsCount >= Servers.Length - ServersAllowed;
        }

        void clbServers_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            // The name is looked up by the item's index in Servers; an indeterminate state leaves
            // the list unchanged.
            if (e.State == CheckState.Checked)
            {
                m_serversToRemove.Add(Servers[e.Index]);
            }
            else if (e.State == CheckState.Unchecked)
            {
                m_serversToRemove.Remove(Servers[e.Index]);
            }

            UpdateControls();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            panel1 = new Panel();
            flowLayoutPanel1 = new FlowLayoutPanel();
            btnOk = new SimpleButton();
            btnCancel = new SimpleButton();
            tableLayoutControl1 = new TableLayoutControl();
            clbServers = new CheckedListBoxControl();
            layoutControlGroup1 = new LayoutControlGroup();
            layoutControlItem1 = new LayoutControlItem();
            lblDescription = new SimpleLabelItem();
            panel1.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)tableLayoutControl1).BeginInit();
            tableLayoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)clbServers).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lblDescription).BeginInit();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(flowLayoutPanel1);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(10, 368);
            panel1.Name = "panel1";
            panel1.Padding = new Padding(0, 10, 0, 0);
            panel1.Size = new Size(465, 40);
            panel1.TabIndex = 2;
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.AutoSize = true;
            flowLayoutPanel1.Controls.Add(btnOk);
            flowLayoutPanel1.Controls.Add(btnCancel);
            flowLayoutPanel1.Dock = DockStyle.Right;
            flowLayoutPanel1.Location = new Point(303, 10);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(162, 30);
            flowLayoutPanel1.TabIndex = 0;
            flowLayoutPanel1.WrapContents = false;
            // 
            // btnOk
            // 
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Enabled = false;
            btnOk.Location = new Point(3, 3);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(75, 23);
            btnOk.TabIndex = 0;
            btnOk.Text = "OK";
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(84, 3);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 1;
            btnCancel.Text = "Cancel";
            // 
            // tableLayoutControl1
            // 
            tableLayoutControl1.AllowCustomization = false;
            tableLayoutControl1.Controls.Add(clbServers);
            tableLayoutControl1.Dock = DockStyle.Fill;
            tableLayoutControl1.Location = new Point(10, 10);
            tableLayoutControl1.Name = "tableLayoutControl1";
            tableLayoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(924, 232, 250, 350);
            tableLayoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            tableLayoutControl1.Root = layoutControlGroup1;
            tableLayoutControl1.Size = new Size(465, 358);
            tableLayoutControl1.TabIndex = 3;
            tableLayoutControl1.Text = "tableLayoutControl1";
            // 
            // clbServers
            // 
            clbServers.Location = new Point(2, 34);
            clbServers.Name = "clbServers";
            clbServers.ShowFocusRect = false;
            clbServers.Size = new Size(461, 322);
            clbServers.StyleController = tableLayoutControl1;
            clbServers.TabIndex = 4;
            clbServers.ItemCheck += clbServers_ItemCheck;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.False;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { layoutControlItem1, lblDescription });
            layoutControlGroup1.Location = new Point(0, 0);
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Size = new Size(465, 358);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.AppearanceItemCaption.Options.UseTextOptions = true;
            layoutControlItem1.AppearanceItemCaption.TextOptions.WordWrap = WordWrap.NoWrap;
            layoutControlItem1.Control = clbServers;
            layoutControlItem1.Location = new Point(0, 32);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new Size(465, 326);
            layoutControlItem1.TextLocation = Locations.Right;
            layoutControlItem1.TextSize = new Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // lblDescription
            // 
            lblDescription.AllowHotTrack = false;
            lblDescription.AppearanceItemCaption.Options.UseTextOptions = true;
            lblDescription.AppearanceItemCaption.TextOptions.WordWrap = WordWrap.NoWrap;
            lblDescription.Location = new Point(0, 0);
            lblDescription.MinSize = new Size(54, 24);
            lblDescription.Name = "lblDescription";
            lblDescription.Size = new Size(465, 32);
            lblDescription.SizeConstraintsType = SizeConstraintsType.Custom;
            lblDescription.Text = "You have added 6 servers but your license allows to work with 5 servers simultaneously. Please select some servers to remove (0 of 1 selected).";
            lblDescription.TextAlignMode = TextAlignModeItem.CustomSize;
            lblDescription.TextSize = new Size(50, 20);
            // 
            // ServerListManagementForm
            // 
            AcceptButton = btnOk;
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            CancelButton = btnCancel;
            ClientSize = new Size(485, 418);
            Controls.Add(tableLayoutControl1);
            Controls.Add(panel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ServerListManagementForm";
            Padding = new Padding(10);
            StartPosition = FormStartPosition.CenterParent;
            Text = "Servers list";
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)tableLayoutControl1).EndInit();
            tableLayoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)clbServers).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)lblDescription).EndInit();
            ResumeLayout(false);
        }
    }
}
