/*
 * Bridges the alert action screens and a remote monitor service reached through
 * Communication.Invoke. Profiles and their actions are read from the service and mapped into view
 * models, and view models are mapped back into MonitorAlertAction records for saving. Adding and
 * editing both build the profile, map the action lists through AddAlertActions or
 * EditAlertActions, and send everything in a single AddOrUpdateAlertActionProfile call. The
 * type-specific fields follow the action type: command text is kept only for ExecuteSql and
 * ExecuteCommmand, the SNMP id only for SendSNMPTrap, and the email profile id only for SendEmail.
 * Every method catches any exception, logs its message, and returns an empty list, null or an
 * error result built from that message.
 */
using System;
using SelsaRen.Common.Logging;
using System.Linq;
using SelsaRen.BusinessLayer.Helpers;
using SelsaRen.BusinessLayer.IManagers;
using SelsaRen.Monitor.Communication;
using SelsaRen.Monitor.Web.Model.PresentationModel.Alerts;
using SelsaRen.Monitor.Web.Model.PresentationModel.Values;
using SelsaRen.Monitor.Shared;


namespace SelsaRen.BusinessLayer.Managers
{
    /// <summary>
    /// Holds no fields, so each call depends only on its arguments and the service's current data.
    /// </summary>
    public class AlertActionManager : IAlertActionManager
    {
        #region Public methods

        /// <summary>
        /// Method that returns all email profiles for dropdown on alert action view
        /// </summary>
        public System.Collections.Generic.IEnumerable<BaseDropdownModel> GetAllEmailProfilesForDropdown()
        {
            try
            {
                // Select is deferred, so the mapping runs when the caller enumerates the result,
                // after this try block has returned. Only a failure of the GetAllEmailProfiles
                // call itself reaches the catch below. Ids are converted to strings to suit the
                // dropdown model.
                return Communication.Invoke.GetAllEmailProfiles().Select(x => new BaseDropdownModel()
                {
                    Id = x.Id.ToString(),
                    Name = x.Name
                });
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting all email profiles for dropdown: {0}", ex.Message);
                // An empty list instead of null lets the dropdown render with no entries when the
                // service call fails.
                return new System.Collections.Generic.List<BaseDropdownModel>();
            }
        }


        /// <summary>
        /// Method that returns all SNMP providers for dropdown on alert action view
        /// </summary>
        public System.Collections.Generic.IEnumerable<BaseDropdownModel> GetAllSnmpSettingsForDropdown()
        {
            try
            {
                // Same deferred mapping as the email profile dropdown: only a failure of
                // GetAllSnmpSettings itself is caught here.
                return Communication.Invoke.GetAllSnmpSettings().Select(x => new BaseDropdownModel()
                {
                    Id = x.Id.ToString(),
                    Name = x.Name
                });
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting all snmp settings for dropdown: {0}", ex.Message);
                return new System.Collections.Generic.List<BaseDropdownModel>();
            }
        }


        /// <summary>
        /// Method that returns all alert actions for selected alert action profile
        /// </summary>
        /// <param name="profileId">Alert action profile Id</param>
        public AlertActionProfileViewModel GetAllAlertActionsForProfile(Guid profileId)
        {
            try
            {
                var alertActions = Communication.Invoke.GetAllAlertActionsForProfile(profileId);
                // The profile is found by scanning every profile. When no id matches,
                // FirstOrDefault yields null, reading profile.Id below throws, and the catch makes
                // the method return null.
                var profile = Communication.Invoke.GetAllActionProfiles().FirstOrDefault(x => x.Id == profileId);

                var viewModel = new AlertActionProfileViewModel
                {
                    Id = profile.Id,
                    Name = profile.Name
                };

                // ToList forces the mapping inside the try block, so mapping errors are caught
                // here. The SNMP and email ids are copied only when the action type matches, so an
                // id stored on an action of another type is not shown in the grid.
                var list = alertActions.Select(x => new AlertActionModel()
                {
                    Id = x.Id,
                    CommandText = x.ActionText,
                    OrderNumber = x.OrderNumber,
                    isEnabled = x.Enabled,
                    ProfileId = x.ProfileId,
                    SnmpProvider = x.ActionType == SelsaRen.Monitor.Shared.CRD.Types.AlertActionType.SendSNMPTrap ? x.SnmpSettingsId : null,
                    EmailProfile = x.ActionType == SelsaRen.Monitor.Shared.CRD.Types.AlertActionType.SendEmail ? x.EmailProfileId : null,
                    EmailFrequencyType = (int)x.EmailFrequencyType,
                    EmailHighAlerts = x.EmailHighAlerts,
                    EmailLowAlerts = x.EmailLowAlerts,
                    EmailMediumAlerts = x.EmailMediumAlerts,
                    NumberOfMinutes = x.NumberOfMinutes,
                    AlertActionType = (int)x.ActionType
                }).ToList();

                Communication.Invoke.GetAllSnmpSettings();
                Communication.Invoke.GetAllEmailProfiles();

                viewModel.AlertActionGridList = list;
                return viewModel;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting all alert action profiles: {0}", ex.Message);
                // Callers receive null on any failure, including an unknown profileId, and must
                // check for it.
                return null;
            }
        }


