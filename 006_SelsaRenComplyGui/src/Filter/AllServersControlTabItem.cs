/*
 * Hosts a ManageContainer in a tab titled "All servers", backed by an
 * AllAuditingServersManageContainerViewModel built from the main view model. The constructor
 * removes the status and before/after tabs from the container. The container is shown only once
 * Initialize is called.
 */
using System.Windows.Controls;
using SelsaRen.Comply.Gui.Manage;

namespace SelsaRen.Comply.Gui.Filter
{
    /// <summary>
    /// Tab Item that contains Filter ManageContainer
    /// </summary>
    public class AllServersControlTabItem : TabItem
    {
        #region Fields

        private ManageContainer m_control;

        #endregion Fields

        #region Properties


        public ManageContainerViewModel Server { get; private set; }

        #endregion Properties

        #region Constructors

        public AllServersControlTabItem(MainViewModel mainModel)
        {
            Server = new AllAuditingServersManageContainerViewModel(mainModel);

            Header = "All servers";
            m_control = new ManageContainer();
            // The status and before/after tabs are taken out of the container's own tab control,
            // so this tab shows fewer pages than a single-server tab.
            m_control.mainTabControl.Items.Remove(m_control.statusTab);
            m_control.mainTabControl.Items.Remove(m_control.beforeAfterTabItem);
            DataContext = Server;
        }

        #endregion Constructors

        #region Methods

        public void Initialize()
        {
            // The Content check makes repeat calls do nothing, so ControlInitialize runs at most
            // once per tab.
            if (Content == null)
            {
                m_control.ControlInitialize(Server);

                Content = m_control;
            }
        }

        #endregion Methods
    }
}
