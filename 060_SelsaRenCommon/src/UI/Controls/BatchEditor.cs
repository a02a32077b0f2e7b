using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SelsaRen.Common.UI.Classes.SyntaxHighlight;
using SelsaRen.Common.UI.Properties;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Services;

namespace SelsaRen.Common.UI.Controls
{
    public partial class BatchEditor : XtraUserControl
    {
        private bool m_disableUpdates;
        private Font m_font;
        private SyntaxHighlightService m_syntaxHighlightService;

        public BatchEditor()
        {
            InitializeComponent();
            SetRichTextEditorGui();
            // Subscribes to the process-wide default look and feel. Dispose unsubscribes, so the
            // static event does not keep a disposed editor referenced.
            UserLookAndFeel.Default.StyleChanged += SkinChanged;
        }

        /// <summary>
        /// Allows the use of ENTER key in text editor
        /// </summary>
        public bool AllowEnterNewLine
        {
            get => rtbBatch.AcceptsReturn;
            set
            {
                rtbBatch.AcceptsReturn = value;
                rtbBatch.Options.DocumentCapabilities.Paragraphs = value
                    ? DocumentCapability.Enabled
                    : DocumentCapability.Disabled;
            }
        }

        /// <summary>
        /// Gets or sets the font
        /// </summary>
        public Font BatchEditorFont
        {
            get
            {
                if (m_font == null)
                {
                    return rtbBatch.Appearance.Text.Font;
                }

                return m_font;
            }
            set => m_font = value;
        }

        /// <summary>
        /// Gets or sets the view type
        /// </summary>
        public RichEditViewType BatchEditorViewType
        {
            set
            {
                rtbBatch.ActiveViewType = value;
                rtbBatch.Refresh();
            }
        }

        /// <summary>
        /// Handle the scroll bar when it is not visible
        /// </summary>
        public bool HandleScrollBar { get; set; }

        /// <summary>
        /// Takes or sets the batch editor text
        /// </summary>
        public override string Text
        {
            get => rtbBatch.Text;
            set
            {
                // Line breaks are stored as vertical tabs, so a CRLF from the caller does not
                // start a new paragraph when paragraphs are disabled. The getter returns the
                // control text as-is and does not map them back. A null value throws here.
                rtbBatch.Text = value.Replace("\r\n", "\v");
                SetSyntaxHighlight();
                SetRichTextEditorGui();
            }
        }

        /// <summary>
        /// Add a new snippet
        /// </summary>
        /// <param name="text">Text to add</param>
        public void AddText(string text)
        {
            if (rtbBatch.Document.Selection.Length != 0)
            {
                int start = rtbBatch.Document.Selection.Start.ToInt();
                // When the whole document is selected, the length is one less, so the removal
                // stays inside Text, which is one character shorter than the document.
                int length = rtbBatch.Document.Selection.Length == rtbBatch.Document.Length
                    ? rtbBatch.Document.Selection.Length - 1
                    : rtbBatch.Document.Selection.Length;

                //if the selection is at end - remove whitespaces
                if (rtbBatch.Document.Length == rtbBatch.Document.Selection.End.ToInt())
                {
                    // Shortens the removal by the selection's trailing whitespace, so that
                    // whitespace at the end of the document is kept.
                    length -= length -
                              rtbBatch.Document.GetText(rtbBatch.Document.Selection).TrimEnd(Array.Empty<char>()).Length;
                }

                // The selection is replaced by the new text in document positions, so paragraph
                // marks are counted the same way as in the selection.
                rtbBatch.Document.Replace(rtbBatch.Document.CreateRange(start, length), text);
            }
            else
            {
                rtbBatch.Text += text;
            }

            SetSyntaxHighlight();
            // The caret is always placed at the document end, even when text was inserted in the
            // middle.
            rtbBatch.Document.CaretPosition = rtbBatch.Document.Range.End;
        }

        /// <summary>
        /// Initialized the syntax highlight
        /// </summary>
        /// <typeparam name="T">Type which implements the SyntaxHighlight</typeparam>
        public void InitializeSyntaxHighlighter<T>()
        {
            try
            {
                // T must have a constructor taking the document and must derive from
                // SyntaxHighlightService. If not, the exception is swallowed and the editor keeps
                // its current highlighter.
                m_syntaxHighlightService = (SyntaxHighlightService)System.Activator.CreateInstance(typeof(T), rtbBatch.Document);
                // Default syntax colour follows the document's current text colour, so unmatched
                // tokens look like plain text.
                m_syntaxHighlightService.DefaultSyntaxColor.ForeColor = rtbBatch.Document.DefaultCharacterProperties.ForeColor;
                rtbBatch.ReplaceService<ISyntaxHighlightService>(m_syntaxHighlightService);
            }
            catch //not each dedicated editor has dedicated syntax highlighter
            {
                // ignored
            }
        }

        /// <summary>
        /// Invokes the text change event that is used to update the results
        /// and the ok buttons availability
        /// </summary>
        public void InvokeTextChanged()
        {
            // Passes null sender and args, so the handler must never read them.
            rtbBatch_TextChanged(null, null);
        }

        public event Action<string> OnBatchTextChanged;
        
