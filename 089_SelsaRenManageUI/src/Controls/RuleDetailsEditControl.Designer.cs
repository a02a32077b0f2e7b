using System.Windows.Forms;
using SelsaRen.Manage.UI.Classes;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using SelsaRen.Manage.UI.Forms;

namespace SelsaRen.Manage.UI.Controls
{
    public partial class RuleDetailsEditControl : axBaseControl
    {
        #region properties

        public GridViewHelper m_gridViewHelper { get; private set; }

        public ImageComboBoxEdit IcbEditLanguageItem { get => icbEditLanguageValue; set => _ = value; }
        public ImageComboBoxEdit IcbEditCategoryItem { get => icbEditCategoryValue; set => _ = value; }
        public ImageComboBoxEdit TlEditObjektTypeItem { get => tlEditObjectTypeValue; set => _ = value; }
        public ImageComboBoxEdit IcbSeverity { get => icbSeverity; set => _ = value; }
        public LabelControl LblCreated { get => lblCreatedValue; set => _ = value; }
        public LabelControl LblUpdated { get => lblUpdatedValue; set => _ = value; }
        public LabelControl LcIdValue { get => lcIdValue; set => _ = value; }
        public TextEdit TxtName { get => txtName; set => _ = value; }
        public MemoEdit TxtDescription { get => txtDescription; set => _ = value; }
        public MemoEdit TxtAdvice { get => memoEdit1; set => _ = value; }
        public SelsaRen.Common.UI.Controls.TextEditor SQLEditor { get => sqlEditor; set => _ = value; }
        public CheckEdit Ce2005 { get => ce2005; set => _ = value; }
        public CheckEdit Ce2008 { get => ce2008; set => _ = value; }
        public CheckEdit Ce2008R2 { get => ce2008R2; set => _ = value; }
        public CheckEdit Ce2012 { get => ce2012; set => _ = value; }
        public CheckEdit Ce2014 { get => ce2014; set => _ = value; }
        public CheckEdit Ce2016 { get => ce2016; set => _ = value; }
        public CheckEdit Ce2017 { get => ce2017; set => _ = value; }
        public CheckEdit Ce2019 { get => ce2019; set => _ = value; }
        public CheckEdit CeEnableArguments { get => chkEnableArguments; set => _ = value; }
        public MemoEdit TxtArgumentDescription { get => txtArgumentDescription; set => _ = value; }
        public XtraTabControl TabControl { get => tabControl; set => _ = value; }
        public GridControl ArgumentList { get => gcArguments; set => _ = value; }

        #endregion

        #region initialization

        public RuleDetailsEditControl() : base()
        {
            InitializeComponent();

            gvArguments.FocusRectStyle = DrawFocusRectStyle.None;
            gvArguments.OptionsCustomization.AllowFilter = false;
            gvArguments.OptionsHint.ShowColumnHeaderHints = false;
            gvArguments.OptionsMenu.EnableColumnMenu = false;
            gvArguments.OptionsSelection.EnableAppearanceFocusedCell = false;
            gvArguments.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;

            m_gridViewHelper = new GridViewHelper(gvArguments);
            m_gridViewHelper.SetupSingleSelection();

            sqlEditor.EnableContextMenu = false;
            sqlEditor.ReadOnly = false;
            sqlEditor.SyntaxHighlightLanguage = SelsaRen.Common.UI.Classes.SyntaxHighlightLanguage.SQL;
            sqlEditor.SqlEditorScrollBarType = SelsaRen.Common.UI.Controls.TextEditorScrollBarType.Both;
        }

        #endregion

        #region events

        private void chkEnableArguments_CheckedChanged(object sender, System.EventArgs e)
        {
            txtArgumentDescription.Enabled = chkEnableArguments.Checked;
            gcArguments.Enabled = chkEnableArguments.Checked;
            esArgument.Enabled = chkEnableArguments.Checked;
            esArguments.Enabled = chkEnableArguments.Checked;

            txtArgumentDescription.Text = "";
            gcArguments.DataSource = null;
        }
        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            AddEditArgumentsForm frmAdd = new AddEditArgumentsForm();
            frmAdd.ShowDialog();

            if (frmAdd.DialogResult == DialogResult.OK)
            {
                //Fetch for arguments added
                System.Collections.Generic.List<string> items = new System.Collections.Generic.List<string>();
                if (gcArguments.DataSource != null)
                {
                    foreach (string itm in gcArguments.DataSource as System.Collections.Generic.List<string>)
                    {
                        items.Add(itm);
                    }
                }

                //clear old datasource
                gcArguments.DataSource = null;

                //Add the entered arguments and add
                items.Add(frmAdd.Parameter.Trim());
                gcArguments.DataSource = items;
            }
        }
        private void btnEdit_Click(object sender, System.EventArgs e)
        {
            if (gvArguments.GetSelectedRows().Length != 0)
            {
                string selectedNode = gvArguments.GetRow(gvArguments.GetSelectedRows()[0]).ToString();
                AddEditArgumentsForm frmEdit = new AddEditArgumentsForm(selectedNode);

                if (frmEdit.ShowDialog() == DialogResult.OK)
                {
                    var items = (System.Collections.Generic.List<string>)gcArguments.DataSource;
                    items[gvArguments.GetSelectedRows()[0]] = frmEdit.Parameter.Trim();

                    gcArguments.DataSource = null;
                    gcArguments.DataSource = items;
                }
            }
            else
            {
                SelsaRen.Common.UI.Forms.MetroMessage.Info(this, "No arguments for editing");
            }
        }

        private void btnRemove_Click(object sender, System.EventArgs e)
        {
            if (gvArguments.GetSelectedRows().Length != 0)
            {
                var items = (System.Collections.Generic.List<string>)gcArguments.DataSource;
                items.RemoveRange(gvArguments.GetSelectedRows()[0], 1);

                gcArguments.DataSource = null;
                gcArguments.DataSource = items;
            }
            else
            {
                SelsaRen.Common.UI.Forms.MetroMessage.Info(this, "No arguments for delete");
            }

        }

        #endregion
    }
}
