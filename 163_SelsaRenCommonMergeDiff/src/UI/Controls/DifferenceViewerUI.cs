using SelsaRen.Common.MergeDiff.Configuration;
using SelsaRen.Common.MergeDiff.DifferenceReader;
using SelsaRen.Common.MergeDiff.UI.Classes;
using SelsaRen.Common.UI.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace SelsaRen.Common.MergeDiff.UI.Controls
{
    public class DifferenceViewerUI : TextViewerUI
    {
        /// <summary>
        /// Saves the information needed for the difference reader
        /// </summary>
        private DifferenceInputOutput m_differenceInputOutput;

        /// <summary>
        /// Holds the old horizontal scroll position
        /// </summary>
        private int m_horizontalScrollPosition;

        /// <summary>
        /// Saves the viewer's vertical scrollbar pos when a text is updated
        /// </summary>
        private int m_verticalScrollPosition;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The language to use when highliting
        /// </summary>
        [Browsable(false)]
        public SyntaxHighlightLanguage Language { get; set; } = SyntaxHighlightLanguage.SQL;

        /// <summary>
        /// Control for displaying differences between two strings
        /// </summary>
        public DifferenceViewerUI()
        {
            InitializeComponent();

            if (!Elements.IsInitialized)
            {
                // The shared elements are initialised here when no one has done so yet, because
                // styles depend on them.
                Elements.Initialize(new MergedSessionUI()); // need for styles
            }

            sqlEditor.SqlEditorScrollBarType = SelsaRen.Common.UI.Controls.TextEditorScrollBarType.MergeDiff;
            CheckBoxPanel.Visible = false;
        }

        public bool ShowIndentLines
        {
            get
            {
                return sqlEditor.ShowTabGuides;
            }
            set
            {
                sqlEditor.ShowTabGuides = value;
            }
        }

        /// <summary>
        /// Executes the diffs between two strings then show them
        /// </summary>
        /// <param name="oldText"></param>
        /// <param name="newText"></param>
        public void ShowDifferences(string oldText, string newText)
        {
            //Save the scrollbars positions
            SaveScrollPositions();

            // The diff runs on a pool thread so the UI stays responsive. Its result comes back
            // through DifferenceReader_WorkCompletedEventHandler.
            ThreadPool.QueueUserWorkItem(state =>
            {
                GetDifferences(oldText, newText);
            });

            sqlEditor.SyntaxHighlightLanguage = Language;
        }

        /// <summary>
        /// Shows the text without running any diffs
        /// </summary>
        /// <param name="text">Text to show</param>
        public void ShowText(string text)
        {
            //Save the scrollbars positions
            SaveScrollPositions();

            var list = new List<ILineWrapper>();
            // Splits only on Environment.NewLine, so lone LF or CR characters stay inside a line.
            // Index is 1-based while RawIndex is 0-based.
            string[] split = text.Split(new[] { System.Environment.NewLine }, StringSplitOptions.None);
            for (int i = 0; i < split.Length; i++)
            {
                list.Add(new LineWrapper() { RawIndex = i, Index = i + 1, Text = split[i], Differences = new List<IDifference>() });
            }

            //Trigger the event to paint blocks (no differences are shown)
            SetInputLines(list, MergeBlocks, true, 0);

            //Restore the scrolllbars positions
            RestoreScrollPositions();

            sqlEditor.SyntaxHighlightLanguage = Language;
        }

        /// <summary>
        /// Triggered when there's a theme change
        /// </summary>
        /// <param name="sender">Sender object of the event</param>
        /// <param name="e">Event arguments</param>
        protected override void SkinChanged(object sender, EventArgs e)
        {
            base.SkinChanged(sender, e);
            sqlEditor.SyntaxHighlightLanguage = Language;
        }

        /// <summary>
        /// Colors the text when the difference colors are customized for displaying the results according to the code editor colors skin
        /// </summary>
        /// <param name="start">The start line of highlited text(the default value is 0) </param>
        /// <param name="end">The end line of highlited text (the default value is the number of lines)</param>
        internal override bool CustomColorCodingMethod(int start = -1, int end = -1)
        {         
            // -1 for either argument means the whole range, from 0 to InputLines.Count.
            if (start == -1)
                start = 0;

            if (end == -1)
                end = InputLines.Count;

            //Enable the "Show differences only" configuration while coloring
            bool showDiffsOnlyConfig = Configuration.Configuration.INSTANCE.ShowDiffsOnly;
            // ShowDiffsOnly is forced on only while colouring, and the user's setting is put back
            // afterwards.
            Configuration.Configuration.INSTANCE.ShowDiffsOnly = true;

            ColorCoding.InitializeTextPanelIndicators(ScintillaCtrl);
            ColorCoding.ColorCodeTextPanel(this, start, end);

            //Set the configuration setting to the old value
            Configuration.Configuration.INSTANCE.ShowDiffsOnly = showDiffsOnlyConfig;
            return true;
        }

        /// <summary>
        /// Triggered by the difference reader's WorkCompletedEventHandler
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The arguments</param>
        private void DifferenceReader_WorkCompletedEventHandler(object sender, EventArgs e)
        {
            Action updateDifferences = delegate ()
            {
                //Show differences
                ShowDifferences(e as DifferentEventArgs, sender as IDifferenceReader);
            };

            // The reader completes off the UI thread, so the display update is marshalled back
            // with BeginInvoke.
            BeginInvoke(updateDifferences);
        }

        /// <summary>
        /// Initializes a new difference reader instance
        /// </summary>
        /// <param name="oldText"></param>
        /// <param name="newText"></param>
        private void GetDifferences(string oldText, string newText)
        {
            //New instance of diff input output
            m_differenceInputOutput = new DifferenceInputOutput(oldText, newText, true);
            StringDifferenceReaderNew readerNew = new StringDifferenceReaderNew(m_differenceInputOutput);
            readerNew.WorkCompletedEventHandler += DifferenceReader_WorkCompletedEventHandler;
            readerNew.Match(false);
        }

        /// <summary>
        /// Restores the vertical and horizontal scrollbar
        /// </summary>
        private void RestoreScrollPositions()
        {
            // Restoring both offsets keeps the user's view in place after the text is replaced.
            ScintillaCtrl.FirstVisibleLine = m_verticalScrollPosition;
            ScintillaCtrl.XOffset = m_horizontalScrollPosition;
        }

        /// <summary>
        /// Saves the vertical and horizontal scrollbar position
        /// </summary>
        private void SaveScrollPositions()
        {
            m_verticalScrollPosition = ScintillaCtrl.FirstVisibleLine;
            m_horizontalScrollPosition = ScintillaCtrl.XOffset;
        }

        /// <summary>
        /// Displays the results of the diffs
        /// </summary>
        /// <param name="eventArgs"></param>
        private void ShowDifferences(DifferentEventArgs eventArgs, IDifferenceReader reader)
        {
            if (eventArgs != null)
            {
                //Update the display
                RealLineCount = m_differenceInputOutput.RawRightLines.Length;
                // RealLineCount is set before SetInputLines so the right-hand line count is known
                // when the lines are laid out.
                SetInputLines(eventArgs.DiffsRight, MergeBlocks, true, 0);
            }

            if (reader != null)
            {
                // The reader is disposed once its results have been consumed, whether or not event
                // arguments were supplied.
                reader.Dispose();
            }

            //Restore the scrolllbars positions
            RestoreScrollPositions();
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.axMetroPanel1)).BeginInit();
            this.axMetroPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlScintilla)).BeginInit();
            this.pnlScintilla.SuspendLayout();
            this.SuspendLayout();
            // 
            // axMetroPanel1
            // 
            this.axMetroPanel1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.axMetroPanel1.Appearance.Options.UseBackColor = true;
            this.axMetroPanel1.Location = new System.Drawing.Point(0, 0);
            this.axMetroPanel1.Padding = new System.Windows.Forms.Padding(0);
            this.axMetroPanel1.Size = new System.Drawing.Size(322, 238);
            // 
            // pnlScintilla
            // 
            this.pnlScintilla.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlScintilla.Appearance.Options.UseBackColor = true;
            this.pnlScintilla.Location = new System.Drawing.Point(15, 0);
            this.pnlScintilla.Size = new System.Drawing.Size(307, 238);
            // 
            // sqlEditor
            // 
            this.sqlEditor.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.sqlEditor.Appearance.Options.UseBackColor = true;
            this.sqlEditor.ReadOnly = true;
            this.sqlEditor.Size = new System.Drawing.Size(307, 238);
            // 
            // DifferenceViewerUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DifferenceViewerUI";
            this.Padding = new System.Windows.Forms.Padding(0);
            ((System.ComponentModel.ISupportInitialize)(this.axMetroPanel1)).EndInit();
            this.axMetroPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlScintilla)).EndInit();
            this.pnlScintilla.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
