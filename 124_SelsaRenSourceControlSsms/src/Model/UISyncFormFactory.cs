/*
 * Builds the sync form from an array of positional values: a DatabaseUpdaterForm from the text of
 * the first value when the alternative engine flag is set, otherwise an ObjectSyncForm from the
 * first five values.
 */
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlUI.UI;

namespace SelsaRen.SourceControl.Ssms.Model
{
    internal class UISyncFormFactory : IUISyncFormFactory
    {
        private readonly bool m_alternativeEngine;
        public UISyncFormFactory(bool alternativeEngine)
        {
            m_alternativeEngine = alternativeEngine;
        }
        public IUISyncForm GetForm(object[] values)
        {
            if (m_alternativeEngine)
            {                
                return new SelsaRen.SourceControlUI.UI.Forms.DatabaseUpdaterForm(values[0].ToString());
            }

            // The "as" casts give null on a type mismatch, but (bool)values[4] throws unless it
            // holds a bool, and values[3].ToString() throws on null.
            return new SelsaRen.SourceControlUI.UI.Forms.ObjectSyncForm(values[0] as Summary[], values[1] as Warning[],
                values[2] as string[], values[3].ToString(), (bool)values[4], false);
        }
    }
}
