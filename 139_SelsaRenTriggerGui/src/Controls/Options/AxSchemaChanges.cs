/*
 * A user control that shows and edits the schema-change reporting settings of a TriggerOptions
 * object. The constructor builds the controls, then attaches data bindings to one shared binding
 * source that has no data yet. Setting Options wraps the value in a view model, makes it the
 * binding source's data source, and refreshes every bound control. ApplyUILanguage enables or
 * disables both option groups depending on the edition and loads the captions from resources.
 */
using SelsaRen.Clean.Classes.ViewModel;
using SelsaRen.Trigger.Core;
using SelsaRen.Trigger.SharedUI;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

namespace SelsaRen.Trigger.Gui.Controls.Options
{
    /// <summary>
    /// Generaal Options control
    /// </summary>
    public partial class AxSchemaChanges : XtraUserControl
    {
        /// <summary>
        /// Every binding made in InitializeComponentEx goes through this source, so changing its
        /// DataSource rebinds all controls at once.
        /// </summary>
        private System.Windows.Forms.BindingSource m_mainBindingSource = new System.Windows.Forms.BindingSource();
        /// <summary>
        /// Stays null until Options is given a non-null value.
        /// </summary>
        private OptionsGeneralViewModel m_viewModel = null;

        /// <summary>
        /// Options session
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public TriggerOptions Options
        {
            get
            {
                // Before any non-null assignment there is no view model, so the getter returns
                // null.
                if (m_viewModel == null)
                {
                    return null;
                }
                else
                {
                    return m_viewModel.Options;
                }
            }
            set
            {
                // A null assignment is ignored, so the previous view model and bindings stay in
                // place.
                if (value != null)
                {
                    //Setup the ViemModel
                    m_viewModel = new OptionsGeneralViewModel(value);
                    m_mainBindingSource.DataSource = m_viewModel;
                    // Passing true marks the metadata as changed, so the controls re-read every
                    // property from the new view model.
                    m_mainBindingSource.ResetBindings(true);
                }
            }
        }
        /// <summary>
        /// Default constructor for initializing
        /// </summary>
        public AxSchemaChanges()
        {
            InitializeComponent();
            // Has to run after InitializeComponent, because the bindings attach to controls that
            // call creates.
            InitializeComponentEx();

            ApplyUILanguage();
        }

        #region ApplyUILanguage
        /// <summary>
        /// Appliest the UI semantics
        /// </summary>
        public void ApplyUILanguage()
        {
            // In the viewer edition both groups are disabled, so the settings can be seen but not
            // changed.
            if (SharedUI.ActivationHelper.IsTriggerViewerVersion())
            {
                grpCheckSchemaChangesBehavior.Enabled = false;
                grpSchemaChangesNewObject.Enabled = false;
            }
            else
            {
                grpCheckSchemaChangesBehavior.Enabled = true;
                grpSchemaChangesNewObject.Enabled = true;
            }

            // These resource strings replace the captions set by the designer code.
            chkAutomaticallyReportSchemaChanges.Text = Trigger.Properties.GuiStrings.OptionsChkAutomaticallyReportSchemaChanges;
            chkReportNotAudited.Text = Trigger.Properties.GuiStrings.OptionsChkReportNotAudited;
            chkCheckNewTables.Text = Trigger.Properties.GuiStrings.OptionsChkCheckNewTables;
            chkCheckNewFields.Text = Trigger.Properties.GuiStrings.OptionsChkCheckNewFields;
            lblCheckSchemaChangesBehavior.Text = Trigger.Properties.GuiStrings.OptionsGrpCheckSchemaChangesBehavior;
            lblSchemaChangesNewObject.Text = Trigger.Properties.GuiStrings.OptionsGrpSchemaChangesNewObject;
        }
        #endregion

        #region InitializeComponentEx
        private void InitializeComponentEx()
        {
            // When RunMode is false no bindings are added, and assigning Options changes nothing
            // shown.
            if (TriggerCommon.RunMode)
            {
                chkAutomaticallyReportSchemaChanges.DataBindings.Add(new System.Windows.Forms.Binding("Checked", m_mainBindingSource, "AutoReportSchemaChangesOnProjectOpen"));
                // The designer mask limits this box to digits, and the text is written to
                // ReportMultiplier.
                txtDeltaStructureDays.DataBindings.Add(new System.Windows.Forms.Binding("Text", m_mainBindingSource, "ReportMultiplier"));
                // Text editing is disabled on this combo, so only these four strings can be
                // selected and written to RefPoint.
                this.cmbCounter.Properties.Items.AddRange(new object[] { "Start", "Hours", "Days", "Weeks" });
                cmbCounter.DataBindings.Add(new System.Windows.Forms.Binding("Text", m_mainBindingSource, "RefPoint"));
                chkReportNotAudited.DataBindings.Add(new System.Windows.Forms.Binding("Checked", m_mainBindingSource, "ReportSchemaChangesForNonAuditTables"));
                chkCheckNewTables.DataBindings.Add(new System.Windows.Forms.Binding("Checked", m_mainBindingSource, "AutoCheckAllNewTables"));
                chkCheckNewFields.DataBindings.Add(new System.Windows.Forms.Binding("Checked", m_mainBindingSource, "AutoCheckAllNewFields"));
            }
        }
        #endregion
    }
}
