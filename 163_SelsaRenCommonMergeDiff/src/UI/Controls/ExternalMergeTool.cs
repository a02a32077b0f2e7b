/*
 * Shows a drop-down, with typing disabled, that picks the default conflict resolution tool from
 * four formatted tool names, and keeps that choice in
 * Configuration.INSTANCE.DefaultConflictResolutionTool. On Load the current setting is shown, and
 * each selection change writes the chosen tool back. Before a change to an external tool is
 * accepted, the tool's executable path is resolved, and if none is found a path dialog is offered.
 * Two size handlers keep the control exactly as large as its combo box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Resx = SelsaRen.Common.MergeDiff.Properties.Resources;

namespace SelsaRen.Common.MergeDiff.UI.Controls
{
    /// <summary>
    /// Control used for selecting default merge tool
    /// </summary>
    public class ExternalMergeTool : UserControl
    {
        #region Constants

        /// <summary>
        /// Position matters: GetTool and GetToolAsString map indexes 0 to 3 to Integrated, KDiff,
        /// BeyComp and ExamDiff, and index 0 is their fallback.
        /// </summary>
        private static readonly string[] s_mergeTools = {
            Configuration.Configuration.GetConflictResolutionToolFormattedString(Classes.Enums.MergeTool.Integrated),
            Configuration.Configuration.GetConflictResolutionToolFormattedString(Classes.Enums.MergeTool.KDiff),
            Configuration.Configuration.GetConflictResolutionToolFormattedString(Classes.Enums.MergeTool.BeyComp),
            Configuration.Configuration.GetConflictResolutionToolFormattedString(Classes.Enums.MergeTool.ExamDiff)
        };

        #endregion

        #region Fields

        private IContainer components;

        #endregion

        #region Properties

        /// <summary>
        /// Created in InitializeComponent, so it is null until that runs.
        /// </summary>
        private ComboBoxEdit ComboBox { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// ExternalMergeTool control
        /// </summary>
        public ExternalMergeTool()
        {
            InitializeComponent();
            // Matches the control to the combo at once: the designer size of 417x37 becomes
            // 417x28.
            cmbDefaultTool_SizeChanged(this, EventArgs.Empty);

            // Items can only be added here because the combo box is first created by
            // InitializeComponent.
            ComboBox.Properties.Items.AddRange(s_mergeTools);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Resets combobox
        /// </summary>
        public void SetDefault()
        {
            // Integrated needs no tool path, so the change check lets it through.
            ComboBox.SelectedItem = s_mergeTools[0];
        }
        #endregion

        #region Control event handlers

        /// <summary>
        /// Checks if selected option is valid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="changingEventArgs"></param>
        private void cmbDefaultTool_EditValueChanging(object sender, ChangingEventArgs changingEventArgs)
        {
            // A null old value means the first assignment, as in LoadOptions, so a saved external
            // tool is shown without any path check.
            if (changingEventArgs.OldValue == null)
                return;
            
            // The null-coalescing true makes a null new value skip the check, just like
            // Integrated.
            if (changingEventArgs.NewValue?.Equals(Configuration.Configuration.GetConflictResolutionToolFormattedString(Classes.Enums.MergeTool.Integrated)) ?? true)
                return;

            // Unknown strings map to Integrated in GetTool.
            var tool = GetTool(changingEventArgs.NewValue as string);
            var path = Utils.MergeToolHelper.ResolveMergeToolPath(tool);

            // A resolvable path means the tool is usable, so the change is accepted.
            if (!string.IsNullOrEmpty(path))
                return;
            
            path = Utils.MergeToolHelper.OpenPathDialog(this, tool, out var cancel);

            // A cancelled dialog returns here and the change stands; only an uncancelled dialog
            // with an empty path reaches the message below.
            if (cancel || !string.IsNullOrEmpty(path))
                return;

            Common.UI.Forms.MetroMessage.Info(this, Resx.TO_SELECT_THIS_OPTION_YOU_MUST_SPECIFY_RIGHT_TOOL_PATH);

            // Cancelling keeps the old value, so no save follows.
            changingEventArgs.Cancel = true;
        }

        /// <summary>
        /// Triggers saving of options
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbDefaultTool_SelectedValueChanged(object sender, EventArgs e)
        {
            // Each accepted selection is written to configuration at once, with no separate apply
            // step.
            SaveOptions();
        }

        /// <summary>
        /// Updates UserControl size to be same size as combobox itself
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbDefaultTool_SizeChanged(object sender, EventArgs e)
        {
            // The combo is docked to fill, so this keeps the control's bounds equal to the
            // combo's.
            Width = ComboBox.Width;
            Height = ComboBox.Height;
        }

        /// <summary>
        /// Same sizing as the combo handler, applied when the control itself is resized.
        /// </summary>
        private void ExternalMergeTool_SizeChanged(object sender, EventArgs e)
        {
            Width = ComboBox.Width;
            Height = ComboBox.Height;
        }

        /// <summary>
        /// Loads options
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExternalMergeToolSelector_Load(object sender, EventArgs e)
        {
            // Runs after the constructor, so the items already exist for the selection.
            LoadOptions();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Converts merge tool as string to enum
        /// </summary>
        /// <param name="tool">Merge tool as string</param>
        /// <returns>Enum MergeTool</returns>
        private static Classes.Enums.MergeTool GetTool(string tool)
        {
            // Comparison ignores case with invariant culture; null or an unmatched string falls
            // through to Integrated.
            if (string.Equals(tool, s_mergeTools[0], StringComparison.InvariantCultureIgnoreCase))
                return Classes.Enums.MergeTool.Integrated;

            if (string.Equals(tool, s_mergeTools[1], StringComparison.InvariantCultureIgnoreCase))
                return Classes.Enums.MergeTool.KDiff;

            if (string.Equals(tool, s_mergeTools[2], StringComparison.InvariantCultureIgnoreCase))
                return Classes.Enums.MergeTool.BeyComp;

            if (string.Equals(tool, s_mergeTools[3], StringComparison.InvariantCultureIgnoreCase))
                return Classes.Enums.MergeTool.ExamDiff;

            return Classes.Enums.MergeTool.Integrated;
        }

        /// <summary>
        /// Converts merge tool as enum to string
        /// </summary>
        /// <param name="tool">Enum MergeTool</param>
        /// <returns>String as formatted merge tool</returns>
        private static string GetToolAsString(Classes.Enums.MergeTool tool)
        {
            // Inverse of GetTool; any enum value outside the four cases yields the Integrated
            // string.
            switch (tool)
            {
                case Classes.Enums.MergeTool.Integrated:
                    return s_mergeTools[0];
                case Classes.Enums.MergeTool.KDiff:
                    return s_mergeTools[1];
                case Classes.Enums.MergeTool.BeyComp:
                    return s_mergeTools[2];
                case Classes.Enums.MergeTool.ExamDiff:
                    return s_mergeTools[3];
                default:
                    return s_mergeTools[0];
            }
        }

        /// <summary>
        /// Loads options
        /// </summary>
        private void LoadOptions()
        {
            // The old value is still null here, so the EditValueChanging check accepts this value
            // unconditionally.
            ComboBox.SelectedItem = GetToolAsString(Configuration.Configuration.INSTANCE.DefaultConflictResolutionTool);
        }

        /// <summary>
        /// Saves options
        /// </summary>
        private void SaveOptions()
        {
            // Needs a selected item; a null SelectedItem would throw on ToString.
            Configuration.Configuration.INSTANCE.DefaultConflictResolutionTool =
                GetTool(ComboBox.SelectedItem.ToString());
        }

        #endregion

        #region Designer

        /// <summary>
        /// Releases the component container, if one exists, before the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the combo box: typing is disabled so only list items can be chosen, four
        /// drop-down rows show every tool, and all handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            ComboBox = new ComboBoxEdit();
            ((ISupportInitialize)ComboBox.Properties).BeginInit();
            SuspendLayout();

            ComboBox.Dock = DockStyle.Fill;
            ComboBox.Location = new Point(0, 0);
            ComboBox.Margin = new Padding(0, 5, 0, 5);
            ComboBox.Name = "ComboBox";
            ComboBox.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            ComboBox.Properties.DropDownRows = 4;
            ComboBox.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            ComboBox.Size = new Size(417, 28);
            ComboBox.TabIndex = 6;
            ComboBox.SelectedValueChanged += cmbDefaultTool_SelectedValueChanged;
            ComboBox.EditValueChanging += cmbDefaultTool_EditValueChanging;
            ComboBox.SizeChanged += cmbDefaultTool_SizeChanged;

            AutoScaleDimensions = new SizeF(9F, 20F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(ComboBox);
            Margin = new Padding(4, 5, 4, 5);
            Name = "ExternalMergeTool";
            Size = new Size(417, 37);
            Load += ExternalMergeToolSelector_Load;
            SizeChanged += ExternalMergeTool_SizeChanged;

            ((ISupportInitialize)ComboBox.Properties).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
