/*
 * Shows a modal dialog in which the user checks policy target objects in a tree. SetViewModel
 * copies the view model's targets and scan density into the tree. OnLoad initializes the tree
 * asynchronously and then switches it to its policy-target popup. OK closes the dialog only when
 * something is checked, and CommitChangesAsync writes the checked paths back through the view
 * model, so SetViewModel must run before CommitChangesAsync.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Defrag.UI.Controls;
using SelsaRen.Defrag.UI.ViewModels;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Common.UI.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;

namespace SelsaRen.Defrag.UI
{
    public class PolicyTargetsForm : XtraForm, ISupportsViewModel<PolicyViewModel>
    {
        public Color color1 { get; set; }

        PolicyViewModel m_viewModel;

        IContainer components;
        Panel panel1;
        FlowLayoutPanel flowLayoutPanel1;
        SimpleButton btnOk;
        SimpleButton btnCancel;
        ObjectTreeView objectTreeView1;

        public PolicyTargetsForm()
        {
            InitializeComponent();
        }

        protected override async void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // The popup is set only after the asynchronous initialization has finished.
            await objectTreeView1.InitializeAsync();
            objectTreeView1.SetPolicyTargetsPopup();
        }

        public void SetViewModel(PolicyViewModel viewModel)
        {
            m_viewModel = viewModel;
            objectTreeView1.CheckedObjectPaths = viewModel.GetTargets();
            objectTreeView1.ScanDensityType = viewModel.ScanDensity;
        }

        public async Task CommitChangesAsync(IDataContext db, CancellationToken cancellationToken)
        {
            // Relies on m_viewModel being stored by SetViewModel; without that call it is null and
            // this line throws.
            await m_viewModel.SetTargetsAsync(objectTreeView1.CheckedObjectPaths, cancellationToken);
        }

        public void SetDefaults()
        {
        }
        
        private void btnOk1_Click(object sender, System.EventArgs e)
        {
            // The OK button carries no DialogResult of its own, so the dialog closes only here;
            // with no checked paths it stays open and shows a message instead.
            if (objectTreeView1.CheckedObjectPaths.Count() > 0)
            {
                DialogResult = DialogResult.OK;
                objectTreeView1.SetServersPopup();
            }
            else
            {
                MetroMessage.Info(this, "Select policy target(s)");
            }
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
            components = new Container();
            panel1 = new Panel();
            flowLayoutPanel1 = new FlowLayoutPanel();
            btnOk = new SimpleButton();
            btnCancel = new SimpleButton();
            objectTreeView1 = new ObjectTreeView();
            panel1.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)objectTreeView1).BeginInit();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(flowLayoutPanel1);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(10, 463);
            panel1.Name = "panel1";
            panel1.Padding = new Padding(0, 10, 0, 0);
            panel1.Size = new Size(411, 40);
            panel1.TabIndex = 2;
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.AutoSize = true;
            flowLayoutPanel1.Controls.Add(btnOk);
            flowLayoutPanel1.Controls.Add(btnCancel);
            flowLayoutPanel1.Dock = DockStyle.Right;
            flowLayoutPanel1.Location = new Point(249, 10);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(162, 30);
            flowLayoutPanel1.TabIndex = 0;
            flowLayoutPanel1.WrapContents = false;
            // 
            // btnOk
            // 
            btnOk.Location = new Point(3, 3);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(75, 23);
            btnOk.TabIndex = 0;
            btnOk.Text = "OK";
            btnOk.Click += btnOk1_Click;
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
            // objectTreeView1
            // 
            objectTreeView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            objectTreeView1.Cursor = Cursors.Default;
            objectTreeView1.Location = new Point(10, 13);
            objectTreeView1.Name = "objectTreeView1";
            objectTreeView1.OptionsBehavior.AllowRecursiveNodeChecking = true;
            objectTreeView1.OptionsBehavior.Editable = false;
            objectTreeView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            objectTreeView1.OptionsSelection.MultiSelect = true;
            objectTreeView1.OptionsView.CheckBoxStyle = DefaultNodeCheckBoxStyle.Check;
            objectTreeView1.OptionsView.FocusRectStyle = DrawFocusRectStyle.RowFullFocus;
            objectTreeView1.OptionsView.ShowColumns = false;
            objectTreeView1.OptionsView.ShowHorzLines = false;
            objectTreeView1.OptionsView.ShowIndicator = false;
            objectTreeView1.OptionsView.ShowVertLines = false;
            objectTreeView1.RootNodeText = null;
            objectTreeView1.ScanDensityType = default(ScanDensity);
            objectTreeView1.ShowRoot = false;
            objectTreeView1.Size = new Size(411, 451);
            objectTreeView1.TabIndex = 3;
            // 
            // PolicyTargetsForm
            // 
            AcceptButton = btnOk;
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            CancelButton = btnCancel;
            ClientSize = new Size(431, 513);
            Controls.Add(objectTreeView1);
            Controls.Add(panel1);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(441, 545);
            Name = "PolicyTargetsForm";
            Padding = new Padding(10);
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Policy targets";
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            flowLayoutPanel1.ResumeLayout(false);
            ((ISupportInitialize)objectTreeView1).EndInit();
            ResumeLayout(false);
        }
    }
}
