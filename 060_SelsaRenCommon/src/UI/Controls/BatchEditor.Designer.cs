namespace SelsaRen.Common.UI.Controls
{
    partial class BatchEditor
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraRichEdit.RichEditControl rtbBatch;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged -= SkinChanged;
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.rtbBatch = new DevExpress.XtraRichEdit.RichEditControl();
            this.SuspendLayout();
            // 
            // rtbBatch
            // 
            this.rtbBatch.AcceptsEscape = false;
            this.rtbBatch.AcceptsReturn = false;
            this.rtbBatch.AcceptsTab = false;
            this.rtbBatch.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Draft;
            this.rtbBatch.Appearance.Text.Options.UseTextOptions = true;
            this.rtbBatch.Appearance.Text.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.rtbBatch.Appearance.Text.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.rtbBatch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbBatch.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
            this.rtbBatch.Location = new System.Drawing.Point(0, 0);
            this.rtbBatch.Name = "rtbBatch";
            this.rtbBatch.Options.AutoCorrect.DetectUrls = false;
            this.rtbBatch.Options.AutoCorrect.ReplaceTextAsYouType = false;
            this.rtbBatch.Options.Behavior.CreateNew = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            this.rtbBatch.Options.Behavior.Drag = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            this.rtbBatch.Options.Behavior.Drop = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            this.rtbBatch.Options.Behavior.Open = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            this.rtbBatch.Options.Behavior.Printing = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            this.rtbBatch.Options.Behavior.Save = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            this.rtbBatch.Options.Behavior.SaveAs = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            this.rtbBatch.Options.Behavior.ShowPopupMenu = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            this.rtbBatch.Options.Behavior.Zooming = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            this.rtbBatch.Options.DocumentCapabilities.Bookmarks = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            this.rtbBatch.Options.DocumentCapabilities.Paragraphs = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            this.rtbBatch.Options.HorizontalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
            this.rtbBatch.Options.HorizontalScrollbar.Visibility = DevExpress.XtraRichEdit.RichEditScrollbarVisibility.Hidden;
            this.rtbBatch.Options.Search.RegExResultMaxGuaranteedLength = 20000;
            this.rtbBatch.Options.VerticalScrollbar.Visibility = DevExpress.XtraRichEdit.RichEditScrollbarVisibility.Hidden;
            this.rtbBatch.Size = new System.Drawing.Size(200, 100);
            this.rtbBatch.TabIndex = 0;
            this.rtbBatch.Views.SimpleView.WordWrap = false;
            this.rtbBatch.ContentChanged += new System.EventHandler(this.rtbBatch_ContentChanged);
            this.rtbBatch.TextChanged += new System.EventHandler(this.rtbBatch_TextChanged);
            // 
            // BatchEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rtbBatch);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "BatchEditor";
            this.Size = new System.Drawing.Size(200, 100);
            this.ResumeLayout(false);
        }
    }
}
