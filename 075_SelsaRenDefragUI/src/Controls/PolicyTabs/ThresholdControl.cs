using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.UI.ViewModels;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace SelsaRen.Defrag.UI.Controls.PolicyTabs
{
    public partial class ThresholdControl : XtraUserControl, ISupportsViewModel<PolicyViewModel>
    {
       

        private PolicyViewModel m_viewModel;
        TrackBarRange range;

        public ThresholdControl()
        {
            this.InitializeComponent();
            // The radio items must exist before SetViewModel or SetDefaults assign a ScanDensity
            // value.
            this.BindRadioGruop(this.CreateGroupData());
            SetIcons();
        }

        /// <summary>
        /// Gets or sets scan level in which sql server is gathering information about 
        /// fragmentation of each index in the selected index filter. 
        /// </summary>
        public ScanDensity FragmentationScanDensity
        {
            get
            {
                // The radio items hold ScanDensity values, so this cast fails if EditValue still
                // has the designer's string "Limited" and no view model or default has been
                // applied.
                return (ScanDensity) this.cmbScanDensity.EditValue;

            }
            set
            {
                this.cmbScanDensity.EditValue = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicating if indexes need to be rebuilded
        /// </summary>
        public bool NeedRebuild
        {
            get
            {
                return this.chkRebuild.Checked;
            }
            set
            {
                this.chkRebuild.Checked = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicating if indexes need to be reogranized
        /// </summary>
        public bool NeedReorganize
        {
            get
            {
                return this.chkReorganize.Checked;
            }
            set
            {
                this.chkReorganize.Checked = value;
            }
        }

        /// <summary>
        /// Gets or sets the value for rebuild fragmentation threshold
        /// </summary>
        public int RebuildValue
        {
            get
            {
                return this.trackBarRebuild.Value;
            }
            set
            {
                this.trackBarRebuild.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the value for reorganize fragmentation threshold
        /// </summary>
        public int ReorganizeValue
        {
            // Reads the cached range rather than the control, so the value is only valid after
            // SetViewModel, SetDefaults or a track bar change has assigned the range field.
            get { return range.Minimum; }
            set
            {
                // The range's maximum is always taken from the current rebuild value, so
                // RebuildValue has to be set before ReorganizeValue or the range keeps the old
                // upper bound.
                range = new TrackBarRange(value, this.RebuildValue);
                this.trackBarReorganize.Value = range;
            }
        }

        #region ISupportsViewModel implemantation


        /// <summary>
        /// Commit changes from form to view model.
        /// </summary>
        /// <returns>Tash that is completed when changes are commited.</returns>
        public Task CommitChangesAsync(IDataContext db, System.Threading.CancellationToken cancellationToken)
        {
            // Saves the cached range minimum, not the control value; both are updated together in
            // every path that changes the reorganize bar.
            this.m_viewModel.ReorganizeFragmentationThreshold = this.range.Minimum;
            this.m_viewModel.RebuildFragmentationThreshold = this.trackBarRebuild.Value;
            this.m_viewModel.ScanDensity = (ScanDensity) this.cmbScanDensity.EditValue;

            this.m_viewModel.NeedRebuild = this.chkRebuild.Checked;
            this.m_viewModel.NeedReogranize = this.chkReorganize.Checked;

            return Task.FromResult(0);
        }

        /// <summary>
        /// Sets default values for reorganized, rebuild limits
        /// </summary>
        public void SetDefaults()
        {
            // Only the controls change here, not the range field; the track bar handlers that fire
            // refresh that field.
            this.cmbScanDensity.EditValue = ScanDensity.Limited;
            this.trackBarRebuild.Value = 30;
            // Sets the same pair as the rebuild bar: reorganize from 10%, rebuild from 30%.
            this.trackBarReorganize.Value = new TrackBarRange(10,30);
        }

        /// <summary>
        /// Sets the view model.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        public void SetViewModel(PolicyViewModel viewModel)
        {
            this.m_viewModel = viewModel;

            // The range is built before trackBarRebuild is assigned. The rebuild handler that then
            // fires reads ReorganizeValue from this field, so the loaded reorganize threshold is
            // kept rather than replaced by the designer's range of (1, 1).
            this.range = new TrackBarRange(viewModel.ReorganizeFragmentationThreshold, 
                                           viewModel.RebuildFragmentationThreshold);
            this.trackBarReorganize.Value = range;
            this.trackBarRebuild.Value = viewModel.RebuildFragmentationThreshold;
            this.cmbScanDensity.EditValue = viewModel.ScanDensity;
            this.chkRebuild.Checked = viewModel.NeedRebuild;
            this.chkReorganize.Checked = viewModel.NeedReogranize;
        }
        #endregion

        /// <summary>
        /// Binds the radio gruop.
        /// </summary>
        /// <param name="groupData">A list filled with values that will be binded to radio gruop</param>
        private void BindRadioGruop(List<ScanDensity> groupData)
        {
            // One column per option places all scan modes in a single row.
            this.cmbScanDensity.Properties.Columns = groupData.Count;
           
            for (int i = 0; i < groupData.Count; i++)
            {
                
                // The enum value is both the stored value and, through ToString, the displayed
                // caption.
                this.cmbScanDensity.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem(
                    groupData[i], groupData[i].ToString()));
                
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the chkRebuild checkbox.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void chkRebuild_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking one method while the other is already off is refused: the message is
            // shown and the box is checked again. That re-check raises this handler a second time,
            // which takes the else branch and shows the slider again.
            if (!this.chkRebuild.Checked)
            {
                if (!this.chkReorganize.Checked)
                {
                    MetroMessage.Info(this, "At least one defragmentation method needs to be selected");
                    this.chkRebuild.Checked = true;
                    return;
                }

                // Hides the rebuild slider while rebuild is turned off; its value is still saved
                // on commit.
                this.layoutControlItem6.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            }
            else
            {
                this.layoutControlItem6.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the chkReorganize checkbox.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void chkReorganize_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.chkReorganize.Checked)
            {
                if (!this.chkRebuild.Checked)
                {
                    MetroMessage.Info(this, "At least one defragmentation method needs to be selected");
                    this.chkReorganize.Checked = true;
                    return;
                }

                // Hides the reorganize slider while reorganize is turned off; its thresholds are
                // still saved on commit.
                this.layoutControlItem3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            }
            else
            {
                this.layoutControlItem3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            }
        }


        /// <summary>
        /// Creates radio button items that represent index scan radio gruop
        /// </summary>
        /// <returns>Radio gruop item list</returns>
        private List<ScanDensity> CreateGroupData()
        {
            return new List<ScanDensity>
            {
                ScanDensity.Limited,
                ScanDensity.Detailed,
                ScanDensity.Sampled,
            };
        }

        /// <summary>
        /// Sets labels icons.
        /// </summary>
        private void SetIcons()
        {
            this.labelControl1.Appearance.Image = Icons.QuestionCircle.Small(BackColorType.Control);
            this.labelControl3.Appearance.Image = Icons.QuestionCircle.Small(BackColorType.Control);
            this.labelControl5.Appearance.Image = Icons.QuestionCircle.Small(BackColorType.Control);
        }

        /// <summary>
        /// Handles the <see cref="E:Load" /> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ThresholdControl_Load(object sender, System.EventArgs e)
        {
            // Skins are set on Load rather than in the designer so that each slider gets its own
            // color, independent of the application's default look and feel.
            this.trackBarRebuild.Properties.LookAndFeel.SkinName = "DevRed";
            this.trackBarRebuild.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.trackBarReorganize.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.trackBarReorganize.Properties.LookAndFeel.SkinName = "DevYellow";
        }

        /// <summary>
        /// Handles the EditValueChanged event of the trackBarRebuild control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void trackBarRebuild_EditValueChanged(object sender, System.EventArgs e)
        {
            this.lblRebuildFragmentation.Text = $"{this.trackBarRebuild.Value}%";
            //Trick to move integers again
            range = new TrackBarRange(this.ReorganizeValue, this.RebuildValue);
            this.trackBarReorganize.Value = range;
            // Make threshold adjustments more realtime
            Application.DoEvents();
        }

        /// <summary>
        /// Handles the EditValueChanged event of the trackBarReorganize control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void trackBarReorganize_EditValueChanged(object sender, System.EventArgs e)
        {
            this.lblReorganizeFragmentation.Text = $"{this.trackBarReorganize.Value.Minimum}%";
            // The reorganize bar is a range whose maximum acts as a second handle; copying that
            // maximum into the rebuild bar keeps both thresholds equal. The inequality check stops
            // the two EditValueChanged handlers from re-entering each other endlessly, since each
            // writes the other's value.
            range = new TrackBarRange(this.trackBarReorganize.Value.Minimum, this.trackBarReorganize.Value.Maximum);

            // Trick to make left handle range's minimum and maximum
            if (this.trackBarRebuild.Value != range.Maximum)
            {
                this.trackBarRebuild.Value = range.Maximum;
            }
            // Make threshold adjustments more realtime
            Application.DoEvents();
        }

    
    }
}
