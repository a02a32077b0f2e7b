/*
 * Manages server maintenance periods by converting between the web model ServerMaintenance and the
 * service model MonitorMaintenancePeriod, and sending them to the service through
 * Communication.Invoke. Reads map each stored period back, fill unset dates with defaults based on
 * the server clock, and attach a readable description. Create and update first validate, then
 * rebuild the description, map to the service model and send it. ModifyMaintenance loads a stored
 * period, changes only its DisabledUntil and saves it back. Every public method except
 * GetMaintenanceDescription catches exceptions, logs the message, and returns an empty list or an
 * error result instead of throwing.
 */
namespace SelsaRen.BusinessLayer.Managers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using SelsaRen.BusinessLayer.Extensions;
    using SelsaRen.BusinessLayer.Helpers;
    using SelsaRen.BusinessLayer.IManagers;
    using SelsaRen.Monitor.Communication;
    using SelsaRen.Monitor.Web.Model.PresentationModel.Server;
    using SelsaRen.Monitor.Shared;
    using SelsaRen.Monitor.Shared.CRD.Types;
    using SelsaRen.Monitor.Shared.Properties;
    using SelsaRen.Common.Logging;
    using DayOfWeek = SelsaRen.Monitor.Web.Model.PresentationModel.Server.DayOfWeek;

    /// <summary>
    /// Has no fields, so each call depends only on its arguments and on what Communication.Invoke
    /// returns.
    /// </summary>
    public class MaintenanceManager : IMaintenanceManager
    {
        /// <summary>
        /// Get all server maintenances
        /// </summary>
        /// <param name="serverId">Server id</param>
        /// <returns>List of server maintenances for given server</returns>
        public List<ServerMaintenance> GetServerMaintenances(Guid serverId)
        {
            try
            {
                // Each period is mapped one at a time. Each mapping asks the service for the
                // current server time twice and builds a description, so N periods cost 2N time
                // requests.
                return Communication.Invoke.GetAllMaintenancePeriodsForServer(serverId).Select(
                    maintenance => MapFromMonitorMaintenancePeriodToServerMaintenance(maintenance)).ToList();
            }
            catch (Exception exception)
            {
                // If any step fails, including the mapping of a single period, the caller gets an
                // empty list. This looks the same as a server that has no maintenances, so only
                // the log shows that something went wrong.
                Logger.Error("Error while getting server maintenance: {0}", exception.Message);
                return new List<ServerMaintenance>();
            }
        }

        /// <summary>
        /// Updates maintenance with new values
        /// </summary>
        /// <param name="serverMaintenance">Maintenance data to be updated</param>
        /// <returns>HubActionResult</returns>
        public HubActionResult UpdateMaintenance(ServerMaintenance serverMaintenance)
        {
            try
            {
                // Check is data correct
                HubActionResult validationData = this.ValidateMaintenancePeriodData(serverMaintenance);
                // A failed validation is returned unchanged, with code Error and the localized
                // message in Result, and nothing is sent to the service.
                if (validationData.ResultCode != HubActionResultCode.OK)
                {
                    return validationData;
                }

                if (serverMaintenance.ScheduleType == ScheduleType.MultipleTime && serverMaintenance.IsEndDateEnabled)
                {
                    if ((serverMaintenance.EndTime - serverMaintenance.StartTime).TotalMilliseconds < 0)
                    {
                        serverMaintenance.EndTime = serverMaintenance.EndTime.AddDays(1);
                    }
                }

                // The description is always rebuilt from the current field values, so any
                // description the caller sent is replaced before mapping.
                serverMaintenance.Description = this.GetMaintenanceDescription(serverMaintenance);
                // Mapping throws for a FrequencyType outside None, Daily, Weekly and Monthly. The
                // catch below turns that into an error result.
                MonitorMaintenancePeriod maintenance = this.mapFromServerMaintenanceToMaintenancePeriod(serverMaintenance);

                HubActionResult result = Communication.Invoke.UpdateMaintenancePeriod(maintenance);
                return result.IfStatusOkAddSuccess();
            }
            catch (Exception exception)
            {
                Logger.Error("Error while updating maintenance: {0}", exception.Message);
                return HubActionResultHelper.ErrorAction(exception.Message);
            }
        }

        /// <summary>
        /// Creates new maintenance
        /// </summary>
        /// <param name="serverMaintenance">Maintenance data for new maintenation</param>
        /// <returns>HubActionResult</returns>
        public HubActionResult CreateMaintenance(ServerMaintenance serverMaintenance)
        {
            try
            {
                // Check is data correct
                HubActionResult validationData = this.ValidateMaintenancePeriodData(serverMaintenance);
                if (validationData.ResultCode != HubActionResultCode.OK)
                {
                    return validationData;
                }

                if (serverMaintenance.ScheduleType == ScheduleType.MultipleTime && serverMaintenance.IsEndDateEnabled)
                {
                    if ((serverMaintenance.EndTime - serverMaintenance.StartTime).TotalMilliseconds < 0)
                    {
                        serverMaintenance.EndTime = serverMaintenance.EndTime.AddDays(1);
                    }
                }

                // A fresh id is assigned here, overwriting any id the caller supplied, before the
                // description and mapping use the object.
                serverMaintenance.Id = Guid.NewGuid();
                serverMaintenance.Description = this.GetMaintenanceDescription(serverMaintenance);
                MonitorMaintenancePeriod maintenance = this.mapFromServerMaintenanceToMaintenancePeriod(serverMaintenance);

                HubActionResult result = Communication.Invoke.AddMaintenancePeriod(maintenance);
                return result.IfStatusOkAddSuccess();
            }
            catch (Exception exception)
            {
                Logger.Error("Error while creating maintenance: {0}", exception.Message);
                return HubActionResultHelper.ErrorAction(exception.Message);
            }
        }

        /// <summary>
        /// Validates data that should be saved
        /// </summary>
        /// <param name="maintenanceData">Information about maintenance themselvs</param>
        /// <returns>HubActionResult</returns>
        private HubActionResult ValidateMaintenancePeriodData(ServerMaintenance maintenanceData)
        {
            // Starts as OK with an empty message. The checks run in order (name, weekday, dates)
            // and the first one that fails decides the result.
            HubActionResult validation = new HubActionResult(HubActionResultCode.OK, "");
            if (string.IsNullOrWhiteSpace(maintenanceData.MaintenancePeriodName))
            {
                validation.ResultCode = HubActionResultCode.Error;
                validation.Result = SelsaRen.Monitor.Shared.Properties.GuiStrings.NameIsRequired;
                return validation;
            }

            // A recurring weekly schedule with no day selected is rejected, because it could never
            // occur.
            if (maintenanceData.ScheduleType == ScheduleType.MultipleTime && maintenanceData.FrequencyType == FrequencyType.Weekly
                && maintenanceData.WeekDays == DaysOfWeek.None)
            {
                validation.ResultCode = HubActionResultCode.Error;
                validation.Result = SelsaRen.Monitor.Shared.Properties.GuiStrings.WeekDayNotSelectedError;
                return validation;
            }
            
            // && binds tighter than ||, so this reads as (OneTime and start after end) or
            // (MultipleTime with an end date and start after end). Equal start and end values
            // pass. A recurring schedule with no end date skips the time comparison.
            if (maintenanceData.ScheduleType == ScheduleType.OneTime && maintenanceData.StartDateTime > maintenanceData.EndDateTime
                || (maintenanceData.ScheduleType == ScheduleType.MultipleTime && maintenanceData.IsEndDateEnabled
                && maintenanceData.StartTime > maintenanceData.EndTime))
            {
                validation.ResultCode = HubActionResultCode.Error;
                validation.Result = SelsaRen.Monitor.Shared.Properties.GuiStrings.StartingAndEndingDateTimeError;
                return validation;
            }
            return validation;
        }

        /// <summary>
        /// Delete maintenance
        /// </summary>
        /// <param name="maintenanceId">Id of maintenance to be deleted</param>
        /// <returns>HubActionResult</returns>
        public HubActionResult DeleteMaintenance(Guid maintenanceId)
        {
            try
            {
                HubActionResult result = Communication.Invoke.DeleteMaintenancePeriod(maintenanceId);
                return result.IfStatusOkAddSuccess();
            }
            catch (Exception exception)
            {
                Logger.Error("Error while deleting maintenance: {0}", exception.Message);
                return HubActionResultHelper.ErrorAction(exception.Message);
            }
        }

        /// <summary>
        /// Creates description for provided maintenance
        /// </summary>
        /// <param name="serverMaintenance">Maintenance information</param>
        /// <returns>String description</returns>
        public string GetMaintenanceDescription(ServerMaintenance serverMaintenance)
        {
            // Declared outside the try so the catch can return it. A failure therefore yields an
            // empty string rather than an exception.
            string description = "";
            try
            {
                string maintenanceType = string.Empty;
                // If MaintenanceDisabling is neither value, maintenanceType stays empty and the
                // description begins with ". ".
                if (serverMaintenance.MaintenanceDisabling == MaintenanceDisabling.MonitoringDisabling)
                {
                    maintenanceType = GuiStrings.DisablesServerMonitoring;
                }
                else if (serverMaintenance.MaintenanceDisabling == MaintenanceDisabling.AlertingDisabling)
                {
                    maintenanceType = GuiStrings.DisablesServerAlerts;
                }

                string singleMultpleTimeDescription;
                if (serverMaintenance.ScheduleType == ScheduleType.OneTime)
                {
                    // A one-time maintenance is described from StartDateTime and EndDateTime,
                    // converted to local time. Each value is split into a short date ("d") and a
                    // long time ("T") in the current culture.
                    singleMultpleTimeDescription = string.Format(
                        SelsaRen.Monitor.Shared.Properties.GuiStrings.OccursOn0At1AndFinishesOn2At3,
                        string.Format("{0:d}", serverMaintenance.StartDateTime.ToLocalTime()),
                        string.Format("{0:T}", serverMaintenance.StartDateTime.ToLocalTime()),
                        string.Format("{0:d}", serverMaintenance.EndDateTime.ToLocalTime()),
                        string.Format("{0:T}", serverMaintenance.EndDateTime.ToLocalTime()));
                }
                else
                {
                    string frequency;
                    string frequencyTime;
                    GetFrequencyDescription(serverMaintenance, out frequency, out frequencyTime);
                    // With an end date enabled, StartTime and EndTime carry the range's first and
                    // last dates as well as the daily times, so their date parts become the
                    // "between … and …" text. Otherwise only the start date is given, through the
                    // StartingOn0 format.
                    string endDate = serverMaintenance.IsEndDateEnabled ? "between " + string.Format("{0:d}", serverMaintenance.StartTime.ToLocalTime()) + " and " + string.Format("{0:d}", serverMaintenance.EndTime.ToLocalTime()) :
                        String.Format(GuiStrings.StartingOn0, string.Format("{0:d}", serverMaintenance.StartTime.ToLocalTime()));
                    // The times come from the same StartTime and EndTime values, using only their
                    // time parts. Replace collapses each pair of spaces into one, tidying the gaps
                    // left when a piece such as an empty frequencyTime is inserted.
                    singleMultpleTimeDescription = String.Format(GuiStrings.OccursEvery01At2AndEndsAt3ScheduleWillBeUsed4,
                                            frequency, frequencyTime,
                                            string.Format("{0:T}", serverMaintenance.StartTime.ToLocalTime()),
                                            string.Format("{0:T}", serverMaintenance.EndTime.ToLocalTime()), endDate).Replace("  ", " ");
                }

                // The result is the disabling type, then ". ", then the schedule text.
                description = maintenanceType + ". " + singleMultpleTimeDescription;
                return description;
            }
            catch (Exception exception)
            {
                Logger.Error("Error while getting maintenance description: {0}", exception.Message);
                return description;
            }
        }

        /// <summary>
        /// Creates description for recurring frequency
        /// </summary>
        /// <param name="serverMaintenance">Maintenance information</param>
        /// <param name="frequency">Output frequency</param>
        /// <param name="frequencyTime">Output frequency time</param>
        private void GetFrequencyDescription(ServerMaintenance serverMaintenance, out string frequency, out string frequencyTime)
        {
            // Set first so every path assigns it. Only monthly absolute schedules, and weekly
            // schedules with days selected, replace it.
            frequencyTime = string.Empty;
            if (serverMaintenance.FrequencyType == FrequencyType.Daily)
            {
                // An interval of 1 gives the localized word for day in lower case. Any other
                // interval gives the number followed by "days", so an interval of 3 gives "3
                // days".
                if (serverMaintenance.FrequencyInterval == 1)
                {
                    frequency = SelsaRen.Monitor.Shared.Properties.GuiStrings.Day.ToLower();
                    return;
                }
                frequency = string.Format("{0} days", serverMaintenance.FrequencyInterval);
                return;
            }

            if (serverMaintenance.FrequencyType == FrequencyType.Monthly)
            {
                // A relative monthly schedule is described by week of month and weekday. For
                // example, interval 2 gives the lower-cased week description, the weekday
                // description, then " of every 2 months". frequencyTime stays empty here.
                if (serverMaintenance.MonthlyType == MonthlyType.Relative)
                {
                    string month = "month";
                    if (serverMaintenance.FrequencyInterval != 1)
                    {
                        month = serverMaintenance.FrequencyInterval + " months";
                    }
                    frequency = serverMaintenance.WeekOfMonth.GetEnumDescription().ToLower() + " " +
                        serverMaintenance.DayOfWeekOfMonth.GetEnumDescription() + " of every " + month;
                    return;
                }

                // An absolute monthly schedule with interval 1 uses the localized MonthOn text,
                // and interval 3 gives "3 months on". frequencyTime then adds " day N of that
                // month", with a leading space, from DayOfMonth.
                if (serverMaintenance.FrequencyInterval == 1)
                {
                    frequency = SelsaRen.Monitor.Shared.Properties.GuiStrings.MonthOn;
                }
                else
                {
                    frequency = String.Format("{0} months on", serverMaintenance.FrequencyInterval);
                }
                frequencyTime = String.Format(" day {0} of that month", serverMaintenance.DayOfMonth);
                return;
            }

            // FrequencyType.Weekly
            if (serverMaintenance.FrequencyInterval == 1)
            {
                // Any FrequencyType other than Daily or Monthly reaches this branch and is worded
                // as weekly. The "on" forms are used only when days are selected, because the day
                // list follows them as frequencyTime.
                if (serverMaintenance.WeekDays != DaysOfWeek.None) frequency = SelsaRen.Monitor.Shared.Properties.GuiStrings.WeekOn;
                else frequency = "week";
            }
            else
            {
                if (serverMaintenance.WeekDays != DaysOfWeek.None)
                {
                    frequency = String.Format("{0} weeks on", serverMaintenance.FrequencyInterval);
                }
                else
                {
                    frequency = String.Format("{0} weeks", serverMaintenance.FrequencyInterval);
                }
            }
            if (serverMaintenance.WeekDays != DaysOfWeek.None)
            {
                // Uses the enum's own ToString text, not a localized string.
                frequencyTime = serverMaintenance.WeekDays.ToString();
            }
        }

        /// <summary>
        /// Map from MonitorMaintenancePeriod to ServerMaintenance
        /// </summary>
        /// <param name="monitorMaintenancePeriod">Object to be mapped</param>
        /// <returns>API model object- ServerMaintenance</returns>
        private ServerMaintenance MapFromMonitorMaintenancePeriodToServerMaintenance(MonitorMaintenancePeriod monitorMaintenancePeriod)
        {
            // A stored EndTime whose UTC date equals DateTimeOffset.MinValue's date means the
            // schedule has no end date. The reverse mapping writes EndTime in that form when the
            // end date is disabled.
            bool isEndDateEnabled = monitorMaintenancePeriod.EndTime.ToUniversalTime().Date != DateTimeOffset.MinValue.ToUniversalTime().Date;

            // When there is no end date, the UI still needs a full EndTime. It gets tomorrow's
            // date by server time, with the stored hour, minute, second and offset, so only the
            // time of day carries meaning.
            DateTime dateInFuture = Communication.Invoke.GetCurrentServerDateTime().AddDays(1);

            DateTimeOffset endTime = isEndDateEnabled ? monitorMaintenancePeriod.EndTime :
                new DateTimeOffset(dateInFuture.Year, dateInFuture.Month, dateInFuture.Day, monitorMaintenancePeriod.EndTime.Hour,
                monitorMaintenancePeriod.EndTime.Minute, monitorMaintenancePeriod.EndTime.Second, monitorMaintenancePeriod.EndTime.Offset);

            // Fetched again and used as the default for unset fields. StartTime and StartDateTime
            // fall back to now, and EndDateTime to now plus one hour, so an empty one-time
            // schedule opens as a one-hour window starting now.
            DateTime currentServerTime = Communication.Invoke.GetCurrentServerDateTime();

            // MonthlyType is inferred: Relative if either nullable week field is set, otherwise
            // Absolute. A null week field is cast from 0.
            ServerMaintenance serverMaintenance = new ServerMaintenance
            {
                Id = monitorMaintenancePeriod.Id,
                FrequencyType = monitorMaintenancePeriod.FrequencyType,
                FrequencyInterval = monitorMaintenancePeriod.FrequencyInterval,
                MaintenanceDisabling = monitorMaintenancePeriod.IsAlertingDisabled ? MaintenanceDisabling.AlertingDisabling : MaintenanceDisabling.MonitoringDisabling,
                SourceId = monitorMaintenancePeriod.SourceId,
                MaintenancePeriodName = monitorMaintenancePeriod.MaintenancePeriodName,
                WeekDays = monitorMaintenancePeriod.WeekDays,
                StartTime = monitorMaintenancePeriod.StartTime == DateTimeOffset.MinValue ? (DateTimeOffset)currentServerTime : monitorMaintenancePeriod.StartTime,
                EndTime = endTime,
                StartDateTime = monitorMaintenancePeriod.StartDateTime == DateTimeOffset.MinValue ? (DateTimeOffset)currentServerTime : monitorMaintenancePeriod.StartDateTime,
                EndDateTime = monitorMaintenancePeriod.EndDateTime == DateTimeOffset.MinValue ? (DateTimeOffset)currentServerTime.AddHours(1) : monitorMaintenancePeriod.EndDateTime,
                ScheduleType = monitorMaintenancePeriod.ScheduleType,
                DayOfMonth = monitorMaintenancePeriod.DayOfMonth,
                MonthlyType = monitorMaintenancePeriod.DayOfWeekOfMonth != null || monitorMaintenancePeriod.WeekOfMonth != null ?
                    MonthlyType.Relative : MonthlyType.Absolute,
                DayOfWeekOfMonth = (DayOfWeek)(monitorMaintenancePeriod.DayOfWeekOfMonth != null ? monitorMaintenancePeriod.DayOfWeekOfMonth.Value : 0),
                WeekOfMonth = (WeekOfMonth)(monitorMaintenancePeriod.WeekOfMonth != null ? monitorMaintenancePeriod.WeekOfMonth.Value : 0),
                IsEndDateEnabled = isEndDateEnabled,
                DisabledUntil = monitorMaintenancePeriod.DisabledUntil,
                Enabled = monitorMaintenancePeriod.Enabled
            };
            // The description is rebuilt from the mapped values on every read, rather than taken
            // from the stored Description.
            serverMaintenance.Description = GetMaintenanceDescription(serverMaintenance);
            return serverMaintenance;
        }

        /// <summary>
        /// Map from ServerMaintenance to MonitorMaintenancePeriod
        /// </summary>
        /// <param name="serverMaintenance">Object to be mapped</param>
        /// <returns>Service model object- MaintenancePeriod</returns>
        private MonitorMaintenancePeriod mapFromServerMaintenanceToMaintenancePeriod(ServerMaintenance serverMaintenance)
        {
            // These fields are copied for every frequency type. The two disabling flags are
            // derived from one enum, so at most one of them is true. The schedule-specific fields
            // are filled in below.
            var maintenancePeriod = new MonitorMaintenancePeriod
            {
                Id = serverMaintenance.Id,
                Description = serverMaintenance.Description,
                MaintenancePeriodName = serverMaintenance.MaintenancePeriodName,
                FrequencyType = serverMaintenance.FrequencyType,
                IsAlertingDisabled = serverMaintenance.MaintenanceDisabling == MaintenanceDisabling.AlertingDisabling,
                IsMonitoringDisabled = serverMaintenance.MaintenanceDisabling == MaintenanceDisabling.MonitoringDisabling,
                ScheduleType = serverMaintenance.ScheduleType,
                SourceId = serverMaintenance.SourceId
            };

            // Recurring schedules send StartTime and EndTime, converted from their local clock
            // time through ToServiceDateTimeOffset. Without an end date, EndTime keeps only its
            // time and offset on DateTimeOffset.MinValue's date, which is the marker checked when
            // reading back.
            if (serverMaintenance.FrequencyType != FrequencyType.None)
            {
                maintenancePeriod.StartTime = serverMaintenance.StartTime.LocalDateTime.ToServiceDateTimeOffset();
                DateTimeOffset endDateTime = serverMaintenance.EndTime.LocalDateTime.ToServiceDateTimeOffset();
                maintenancePeriod.EndTime = serverMaintenance.IsEndDateEnabled ? endDateTime : new DateTimeOffset(
                    DateTimeOffset.MinValue.Year, DateTimeOffset.MinValue.Month, DateTimeOffset.MinValue.Day,
                    endDateTime.Hour, endDateTime.Minute, endDateTime.Second, endDateTime.Offset);
            }

            // FrequencyType alone picks which fields are sent. None is treated as a one-time
            // window using StartDateTime and EndDateTime, whatever ScheduleType says, and each
            // case returns right away.
            switch (serverMaintenance.FrequencyType)
            {
                case FrequencyType.None:
                    maintenancePeriod.StartDateTime = serverMaintenance.StartDateTime.LocalDateTime.ToServiceDateTimeOffset();
                    maintenancePeriod.EndDateTime = serverMaintenance.EndDateTime.LocalDateTime.ToServiceDateTimeOffset();
                    return maintenancePeriod;
                case FrequencyType.Daily:
                    maintenancePeriod.FrequencyInterval = serverMaintenance.FrequencyInterval;
                    return maintenancePeriod;
                case FrequencyType.Weekly:
                    maintenancePeriod.FrequencyInterval = serverMaintenance.FrequencyInterval;
                    maintenancePeriod.WeekDays = serverMaintenance.WeekDays;
                    return maintenancePeriod;
                // An Absolute schedule sends DayOfMonth. A Relative one sends WeekOfMonth and
                // DayOfWeekOfMonth, sending null for each one set to None. If both are null,
                // reading the period back chooses Absolute.
                case FrequencyType.Monthly:
                    maintenancePeriod.FrequencyInterval = serverMaintenance.FrequencyInterval;
                    if (serverMaintenance.MonthlyType == MonthlyType.Absolute)
                    {
                        maintenancePeriod.DayOfMonth = serverMaintenance.DayOfMonth;
                    }
                    if (serverMaintenance.MonthlyType == MonthlyType.Relative)
                    {
                        maintenancePeriod.WeekOfMonth = serverMaintenance.WeekOfMonth != WeekOfMonth.None ? serverMaintenance.WeekOfMonth.GetIntValue() : (int?)null;
                        maintenancePeriod.DayOfWeekOfMonth = serverMaintenance.DayOfWeekOfMonth != DayOfWeek.None ? serverMaintenance.DayOfWeekOfMonth.GetIntValue() : (int?)null;
                    }
                    return maintenancePeriod;
            }

            // Reached only for a FrequencyType outside the four handled cases. Create and update
            // catch this and return it as an error result.
            throw new Exception("FrequencyType value not allowed");
        }

        /// <summary>
        /// Modify maintenance
        /// </summary>
        /// <param name="maintenanceModifyViewModel">Maintenance old and new data</param>
        /// <returns>HubActionResult</returns>
        public HubActionResult ModifyMaintenance(MaintenanceModifyViewModel maintenanceModifyViewModel)
        {
            try
            {
                // The whole stored period is fetched, changed and written back, so all fields
                // other than DisabledUntil keep their stored values.
                MonitorMaintenancePeriod maintenanceToBeDisabled = Communication.Invoke.GetMaintenancePeriodById(maintenanceModifyViewModel.Id);
                switch (maintenanceModifyViewModel.MaintenanceAction)
                {
                    // MinValue clears any disabling, so the next occurrence runs. MaxValue
                    // disables the maintenance with no end.
                    case MaintenanceAction.EnableUntilNextOccurrence:
                        maintenanceToBeDisabled.DisabledUntil = DateTimeOffset.MinValue;
                        break;
                    case MaintenanceAction.DisableIndefinitely:
                        maintenanceToBeDisabled.DisabledUntil = DateTimeOffset.MaxValue;
                        break;
                    // Takes the date of the next occurrence and combines it with the stored
                    // EndTime's hour, minute, second and offset. For example, a next start at
                    // 22:00 with an EndTime of 23:00 gives 23:00 on that same date. isScheduled is
                    // not read afterwards.
                    case MaintenanceAction.DisableUntilEndTimeNextDay:
                        bool isScheduled = false;
                        DateTimeOffset startDateTime = maintenanceToBeDisabled.CalculateNextMaintenancePeriodTime(out isScheduled);
                        DateTimeOffset maintenanceEndTime = maintenanceToBeDisabled.EndTime;
                        DateTimeOffset disableUntil = new DateTimeOffset(startDateTime.Year, startDateTime.Month, startDateTime.Day,
                            maintenanceEndTime.Hour, maintenanceEndTime.Minute, maintenanceEndTime.Second, maintenanceEndTime.Offset);
                        maintenanceToBeDisabled.DisabledUntil = disableUntil;
                        break;
                }

                // An action that matches no case leaves DisabledUntil unchanged, but the period is
                // still sent for update.
                return Communication.Invoke.UpdateMaintenancePeriod(maintenanceToBeDisabled).IfStatusOkAddSuccess();
            }
            catch (Exception exception)
            {
                Logger.Error("Error while updating maintenance: {0}", exception.Message);
                // The error result is built directly, with code Error and the exception message.
                return new HubActionResult(HubActionResultCode.Error, exception.Message);
            }
        }
    }
}
