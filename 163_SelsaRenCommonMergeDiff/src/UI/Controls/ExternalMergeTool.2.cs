using SelsaRen.Common.MergeDiff.Configuration;
using SelsaRen.Common.MergeDiff.Properties;
using SelsaRen.Common.MergeDiff.UI.Classes.Enums;
using SelsaRen.Common.MergeDiff.Utils;
using SelsaRen.Common.UI.Forms;
using DevExpress.XtraEditors;
using System;
using System.Windows.Forms;

namespace SelsaRen.Common.MergeDiff.UI.Controls
{
    /// <summary>
    /// Control that allows user to select the merge tool
    /// </summary>
    public partial class ExternalMergeTool : UserControl
    {
        /// <summary>
        /// List of available merge tools
        /// </summary>
        public static readonly string[] MergeTools = new string[]
        {
            Resources.BUILT_IN_TOOL,
            "KDiff3",
            "Beyond Compare",
            "ExamDiff Pro"
        };

        /// <summary>
        /// Reference to the combo box control
        /// </summary>
        public ComboBoxEdit ComboBox => cmbDefaultTool;

        /// <summary>
        /// Constructor 
        /// </summary>
        public ExternalMergeTool()
        {
            InitializeComponent();
            // Runs before any items exist, so the control takes the combo's height (28 from the
            // designer) rather than its own designed 37.
            cmbDefaultTool_SizeChanged(this, EventArgs.Empty);
            cmbDefaultTool.Properties.Items.AddRange(MergeTools);
        }
      
        /// <summary>
        /// Fix auto resize issue
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">Event data</param>
        private void cmbDefaultTool_SizeChanged(object sender, EventArgs e)
        {
            // The combo is docked Fill, so both size handlers keep this control exactly the
            // combo's size.
            Width = cmbDefaultTool.Width;
            Height = cmbDefaultTool.Height;
        }
        
        /// <summary>
        /// Fix auto resize issue
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">Event data</param>
        private void ExternalMergeTool_SizeChanged(object sender, EventArgs e)
        {
            Width = cmbDefaultTool.Width;
            Height = cmbDefaultTool.Height;
        }

        /// <summary>
        /// Set default value
        /// </summary>
        public void SetDefault()
        {
            // Index 0 is always the built-in tool.
            cmbDefaultTool.SelectedItem = MergeTools[0];
        }

        /// <summary>
        /// Laod options from the config file
        /// </summary>
        public void LoadOptions()
        {
            cmbDefaultTool.SelectedItem = GetToolAsString(Configuration.Configuration.INSTANCE.DefaultConflictResolutionTool);
        }

        /// <summary>
        /// Save options to the config file
        /// </summary>
        public void SaveOptions()
        {
            Configuration.Configuration.INSTANCE.DefaultConflictResolutionTool = GetTool(cmbDefaultTool.SelectedItem.ToString());
        }

        /// <summary>
        /// Convert MergeTool to the string
        /// </summary>
        /// <param name="tool">Tool</param>
        /// <returns>String</returns>
        static string GetToolAsString(MergeTool tool)
        {
            // The indexes must match the order of MergeTools. Any value not listed falls back to
            // the built-in tool.
            switch (tool)
            {
                case MergeTool.Integrated:
                    return MergeTools[0];
                case MergeTool.KDiff:
                    return MergeTools[1];
                case MergeTool.BeyComp:
                    return MergeTools[2];
                case MergeTool.ExamDiff:
                    return MergeTools[3];
                default:
                    return MergeTools[0];
            }
        }

        /// <summary>
        /// Convert string to MergeTool
        /// </summary>
        /// <param name="tool">Tool</param>
        /// <returns>MergeTool</returns>
        static MergeTool GetTool(string tool)
        {
            // Matching ignores case. A null or unrecognised name maps to the built-in tool.
            if (string.Equals(tool, MergeTools[0], StringComparison.InvariantCultureIgnoreCase))
            {
                return MergeTool.Integrated;
            }
            if (string.Equals(tool, MergeTools[1], StringComparison.InvariantCultureIgnoreCase))
            {
                return MergeTool.KDiff;
            }
            if (string.Equals(tool, MergeTools[2], StringComparison.InvariantCultureIgnoreCase))
            {
                return MergeTool.BeyComp;
            }
            if (string.Equals(tool, MergeTools[3], StringComparison.InvariantCultureIgnoreCase))
            {
                return MergeTool.ExamDiff;
            }
            return MergeTool.Integrated;
        }

        /// <summary>
        /// Load options when control is loaded
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">Event data</param>
        private void ExternalMergeToolSelector_Load(object sender, EventArgs e)
        {
            LoadOptions();
        }

        /// <summary>
        /// Save options when tool is changed
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">Event data</param>
        private void cmbDefaultTool_SelectedValueChanged(object sender, EventArgs e)
        {
            // Every accepted change is written to the configuration right away, including the ones
            // made by LoadOptions and SetDefault.
            SaveOptions();
        }

        /// <summary>
        /// Before changing value, check for the tool's path
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="changingEventArgs">Event data</param>
        private void cmbDefaultTool_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs changingEventArgs)
        {
            // The first assignment, made by LoadOptions on Load, has no old value, so a stored
            // external tool loads without any path check or prompt.
            if (changingEventArgs.OldValue == null) return;
            // The built-in tool needs no executable path, so only the three external tools go on
            // to the path lookup.
            if (changingEventArgs.NewValue == null || changingEventArgs.NewValue.Equals(Resources.BUILT_IN_TOOL)) return;
            
            MergeTool tool = GetTool(changingEventArgs.NewValue as string);
            string path = MergeToolHelper.ResolveMergeToolPath(tool);
            if (string.IsNullOrEmpty(path))
            {
                string p = MergeToolHelper.OpenPathDialog(this, tool, out bool closed);
                // The change is rejected only when the dialog was not closed and returned no path.
                // If it reports closed, the selection is kept even with no path.
                if (closed == false && string.IsNullOrEmpty(p))
                {
                    MetroMessage.Info(this, Resources.TO_SELECT_THIS_OPTION_YOU_MUST_SPECIFY_RIGHT_TOOL_PATH);
                    // Cancelling keeps the previous item, so SelectedValueChanged does not fire
                    // and nothing is saved.
                    changingEventArgs.Cancel = true;
                }
            }
        }
    }
}
