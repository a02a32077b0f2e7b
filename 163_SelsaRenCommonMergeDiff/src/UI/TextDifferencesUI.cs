/*
 * A Windows Forms control that shows two text viewers side by side in a split container, with a
 * navigation scroll bar docked to their left. Outside design mode, the constructor links the left
 * viewer to the right one and points the scroll bar at this control. SetInputLines passes one
 * merge block list to both viewers, then syncs the scroll bar to the left viewer's visible range
 * and repaints it. GetDiffLevel classifies a line by comparing the entries at the same index on
 * both sides. The splitter position is kept as a fraction of usable width: dragging the splitter
 * updates it, while resizing the control or setting SplitterWeight reapplies it through
 * UpdatePanes.
 */
#region Using directives

using SelsaRen.Common.MergeDiff.DifferenceReader;
using static SelsaRen.Common.MergeDiff.UI.Classes.Enums;
using SelsaRen.Common.MergeDiff.Utils;
using SelsaRen.Common.UI;
using ScintillaNET;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

#endregion

namespace SelsaRen.Common.MergeDiff.UI
{
    public class TextDifferencesUI : UserControlBase, IHasNavigationScrollbar
    {
        #region Private members

        private IContainer components;
        private SplitContainer splitContainer1;
        private DevExpress.XtraEditors.PanelControl pnlAxMetro;
        private NavigationScrollBarUI navigationScrollBar1;

        /// <summary>
        /// Share of the split container's width, minus the splitter bar, given to the left panel;
        /// it starts at half.
        /// </summary>
        double m_splitterWeight = 0.5;

        #endregion

        #region Events

        public delegate void RightWindowSizeChangedHandler(object sender, EventArgs e);
        public event RightWindowSizeChangedHandler RightWindowSizeChanged;

        #endregion
        #region Properties

        [Description("Defines a value between 0 and 1, that indicates the splitter location. " +
                     "This value is relative to the whole control width.")]
        [Category("Layout")]
        public double SplitterWeight
        {
            get
            {
                return m_splitterWeight;
            }
            set
            {
                // Both ends, 0 and 1, are accepted; anything outside them throws.
                if (value < 0 || value > 1)
                    throw new ArgumentOutOfRangeException("Splitter height can take any value between 0 and 1.");

                // Setting the weight it already has leaves the splitter where it is.
                if (m_splitterWeight != value)
                {
                    m_splitterWeight = value;
                    this.UpdatePanes();
                }
            }
        }

        /// <summary>
        /// SetInputLines sets this to true; this class never sets it back to false.
        /// </summary>
        public bool InputLinesChanged { get; set; }

        public Scintilla LeftScintilla
        {
            get { return LeftTextViewer.ScintillaCtrl; }
        }

        public TextViewerUI LeftTextViewer { get; private set; }

        /// <summary>
        /// This and RightWindowWidth are refreshed from the viewers each time the right viewer
        /// changes size.
        /// </summary>
        public int LeftWindowWidth { get; set; }

        public ObservableList<IMergeBlock> MergeBlocks { get; private set; }

        public Scintilla RightScintilla
        {
            get { return RightTextViewer.ScintillaCtrl; }
        }

        public TextViewerUI RightTextViewer { get; private set; }

        public int RightWindowWidth { get; set; }

        public Scintilla SelectedScintilla
        {
            get
            {
                // A viewer counts as selected when its ActiveControl is set; the left side is
                // checked first, and null means neither side has one.
                if (LeftTextViewer.ActiveControl != null)
                {
                    return LeftTextViewer.ScintillaCtrl;
                }
                else if (RightTextViewer.ActiveControl != null)
                {
                    return RightTextViewer.ScintillaCtrl;
                }
                else
                {
                    return null;
                }
            }
        }

        public TextViewerUI SelectedTextViewer
        {
            get
            {
                if (LeftTextViewer.ActiveControl != null)
                {
                    return LeftTextViewer;
                }
                if (RightTextViewer.ActiveControl != null)
                {
                    return RightTextViewer;
                }

                return null;
            }
        }
        public TextDifferencesUI()
        {
            this.InitializeComponent();

            // In the designer the child controls are created but the viewers and scroll bar are
            // not wired together.
            if ((ControlsHelper.IsInDesignMode(this)))
                return;

            navigationScrollBar1.RelativeView = this;
            this.LeftTextViewer.BindTextViewerTo(this.RightTextViewer);
        }

        #endregion

