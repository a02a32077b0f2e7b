using SelsaRen.Comply.Gui.Manage;

namespace SelsaRen.Comply.Gui.SystemStatus
{
    /// <summary>
    /// Container for StatusViewModel.
    /// </summary>
    public class StatusContainerViewModel
    {
        /// <summary>
        /// Gets or sets the manage container view model.
        /// </summary>
        /// <value>
        /// The manage container view model.
        /// </value>
        public ManageContainerViewModel ManageContainerViewModel { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="StatusContainerViewModel"/> class.
        /// </summary>
        /// <param name="manageContainerViewModel">The manage container view model.</param>
        public StatusContainerViewModel(ManageContainerViewModel manageContainerViewModel)
        {
            // The container type decides which status view model is built, using the server id of
            // that container.
            ManageContainerViewModel = manageContainerViewModel;

            // A container of any other type, or null, leaves StatusViewModel null, so bindings
            // must tolerate a missing status view model.
            if (manageContainerViewModel is AuditingManageContainerViewModel)
            {
                StatusViewModel = new AuditingInstanceStatusViewModel(manageContainerViewModel.ServerId);
            }
            else if (manageContainerViewModel is CentralManageContainerViewModel)
            {
                StatusViewModel = new CentralInstanceStatusViewModel(manageContainerViewModel.ServerId);
            }
        }

        /// <summary>
        /// Gets or sets the status view model.
        /// </summary>
        /// <value>
        /// The status view model.
        /// </value>
        public StatusViewModel StatusViewModel { get; set; }
    }
}
