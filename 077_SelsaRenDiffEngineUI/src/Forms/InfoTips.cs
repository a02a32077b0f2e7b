/*
 * Shows a pop-up window that explains one option. The window title and a description label carry a
 * "by default" sentence, and a read-only rich edit control shows example HTML. Both constructors
 * go through FillCheckBox, which builds the label text and hands the example to UpdateDocText. The
 * window closes on Escape, on the Close button or when it loses activation. After UpdateDocText
 * arms m_allowUpdateDoc, the next DocumentLoaded reparses the HTML once and applies a pixel font
 * size to its elements. ContentChanged shows the vertical scrollbar only while the control's own
 * scrollbar is enabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Timers;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using SelsaRen.DiffEngine.UI.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit;

namespace SelsaRen.DiffEngine.UI.Forms
{
    internal partial class InfoTips : XtraForm
    {
        #region Fields
        /// <summary>
        /// Supplied by the five-argument constructor; when empty, FillCheckBox derives the wording
        /// from a parent BooleanOption.
        /// </summary>
        private string m_byDefaultValue = "";
        private string m_title = "";
        /// <summary>
        /// Set by UpdateDocText and cleared by the first DocumentLoaded, so the font pass runs once
        /// per example.
        /// </summary>
        private bool m_allowUpdateDoc;

        private int m_fontHeighInPixel;
        #endregion

        #region Ctors
        public InfoTips(Control ctrl, string description, string example)
        {
            InitializeComponent();

            FillCheckBox(ctrl, description, example);
        }
        public InfoTips(Control ctrl, string description, string example, string title, string byDefaultValue)
        {
            InitializeComponent();

            // These must be set before FillCheckBox, which reads them.
            m_title = title;
            m_byDefaultValue = byDefaultValue;

            FillCheckBox(ctrl, description, example);
        }
        #endregion

        #region Event Handlers
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                // Escape closes the window; any other key goes to the base handling. If an
                // exception is thrown, its message is shown in a box.
                if(msg.WParam.ToInt32() == (int)Keys.Escape)
                {
                    this.Close();
                }
                else
                {
                    return base.ProcessCmdKey(ref msg, keyData);
                }
            }
            catch(Exception ex)
            {
                MetroMessage.Info(this, "Error encountered. Key Overrided Events Error:" + ex.Message);
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private float GetDPI()
        {
            Graphics g = this.CreateGraphics();

            float dpiX = g.DpiX;
            float dpiY = g.DpiY;
            return dpiX;
        }
        /// <summary>
        /// Closing on deactivation dismisses the window as soon as the user clicks anywhere else.
        /// </summary>
        private void InfoTip_Deactivate(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void InfoTip_Load(object sender, EventArgs e)
        {
            // Pins the label's wrap width to its laid-out width instead of the designer's 730
            // pixels.
            this.lblDescription.MaximumSize = new Size(lblDescription.Width, 0);
        }
        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
        }

        private void WebBrowser_DocumentLoaded(object sender, EventArgs e)
        {
            if(!m_allowUpdateDoc)
            {
                return;
            }

            m_allowUpdateDoc = false;
            System.Windows.Forms.HtmlDocument document = GetHtmlDocument(webBrowser.HtmlText);
            if(document == null)
            {
                return;
            }
            HtmlElement body = document.Body;
            if(body != null)
            {
                // Font.GetHeight gives the line spacing in pixels, truncated by the cast, e.g.
                // 15.6 becomes 15.
                m_fontHeighInPixel = (int)Font.GetHeight();
                AdjustFontHeight(body.Children);
            }
        }

        private void WebBrowser_ContentChanged(object sender, EventArgs e)
        {
            // Deferred with BeginInvoke so the scrollbar state is read after the control lays out
            // the new content; a value that is not a ScrollBarBase leaves the visibility
            // unchanged.
            this.BeginInvoke(new MethodInvoker(() =>
            {
                ScrollBarBase sb = typeof(RichEditControl).GetProperty("VerticalScrollBar", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sender, null) as ScrollBarBase;
                if(sb != null)
                {
                    if(sb.Enabled)
                    {
                        webBrowser.Options.VerticalScrollbar.Visibility = RichEditScrollbarVisibility.Visible;
                    }
                    else
                    {
                        webBrowser.Options.VerticalScrollbar.Visibility = RichEditScrollbarVisibility.Hidden;
                    }
                }
            }));
        }
        #endregion

        #region Support functions
        /// <summary>
        /// Parses HTML in a hidden WinForms WebBrowser, with script error dialogs suppressed, and
        /// returns its document object.
        /// </summary>
        private System.Windows.Forms.HtmlDocument GetHtmlDocument(string html)
        {
            //get document object
            var browser = new WebBrowser();
            browser.ScriptErrorsSuppressed = true;
            browser.DocumentText = html;
            browser.Document.OpenNew(true);
            browser.Document.Write(html);
            browser.Refresh();

            return browser.Document;
        }

        public void FillCheckBox(object activeObject, string description, string example)
        {
            if(activeObject is Control)
            {
                if(string.IsNullOrEmpty(m_title))
                {
                    this.Text = ((Control)activeObject).Text.Replace("&", string.Empty);
                }
                else
                {
                    this.Text = m_title;
                }

                string byDefault = string.Empty;

                if(string.IsNullOrEmpty(m_byDefaultValue))
                {
                    BooleanOption opt = ((Control)activeObject).Parent as BooleanOption;
                    // Any parent other than a BooleanOption yields "Unchecked by default".
                    byDefault = ((opt != null) ? opt.DefaultValue : false) ? "Checked by default" : "Unchecked by default";
                }
                else
                {
                    byDefault = m_byDefaultValue + " by default";

                }

                // A period is added only when missing, e.g. "Ignores case" becomes "Ignores case.
                // Checked by default".
                lblDescription.Text = description.EndsWith(".") ? description + " " + byDefault : description + ". " + byDefault;

                UpdateDocText(example);
            }
            else
            {
                lblDescription.Text = string.Empty;
                webBrowser.HtmlText = string.Empty;
            }
        }

        private void UpdateDocText(string text)
        {
            if(!string.IsNullOrEmpty(text))
            {
                m_allowUpdateDoc = true;
                // Rewrites two fixed colour codes to other codes before loading, then forces every
                // paragraph style to white text.
                text = text.Replace("#FF0000", "#CB4141").Replace("#0000FF", "#569CD6");
                webBrowser.HtmlText = text;


                foreach(var paragraphStyle in webBrowser.Document.ParagraphStyles)
                {
                    paragraphStyle.ForeColor = Color.White;
                }
            }
            else
            {
                // With no example, the rich edit is hidden and the minimum size dropped, so the
                // window can shrink to the description.
                webBrowser.Visible = false;
                MinimumSize = new Size(0, 0);
            }
        }

        private void AdjustFontHeight(HtmlElementCollection children)
        {
            foreach(HtmlElement child in children)
            {
                // The size is prepended, so a font-size already in the element's style comes later
                // and wins. For example, 15 with "color:red" gives "font-size:15px;color:red".
                // Recursion covers every descendant.
                child.Style = string.Format("font-size:{0}px;{1}", m_fontHeighInPixel, child.Style);

                AdjustFontHeight(child.Children);
            }
        }
        #endregion
    }
}