        /// <summary>
        /// Method that adds a new alert action profile and it's alert actions
        /// </summary>
        public HubActionResult AddAlertActionProfile(AlertActionProfileViewModel query)
        {
            try
            {
                // The profile id is generated here so that AddAlertActions can stamp it on every
                // new action before anything is sent.
                var alertActionProfile = new MonitorAlertActionProfile
                {
                    Id = Guid.NewGuid(),
                    Name = query.Name
                };

                // AddAlertActions returns null on its own failure, for example when the grid list
                // is null, and that null is passed on as the add list.
                var alertActions = AddAlertActions(query.AlertActionGridList, alertActionProfile.Id);
                
                // A new profile has nothing to update or delete, so both of those lists are null.
                return Communication.Invoke.AddOrUpdateAlertActionProfile(alertActionProfile, alertActions, null, null).IfStatusOkAddSuccess();
            }
            catch (Exception ex)
            {
                Logger.Error("Error while adding alert action profile: {0}", ex.Message);
                // The exception message becomes the error result shown to the caller.
                return ex.Message.ErrorAction();
            }
        }


        /// <summary>
        /// Method that edits an existing alert action profile and it's alert actions
        /// </summary>
        public HubActionResult EditAlertActionProfile(AlertActionProfileViewModel query)
        {
            try
            {
                // If the profile no longer exists, this is null and the assignment below throws,
                // so the method returns an error result carrying that exception's message.
                var alertActionProfile = Communication.Invoke.GetAllActionProfiles().FirstOrDefault(x => x.Id == query.Id);
                alertActionProfile.Name = query.Name;

                // New actions take the profile id from the query, while edited actions keep the
                // ProfileId held in each of their own models.
                var addActions = AddAlertActions(query.AddActionList, query.Id);
                var editActions = EditAlertActions(query.UpdateActionList);

                // One service call carries the rename, the added, updated and deleted actions; the
                // delete list is forwarded unchanged.
                return Communication.Invoke.AddOrUpdateAlertActionProfile(alertActionProfile, addActions, editActions, query.DeleteActionList).IfStatusOkAddSuccess();
            }
            catch (Exception ex)
            {
                Logger.Error("Error while updating alert action profile: {0}", ex.Message);
                return ex.Message.ErrorAction();
            }
        }


        /// <summary>
        /// Method that deletes an alert action profile and it's alert actions
        /// </summary>
        public HubActionResult DeleteAlertActionProfile(Guid profileId)
        {
            try
            {
                return Communication.Invoke.DeleteAlertActionProfile(profileId).IfStatusOkAddSuccess();
            }
            catch (Exception ex)
            {
                Logger.Error("Error while deleting alert action profile: {0}", ex.Message);
                return ex.Message.ErrorAction();
            }
        }


