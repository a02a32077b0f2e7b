namespace SelsaRen.Refactor.Controls.Format
{
    partial class ListsParenthesisControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListsParenthesisControl));
            this.pcParenthesis = new SelsaRen.Refactor.Controls.Format.ParenthesisContol();
            this.lcLists = new SelsaRen.Refactor.Controls.Format.ListsControl();
            this.SuspendLayout();
            // 
            // pcParenthesis
            // 
            this.pcParenthesis.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pcParenthesis.BackColor = System.Drawing.Color.White;
            this.pcParenthesis.Dock = System.Windows.Forms.DockStyle.Top;
            this.pcParenthesis.HeaderText = "Parenthesis placement";
            this.pcParenthesis.Location = new System.Drawing.Point(0, 174);
            this.pcParenthesis.Name = "pcParenthesis";
            this.pcParenthesis.Options = ((SelsaRen.Common.Formatting.Formatting.Formatters.Parenthesis.ParenthesisTypeOptions)(resources.GetObject("pcParenthesis.Options")));
            this.pcParenthesis.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.pcParenthesis.ShowCodeOptions = false;
            this.pcParenthesis.ShowHeader = false;
            this.pcParenthesis.Size = new System.Drawing.Size(349, 373);
            this.pcParenthesis.TabIndex = 215;
            // 
            // lcLists
            // 
            this.lcLists.AutoSize = true;
            this.lcLists.BackColor = System.Drawing.Color.White;
            this.lcLists.Dock = System.Windows.Forms.DockStyle.Top;
            this.lcLists.HeaderText = "Lists Parenthesis";
            this.lcLists.Location = new System.Drawing.Point(0, 0);
            this.lcLists.Name = "lcLists";
            this.lcLists.Size = new System.Drawing.Size(349, 174);
            this.lcLists.TabIndex = 214;
            // 
            // ListsParenthesisControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pcParenthesis);
            this.Controls.Add(this.lcLists);
            this.Name = "ListsParenthesisControl";
            this.Size = new System.Drawing.Size(349, 428);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private SelsaRen.Refactor.Controls.Format.ListsControl lcLists;
        private ParenthesisContol pcParenthesis;

    }
}
