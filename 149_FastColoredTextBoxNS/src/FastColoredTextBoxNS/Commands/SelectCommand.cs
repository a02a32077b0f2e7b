/*
 * Saves the current selection as an undo step and restores it on Undo. OnTextChanged is overridden
 * empty, so no text-change handling runs. Clone rebuilds the saved selection against the current
 * text box only when one was saved.
 */
namespace FastColoredTextBoxNS.Commands
{
    public class SelectCommand : UndoableCommand
    {
        public SelectCommand(Source.TextSource ts)
            : base(ts, false)
        {
        }

        public override void Execute()
        {
            m_lastSel = new RangeInfo(ts.CurrentTB.Selection);
        }

        protected override void OnTextChanged(bool invert)
        {
        }


        public override void Undo()
        {
            ts.CurrentTB.Selection = new Range(ts.CurrentTB, m_lastSel.Start, m_lastSel.End);
        }

        public override UndoableCommand Clone()
        {
            var c = new SelectCommand(ts);
            if (m_lastSel != null)
            {
                c.m_lastSel = new RangeInfo(new Range(ts.CurrentTB, m_lastSel.Start, m_lastSel.End));
            }
            return c;
        }
    }
}