        #region Methods
        /// <summary>
        /// Returns diff level for desired line index
        /// </summary>
        public DiffLevels GetDiffLevel(int lineIndex)
        {
            DiffLevels lineDiffLevel = DiffLevels.Equal;

            // An index past the end of either side's lines yields Equal instead of throwing.
            if (lineIndex >= this.LeftTextViewer.InputLines.Count ||
                  lineIndex >= this.RightTextViewer.InputLines.Count)
                return lineDiffLevel;

            ILineWrapper leftLine = this.LeftTextViewer.InputLines[lineIndex];
            ILineWrapper rightLine = this.RightTextViewer.InputLines[lineIndex];

            // A null line on the left only counts as Added, and on the right only as Deleted.
            if (leftLine.IsNullLine && rightLine.IsNullLine)
                lineDiffLevel = DiffLevels.Equal;
            else if (leftLine.IsNullLine)
                lineDiffLevel = DiffLevels.Added;
            else if (rightLine.IsNullLine)
                lineDiffLevel = DiffLevels.Deleted;
            else
            {
                // NullDifference entries are ignored, so a line holding only those stays Equal.
                var leftDifferences = leftLine.Differences.Where(diff => !(diff is NullDifference));
                var rightDifferences = rightLine.Differences.Where(diff => !(diff is NullDifference));

                if (leftDifferences.Any() || rightDifferences.Any())
                {
                    // ImportantDiff gets at most one kind flag, tried in order: Modified, Deleted
                    // (left side), Added (right side). For example, a left line with MODIFIED and
                    // DELETED entries gives ImportantDiff|Modified. If no entry matches,
                    // ImportantDiff stands alone.
                    lineDiffLevel = DiffLevels.ImportantDiff;

                    if (leftDifferences.Any(diff => diff.DiffType == DifferenceType.MODIFIED))
                        lineDiffLevel |= DiffLevels.Modified;
                    else if (leftDifferences.Any(diff => diff.DiffType == DifferenceType.DELETED))
                        lineDiffLevel |= DiffLevels.Deleted;
                    else if (rightDifferences.Any(diff => diff.DiffType == DifferenceType.ADDED))
                        lineDiffLevel |= DiffLevels.Added;
                }
            }

            return lineDiffLevel;
        }


        /// <summary>
        /// Always the left viewer.
        /// </summary>
        public TextViewerUI TextViewer
        {
            get
            {
                return this.LeftTextViewer;
            }
        }

        /// <summary>
        /// Adjust the width of panels with TextViewerUI controls.
        /// </summary>
        public void AutosizePanels()
        {
            int combinedWidth =
              this.splitContainer1.Panel1.Width + this.splitContainer1.Panel2.Width;
            // Puts the splitter 50 pixels left of centre; with panels of 220 and 169, 389 / 2 - 50
            // = 144.
            this.splitContainer1.SplitterDistance = combinedWidth / 2 - 50;
        }

        /// <summary>
        /// Binds the current TextViewer to another
        /// </summary>
        public void BindTextViewerTo(TextViewerUI anotherTextViewer)
        {
            // The right viewer is the one bound, not the left.
            this.RightTextViewer.BindTextViewerTo(anotherTextViewer);
        }

