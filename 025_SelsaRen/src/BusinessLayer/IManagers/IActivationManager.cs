namespace SelsaRen.BusinessLayer.IManagers
{
    using SelsaRen.Monitor.Web.Model.PresentationModel.Activation;
    using SelsaRen.Monitor.Web.Model.PresentationModel;
    using SelsaRen.Monitor.Shared;

    /// <summary>
    /// Interface for activation business logic manager
    /// </summary>
    public interface IActivationManager
    {
        /// <summary>
        /// Gets the activation information.
        /// </summary>
        /// <returns></returns>
        ActivationModel GetActivationInfo();

        /// <summary>
        /// Generates the manual activation URL.
        /// </summary>
        /// <returns></returns>
        string GenerateManualActivationUrl(string productKey);

        /// <summary>
        /// Ons the line activation.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns></returns>
        HubActionResult OnlineActivation(ActivationQueryModel query);

        /// <summary>
        /// Manuals the activation.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns></returns>
        HubActionResult ManualActivation(ActivationQueryModel query);

        /// <summary>
        /// Checks the activation.
        /// </summary>
        /// <returns></returns>
        ErrorModel CheckActivation();

        /// <summary>
        /// Checks the number of servers.
        /// </summary>
        /// <returns></returns>
        ErrorModel CheckNumberOfServers();

        /// <summary>
        /// Gets the application about information, version and build number.
        /// </summary>
        /// <returns></returns>
        AboutInfo GetApplicationAboutInfo();
        
        /// <summary>
        /// Gets the available licence count.
        /// </summary>
        /// <returns></returns>
        string GetAvailableLicenceCount();
    }
}