        /// <summary>
        /// Method that maps AlertActionModel to MonitorAlertAction to create new alert actions
        /// </summary>
        public System.Collections.Generic.IEnumerable<MonitorAlertAction> AddAlertActions(System.Collections.Generic.List<AlertActionModel> query, Guid profileId)
        {
            try
            {
                // Each action gets a fresh Guid, and profileId replaces any profile id on the
                // model. Example: a model with AlertActionType SendEmail and CommandText set
                // yields ActionText null, SnmpSettingsId null and EmailProfileId taken from
                // EmailProfile. The int-to-enum casts are not range-checked, so a number that
                // names no member is passed through as it is.
                var alertActions = query.Select(x => new MonitorAlertAction
                {
                    Id = Guid.NewGuid(),
                    ActionText = x.AlertActionType == (int)SelsaRen.Monitor.Shared.CRD.Types.AlertActionType.ExecuteSql || x.AlertActionType == (int)SelsaRen.Monitor.Shared.CRD.Types.AlertActionType.ExecuteCommmand ? x.CommandText : null,
                    OrderNumber = x.OrderNumber,
                    ActionType = (SelsaRen.Monitor.Shared.CRD.Types.AlertActionType)x.AlertActionType,
                    Enabled = x.isEnabled,
                    ProfileId = profileId,
                    SnmpSettingsId = x.AlertActionType == (int)SelsaRen.Monitor.Shared.CRD.Types.AlertActionType.SendSNMPTrap ? x.SnmpProvider : null,
                    EmailProfileId = x.AlertActionType == (int)SelsaRen.Monitor.Shared.CRD.Types.AlertActionType.SendEmail ? x.EmailProfile : null,
                    EmailFrequencyType = (SelsaRen.Monitor.Shared.CRD.Types.EmailFrequencyType)x.EmailFrequencyType,
                    EmailHighAlerts = x.EmailHighAlerts,
                    EmailLowAlerts = x.EmailLowAlerts,
                    EmailMediumAlerts = x.EmailMediumAlerts,
                    NumberOfMinutes = x.NumberOfMinutes
                }).ToList();

                return alertActions;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while adding alert actions: {0}", ex.Message);
                // Null is returned on failure, such as a null query list, and callers forward it
                // unchanged.
                return null;
            }
        }


        /// <summary>
        /// Method that maps AlertActionModel to MonitorAlertAction to update existing alert actions
        /// </summary>
        public System.Collections.Generic.IEnumerable<MonitorAlertAction> EditAlertActions(System.Collections.Generic.List<AlertActionModel> query)
        {
            try
            {
                // Unlike AddAlertActions, the existing Id and ProfileId are taken from each model,
                // so the service can match the records it already stores.
                var alertActions = query.Select(x => new MonitorAlertAction
                {
                    Id = x.Id,
                    ActionText = x.AlertActionType == (int)SelsaRen.Monitor.Shared.CRD.Types.AlertActionType.ExecuteSql || x.AlertActionType == (int)SelsaRen.Monitor.Shared.CRD.Types.AlertActionType.ExecuteCommmand ? x.CommandText : null,
                    OrderNumber = x.OrderNumber,
                    ActionType = (SelsaRen.Monitor.Shared.CRD.Types.AlertActionType)x.AlertActionType,
                    Enabled = x.isEnabled,
                    ProfileId = x.ProfileId,
                    SnmpSettingsId = x.AlertActionType == (int)SelsaRen.Monitor.Shared.CRD.Types.AlertActionType.SendSNMPTrap ? x.SnmpProvider : null,
                    EmailProfileId = x.AlertActionType == (int)SelsaRen.Monitor.Shared.CRD.Types.AlertActionType.SendEmail ? x.EmailProfile : null,
                    EmailFrequencyType = (SelsaRen.Monitor.Shared.CRD.Types.EmailFrequencyType)x.EmailFrequencyType,
                    EmailHighAlerts = x.EmailHighAlerts,
                    EmailLowAlerts = x.EmailLowAlerts,
                    EmailMediumAlerts = x.EmailMediumAlerts,
                    NumberOfMinutes = x.NumberOfMinutes
                }).ToList();

                return alertActions;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while updating alert actions: {0}", ex.Message);
                return null;
            }
        }


        /// <summary>
        /// Method used to test an alert action
        /// </summary>
        public HubActionResult TestAlertAction(TestAlertActionModel alertActionData)
        {
            try
            {
                // Only the type and text are set; every other field keeps its default. ActionText
                // is copied whatever the type, unlike the add and edit mappings, which drop it for
                // types other than SQL or command.
                var alertAction = new MonitorAlertAction
                {
                    ActionType = (SelsaRen.Monitor.Shared.CRD.Types.AlertActionType)alertActionData.ActionType,
                    ActionText = alertActionData.ActionText
                };

                // The service result is returned directly, without the IfStatusOkAddSuccess step
                // used by the save and delete methods.
                return Communication.Invoke.TestAlertAction(alertAction, alertActionData.TestParamValues, alertActionData.TestServerId);
            }
            catch (Exception ex)
            {
                Logger.Error("Error while testing alert action: {0}", ex.Message);
                return ex.Message.ErrorAction();
            }
        }
        #endregion
    }
}
