/*
 * Tab headed by its database name whose content is created lazily. Initialize calls
 * InitializeControl only while Content is null, so repeat calls reuse the control, and the base
 * version leaves the tab empty.
 */
using System.Windows.Controls;

namespace SelsaRen.Comply.Gui.Filter.DatabasesContainer
{
    public class DatabaseTabItem : TabItem
    {
        public DatabaseObjectViewModel Database { get; private set; }

        public DatabaseTabItem(DatabaseObjectViewModel database)
        {
            Database = database;
            Header = database.DatabaseName;
        }

        public void Initialize()
        {
            if (Content == null)
            {
                Content = InitializeControl();
            }
        }

        protected virtual Control InitializeControl()
        {
            return null;
        }
    }
}
