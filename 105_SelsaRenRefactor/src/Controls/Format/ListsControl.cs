/*
 * Builds the lists panel layout: it creates the nine child controls, sizes and pads each one,
 * docks them all to the top, and hooks the caption and comma-option visibility handlers. Controls
 * added later dock first, so the caption, added last, sits on top.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace SelsaRen.Refactor.Controls.Format
{
    partial class ListsControl : UserControl
    {
        private IContainer components;

        /// <summary>
        /// Components are released only when disposing is true, meaning an explicit Dispose call
        /// rather than finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Left padding marks nesting depth: 20 for the top checkbox, then 40, 60 and 80 for deeper
        /// options.
        /// </summary>
        private void InitializeComponent()
        {
            chkDoNotIndentComma = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            rbtPlaceCommaBeforeEachItem = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButton();
            rbtPlaceCommaAfterEachItem = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButton();
            chkPlaceEachItemOnANewLine = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            rbtIndent = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButtonIntUpDown();
            rbtAlignWithKeyword = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButton();
            chkPlaceListOnNewLine = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            lblCaption = new System.Windows.Forms.Label();
            chkFormatLists = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            SuspendLayout();
            //
            // chkDoNotIndentComma
            //
            chkDoNotIndentComma.AutoSize = false;
            chkDoNotIndentComma.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            chkDoNotIndentComma.AxParent = null;
            chkDoNotIndentComma.BackColor = System.Drawing.Color.White;
            chkDoNotIndentComma.CheckBoxManualWidth = 133;
            chkDoNotIndentComma.Checked = false;
            chkDoNotIndentComma.Dock = System.Windows.Forms.DockStyle.Top;
            chkDoNotIndentComma.Location = new System.Drawing.Point(0, 155);
            chkDoNotIndentComma.Margin = new System.Windows.Forms.Padding(1);
            chkDoNotIndentComma.MaximumSize = new System.Drawing.Size(0, 19);
            chkDoNotIndentComma.MinimumSize = new System.Drawing.Size(0, 19);
            chkDoNotIndentComma.Name = "chkDoNotIndentComma";
            chkDoNotIndentComma.Padding = new System.Windows.Forms.Padding(80, 0, 0, 0);
            chkDoNotIndentComma.Size = new System.Drawing.Size(267, 19);
            chkDoNotIndentComma.TabIndex = 227;
            chkDoNotIndentComma.TextLeft = "Do not indent comma";
            chkDoNotIndentComma.ToolTipVisible = true;
            chkDoNotIndentComma.VisibleChanged += DoNotIndentCommaVisibleChanged;
            //
            // rbtPlaceCommaBeforeEachItem
            //
            rbtPlaceCommaBeforeEachItem.AutoSize = false;
            rbtPlaceCommaBeforeEachItem.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            rbtPlaceCommaBeforeEachItem.AxParent = null;
            rbtPlaceCommaBeforeEachItem.BackColor = System.Drawing.Color.White;
            rbtPlaceCommaBeforeEachItem.Checked = false;
            rbtPlaceCommaBeforeEachItem.Dock = System.Windows.Forms.DockStyle.Top;
            rbtPlaceCommaBeforeEachItem.Location = new System.Drawing.Point(0, 138);
            rbtPlaceCommaBeforeEachItem.Margin = new System.Windows.Forms.Padding(1);
            rbtPlaceCommaBeforeEachItem.MaximumSize = new System.Drawing.Size(0, 17);
            rbtPlaceCommaBeforeEachItem.MinimumSize = new System.Drawing.Size(0, 17);
            rbtPlaceCommaBeforeEachItem.Name = "rbtPlaceCommaBeforeEachItem";
            rbtPlaceCommaBeforeEachItem.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
            rbtPlaceCommaBeforeEachItem.Size = new System.Drawing.Size(267, 17);
            rbtPlaceCommaBeforeEachItem.TabIndex = 226;
            rbtPlaceCommaBeforeEachItem.TextLeft = "Place comma before each item";
            rbtPlaceCommaBeforeEachItem.ToolTipVisible = true;
            //
            // rbtPlaceCommaAfterEachItem
            //
            rbtPlaceCommaAfterEachItem.AutoSize = false;
            rbtPlaceCommaAfterEachItem.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            rbtPlaceCommaAfterEachItem.AxParent = null;
            rbtPlaceCommaAfterEachItem.BackColor = System.Drawing.Color.White;
            rbtPlaceCommaAfterEachItem.Checked = false;
            rbtPlaceCommaAfterEachItem.Dock = System.Windows.Forms.DockStyle.Top;
            rbtPlaceCommaAfterEachItem.Location = new System.Drawing.Point(0, 121);
            rbtPlaceCommaAfterEachItem.Margin = new System.Windows.Forms.Padding(1);
            rbtPlaceCommaAfterEachItem.MaximumSize = new System.Drawing.Size(0, 17);
            rbtPlaceCommaAfterEachItem.MinimumSize = new System.Drawing.Size(0, 17);
            rbtPlaceCommaAfterEachItem.Name = "rbtPlaceCommaAfterEachItem";
            rbtPlaceCommaAfterEachItem.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
            rbtPlaceCommaAfterEachItem.Size = new System.Drawing.Size(267, 17);
            rbtPlaceCommaAfterEachItem.TabIndex = 225;
            rbtPlaceCommaAfterEachItem.TextLeft = "Place comma after each item";
            rbtPlaceCommaAfterEachItem.ToolTipVisible = true;
            //
            // chkPlaceEachItemOnANewLine
            //
            chkPlaceEachItemOnANewLine.AutoSize = false;
            chkPlaceEachItemOnANewLine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            chkPlaceEachItemOnANewLine.AxParent = null;
            chkPlaceEachItemOnANewLine.BackColor = System.Drawing.Color.White;
            chkPlaceEachItemOnANewLine.CheckBoxManualWidth = 172;
            chkPlaceEachItemOnANewLine.Checked = false;
            chkPlaceEachItemOnANewLine.Dock = System.Windows.Forms.DockStyle.Top;
            chkPlaceEachItemOnANewLine.Location = new System.Drawing.Point(0, 102);
            chkPlaceEachItemOnANewLine.Margin = new System.Windows.Forms.Padding(1);
            chkPlaceEachItemOnANewLine.MaximumSize = new System.Drawing.Size(0, 19);
            chkPlaceEachItemOnANewLine.MinimumSize = new System.Drawing.Size(0, 19);
            chkPlaceEachItemOnANewLine.Name = "chkPlaceEachItemOnANewLine";
            chkPlaceEachItemOnANewLine.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            chkPlaceEachItemOnANewLine.Size = new System.Drawing.Size(267, 19);
            chkPlaceEachItemOnANewLine.TabIndex = 224;
            chkPlaceEachItemOnANewLine.TextLeft = "Place each item on a new line";
            chkPlaceEachItemOnANewLine.ToolTipVisible = true;
            //
            // rbtIndent
            //
            rbtIndent.AutoSize = false;
            rbtIndent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            rbtIndent.AxParent = null;
            rbtIndent.BackColor = System.Drawing.Color.White;
            rbtIndent.Checked = false;
            rbtIndent.Dock = System.Windows.Forms.DockStyle.Top;
            rbtIndent.IntUpDownWidth = 43;
            rbtIndent.Location = new System.Drawing.Point(0, 80);
            rbtIndent.Margin = new System.Windows.Forms.Padding(1);
            rbtIndent.MaximumSize = new System.Drawing.Size(0, 22);
            rbtIndent.MinimumSize = new System.Drawing.Size(250, 22);
            rbtIndent.Name = "rbtIndent";
            rbtIndent.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
            rbtIndent.Size = new System.Drawing.Size(267, 22);
            rbtIndent.TabIndex = 223;
            rbtIndent.TextLeft = "Indent";
            rbtIndent.TextRight = "spaces";
            rbtIndent.ToolTipVisible = true;
            rbtIndent.Value = 4;
            //
            // rbtAlignWithKeyword
            //
            rbtAlignWithKeyword.AutoSize = false;
            rbtAlignWithKeyword.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            rbtAlignWithKeyword.AxParent = null;
            rbtAlignWithKeyword.BackColor = System.Drawing.Color.White;
            rbtAlignWithKeyword.Checked = false;
            rbtAlignWithKeyword.Dock = System.Windows.Forms.DockStyle.Top;
            rbtAlignWithKeyword.Location = new System.Drawing.Point(0, 63);
            rbtAlignWithKeyword.Margin = new System.Windows.Forms.Padding(1);
            rbtAlignWithKeyword.MaximumSize = new System.Drawing.Size(0, 17);
            rbtAlignWithKeyword.MinimumSize = new System.Drawing.Size(0, 17);
            rbtAlignWithKeyword.Name = "rbtAlignWithKeyword";
            rbtAlignWithKeyword.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
            rbtAlignWithKeyword.Size = new System.Drawing.Size(267, 17);
            rbtAlignWithKeyword.TabIndex = 222;
            rbtAlignWithKeyword.TextLeft = "Align with keyword";
            rbtAlignWithKeyword.ToolTipVisible = true;
            //
            // chkPlaceListOnNewLine
            //
            chkPlaceListOnNewLine.AutoSize = false;
            chkPlaceListOnNewLine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            chkPlaceListOnNewLine.AxParent = null;
            chkPlaceListOnNewLine.BackColor = System.Drawing.Color.White;
            chkPlaceListOnNewLine.CheckBoxManualWidth = 138;
            chkPlaceListOnNewLine.Checked = false;
            chkPlaceListOnNewLine.Dock = System.Windows.Forms.DockStyle.Top;
            chkPlaceListOnNewLine.Location = new System.Drawing.Point(0, 44);
            chkPlaceListOnNewLine.Margin = new System.Windows.Forms.Padding(1);
            chkPlaceListOnNewLine.MaximumSize = new System.Drawing.Size(0, 19);
            chkPlaceListOnNewLine.MinimumSize = new System.Drawing.Size(0, 19);
            chkPlaceListOnNewLine.Name = "chkPlaceListOnNewLine";
            chkPlaceListOnNewLine.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            chkPlaceListOnNewLine.Size = new System.Drawing.Size(267, 19);
            chkPlaceListOnNewLine.TabIndex = 221;
            chkPlaceListOnNewLine.TextLeft = "Place list on a new line";
            chkPlaceListOnNewLine.ToolTipVisible = true;
            //
            // lblCaption
            //
            lblCaption.AutoSize = true;
            lblCaption.BackColor = System.Drawing.Color.Transparent;
            lblCaption.Dock = System.Windows.Forms.DockStyle.Top;
            lblCaption.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblCaption.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            lblCaption.Location = new System.Drawing.Point(0, 0);
            lblCaption.Margin = new System.Windows.Forms.Padding(1);
            lblCaption.Name = "lblCaption";
            lblCaption.Padding = new System.Windows.Forms.Padding(0,0,0,4);
            lblCaption.Size = new System.Drawing.Size(41, 25);
            lblCaption.TabIndex = 220;
            lblCaption.Text = "Lists";
            lblCaption.VisibleChanged += HeaderVisibleChanged;
            //
            // chkFormatLists
            //
            chkFormatLists.AutoSize = false;
            chkFormatLists.AxParent = null;
            chkFormatLists.BackColor = System.Drawing.Color.White;
            chkFormatLists.Checked = false;
            chkFormatLists.Dock = System.Windows.Forms.DockStyle.Top;
            chkFormatLists.Location = new System.Drawing.Point(0, 25);
            chkFormatLists.MaximumSize = new System.Drawing.Size(0, 19);
            chkFormatLists.MinimumSize = new System.Drawing.Size(0, 19);
            chkFormatLists.Name = "chkFormatLists";
            chkFormatLists.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            chkFormatLists.Size = new System.Drawing.Size(267, 19);
            chkFormatLists.TabIndex = 228;
            chkFormatLists.TextLeft = "Format lists";
            chkFormatLists.ToolTipVisible = true;
            //
            // ListsControl
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            Controls.Add(chkDoNotIndentComma);
            Controls.Add(rbtPlaceCommaBeforeEachItem);
            Controls.Add(rbtPlaceCommaAfterEachItem);
            Controls.Add(chkPlaceEachItemOnANewLine);
            Controls.Add(rbtIndent);
            Controls.Add(rbtAlignWithKeyword);
            Controls.Add(chkPlaceListOnNewLine);
            Controls.Add(chkFormatLists);
            Controls.Add(lblCaption);
            Name = "ListsControl";
            Size = new System.Drawing.Size(267, 181);
            ResumeLayout(false);
            PerformLayout();
        }

        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBox chkDoNotIndentComma;
        private SelsaRen.Common.Formatting.UI.Controls.AxRadioButton rbtPlaceCommaBeforeEachItem;
        private SelsaRen.Common.Formatting.UI.Controls.AxRadioButton rbtPlaceCommaAfterEachItem;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBox chkPlaceEachItemOnANewLine;
        private SelsaRen.Common.Formatting.UI.Controls.AxRadioButtonIntUpDown rbtIndent;
        private SelsaRen.Common.Formatting.UI.Controls.AxRadioButton rbtAlignWithKeyword;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBox chkPlaceListOnNewLine;
        private Label lblCaption;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBox chkFormatLists;
    }
}
