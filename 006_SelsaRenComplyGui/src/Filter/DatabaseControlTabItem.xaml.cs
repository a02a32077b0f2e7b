/*
 * Hosts a DatabaseControl in a database tab: the control is created on request and initialized
 * from this tab's DatabaseControlViewModel.
 */
namespace SelsaRen.Comply.Gui.Filter
{
    public class DatabaseControlTabItem : DatabasesContainer.DatabaseTabItem
    {
        DatabaseControl m_control;
        private DatabaseControlViewModel Model { get { return (DatabaseControlViewModel)Database; } }

        public DatabaseControlTabItem(DatabaseControlViewModel database)
            :base(database)
        {     
        }

        protected override System.Windows.Controls.Control InitializeControl()
        {
            m_control = new DatabaseControl();
            // The view model is passed in before the control is returned to the base tab item.
            m_control.ControlInitialize(Model);
            return m_control;
        }
    }
}