        /// <summary>
        /// Set the color for the editor
        /// </summary>
        /// <param name="windowColor">Background color of the editor</param>
        public void SetColors(Color windowColor)
        {
            // Called from the constructor and on skin changes, possibly before the document or
            // view exists, so a missing part makes this a no-op.
            if (rtbBatch?.Document?.DefaultCharacterProperties == null || rtbBatch.ActiveView == null)
            {
                return;
            }
            rtbBatch.Document.DefaultCharacterProperties.BackColor = windowColor;
            rtbBatch.Document.DefaultParagraphProperties.BackColor = windowColor;
            rtbBatch.BackColor = windowColor;
            rtbBatch.ActiveView.BackColor = windowColor;
        }

        /// <summary>
        /// HandleScrollBar the vertical and horizontal bar
        /// </summary>
        private void rtbBatch_ContentChanged(object sender, EventArgs e)
        {
            if (!HandleScrollBar)
            {
                //hide scroll bars
                rtbBatch.Options.HorizontalScrollbar.Visibility = RichEditScrollbarVisibility.Hidden;
                rtbBatch.Options.VerticalScrollbar.Visibility = RichEditScrollbarVisibility.Hidden;
                return;
            }

            // Deferred until the control has laid out the new content. Until then the internal
            // scrollbar's Enabled state does not yet reflect it.
            BeginInvoke((MethodInvoker)delegate
            {
                // Reads a non-public RichEditControl property by reflection. If the property is
                // absent, GetProperty returns null and the call throws inside the deferred
                // delegate.
                if (
                    typeof(RichEditControl)
                        .GetProperty("VerticalScrollBar", BindingFlags.NonPublic | BindingFlags.Instance)
                        .GetValue(sender, null) is ScrollBarBase scrollBar)
                {
                    if (scrollBar.Enabled)
                    {
                        rtbBatch.Options.VerticalScrollbar.Visibility = RichEditScrollbarVisibility.Visible;
                    }
                    else
                    {
                        rtbBatch.Options.VerticalScrollbar.Visibility = RichEditScrollbarVisibility.Hidden;
                    }
                }
            });

            //check the word wrap
            int paragrapsCount = rtbBatch.Document.Paragraphs.Count;
            // Length minus paragraph count gives about the number of characters excluding
            // paragraph marks. For example, 30 characters in 2 paragraphs gives 28, so wrapping
            // turns on and the horizontal bar hides.
            if (rtbBatch.Document.Range.Length - paragrapsCount >= 25)
            {
                rtbBatch.Views.SimpleView.WordWrap = true;
                rtbBatch.Options.HorizontalScrollbar.Visibility = RichEditScrollbarVisibility.Hidden;
            }
            else
            {
                rtbBatch.Views.SimpleView.WordWrap = false;
                rtbBatch.Options.HorizontalScrollbar.Visibility = RichEditScrollbarVisibility.Auto;
            }
        }

        /// <summary>
        /// Updates the page width and notifies about the changed text
        /// </summary>
        private void rtbBatch_TextChanged(object sender, EventArgs e)
        {
            // Guards against re-entry when a subscriber changes Text and so raises TextChanged
            // again.
            if (m_disableUpdates)
            {
                return;
            }

            m_disableUpdates = true;

            // Page width is twenty times the control's pixel width, converted to document units at
            // the control's DPI.
            rtbBatch.Document.Sections[0].Page.Width =
                (float)DevExpress.Office.Utils.Units.PixelsToDocuments(rtbBatch.Size.Width * 20, rtbBatch.DpiX);

            OnBatchTextChanged?.Invoke(Text);
            m_disableUpdates = false;
            rtbBatch.ScrollToCaret();
        }

        /// <summary>
        /// Changes the rich text editor GUI
        /// </summary>
        private void SetRichTextEditorGui()
        {
            var window = CommonSkins.GetSkin(UserLookAndFeel.Default.ActiveLookAndFeel)
                .TranslateColor(SystemColors.Window);
            SetColors(window);
        }

        /// <summary>
        /// Set the syntax highlight
        /// </summary>
        private void SetSyntaxHighlight()
        {
            if (rtbBatch == null ||
                rtbBatch.Document == null ||
                m_syntaxHighlightService == null)
            {
                return;
            }
            
            SetVariablesFontStyle();
        }

        /// <summary>
        /// Set's the variables font style
        /// </summary>
        private void SetVariablesFontStyle()
        {
            if (rtbBatch?.Document?.DefaultCharacterProperties == null)
            {
                return;
            }
            // Falls back to the control's appearance font when no BatchEditorFont was set.
            rtbBatch.Document.DefaultCharacterProperties.FontName = BatchEditorFont.Name;
            rtbBatch.Document.DefaultCharacterProperties.FontSize = BatchEditorFont.Size;
        }

        /// <summary>
        /// Change's skin event for user interfaces
        /// </summary>
        private void SkinChanged(object sender, EventArgs e)
        {
            // Skin change events can arrive from another thread, so the handler re-runs itself on
            // the UI thread.
            if (InvokeRequired)
            {
                Invoke(new Action<object, EventArgs>(SkinChanged), sender, e);
                return;
            }

            SetRichTextEditorGui();
        }
    }
}
