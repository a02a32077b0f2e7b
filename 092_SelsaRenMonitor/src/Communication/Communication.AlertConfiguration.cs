/*
 * Server-side hub operations for alerting: testing a custom metric query against a monitored
 * server, testing SMTP settings, and saving or deleting alert action profiles and measurement
 * configs. Each public method catches its own exceptions and reports the outcome as a
 * HubActionResult rather than throwing. Writes go through the shared MonitorCache.Cache
 * collections, and RefreshCache is called only after those writes succeed. Hierarchical config
 * updates go through a chain of helpers. UpdateConfigs diffs each incoming config against its
 * cached copy with GetChangedValues, applies the diff with UpdateConfigValues, and
 * UpdateChildConfigs pushes the same diff down to configs of the same measurement on descendant
 * servers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Transactions;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;

namespace SelsaRen.Monitor.Communication
{
    /// <summary>
    /// SelsaRen Monitor Server communication contract for SignalR.
    /// </summary>
    public partial class Communication
    {
        #region Custom Metrics API

        /// <summary>
        /// Test a custom metrics query and return the result.
        /// The only varable which can be used is DYNAMIC_SEARCH_PATH which will be replaced with the fallback path.
        /// </summary>
        /// <param name="query">The T-SQL query to execute.</param>
        /// <param name="paramValues">The optional list of parameters for the query.</param>
        /// <param name="result">They query result as double value.</param>
        /// <param name="sourceId">The source where to execute the query.</param>
        /// <returns><see cref="HubActionResult"/> with corresponding error message in case of error.</returns>
        public HubActionResult TestQuery(string query, string[] paramValues, out double? result, Guid? sourceId = null)
        {
            // The out value must be assigned on every path, so it starts as null and is set only
            // when a numeric value is parsed successfully.
            result = null;
            try
            {
                // The source is needed to find the server to connect to, so a missing ID returns
                // an error before any lookup or connection.
                if (sourceId == null)
                {
                    return new HubActionResult(HubActionResultCode.Error, "Source ID cannot be null");
                }
                var server = CacheExtensions.GetById(MonitorCache.Cache.Servers, sourceId.Value);
                // When no parameters are given, an array with one slot per action tag is created,
                // so that the next line has a last slot to fill.
                if (paramValues == null)
                {
                    paramValues = new string[AlertActionTags.ActionTags.Length];
                }
                // The last slot is always overwritten with the service's default path, even if the
                // caller supplied a value there. A non-null empty array has no last slot, so the
                // resulting exception is caught below and returned as an error.
                paramValues[paramValues.Length - 1] = ServiceOptions.Instance.DefaultPath;
                // Substitutes the tag placeholders in the query text with the matching entries of
                // paramValues before it is sent to the server.
                query = m_schedular.ReplaceCommand(query, AlertActionTags.ActionTags, paramValues); ;
                IEnumerable<object> param = null;
                // The connection is disposed when the block ends, including on the early return
                // for a failed connection.
                using (ServerConnection cn = SharedHelpers.OpenNewServerConnection(server))
                {
                    if (cn == null)
                    {
                        return new HubActionResult(HubActionResultCode.Error, $"Connection to the server {SharedHelpers.GetServerFullName(server)} could not be established.\nThe server does not exist or is not accessible or entered username or password is not correct");
                    }
                    // The query runs inside a transaction that is always rolled back, so any data
                    // changes it makes on the monitored server are discarded and only the returned
                    // rows are kept.
                    using (var transactionScope = cn.BeginTransaction())
                    {
                        param = cn.Query<object>(query, null, transactionScope);
                        transactionScope.Rollback();
                    }
                }
                if (param == null)
                {
                    Logger.Info("Query \"{0}\" returned a null recordset on server {1}.", query, SharedHelpers.GetServerFullName(server));
                    return new HubActionResult(HubActionResultCode.Error, $"The query returned a null recordset");
                }
                // Materialising the rows once lets the count check and the first-row read below
                // work on the same data without enumerating the query result twice.
                var recordSetList = param.ToList();
                if (recordSetList.Count == 0)
                {
                    Logger.Error("Query {0} returned no rows on server {1}.", query, SharedHelpers.GetServerFullName(server));
                    return new HubActionResult(HubActionResultCode.Error, $"The query did not return any rows");
                }
                // Each row is expected to be readable as a column-name-to-value dictionary. Only
                // the first row is used, and any further rows are ignored.
                var dict = recordSetList.FirstOrDefault() as IDictionary<string, object>;
                if (dict == null)
                {
                    Logger.Info("Query \"{0}\" returned a result of an uncompatible type {1} on server {2}.", query, param.GetType().Name, SharedHelpers.GetServerFullName(server));
                    return new HubActionResult(HubActionResultCode.Error, $"The query must return a single numeric value");
                }
                // Exactly one column is accepted. For example, SELECT COUNT(*) passes, while
                // SELECT a, b fails here even if both columns are numeric.
                if (dict.Keys.Count != 1)
                {
                    Logger.Error("Query {0} executed on server {1} did not return a single numeric value.", query, SharedHelpers.GetServerFullName(server));
                    return new HubActionResult(HubActionResultCode.Error, $"The query must return a single numeric value");
                }
                if (dict.Values.First() == null)
                {
                    Logger.Error("Query {0} executed on server {1} returned a null result.", query, SharedHelpers.GetServerFullName(server));
                    return new HubActionResult(HubActionResultCode.Error, $"The query has returned a null result. Note that single numeric value must be returned");
                }
                var queryResult = dict.Values.First();
                double r;
                // The value is converted through its string form, so any type whose text parses as
                // a double is accepted. For example, an int 42 becomes "42" and then 42.0, and a
                // decimal 3.5 becomes 3.5. Text such as "abc" is rejected.
                if (!double.TryParse(queryResult.ToString(), out r))
                {
                    Logger.Error("Query \"{0}\" returned a result of an uncompatible type on server {1}.", query, SharedHelpers.GetServerFullName(server));
                    return new HubActionResult(HubActionResultCode.Error, $"The query has returned value: {queryResult.ToString()}. \nNote that single numeric value must be returned");
                }
                result = r;
                return new HubActionResult(HubActionResultCode.Ok, null);
            }
            catch (Exception ex)
            {
                // Any failure is logged and turned into an error result, so the caller always gets
                // a HubActionResult and never an exception.
                Logger.Exception(ex);
                return new HubActionResult(HubActionResultCode.Error, $"An error occurred while testing custom metric query: {ex.Message}");
            }
        }

        #endregion

        #region Alert settings API

        /// <summary>
        /// Test settings for sending emails from the SelsaRen Monitor Server.
        /// </summary>
        /// <param name="smtpSettings">SMTP settings exchange object.</param>
        /// <param name="toAddress">Destination email address.</param>
        /// <param name="ccAddress">Email address to be included in the carbon copy(CC).</param>
        /// <returns><see cref="HubActionResult"/> with corresponding error message in case of error.</returns>
        public HubActionResult TestSmtpSettings(MonitorSmtpSettings smtpSettings, string toAddress, string ccAddress)
        {
            // This initial value is replaced on both the success path and the exception path
            // before it is returned.
            var result = new HubActionResult(HubActionResultCode.Error, "Not implemented)");
            try
            {
                // A new sender is built from the settings under test, so the test does not depend
                // on any stored SMTP configuration.
                EmailSender _emailSender = new EmailSender(smtpSettings);
                _emailSender.SendTestMessage(toAddress, ccAddress);
                result = new HubActionResult(HubActionResultCode.Ok);
            }
            catch (Exception ex)
            {
                string learnMore = "Learn more at";
                string exMessage = ex.Message;

                // Strips a trailing "Learn more at" from the exception text. For example,
                // "Authentication failed. Learn more at" becomes "Authentication failed. ", and
                // messages without that ending are left unchanged.
                if (exMessage.EndsWith(learnMore))
                {
                    exMessage = exMessage.Substring(0, exMessage.LastIndexOf(learnMore));
                }

                result = new HubActionResult(HubActionResultCode.Error, $"An error occurred while testing the SMTP settings: {exMessage}");
            }
            return result;
        }

        #endregion

        #region Alert configuration API

        /// <summary>
        /// Adds or saves <see cref="MonitorAlertActionProfile"/> details to the configuration or a database.
        /// </summary>
        /// <param name="profile">The alert action profile details.</param>
        /// <param name="addedActions">The added alert actions.</param>
        /// <param name="updatedActions">Updated alert actions.</param>
        /// <param name="removedActions">The removed alert actions.</param>
        /// <returns><see cref="HubActionResult"/> object with a <see cref="HubActionResultCode"/> and a text.</returns>
        public HubActionResult AddOrUpdateAlertActionProfile(MonitorAlertActionProfile profile, IEnumerable<MonitorAlertAction> addedActions, IEnumerable<MonitorAlertAction> updatedActions = null, IEnumerable<Guid> removedActions = null)
        {
            try
            {
                // The profile write and the action changes share one ambient transaction. If
                // either throws, Complete is skipped and disposing the scope rolls back the work
                // enlisted in it.
                using (var scope = new TransactionScope())
                {
                    MonitorCache.Cache.AlertActionProfiles.AddOrUpdate(profile);
                    UpdateActions(addedActions, updatedActions, removedActions);
                    scope.Complete();
                }

                // The cache is refreshed only after the transaction has completed, so a failed
                // save never triggers a refresh. The flags are OR-ed together so that one call
                // marks profiles, actions and emails as dirty.
                RefreshCache(Dirty.AlertActionsProfiles | Dirty.AlertActions | Dirty.Emails);

                return new HubActionResult(HubActionResultCode.Ok);
            }
            catch (Exception ex)
            {
                Logger.Error("Problem adding/updating profile : {0}", ex.Message);
                Logger.Exception(ex);

                // Exception details go only to the log, and the caller receives a generic
                // InvalidAction message.
                return new HubActionResult(HubActionResultCode.InvalidAction, string.Format("There was an unexpected error when trying to {0}. Please consult application log for details.", $"save action profile"));
            }
        }


        /// <summary>
        /// Deletes <see cref="MonitorAlertActionProfile"/> and depending <see cref="MonitorAlertAction"/>s, updating the affected <see cref="MonitorMeasurementConfig"/>s.
        /// </summary>
        /// <param name="profileId">The alert action profile id.</param>
        /// <returns><see cref="HubActionResult"/> object with a <see cref="HubActionResultCode"/> and a text.</returns>
        public HubActionResult DeleteAlertActionProfile(Guid profileId)
        {
            try
            {
                // An unknown ID returns an error before any transaction is opened or anything is
                // changed.
                var actionProfile = CacheExtensions.GetById(MonitorCache.Cache.AlertActionProfiles, profileId);
                if (actionProfile == null)
                {
                    return new HubActionResult(HubActionResultCode.Error, $"No alert action with id {profileId} is found");
                }

                using (var scope = new TransactionScope())
                {
                    // Only configs with alerting enabled that point at this profile are detached.
                    // Configs with AlertEnabled false keep their profile ID.
                    var activeAlertsConfigsWithTheProfile = MonitorCache.Cache.Configs.Where(i => i.Value.AlertEnabled == true && i.Value.AlertActionProfileId == profileId).ToList().Select(i => i.Value).ToList();
                    // Configs are detached from the profile before its actions and the profile
                    // itself are deleted, all within the same transaction scope.
                    activeAlertsConfigsWithTheProfile.ForEach(c => c.AlertActionProfileId = null);
                    MonitorCache.Cache.Configs.Update(activeAlertsConfigsWithTheProfile);

                    //Delete Actions from the memory
                    foreach (var alertAction in MonitorCache.Cache.AlertActions.Where(i => i.Value.ProfileId == profileId).ToList())
                    {
                        MonitorCache.Cache.AlertActions.Delete(alertAction.Value);
                    }
                    MonitorCache.Cache.AlertActionProfiles.Delete(actionProfile);

                    scope.Complete();
                }

                RefreshCache(Dirty.AlertActionsProfiles | Dirty.AlertActions | Dirty.Emails);

                return new HubActionResult(HubActionResultCode.Ok);
            }
            catch (Exception ex)
            {
                Logger.Error("Problem deleting alert action profile: {0}", ex.Message);
                Logger.Exception(ex);

                return new HubActionResult(HubActionResultCode.InvalidAction, string.Format("There was an unexpected error when trying to {0}. Please consult application log for details.", $"delete action profile"));
            }
        }

        /// <summary>
        /// The added, updated and deleted sets are each optional, and a null set is skipped. Errors
        /// are logged and rethrown so that the caller's transaction scope is not completed.
        /// </summary>
        private void UpdateActions(IEnumerable<MonitorAlertAction> addedActions, IEnumerable<MonitorAlertAction> updatedActions, IEnumerable<Guid> deletedActions)
        {
            try
            {
                if (addedActions != null)
                {
                    foreach (var action in addedActions)
                    {
                        // A new email action gets its schedule timestamp set to the current time
                        // on insert, so its next email is timed from the moment it was created.
                        if (action.ActionType == AlertActionType.SendEmail)
                        {
                            action.LastEmailScheduledTime = DateTimeOffset.Now;
                        }
                        MonitorCache.Cache.AlertActions.InsertInto(action);
                    }
                }

                if (updatedActions != null)
                {
                    foreach (var action in updatedActions)
                    {
                        // For email actions, the stored schedule timestamp is copied onto the
                        // incoming object, so an update cannot reset the email schedule with
                        // whatever value the client sent.
                        if(action.ActionType == AlertActionType.SendEmail)
                        {
                            var existingAction = MonitorCache.Cache.AlertActions.GetById(action.Id);
                            action.LastEmailScheduledTime = existingAction.LastEmailScheduledTime;
                        }
                        MonitorCache.Cache.AlertActions.Update(action);
                    }
                }

                if (deletedActions != null)
                {
                    foreach (var actionId in deletedActions)
                    {
                        // Deletion is by ID only, so the caller needs to send only the identifiers
                        // of removed actions.
                        MonitorCache.Cache.AlertActions.Delete(actionId);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Problem adding, updating or deleting alert actions: {0}", ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Updates <see cref="MonitorMeasurementConfig"/> in the configuration.
        /// Resets alert and counter states.
        /// </summary>
        /// <param name="config"><see cref="MonitorMeasurementConfig"/> which has has changed.</param>
        /// <returns><see cref="HubActionResult"/> object with a <see cref="HubActionResultCode"/> and a text.</returns>
        public HubActionResult UpdateConfiguration(MonitorMeasurementConfig config)
        {
            // Wraps the single config in a list and delegates to the list overload, so both
            // overloads behave identically.
            return UpdateConfiguration(new List<MonitorMeasurementConfig> { config });
        }

        /// <summary>
        /// Updates <see cref="MonitorMeasurementConfig"/> in the configuration.
        /// Resets alert and counter states.
        /// </summary>
        /// <param name="configs">The <see cref="MonitorMeasurementConfig"/>s which have changed.</param>
        /// <returns><see cref="HubActionResult"/> object with a <see cref="HubActionResultCode"/> and a text.</returns>
        public HubActionResult UpdateConfiguration(List<MonitorMeasurementConfig> configs)
        {
            try
            {
                // The configs are stored exactly as given, with no diffing and no propagation to
                // child sources.
                MonitorCache.Cache.Configs.Update(configs);

                RefreshCache(Dirty.AlertActionsProfiles | Dirty.AlertActions | Dirty.Emails);
                Logger.Info("Alert measurement configs have been changed. Resetting the alert states and counters.");
                return new HubActionResult(HubActionResultCode.Ok);
            }
            catch (Exception ex)
            {
                Logger.Error("Problem updating configuration: {0}", ex.Message);
                return new HubActionResult(HubActionResultCode.InvalidAction, ex.Message);
            }
        }

        /// <summary>
        /// When hierarchical is false, the configs are saved as sent. When it is true, each
        /// config's changed fields are merged into its cached copy and also pushed to configs of
        /// the same measurement on descendant servers that the user is permitted to see.
        /// </summary>
        public HubActionResult UpdateMonitorMeasurementConfigs(IEnumerable<MonitorMeasurementConfig> configs, Guid userId, bool hierarchical = false)
        {
            try
            {
                List<MonitorMeasurementConfig> configsToUpdate = configs.ToList();
                if (hierarchical)
                {
                    configsToUpdate = new List<MonitorMeasurementConfig>();
                    // Configs are grouped by measurement so that propagation in UpdateChildConfigs
                    // only considers configs of one measurement at a time.
                    foreach (var configsPerMeasurement in configs.GroupBy(i => i.MeasurementId))
                    {
                        configsToUpdate.AddRange(UpdateConfigs(configsPerMeasurement.ToList(), userId));
                    }
                }

                // In hierarchical mode this list holds the modified cached instances, not the
                // incoming objects.
                MonitorCache.Cache.Configs.Update(configsToUpdate);

                RefreshCache(Dirty.AlertActionsProfiles | Dirty.AlertActions | Dirty.Emails);
                Logger.Info("Alert measurement configs have been changed. Resetting the alert states and counters.");
                return new HubActionResult(HubActionResultCode.Ok);
            }
            catch (Exception ex)
            {
                Logger.Error("Problem updating configuration: {0}", ex.Message);
                return new HubActionResult(HubActionResultCode.InvalidAction, ex.Message);
            }
        }

        /// <summary>
        /// Returns the cached config objects after the incoming changes have been applied to them.
        /// Fields that did not differ keep their stored values, and child configs updated by
        /// propagation are appended to the same list.
        /// </summary>
        private IEnumerable<MonitorMeasurementConfig> UpdateConfigs(IEnumerable<MonitorMeasurementConfig> configs, Guid userId)
        {
            List<MonitorMeasurementConfig> allChildConfigs = new List<MonitorMeasurementConfig>();
            foreach (MonitorMeasurementConfig config in configs)
            {
                // The cached instance is modified in place by the next two calls, and that same
                // instance is what gets saved.
                var oldChildConfig = MonitorCache.Cache.Configs.GetById(config.Id);

                var configChangedValues = GetChangedValues(config, oldChildConfig);
                UpdateConfigValues(configChangedValues, oldChildConfig);
                allChildConfigs.Add(oldChildConfig);

                // The full incoming set is passed along so that propagation skips any child config
                // that was also edited directly, letting the explicit edit win.
                UpdateChildConfigs(config, configs, configChangedValues, allChildConfigs, userId);
            }

            return allChildConfigs;
        }


        private void UpdateChildConfigs(MonitorMeasurementConfig config, IEnumerable<MonitorMeasurementConfig> updatedConfigsInUi, List<Tuple<string, object>> configChangedValues, List<MonitorMeasurementConfig> allUpdatedConfigs, Guid userId)
        {
            List<MonitorMeasurementConfig> childConfigsList = new List<MonitorMeasurementConfig>();

            // Propagation happens only when the config's Config flag is set. Otherwise no child is
            // touched.
            if (config.Config == false)
            {
                return;
            }

            // A null or empty permission list is treated as unrestricted access, and a non-empty
            // list limits which child groups and servers are included.
            var userPermissions = Invoke.GetUserById(userId).Permissions<List<Guid>>();

            List<Guid> sourceIds = new List<Guid>();

            // Propagation starts only when the config's source is a group. A server source finds
            // no group here, so sourceIds stays empty and no child configs match. If more than one
            // group has this ID, SingleOrDefault throws.
            var group = MonitorCache.Cache.Groups.Values.SingleOrDefault(i => i.Id == config.SourceId);
            
            if (group != null)
            {
                foreach (var child in GetAllChildGroupsAndServers(group, sourceIds))
                {
                    if (userPermissions.IsNullOrEmpty() || userPermissions.Contains(child.Id))
                    {
                        sourceIds.AddRange(GetAllServerSourceIds(child));
                    }
                }
            }

            // Selects the configs of the same measurement whose source is among the collected
            // server IDs. For example, a group with permitted servers S1 and S2 selects the
            // configs for that measurement on S1 and S2 only.
            childConfigsList = MonitorCache.Cache.Configs.Values.Where(i => i.MeasurementId == config.MeasurementId && sourceIds.Contains(i.SourceId)).ToList();

            if (!childConfigsList.Any())
            {
                return;
            }

            foreach (var oldConfig in childConfigsList)
            {
                // Child configs that were sent in the same request are skipped here, because they
                // are updated from their own values in UpdateConfigs.
                if (updatedConfigsInUi.Any(i => i.Id == oldConfig.Id) == false)
                {
                    // Only the parent's changed fields are applied, so any other values that
                    // differ on the child are kept.
                    UpdateConfigValues(configChangedValues, oldConfig);

                    allUpdatedConfigs.Add(oldConfig);
                }
            }
        }

        /// <summary>
        /// Field names are matched as strings, so they must stay identical to the names produced in
        /// GetChangedValues. An unknown name is silently ignored.
        /// </summary>
        private void UpdateConfigValues(List<Tuple<string, object>> parentChangedValues, MonitorMeasurementConfig config)
        {

            // The list is declared with object and iterated as dynamic, which is the same runtime
            // type. The dynamic items let the threshold and profile assignments below bind at run
            // time, and a type that does not fit the target property throws at that point.
            foreach (Tuple<string, dynamic> value in parentChangedValues)
            {
                if (value.Item1 == "Enabled")
                {
                    config.Enabled = Convert.ToBoolean(value.Item2);
                }
                if (value.Item1 == "AlertEnabled")
                {
                    config.AlertEnabled = Convert.ToBoolean(value.Item2);
                }
                if (value.Item1 == "AlertUsingBaselines")
                {
                    config.AlertUsingBaselines = Convert.ToBoolean(value.Item2);
                }
                if (value.Item1 == "AlertThresholdValueLow")
                {
                    config.AlertThresholdValueLow = value.Item2;
                }
                if (value.Item1 == "AlertThresholdValueMedium")
                {
                    config.AlertThresholdValueMedium = value.Item2;
                }
                if (value.Item1 == "AlertThresholdValueHigh")
                {
                    config.AlertThresholdValueHigh = value.Item2;
                }
                if (value.Item1 == "Period")
                {
                    // Convert handles a boxed value of another numeric type. For example, a boxed
                    // int 300 becomes the long 300.
                    config.Period = Convert.ToInt64(value.Item2);
                }
                if (value.Item1 == "AlertThresholdCounter")
                {
                    config.AlertThresholdCounter = Convert.ToInt32(value.Item2);
                }
                if (value.Item1 == "AlertActionProfileId")
                {
                    config.AlertActionProfileId = value.Item2;
                }
            }
        }

        /// <summary>
        /// Returns one name and value pair for each of the nine tracked fields where the incoming
        /// config differs from the cached one, and the pair carries the incoming value. For
        /// example, an old Period of 60 and a new Period of 300 yield ("Period", 300), and an
        /// unchanged config yields an empty list, so nothing is propagated.
        /// </summary>
        private List<Tuple<string, object>> GetChangedValues(MonitorMeasurementConfig config, MonitorMeasurementConfig oldChildConfig)
        {
            List<Tuple<string, dynamic>> childChangedValues = new List<Tuple<string, dynamic>>();

            if (oldChildConfig.Enabled != config.Enabled)
            {
                childChangedValues.Add(new Tuple<string, dynamic>("Enabled", config.Enabled));
            }
            if (oldChildConfig.AlertEnabled != config.AlertEnabled)
            {
                childChangedValues.Add(new Tuple<string, dynamic>("AlertEnabled", config.AlertEnabled));
            }
            if (oldChildConfig.AlertUsingBaselines != config.AlertUsingBaselines)
            {
                childChangedValues.Add(new Tuple<string, dynamic>("AlertUsingBaselines", config.AlertUsingBaselines));
            }
            if (oldChildConfig.AlertThresholdValueLow != config.AlertThresholdValueLow)
            {
                childChangedValues.Add(new Tuple<string, dynamic>("AlertThresholdValueLow", config.AlertThresholdValueLow));
            }
            if (oldChildConfig.AlertThresholdValueMedium != config.AlertThresholdValueMedium)
            {
                childChangedValues.Add(new Tuple<string, dynamic>("AlertThresholdValueMedium", config.AlertThresholdValueMedium));
            }
            if (oldChildConfig.AlertThresholdValueHigh != config.AlertThresholdValueHigh)
            {
                childChangedValues.Add(new Tuple<string, dynamic>("AlertThresholdValueHigh", config.AlertThresholdValueHigh));
            }
            if (oldChildConfig.Period != config.Period)
            {
                childChangedValues.Add(new Tuple<string, dynamic>("Period", config.Period));
            }
            if (oldChildConfig.AlertThresholdCounter != config.AlertThresholdCounter)
            {
                childChangedValues.Add(new Tuple<string, dynamic>("AlertThresholdCounter", config.AlertThresholdCounter));
            }
            // Changing the profile ID to or from null counts as a change, so clearing the profile
            // on the parent also clears it on the children.
            if (oldChildConfig.AlertActionProfileId != config.AlertActionProfileId)
            {
                childChangedValues.Add(new Tuple<string, dynamic>("AlertActionProfileId", config.AlertActionProfileId));
            }

            return childChangedValues;
        }

        #endregion
    }
}
