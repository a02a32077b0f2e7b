/*
 * User control that shows merged output lines in a TextViewerUI, with a NavigationScrollBarUI
 * docked beside it. SetInputLines stores the merge blocks, mixes their lines with the unchanged
 * lines in index order and hands the result to the viewer. The scroll bar, pointed at this
 * control, reads each line's DiffLevel back through GetDiffLevel.
 */
using System.Linq;

namespace SelsaRen.Common.MergeDiff.UI
{
    public class MergedTextUI : UserControlBase, IHasNavigationScrollbar
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl axMetroPanel1;
        private NavigationScrollBarUI navigationScrollBar1;

        public MergedTextUI()
        {
            InitializeComponent();

            // In the designer the constructor returns early, leaving MergeBlocks unset and the
            // scroll bar unlinked.
            if (Utils.ControlsHelper.IsInDesignMode(this))
                return;

            // Must follow InitializeComponent, because the scroll bar's RelativeView setter reads
            // TextViewer, which is created there.
            navigationScrollBar1.RelativeView = this;

            AllowTextChanges = false;
            MergeBlocks = new Utils.ObservableList<DifferenceReader.IMergeBlock>();
        }

        public bool AllowTextChanges { get; set; }


        public Utils.ObservableList<DifferenceReader.IMergeBlock> MergeBlocks { get; }

        /// <summary>
        /// Precondition: the line at lineIndex must implement IMergedLineWrapper; otherwise the
        /// as-cast gives null and reading DiffLevel throws.
        /// </summary>
        public Classes.Enums.DiffLevels GetDiffLevel(int lineIndex)
        {
            return (TextViewer.InputLines[lineIndex] as DifferenceReader.IMergedLineWrapper).DiffLevel;
        }


        public TextViewerUI TextViewer { get; private set; }

        /// <summary>
        /// A merged line whose side is still not chosen is an unresolved conflict.
        /// </summary>
        public bool UnresolvedConflictsExist => MergeBlocks.Any(b => b.Lines.Any(l => l.PanelSide == Classes.Enums.PanelSides.NotSet));

        internal void SetInputLines(System.Collections.Generic.List<DifferenceReader.ILineWrapper> equalLines, Utils.ObservableList<DifferenceReader.IMergeBlock> mergeBlocks)
        {
            // MergeBlocks is get-only, so the same list object is refilled rather than replaced.
            MergeBlocks.Clear();
            MergeBlocks.AddRange(mergeBlocks);

            System.Collections.Generic.List<DifferenceReader.ILineWrapper> inputLines = new System.Collections.Generic.List<DifferenceReader.ILineWrapper>();

            inputLines.AddRange(mergeBlocks.SelectMany(m => m.Lines).Cast<DifferenceReader.ILineWrapper>().ToList());

            // Each unchanged line gets a wrapper with PanelSides.Right already set, and the same
            // line is passed as both arguments.
            foreach (DifferenceReader.ILineWrapper equalLineWrapper in equalLines)
                inputLines.Add(new DifferenceReader.MergedLineWrapper(equalLineWrapper, equalLineWrapper, Classes.Enums.PanelSides.Right));


            // OrderBy is stable, so for equal Index values the merge-block lines stay ahead of the
            // unchanged lines.
            inputLines = inputLines.OrderBy(m => m.Index).ToList();

            SetTextViewerInputLines(inputLines);
            // Repaints the bar, which recomputes every line's position from the new line count.
            navigationScrollBar1.Invalidate();
        }

        private void SetTextViewerInputLines(System.Collections.Generic.List<DifferenceReader.ILineWrapper> lines)
        {
            TextViewer.SetInputLines(lines, MergeBlocks, true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.axMetroPanel1 = new DevExpress.XtraEditors.PanelControl();
            this.TextViewer = new TextViewerUI();
            this.navigationScrollBar1 = new NavigationScrollBarUI();
            ((System.ComponentModel.ISupportInitialize)(this.axMetroPanel1)).BeginInit();
            this.axMetroPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // axMetroPanel1
            // 
            this.axMetroPanel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.axMetroPanel1.Controls.Add(this.TextViewer);
            this.axMetroPanel1.Controls.Add(this.navigationScrollBar1);
            this.axMetroPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axMetroPanel1.Location = new System.Drawing.Point(0, 0);
            this.axMetroPanel1.Name = "axMetroPanel1";
            this.axMetroPanel1.Size = new System.Drawing.Size(150, 150);
            this.axMetroPanel1.TabIndex = 0;
            // 
            // TextViewer
            // 
            this.TextViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextViewer.HandleInputLineCollectionChange = true;
            this.TextViewer.Location = new System.Drawing.Point(40, 0);
            this.TextViewer.MergeBlocks = null;
            this.TextViewer.Name = "TextViewer";
            this.TextViewer.Padding = new System.Windows.Forms.Padding(1);
            this.TextViewer.PanelSide = Classes.Enums.PanelSides.Output;
            this.TextViewer.RealLineCount = 0;
            this.TextViewer.Size = new System.Drawing.Size(110, 150);
            this.TextViewer.TabIndex = 1;
            // 
            // navigationScrollBar1
            // 
            this.navigationScrollBar1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.navigationScrollBar1.Appearance.Options.UseBackColor = true;
            this.navigationScrollBar1.CurrentLineIndex = 0;
            this.navigationScrollBar1.Dock = System.Windows.Forms.DockStyle.Left;
            this.navigationScrollBar1.FirstVisibleLineIndex = -1;
            this.navigationScrollBar1.Location = new System.Drawing.Point(0, 0);
            this.navigationScrollBar1.Name = "navigationScrollBar1";
            this.navigationScrollBar1.Padding = new System.Windows.Forms.Padding(10, 10, 4, 10);
            this.navigationScrollBar1.Size = new System.Drawing.Size(40, 150);
            this.navigationScrollBar1.TabIndex = 0;
            // 
            // MergedTextUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.axMetroPanel1);
            this.Name = "MergedTextUI";
            ((System.ComponentModel.ISupportInitialize)(this.axMetroPanel1)).EndInit();
            this.axMetroPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
