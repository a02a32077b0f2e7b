/*
 * Keeps a column of DiffCheckBox controls lined up with the changed lines or merge blocks shown in
 * a TextViewerUI's Scintilla editor, and reports user toggles together with the viewer's panel
 * side. UpdateCheckBoxes queues UpdateCheckBoxesInternal on the UI thread. That method gathers
 * candidate line indices, keeps only those on screen, and then recycles, repositions or creates
 * checkboxes to match. A checkbox's checked state comes from ShouldCheckBoxBeChecked, which
 * compares this viewer's input line with the merged viewer's lines. Programmatic changes set
 * DontFireCheckChangedEvent around the Checked assignment so that only intended changes reach
 * OnCheckBoxCheckedChanged.
 */
using SelsaRen.Common.MergeDiff.DifferenceReader;
using SelsaRen.Common.MergeDiff.UI.Classes;
using static SelsaRen.Common.MergeDiff.UI.Classes.Enums;
using DevExpress.XtraEditors;
using ScintillaNET;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SelsaRen.Common.MergeDiff.UI.Controls
{
    public partial class DiffCheckBoxPanelUI : UserControlBase
    {
        /// <summary>
        /// Creates a new instance of <seealso cref="DiffCheckBoxPanelUI"/> control.
        /// </summary>
        public DiffCheckBoxPanelUI()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the text viewer this control belongs to.
        /// </summary>
        public TextViewerUI TextViewer { get; set; }

        /// <summary>
        /// Returns false when no checkbox currently exists for the line, for example after it
        /// scrolled out of view and was recycled, so an unchecked line and a missing checkbox look
        /// the same to callers.
        /// </summary>
        public bool IsCheckBoxChecked(int lineNumber)
        {
            DiffCheckBox diffCheckBox = pnlButtons.Controls.OfType<DiffCheckBox>().FirstOrDefault(c => c.LineNumber == lineNumber);
            return diffCheckBox != null && diffCheckBox.Checked;
        }

        /// <summary>
        /// Triggered when a check box's value is changed
        /// </summary>
        public event CheckBoxCheckedChanged OnCheckBoxCheckedChanged;

        /// <summary>
        /// Acts on the checkbox at the viewer's current line and does nothing, raising no event,
        /// when that line has no checkbox or its state already equals value.
        /// </summary>
        public void SetCurrentLineCheckBoxChecked(bool value, bool dontfireChangedEvent = false)
        {
            int lineNumber = TextViewer.CurrentLine;
            DiffCheckBox diffCheckBox = pnlButtons.Controls.OfType<DiffCheckBox>().FirstOrDefault(c => c.LineNumber == lineNumber);

            if (diffCheckBox == null || diffCheckBox.Checked == value)
            {
                return;
            }

            // The suppression flag is reset right after the assignment, so dontfireChangedEvent
            // affects only this one change.
            diffCheckBox.DontFireCheckChangedEvent = dontfireChangedEvent;
            diffCheckBox.Checked = value;
            diffCheckBox.DontFireCheckChangedEvent = false;
        }

        /// <summary>
        /// Line numbers without a checkbox are ignored, and duplicates in lineNumbers do no harm
        /// because each checkbox is visited once; checkboxes already holding value are skipped and
        /// raise no event.
        /// </summary>
        public void SetMultipleLinesCheckBoxsChecked(bool value, IEnumerable<int> lineNumbers, bool dontfireChangedEvent = false)
        {
            IEnumerable<DiffCheckBox> diffCheckBoxes = pnlButtons.Controls.OfType<DiffCheckBox>().Where(c => lineNumbers.Contains(c.LineNumber));

            foreach (DiffCheckBox diffCheckBox in diffCheckBoxes)
            {
                if (diffCheckBox != null && diffCheckBox.Checked == value)
                {
                    continue;
                }

                diffCheckBox.DontFireCheckChangedEvent = dontfireChangedEvent;
                diffCheckBox.Checked = value;
                diffCheckBox.DontFireCheckChangedEvent = false;
            }
        }

        /// <summary>
        /// Visual part of UpdateCheckBoxes. This method is executed in the UI thread
        /// </summary>
        public void UpdateCheckBoxes()
        {
            // Returns without queuing anything when there is no viewer or block list, the panel is
            // hidden, or Elements is not initialized; existing checkboxes then stay as they are.
            if (TextViewer == null ||
                TextViewer.MergeBlocks == null ||
                !Visible ||
                !Elements.IsInitialized)
            {
                return;
            }

            // BeginInvoke posts the work and returns at once, so the checkboxes change only when
            // the UI thread runs the queued call, and each call queues its own pass.
            this.BeginInvoke((Action)(() =>
            {
                UpdateCheckBoxesInternal();
            }));
        }

        private void CheckBox_OnCheckedChanged(object sender, DiffCheckBoxEventArgs eventArgs)
        {
            // Passes the sender as a DiffCheckBox together with the owning viewer's side, so one
            // subscriber can serve several panels.
            OnCheckBoxCheckedChanged?.Invoke(sender as DiffCheckBox, TextViewer.PanelSide);
        }
        
        /// <summary>
        /// Checks if a line index is in in the scintilla ranges
        /// </summary>
        /// <param name="index">Index to check</param>
        /// <returns>True if in range, false otherwise</returns>
        private bool IsIndexInRange(int index)
        {
            // A line is in range when its top, in client pixels from PointYFromPosition, lies
            // between 0 and the panel height inclusive, which filters out lines scrolled above or
            // below the panel.
            Scintilla sci = TextViewer.ScintillaCtrl;
            Line line = sci.Lines[index];

            int y = sci.PointYFromPosition(line.Position);

            return index < sci.Lines.Count && y >= 0 && y <= Height;
        }

        /// <summary>
        /// Block mode gives one candidate per merge block: the index of its first line, kept only
        /// when that index lies between the first and last visible lines inclusive. A block that
        /// starts above the view gets no checkbox even if its later lines are visible.
        /// </summary>
        private List<int> LinesToUpdatePerBlock()
        {
            int lastVisibleIndex;
            try
            {
                lastVisibleIndex = TextViewer.LastVisibleLine;
                IEnumerable<IMergeBlock> lineBlocks = TextViewer.MergeBlocks.Where(block => block.Lines[0].Index <= lastVisibleIndex && block.Lines[0].Index >= TextViewer.FirstVisibleLineIndex);
                var blocks = new List<int>();

                foreach (var lineBlock in lineBlocks)
                {
                    blocks.Add(lineBlock.Lines[0].Index);
                }

                return blocks;
            }
            catch (OverflowException)
            {
                // Any exception while reading the viewer or its blocks yields null, which makes
                // UpdateCheckBoxesInternal skip the update.
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Line mode takes every line of every merge block whose diff level is not None and whose
        /// index is at least the first visible index and strictly below LastVisibleLine; unlike
        /// block mode, the upper bound is exclusive.
        /// </summary>
        private List<int> LinesToUpdatePerLine()
        {
            int firstVisibleLineIndex;
            try
            {
                firstVisibleLineIndex = TextViewer.FirstVisibleLineIndex;
                return TextViewer.MergeBlocks.SelectMany(b => b.Lines)
                    .Where(l => l.Index >= firstVisibleLineIndex && l.Index < TextViewer.LastVisibleLine && l.DiffLevel != DiffLevels.None)
                    .Select(l => l.Index)
                    .ToList();
            }
            catch (OverflowException)
            {
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private DiffCheckBox NewCheckBox(int lineNumber)
        {
            DiffCheckBox checkBox = DiffCheckBoxPool.GetNewCheckBox() as DiffCheckBox;

            //Don't trigger an event on initialization
            checkBox.DontFireCheckChangedEvent = true;

            //Set some local properties
            checkBox.ForeColor = DiffColorCollection.Instance[DiffLevels.LargeBlockChanges | DiffLevels.ChangedBlock].NavigationScroll;
            // Zoom and the line-number style font are copied once, at creation; the refresh path
            // in UpdateCheckboxes only updates location and state.
            checkBox.ZoomFactor = TextViewer.ScintillaCtrl.Zoom;
            var style = TextViewer.ScintillaCtrl.Styles[Style.LineNumber];
            checkBox.Font = new Font(style.Font, style.SizeF);
            checkBox.LineNumber = lineNumber;

            SetCheckBoxLocation(checkBox);
            // Checked is set while events are suppressed, and the handler is attached only
            // afterwards, so creating a checkbox never raises OnCheckBoxCheckedChanged.
            checkBox.Checked = ShouldCheckBoxBeChecked(checkBox.LineNumber);

            //Reactivate the trigger event
            checkBox.OnCheckedChanged += CheckBox_OnCheckedChanged;
            checkBox.DontFireCheckChangedEvent = false;

            return checkBox;
        }

        /// <summary>
        /// Centres the checkbox vertically on its line. For a line height of 21 and a checkbox
        /// height of 14, integer division gives (21-14)/2 = 3; with the line top at y=40 the
        /// checkbox goes to (0, 43).
        /// </summary>
        private void SetCheckBoxLocation(DiffCheckBox checkBox)
        {
            Line line = TextViewer.ScintillaCtrl.Lines[checkBox.LineNumber];

            int spaceBetween = (line.Height - checkBox.Height) / 2;
            int yCoordinatePos = TextViewer.ScintillaCtrl.PointYFromPosition(line.Position);
            var newPoint = new Point(0, yCoordinatePos + spaceBetween);

            if (checkBox.Location != newPoint)
            {
                checkBox.Location = new Point(0, yCoordinatePos + spaceBetween);
            }
        }

        private void SetCheckBoxState(DiffCheckBox checkBox)
        {
            //Calculate the new status
            bool newStatus = ShouldCheckBoxBeChecked(checkBox.LineNumber);

            //Assign the new status if it's different than the current one
            if (checkBox.Checked != newStatus)
            {
                //Don't trigger the event
                checkBox.DontFireCheckChangedEvent = true;
                checkBox.Checked = newStatus;
                checkBox.DontFireCheckChangedEvent = false;
            }
        }

        /// <summary>
        /// Decides whether this side's line has been taken into the merge result, and returns false
        /// when either viewer has no line with this index.
        /// </summary>
        private bool ShouldCheckBoxBeChecked(int lineNumber)
        {
            ILineWrapper oldLine = TextViewer.InputLines.FirstOrDefault(b => b.Index == lineNumber);
            ILineWrapper newLine = Elements.MergedTextViewerUI.InputLines.FirstOrDefault(b => b.Index == lineNumber);

            if (oldLine == null || newLine == null)
            {
                return false;
            }

            // The checkbox is checked straight away when the merged line at the same index came
            // from this panel side and has the same text.
            if ((newLine as MergedLineWrapper).PanelSide == TextViewer.PanelSide && newLine.Text == oldLine.Text)
            {
                return true;
            }

            int linesToSkip = 1;
            if (ConfigInstance.UseBlocks)
            {
                // In block mode, a line that belongs to no merged block is never checked.
                IMergeBlock block = Elements.MergedTextViewerUI.MergeBlocks.FirstOrDefault(b => b.Lines.FirstOrDefault(l => l.Index == lineNumber) != null);
                if (block == null)
                {
                    return false;
                }

                linesToSkip = block.Lines.Count;
            }

            newLine = Elements.MergedTextViewerUI.InputLines.FirstOrDefault(b => b.Index == lineNumber + linesToSkip);
            return newLine != null && (newLine as MergedLineWrapper).PanelSide == PanelSides.Output && newLine.Text == oldLine.Text;
        }

        /// <summary>
        /// Reconciles the panel with the wanted line numbers in three passes: it recycles
        /// checkboxes whose line is no longer wanted, repositions and refreshes those still wanted
        /// while taking their numbers off the list, and then creates checkboxes for the numbers
        /// left over.
        /// </summary>
        private void UpdateCheckboxes(List<int> lineNumbers)
        {
            //Get line numbers which are in the scintilla ranges
            List<int> validLineNumbers = lineNumbers.Where(IsIndexInRange).ToList();

            // check for checkbox that shouldn't be shown anymore and recycle them
            foreach (DiffCheckBox checkBox in pnlButtons.Controls.OfType<DiffCheckBox>().Where(c => !validLineNumbers.Contains(c.LineNumber)).ToList())
            {
                // Removed checkboxes are handed to DiffCheckBoxPool, the same pool NewCheckBox
                // draws from through GetNewCheckBox.
                pnlButtons.Controls.Remove(checkBox);
                DiffCheckBoxPool.Recycle(checkBox);
                validLineNumbers.Remove(checkBox.LineNumber);
            }

            // fix checkbox locations and states
            foreach (DiffCheckBox checkBox in pnlButtons.Controls.OfType<DiffCheckBox>().Where(c => validLineNumbers.Contains(c.LineNumber)).ToList())
            {
                SetCheckBoxLocation(checkBox);
                SetCheckBoxState(checkBox);
                validLineNumbers.Remove(checkBox.LineNumber);
            }

            // add new checkboxes
            pnlButtons.Controls.AddRange(validLineNumbers.Select(NewCheckBox).ToArray());
        }

        /// <summary>
        /// Re-creates the checkboxes to match the text viewer's blocks
        /// Doesn't recreate ALL checkboxes, just the ones that stopped matching a block
        /// </summary>
        private void UpdateCheckBoxesInternal()
        {
            // Layout is suspended around the whole reconciliation so that the removals and
            // additions are laid out together at ResumeLayout.
            SuspendLayout();
            List<int> linesToUpdate;
            if (ConfigInstance.UseBlocks)
            {
                linesToUpdate = LinesToUpdatePerBlock();
            }
            else
            {
                linesToUpdate = LinesToUpdatePerLine();
            }

            // A null list means reading the viewer failed, and the current checkboxes stay
            // untouched until the next pass.
            if (linesToUpdate != null)
            {
                UpdateCheckboxes(linesToUpdate);
            }

            ResumeLayout();
        }
    }
}
