using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.UI;

namespace SelsaRen.Common.DependencyExplorer.View.UI
{
    internal class ToolTipControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this.tooltipImage = new DevExpress.XtraEditors.LabelControl();
			this.tipControler = new DevExpress.Utils.ToolTipController(this.components);
			this.SuspendLayout();
			// 
			// tooltipImage
			// 
			this.tooltipImage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tooltipImage.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.tooltipImage.Appearance.Options.UseBackColor = true;
			this.tooltipImage.Location = new System.Drawing.Point(0, 0);
			this.tooltipImage.Margin = new System.Windows.Forms.Padding(0);
			this.tooltipImage.Name = "tooltipImage";
			this.tooltipImage.Size = new System.Drawing.Size(0, 13);
			this.tooltipImage.TabIndex = 0;
			this.tooltipImage.ToolTipController = this.tipControler;
			// 
			// tipControler
			// 
			this.tipControler.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
			// 
			// ToolTipControl
			// 
			this.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Appearance.Options.UseFont = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.Controls.Add(this.tooltipImage);
			this.Name = "ToolTipControl";
			this.Margin = new Padding(0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

        #endregion

        private DevExpress.XtraEditors.LabelControl tooltipImage;
        private DevExpress.Utils.ToolTipController tipControler;
        private const int AUTO_POP_DELAY = 8000;
        public string TipBodyText { get; set; } = string.Empty;

        public string TipHeaderText { get; set; } = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        public ToolTipControl()
        {
            InitializeComponent();

            tipControler.AutoPopDelay = AUTO_POP_DELAY;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info">tooltip info class containing header, body, footer strings</param>
        public ToolTipControl(ToolTipInfo info)
        {
            InitializeComponent();

            tipControler.AutoPopDelay = AUTO_POP_DELAY;
            SetTip(info);
        }

        /// <summary>
        /// Set tooltip header and body
        /// </summary>
        /// <param name="header">Tip header text</param>
        /// <param name="body">Tip body text</param>
        public void SetTip(string header, string body)
        {
            TipHeaderText = header;
            TipBodyText = body;
            UpdateTooltip();
        }

        /// <summary>
        /// Set only body tooltip and clear header
        /// </summary>
        /// <param name="body">Tip body text</param>
        public void SetTip(string body)
        {
            TipHeaderText = string.Empty;
            TipBodyText = body;
            UpdateTooltip();
        }

        /// <summary>
        /// Set whole tooltip from tooltip info class
        /// </summary>
        /// <param name="info">tooltip info class containing header, body, footer strings</param>
        public void SetTip(ToolTipInfo info)
        {
            TipHeaderText = info.TooltipHeaderText;
            TipBodyText = info.TooltipBodyText;
            UpdateTooltip();
        }

        /// <summary>
        /// Update tooltip.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnBackColorChanged(EventArgs e)
        {
            UpdateTooltip();
        }

        /// <summary>
        /// On load update tooltip, and set picture
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            UpdateTooltip();
        }

        /// <summary>
        /// Set the info icon
        /// </summary>
        private void SetPictureBox()
        {
            tooltipImage.Appearance.Image = SelsaRen.Common.UI.Icons.Info.Small();
        }

        /// <summary>
        /// set tip title and body and update icon image
        /// </summary>
        private void UpdateTooltip()
        {
            SetPictureBox();
            
            //set header and body text
            tooltipImage.ToolTip = TipBodyText;
            tooltipImage.ToolTipTitle = TipHeaderText;
        }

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
    }

    /// <summary>
    /// Formatting info class for SuperTooltip
    /// </summary>
    internal class ToolTipInfo
    {
        public string TooltipBodyText { get; set; }= string.Empty;

        public string TooltipFooterText { get; set; }= string.Empty;

        public string TooltipHeaderText
        {
            get;
            set;
        } = string.Empty;

        /// <summary>
        /// Class containing all tooltip info
        /// </summary>
        /// <param name="header">Tip header text</param>
        /// <param name="body">Tip body text</param>
        public ToolTipInfo(string header, string body)
        {
            this.TooltipHeaderText = header;
            this.TooltipBodyText = body;
        }

        /// <summary>
        /// Class containing all tooltip info
        /// </summary>
        /// <param name="header">Tip header text</param>
        /// <param name="body">Tip body text</param>
        /// <param name="footer">Tip footer text</param>
        public ToolTipInfo(string header, string body, string footer)
        {
            this.TooltipHeaderText = header;
            this.TooltipBodyText = body;
        }

        public ToolTipInfo(string body)
        {
            TooltipHeaderText = string.Empty;
            this.TooltipBodyText = body;
        }
    }
}
