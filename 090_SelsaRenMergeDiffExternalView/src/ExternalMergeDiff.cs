/*
 * Opens a maximized window comparing two scripts, given by path, under the supplied local and
 * remote captions. The constructor builds the comparison control, sets its captions, then runs the
 * comparison; any failure is logged, not thrown, so the form still opens. OnLoad then trims the
 * control's borders and separator.
 */
using System;

namespace SelsaRen.MergeDiffExternalView
{
    public class ExternalMergeDiff : DevExpress.XtraEditors.XtraForm
    {

        public ExternalMergeDiff(string localScript, string remoteScript, string localHeader, string remoteHeader)
        {
            try
            {
                SourceControl.SC.LogHelper.LogInformation("External MergeDiff started...");
                // Must come first: it creates m_mergeDiffTool, which every later call uses.
                InitializeComponent();

                SourceControl.SC.LogHelper.LogInformation("Local header: " + localHeader);
                SourceControl.SC.LogHelper.LogInformation("Remote header: " + remoteHeader);
                m_mergeDiffTool.SetCaption(localHeader, remoteHeader);

                SourceControl.SC.LogHelper.LogInformation("Local script path: " + localScript);
                SourceControl.SC.LogHelper.LogInformation("Remote script path: " + remoteScript);
                m_mergeDiffTool.CompareScripts(localScript, remoteScript, false, true);
            }
            catch (Exception ex)
            {
                SourceControl.SC.LogHelper.LogException("Error in ExternalMD", ex);
            }
        }

        #region overrides

        /// <summary>
        /// Override on load
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs after base.OnLoad, so Load event handlers have already fired before these
            // display changes.
            m_mergeDiffTool.RemoveBordersFromNextPrev();
            m_mergeDiffTool.ShowSeparator(false);
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Clean up all the used resources
        /// </summary>
        /// <param name="disposing">TRUE if managed resources should be disposed; otherwise, FALSE.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose call; the base call also
            // disposes child controls such as m_mergeDiffTool.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region designer code

        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            m_mergeDiffTool = new SelsaRen.SourceControlUI.UI.Controls.MergeDiffTool();
            this.SuspendLayout();
            // 
            // m_mergeDiffTool
            // 
            this.m_mergeDiffTool.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_mergeDiffTool.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_mergeDiffTool.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_mergeDiffTool.Location = new System.Drawing.Point(1, 2);
            this.m_mergeDiffTool.Name = "m_mergeDiffTool";
            this.m_mergeDiffTool.OptionsFilePath = null;
            this.m_mergeDiffTool.Size = new System.Drawing.Size(919, 597);
            this.m_mergeDiffTool.TabIndex = 0;
            // 
            // ExternalMergeDiff
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(924, 600);
            this.Controls.Add(this.m_mergeDiffTool);
            this.MinimumSize = new System.Drawing.Size(924, 600);
            this.Name = "ExternalMergeDiff";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Differences";
            this.ResumeLayout(false);
        }

        #endregion
        /// <summary>
        /// Required designer variable
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Anchored on all four sides, so it grows with the form when maximized.
        /// </summary>
        private SourceControlUI.UI.Controls.MergeDiffTool m_mergeDiffTool;

        #endregion
    }
}
