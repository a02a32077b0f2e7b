/*
 * Tab page for one before/after database filter. Its DatabaseControl is built when the base tab's
 * Initialize first needs content, and it is bound to the tab's view model, which Model reads back
 * by casting Database.
 */
using SelsaRen.Comply.Gui.Filter.DatabasesContainer;

namespace SelsaRen.Comply.Gui.Filter.BeforeAfter
{
    public class DatabaseControlTabItem : DatabaseTabItem
    {
        private DatabaseControl m_control;

        private DatabaseControlViewModel Model { get { return (DatabaseControlViewModel)Database; } }

        public DatabaseControlTabItem(DatabaseControlViewModel database)
            : base(database)
        { }

        protected override System.Windows.Controls.Control InitializeControl()
        {
            m_control = new DatabaseControl();
            m_control.ControlInitialize(Model);
            return m_control;
        }
    }
}