        /// <summary>
        /// Checks if left, right or both sides are empty
        /// </summary>
        public bool IsOneSideEmpty()
        {
            // True when either side's MaxRawLineNumber is zero.
            if (LeftTextViewer.MaxRawLineNumber == 0 || RightTextViewer.MaxRawLineNumber == 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Unbinds the current TextViewer to another
        /// </summary>
        public void UnbindTextViewerFrom(TextViewerUI anotherTextViewer)
        {
            // Acts on the right viewer, the same side BindTextViewerTo binds.
            this.RightTextViewer.UnbindTextViewerFrom(anotherTextViewer);
        }
        #endregion

        #region Events
        public void SetInputLines(IList<ILineWrapper> leftLines, IList<ILineWrapper> rightLines,
            ObservableList<IMergeBlock> mergeBlocks, bool colorizeBackground, int rowNumber)
        {
            // The same list is stored here and given to both viewers, so both work from one set of
            // blocks.
            MergeBlocks = mergeBlocks;
            LeftTextViewer.SetInputLines(leftLines, mergeBlocks, colorizeBackground, rowNumber);
            RightTextViewer.SetInputLines(rightLines, mergeBlocks, colorizeBackground, rowNumber);

            navigationScrollBar1.SetVisibleLines(LeftTextViewer.FirstVisibleLineIndex, LeftTextViewer.LinesOnScreen);

            InputLinesChanged = true;
            // Invalidate followed by Refresh repaints the scroll bar at once with the new lines.
            navigationScrollBar1.Invalidate();
            navigationScrollBar1.Refresh();
        }

        private void RightTextViewerSizeChanged(object sender, EventArgs e)
        {
            LeftWindowWidth = this.LeftTextViewer.Width;
            RightWindowWidth = this.RightTextViewer.Width;

            if (RightWindowSizeChanged != null)
            {
                // Passes on the right viewer's original sender and event arguments.
                RightWindowSizeChanged(sender, e);
            }
        }

        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // The cast to double avoids integer division, which would give 0. For example,
            // distance 220, width 393 and a 4 pixel splitter give 220 / 389 ≈ 0.566.
            m_splitterWeight = (double)splitContainer1.SplitterDistance /
                               (this.splitContainer1.Width - this.splitContainer1.SplitterWidth);
        }

        private void TextDifferences_SizeChanged(object sender, EventArgs e)
        {
            // Reapplies the stored fraction so the left pane keeps its share of the new width.
            this.UpdatePanes();
        }
        #endregion

        #region Private members
        private void UpdatePanes()
        {
            try
            {
                // The int cast truncates, and a result of 0 or less is raised to 1.
                int splitterDistance = (int)(m_splitterWeight * (this.splitContainer1.Width - this.splitContainer1.SplitterWidth));
                this.splitContainer1.SplitterDistance = (splitterDistance > 0) ? splitterDistance : 1;
            }
            catch
            {
            }
        }
        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            // components is only disposed when disposing from code and it exists.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the panel fills the control, the 40 pixel scroll bar docks left and the
        /// split container fills the rest. The fixed sizes are starting values that docking
        /// overrides. The splitter, right viewer and control size events are hooked up here.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlAxMetro = new DevExpress.XtraEditors.PanelControl();
            this.splitContainer1 = new SplitContainer();
            this.LeftTextViewer = new TextViewerUI();
            this.RightTextViewer = new TextViewerUI();
            this.navigationScrollBar1 = new NavigationScrollBarUI();
            ((ISupportInitialize)(this.pnlAxMetro)).BeginInit();
            this.pnlAxMetro.SuspendLayout();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlAxMetro
            // 
            this.pnlAxMetro.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlAxMetro.Controls.Add(this.splitContainer1);
            this.pnlAxMetro.Controls.Add(this.navigationScrollBar1);
            this.pnlAxMetro.Dock = DockStyle.Fill;
            this.pnlAxMetro.Location = new Point(0, 0);
            this.pnlAxMetro.Name = "pnlAxMetro";
            this.pnlAxMetro.Size = new Size(433, 205);
            this.pnlAxMetro.TabIndex = 1;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(40, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.LeftTextViewer);
            this.splitContainer1.Panel2.Controls.Add(this.RightTextViewer);
            this.splitContainer1.Size = new Size(393, 205);
            this.splitContainer1.SplitterDistance = 220;
            this.splitContainer1.TabIndex = 0;
            this.splitContainer1.SplitterMoved += new SplitterEventHandler(this.splitContainer1_SplitterMoved);
            // 
            // LeftTextViewer
            // 
            this.LeftTextViewer.Dock = DockStyle.Fill;
            this.LeftTextViewer.HandleInputLineCollectionChange = true;
            this.LeftTextViewer.Location = new Point(0, 0);
            this.LeftTextViewer.MergeBlocks = null;
            this.LeftTextViewer.Name = "LeftTextViewer";
            this.LeftTextViewer.Padding = new Padding(1);
            this.LeftTextViewer.PanelSide = PanelSides.Left;
            this.LeftTextViewer.RealLineCount = 0;
            this.LeftTextViewer.Size = new Size(220, 205);
            this.LeftTextViewer.TabIndex = 0;
            // 
            // RightTextViewer
            // 
            this.RightTextViewer.Dock = DockStyle.Fill;
            this.RightTextViewer.HandleInputLineCollectionChange = true;
            this.RightTextViewer.Location = new Point(0, 0);
            this.RightTextViewer.MergeBlocks = null;
            this.RightTextViewer.Name = "RightTextViewer";
            this.RightTextViewer.Padding = new Padding(1);
            this.RightTextViewer.PanelSide = PanelSides.Right;
            this.RightTextViewer.RealLineCount = 0;
            this.RightTextViewer.Size = new Size(169, 205);
            this.RightTextViewer.TabIndex = 0;
            this.RightTextViewer.SizeChanged += new EventHandler(this.RightTextViewerSizeChanged);
            // 
            // navigationScrollBar1
            // 
            this.navigationScrollBar1.Appearance.BackColor = Color.Transparent;
            this.navigationScrollBar1.Appearance.Options.UseBackColor = true;
            this.navigationScrollBar1.CurrentLineIndex = 0;
            this.navigationScrollBar1.Dock = DockStyle.Left;
            this.navigationScrollBar1.FirstVisibleLineIndex = -1;
            this.navigationScrollBar1.Location = new Point(0, 0);
            this.navigationScrollBar1.Name = "navigationScrollBar1";
            this.navigationScrollBar1.Padding = new Padding(10, 10, 4, 10);
            this.navigationScrollBar1.Size = new Size(40, 205);
            this.navigationScrollBar1.TabIndex = 1;
            // 
            // TextDifferencesUI
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.pnlAxMetro);
            this.Name = "TextDifferencesUI";
            this.Size = new Size(433, 205);
            this.SizeChanged += new EventHandler(this.TextDifferences_SizeChanged);
            ((ISupportInitialize)(this.pnlAxMetro)).EndInit();
            this.pnlAxMetro.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
