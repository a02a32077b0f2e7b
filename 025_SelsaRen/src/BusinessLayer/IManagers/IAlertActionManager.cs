namespace SelsaRen.BusinessLayer.IManagers
{
    using System;
    using System.Collections.Generic;
    using SelsaRen.Monitor.Web.Model.PresentationModel.Values;
    using SelsaRen.Monitor.Web.Model.PresentationModel.Alerts;
    using SelsaRen.Monitor.Shared;

    /// <summary>
    /// Interface for alert action business logic manager
    /// </summary>
    public interface IAlertActionManager
    {
        /// <summary>
        /// Gets all email profiles for drop down.
        /// </summary>
        /// <returns></returns>
        IEnumerable<BaseDropdownModel> GetAllEmailProfilesForDropdown();

        /// <summary>
        /// Gets all snmp settings for drop down.
        /// </summary>
        /// <returns>SNMP settings in Base Drop down format.</returns>
        IEnumerable<BaseDropdownModel> GetAllSnmpSettingsForDropdown();

        /// <summary>
        /// Gets all alert actions for profile.
        /// </summary>
        /// <param name="profileId">The profile identifier.</param>
        /// <returns>Returns Alert Action Profile</returns>
        AlertActionProfileViewModel GetAllAlertActionsForProfile(Guid profileId);

        /// <summary>
        /// Adds the alert action profile.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns>Returns status</returns>
        HubActionResult AddAlertActionProfile(AlertActionProfileViewModel query);

        /// <summary>
        /// Edits the alert action profile.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns>Returns status</returns>
        HubActionResult EditAlertActionProfile(AlertActionProfileViewModel query);

        /// <summary>
        /// Deletes the alert action profile.
        /// </summary>
        /// <param name="profileId">The profile identifier.</param>
        /// <returns>Returns status</returns>
        HubActionResult DeleteAlertActionProfile(Guid profileId);

        /// <summary>
        /// Performes the test of alert action
        /// </summary>
        /// <param name="alertActionData">
        /// Object that contains data for testing of all alert action that are in alert action profile 
        /// </param>
        /// <returns>Returns hub action result</returns>
        HubActionResult TestAlertAction(TestAlertActionModel alertActionData);
    }
}
