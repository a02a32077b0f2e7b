/*
 * Shows one step of a multi-step progress display as a 16-pixel icon beside a text label in a
 * two-column table layout. The step name is kept only in the label's text. The state is kept in a
 * field whose private setter restyles the icon, the label colour and the font weight. Outside code
 * changes the state through UpdateStepType or a constructor, and each change re-renders the step
 * at once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SelsaRen.Common.Metro;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.UI.Controls
{
    /// <summary>
    /// Progress bar step.
    /// </summary>
    public class AxProgressBarStep : UserControl
    {
        private IContainer components;
        private TableLayoutPanel layoutPanel;
        private PictureBox pbxStepImage;
        private Label lblStepText;

        /// <summary>
        /// Keeps the current progress bar step state
        /// </summary>
        private ProgressBarStepState m_stepState = ProgressBarStepState.Pending;

        /// <summary>
        /// Creates a new AxProgressBarStep
        /// </summary>
        public AxProgressBarStep()
        {
            // Only the designer layout runs here. The state field starts as Pending, but its
            // setter is not invoked, so the label keeps the designer colour (38, 38, 38) rather
            // than DisabledFore until a state is set.
            InitializeComponent();
        }

        /// <summary>
        /// Creates a new AxprogressBarStep
        /// </summary>
        /// <param name="stepName">Name of the step</param>
        public AxProgressBarStep(string stepName) : this()
        {
            StepName = stepName;
        }

        /// <summary>
        /// Creates a new AxprogressBarStep
        /// </summary>
        /// <param name="stepName">Name of the step</param>
        /// <param name="stepState">State of the current step</param>
        public AxProgressBarStep(string stepName, ProgressBarStepState stepState) : this(stepName)
        {
            StepState = stepState;
        }

        /// <summary>
        /// There is no separate field: the name is read from and written to the label. The label's
        /// AutoSize and its 160-pixel MaximumSize decide how a long name wraps.
        /// </summary>
        public string StepName
        {
            get
            {
                return lblStepText.Text;
            }
            set
            {
                lblStepText.Text = value;
            }
        }

        /// <summary>
        /// This is the only public way to change the state after construction, because the
        /// StepState setter is private.
        /// </summary>
        public void UpdateStepType(ProgressBarStepState newStepState)
        { 
            StepState = newStepState; 
        }

        /// <summary>
        /// Gets or changes the status of a progress bar step
        /// </summary>
        public ProgressBarStepState StepState
        {
            get
            {
                return m_stepState;
            }
            private set
            {
                m_stepState = value;

                // Each state sets the icon, text colour and font style. Error has no icon, like
                // Pending, but uses bold text, like Active. A value with no case only updates the
                // field and leaves the look unchanged.
                switch (m_stepState)
                {
                    case ProgressBarStepState.Active:
                        pbxStepImage.Image = Properties.Resources.Run_small;
                        lblStepText.ForeColor = MetroColorScheme.Fore;
                        // The new font copies the label's current family and size and changes only
                        // the style.
                        lblStepText.Font = new Font(lblStepText.Font, FontStyle.Bold);
                        break;
                    case ProgressBarStepState.Done:
                        pbxStepImage.Image = Properties.Resources.Tick_small;
                        lblStepText.ForeColor = MetroColorScheme.Fore;
                        lblStepText.Font = new Font(lblStepText.Font, FontStyle.Regular);
                        break;
                    case ProgressBarStepState.Pending:
                        pbxStepImage.Image = null;
                        lblStepText.ForeColor = MetroColorScheme.DisabledFore;
                        lblStepText.Font = new Font(lblStepText.Font, FontStyle.Regular);
                        break;
                    case ProgressBarStepState.Error:
                        pbxStepImage.Image = null;
                        lblStepText.Font = new Font(lblStepText.Font, FontStyle.Bold);
                        lblStepText.ForeColor = MetroColorScheme.Fore;
                        break;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            layoutPanel = new TableLayoutPanel();
            pbxStepImage = new PictureBox();
            lblStepText = new Label();
            layoutPanel.SuspendLayout();
            ((ISupportInitialize)pbxStepImage).BeginInit();
            SuspendLayout();

            // layoutPanel
            layoutPanel.AutoSize = true;
            layoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            layoutPanel.ColumnCount = 2;
            layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 24F));
            layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layoutPanel.Controls.Add(pbxStepImage, 0, 0);
            layoutPanel.Controls.Add(lblStepText, 1, 0);
            layoutPanel.Dock = DockStyle.Fill;
            layoutPanel.Location = new Point(0, 0);
            layoutPanel.Name = "layoutPanel";
            layoutPanel.Padding = new Padding(3);
            layoutPanel.RowCount = 1;
            layoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            layoutPanel.Size = new Size(145, 28);
            layoutPanel.TabIndex = 0;

            // pbxStepImage
            pbxStepImage.Location = new Point(6, 6);
            pbxStepImage.Name = "pbxStepImage";
            pbxStepImage.Size = new Size(16, 16);
            pbxStepImage.TabIndex = 0;
            pbxStepImage.TabStop = false;

            // lblStepText
            lblStepText.Anchor = AnchorStyles.Left;
            lblStepText.AutoSize = true;
            lblStepText.ForeColor = Color.FromArgb(38, 38, 38);
            lblStepText.Location = new Point(30, 7);
            lblStepText.MaximumSize = new Size(160, 160);
            lblStepText.Name = "lblStepText";
            lblStepText.Size = new Size(109, 13);
            lblStepText.TabIndex = 1;
            lblStepText.Text = "Do some step work ";
            lblStepText.TextAlign = ContentAlignment.MiddleLeft;

            // AxProgressBarStep
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            BackColor = Color.White;
            Controls.Add(layoutPanel);
            Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Name = "AxProgressBarStep";
            Size = new Size(145, 28);
            layoutPanel.ResumeLayout(false);
            layoutPanel.PerformLayout();
            ((ISupportInitialize)pbxStepImage).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
