/*
 * Wizard page where the user picks the data folder stored in InstallerOptions.DataFolder. LoadData
 * copies the current option into the text box. ValidateData asks the model to check the typed path
 * and shows any message as a warning, and SaveData writes the text back. The Browse button only
 * fills the text box. Captions come from InstallerStrings when the page loads, replacing the
 * designer text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Comply.Installer.Installation.Model;
using SelsaRen.Comply.Installer.Wizardry.Base;

namespace SelsaRen.Comply.Installer.Wizardry.Screens
{
    public class DataFolderControl : BaseInstallControl
    {
        public DataFolderControl()
        {
            InitializeComponent();
        }

        public string DataFolder { get; private set; }

        public override bool ValidateData()
        {
            // ValidateFolderPath returns null for an acceptable path and otherwise the message to
            // show; after the warning, false is returned.
            string error = Model.ValidateFolderPath(textBoxTempFolder.Text);
            if (error != null)
            {
                Messages.ShowWarning(error);
                return false;
            }

            return true;
        }

        internal override void LoadData()
        {
            // Reads Model, so the page must already have its model from ControlInitialize when
            // LoadData runs.
            textBoxTempFolder.Text = Model.InstallerOptions.DataFolder;
        }

        internal override void SaveData()
        {
            // Saves the text exactly as typed; nothing here trims it or repeats the validation.
            Model.InstallerOptions.DataFolder = textBoxTempFolder.Text;
        }

        protected override void ApplyUILanguage()
        {
            labelTempFolder.Text = Resources.InstallerStrings.PickTempFolderLabelSelectFolder;
            buttonBrowse.Text = Resources.InstallerStrings.PickTempFolderButtonBrowse;
            labelTempFolderHelp.Text = Resources.InstallerStrings.PickTempFolderLabelHelp;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = Resources.InstallerStrings.PickTempFolderBrowserDialogDescription;
                // The dialog starts in the user's documents folder, not at the path currently in
                // the text box.
                dialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                dialog.ShowNewFolderButton = true;

                DialogResult result = dialog.ShowDialog();

                // Cancelling the dialog leaves the text box unchanged.
                if (result == DialogResult.OK)
                {
                    textBoxTempFolder.Text = dialog.SelectedPath;
                }
            }
        }

        internal override void CustomFocus()
        {
            // Replaces the base behaviour of focusing the first control, so the path box always
            // gets focus.
            ActiveControl = textBoxTempFolder;
        }

        #region Code

        private System.ComponentModel.IContainer components;
        private Label labelTempFolder;
        private TextBox textBoxTempFolder;
        private Button buttonBrowse;
        private Panel panel1;
        private Label labelTempFolderHelp;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelTempFolder = new System.Windows.Forms.Label();
            this.textBoxTempFolder = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelTempFolderHelp = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelTempFolder
            // 
            this.labelTempFolder.Location = new System.Drawing.Point(10, 17);
            this.labelTempFolder.Name = "labelTempFolder";
            this.labelTempFolder.Size = new System.Drawing.Size(134, 23);
            this.labelTempFolder.TabIndex = 4;
            this.labelTempFolder.Text = "Folder for temporary files:";
            // 
            // textBoxTempFolder
            // 
            this.textBoxTempFolder.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxTempFolder.Location = new System.Drawing.Point(144, 14);
            this.textBoxTempFolder.Name = "textBoxTempFolder";
            this.textBoxTempFolder.Size = new System.Drawing.Size(289, 21);
            this.textBoxTempFolder.TabIndex = 1;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.buttonBrowse.Location = new System.Drawing.Point(439, 12);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(60, 22);
            this.buttonBrowse.TabIndex = 1;
            this.buttonBrowse.Text = "Browse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelTempFolderHelp);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 191);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(512, 63);
            this.panel1.TabIndex = 2;
            // 
            // labelTempFolderHelp
            // 
            this.labelTempFolderHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTempFolderHelp.Location = new System.Drawing.Point(0, 0);
            this.labelTempFolderHelp.Margin = new System.Windows.Forms.Padding(10);
            this.labelTempFolderHelp.Name = "labelTempFolderHelp";
            this.labelTempFolderHelp.Padding = new System.Windows.Forms.Padding(10, 5, 10, 5);
            this.labelTempFolderHelp.Size = new System.Drawing.Size(512, 63);
            this.labelTempFolderHelp.TabIndex = 0;
            this.labelTempFolderHelp.Text = "This folder stores all the data collected by Comply and might grow very large.";
            // 
            // DataFolderControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBoxTempFolder);
            this.Controls.Add(this.labelTempFolder);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.panel1);
            this.Name = "DataFolderControl";
            this.Size = new System.Drawing.Size(512, 254);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
