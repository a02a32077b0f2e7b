namespace SelsaRen.BusinessLayer.IManagers
{
    using System;
    using System.Collections.Generic;
    using SelsaRen.Monitor.Web.Model.PresentationModel.Smtp;
    using SelsaRen.Monitor.Web.Model.PresentationModel.Emails;
    using SelsaRen.Monitor.Web.Model.PresentationModel.SnpmTrap;
    using SelsaRen.Monitor.Web.Model.PresentationModel.Logs;
    using SelsaRen.Monitor.Web.Model.PresentationModel.MonitorUsers;
    using SelsaRen.Monitor.Web.Model.PresentationModel.Options;
    using SelsaRen.Monitor.Web.Model.PresentationModel.Color;
    using SelsaRen.Monitor.Web.Model.PresentationModel.Grouping;
    using SelsaRen.Monitor.Web.Model.PresentationModel.Alerts;
    using SelsaRen.Monitor.Shared;

    /// <summary>
    /// Interface for administration business logic manager
    /// </summary>
    public interface IAdministrationManager
    {
        /// <summary>
        /// Gets all smtp settings.
        /// </summary>
        /// <returns></returns>
        SmtpServersViewModel GetAllSmtpSettings();

        /// <summary>
        /// Tests the smtp settings.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns></returns>
        HubActionResult TestSmtpSettings(SmtpServerViewModel settings);

        /// <summary>
        /// Updates the smtp settings.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns></returns>
        HubActionResult UpdateSmtpSettings(SmtpServerViewModel settings);

        /// <summary>
        /// Creates the smtp settings.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns></returns>
        HubActionResult CreateSmtpSettings(SmtpServerViewModel settings);

        /// <summary>
        /// Removes the smtp settings.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns></returns>
        HubActionResult RemoveSmtpSettings(SmtpServerViewModel settings);

        /// <summary>
        /// Gets all email profiles for settings.
        /// </summary>
        /// <returns></returns>
        EmailProfilesViewModel GetAllEmailProfiles();

        /// <summary>
        /// Gets all email profile addresses.
        /// </summary>
        /// <returns></returns>
        List<string> GetAllEmailAdresses();

        /// <summary>
        /// Gets the server log files for download, in GZIP.
        /// </summary>
        /// <returns></returns>
        byte[] GetServerLogFiles();

        /// <summary>
        /// Updates the email profile settings.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns></returns>
        HubActionResult UpdateEmailProfileSettings(EmailProfileModel settings);

        /// <summary>
        /// Creates the email profile settings.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns></returns>
        HubActionResult CreateEmailProfileSettings(EmailProfileModel settings);

        /// <summary>
        /// Removes the email profile settings.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns></returns>
        HubActionResult RemoveEmailProfileSettings(EmailProfileModel settings);

        /// <summary>
        /// Checks if the email is in alert action.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns>True if the email is in alert action, otherwise false.</returns>
        bool CheckIfEmailIsInAlertAction(Guid settings);

        /// <summary>
        /// Gets all SNMP trap settings.
        /// </summary>
        /// <returns></returns>
        SnmpTrapViewModel GetAllSnmpSettings();

        /// <summary>
        /// Tests the SNMP settings.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns></returns>
        HubActionResult TestSnmpSettings(SnmpTrapModel settings);

        /// <summary>
        /// Updates the SNMP trap settings.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns></returns>
        HubActionResult UpdateSnmpTrapSettings(SnmpTrapModel settings);

        /// <summary>
        /// Creates the SNMP trap settings.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns></returns>
        HubActionResult CreateSnmpTrapSettings(SnmpTrapModel settings);

        /// <summary>
        /// Removes the SNMP trap settings.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns></returns>
        HubActionResult RemoveSnmpTrapSettings(SnmpTrapModel settings);

        /// <summary>
        /// Checks if the trap is in alert action.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns></returns>
        bool CheckIfSNMPIsInAlertAction(Guid settings);

        /// <summary>
        /// Sends the logs by email profile.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>Hub action result</returns>
        HubActionResult SendLogsByEmailProfile(SendLogsModel model);

        /// <summary>
        /// Adds the group.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>Hub action result</returns>
        HubActionResult AddGroup(AddingGroupModel model);

        /// <summary>
        /// Moves the group item.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>Hub action result</returns>
        HubActionResult MoveGroupItem(MoveGroupItemModel model);

        /// <summary>
        /// Renames the group item.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>Hub action result</returns>
        HubActionResult RenameGroup(RenameGroupModel model);

        /// <summary>
        /// Deletes the group with children groups.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>Hub action result</returns>
        HubActionResult DeleteGroupWithChildrenGroups(Guid id);

        /// <summary>
        /// Deletes the group.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>Hub action result</returns>
        HubActionResult DeleteGroup(Guid id);

        /// <summary>
        /// Saves the grouping changes.
        /// </summary>
        /// <param name="groupingChanges">The grouping changes.</param>
        /// <returns>Hub action result</returns>
        HubActionResult SaveGroupingChanges(List<GroupingChanges> groupingChanges);

        /// <summary>
        /// Gets the grouping tree.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <returns>List of grouping tree items</returns>
        List<GroupingTreeItem> GetGroupingTree(Guid userId);

        /// <summary>
        /// Saves the theme settings.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>Hub action result</returns>
        HubActionResult SaveThemeSettings(ColorThemeModel model);

        /// <summary>
        /// Gets the current theme model.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <returns>Color theme model</returns>
        ColorThemeModel GetCurrentThemeModel(Guid userId);

        /// <summary>
        /// Saves the options.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>Hub action result</returns>
        HubActionResult SaveOptions(OptionsModel model);

        /// <summary>
        /// Gets the current options.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <returns>Options model</returns>
        OptionsModel GetCurrentOptions(Guid userId);

        /// <summary>
        /// Checks the repository.
        /// </summary>
        /// <returns>Hub action result</returns>
        HubActionResult CheckRepository();

        /// <summary>
        /// Saves the alert options.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns>Hub action result</returns>
        HubActionResult SaveAlertOptions(AlertOptionsViewModel query);

        /// <summary>
        /// Gets the alert options.
        /// </summary>
        /// <returns>Alert options view model</returns>
        AlertOptionsViewModel GetAlertOptions();

        /// <summary>
        /// Saves the session settings.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>Hub action result</returns>
        HubActionResult SaveSessionSettings(SessionModel model);
    }
}
