/*
 * Hosts a ManageContainer for one server's ManageContainerViewModel in a tab named by the server's
 * access name. IsLocalFilter follows the server's filter settings: Collapsed while UseRootFilter
 * is true, Visible otherwise. This value is set once in the constructor and again whenever the
 * watched filter flags change. As with the all-servers tab, Initialize fills Content with the
 * container the first time it is called.
 */
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using SelsaRen.Comply.Gui.Manage;

namespace SelsaRen.Comply.Gui.Filter
{
    /// <summary>
    /// Tab Item that contains Filter ManageContainer
    /// </summary>
    public class ServerControlTabItem : TabItem
    {
        #region Fields

        private ManageContainer m_control;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Starts as Collapsed from its metadata default, but the constructor overwrites it
        /// straight away.
        /// </summary>
        public Visibility IsLocalFilter
        {
            get => (Visibility) GetValue(IsLocalFilterProperty);
            set => SetValue(IsLocalFilterProperty, value);
        }
        public static readonly DependencyProperty IsLocalFilterProperty =
            DependencyProperty.Register("IsLocalFilter", typeof(Visibility), typeof(ServerControlTabItem),
                new PropertyMetadata(Visibility.Collapsed));

        public ManageContainerViewModel Server { get; private set; }

        #endregion Properties

        #region Constructors

        public ServerControlTabItem(ManageContainerViewModel server)
        {
            Server = server;

            Header = server.ServerId.Name.AccessName;
            m_control = new ManageContainer();

            DataContext = Server;

            // UseAdvancedFilter, UseRootFilter and UseSimpleFilter are all chained, but the
            // handler looks only at UseRootFilter. A change to either of the other two just
            // reapplies the same rule.
            Server.MainFilterModel.ItemMainFilterModel.Property(p => p.UseAdvancedFilter)
                .Property(p => p.UseRootFilter).Property(p => p.UseSimpleFilter).WhenChangedExecute((a, b) =>
                    {
                        if (Server.MainFilterModel.ItemMainFilterModel.UseRootFilter)
                        {
                            IsLocalFilter = Visibility.Collapsed;
                        }
                        else
                        {
                            IsLocalFilter = Visibility.Visible;
                        }
                    })
                ;


            // This sets the starting value from the current UseRootFilter, using the same rule as
            // the handler above, so the tab is right before any flag changes.
            if (Server.MainFilterModel.ItemMainFilterModel.UseRootFilter)
            {
                IsLocalFilter = Visibility.Collapsed;
            }
            else
            {
                IsLocalFilter = Visibility.Visible;
            }
        }

        #endregion Constructors

        #region Methods

        public void Initialize()
        {
            // Building the container is put off until Initialize and runs only while Content is
            // still null.
            if (Content == null)
            {
                m_control.ControlInitialize(Server);

                Content = m_control;
            }
        }

        #endregion Methods
    }
}
