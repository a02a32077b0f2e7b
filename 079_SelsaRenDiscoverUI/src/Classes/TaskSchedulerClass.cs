/*
 * Registers, runs, enables, disables and deletes Windows Task Scheduler tasks through the
 * TaskScheduler COM interop library; each task it registers launches the console scheduler
 * executable with a scan command and the task ID. Scheduler builds one definition in three ordered
 * steps that share the instance fields: SetTaskDefinition creates it, SetTriggerInfo turns a
 * ScheduleInfo subtype into a trigger, and SetActionInfo adds the exec action, after which it is
 * registered in the root folder under the ID. The Days and Months helpers turn day, month and
 * week-segment values into the bit masks the trigger properties take. The other public methods
 * open their own connection and act on an already registered task by ID, and RunScheduler polls
 * once a second until the task stops running.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.CommonLib.Schedule;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using TaskScheduler;

namespace SelsaRen.Discover.UI.Classes
{
    /// <summary>
    /// Class that implements schedule functionality
    /// </summary>
    public class TaskSchedulerClass
    {
        //Get location of ConsoleScheduler
        private static string m_schedulerDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        /// <summary>
        /// The console scheduler executable is expected in the same directory as the running
        /// assembly; this full path becomes the action path of each task that Scheduler registers.
        /// </summary>
        private static string m_schedulerFile = Path.Combine(m_schedulerDir, "SelsaRen.Discover.ConsoleScheduler.exe");

        /// <summary>
        /// Working state of Scheduler: taskService is connected there, taskDefinition is created by
        /// SetTaskDefinition and then filled by SetTriggerInfo and SetActionInfo, and execAction is
        /// set by SetActionInfo. Each Scheduler call overwrites all three.
        /// </summary>
        public TaskScheduler.IExecAction execAction;
        /// <summary>
        /// Null until SetTaskDefinition has run, which is why SetTriggerInfo and SetActionInfo must
        /// be called after it.
        /// </summary>
        public TaskScheduler.ITaskDefinition taskDefinition;
        public TaskScheduler.ITaskService taskService;
        
       /// <summary>
       /// Does no setup; every method that talks to Task Scheduler creates or uses a connection
       /// made during its own call.
       /// </summary>
       public TaskSchedulerClass()
        {
           
        }

        /// <summary>
        /// Removes the task named ID from the root folder. Any failure while connecting or deleting
        /// is written to the log and not passed to the caller, so the caller cannot tell whether
        /// the task was removed.
        /// </summary>
        public void DeleteScheduler(string ID)
        {
            try
            {
                ITaskService taskService = new TaskScheduler.TaskScheduler();
                // Passing Type.Missing for server, user, domain and password connects to the local
                // computer as the current user.
                taskService.Connect(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                // The second argument is a reserved flags value and is passed as 0.
                taskService.GetFolder("\\").DeleteTask(ID, 0);
            }
            catch (System.Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Starts the task now and completes with its LastTaskResult once it is no longer running.
        /// Unlike the other public methods it has no catch, so a missing task or a failed
        /// connection surfaces as an exception from the returned Task.
        /// </summary>
        public async Task<int> RunScheduler(string ID)
        {
            // Opens its own connection instead of the taskService field, so it does not depend on
            // Scheduler having run on this instance.
            ITaskService taskService = new TaskScheduler.TaskScheduler();
            taskService.Connect(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            ITaskFolder folderHolder = taskService.GetFolder(@"\");
            IRegisteredTask test = folderHolder.GetTask(ID);
            // Run(null) starts the task with no parameters; the running-task object it returns is
            // not kept, so progress is read from the registered task instead.
            test.Run(null);
            // State is read from the COM object on each pass, so the loop ends as soon as the
            // service reports any state other than running; each pass waits one second without
            // blocking the calling thread.
            while (test.State == _TASK_STATE.TASK_STATE_RUNNING)
            {
                await WaitUntilFinish();
            }
            // For an exec action this is the exit code the Task Scheduler recorded for the most
            // recent run of the console program.
            return test.LastTaskResult;
        }

        /// <summary>
        /// This function create schedule task in Windows Operating System
        /// </summary>
        /// <param name="ID">Task ID used to identify task in Task Scheduler library</param>
        public void Scheduler(string author, string description, DateTime date, string ID, ScheduleInfo info)
        {
            // The order matters: SetTaskDefinition comes first because it creates taskDefinition,
            // which the trigger and action steps then fill. The definition is registered with
            // create-or-update, so an existing task with the same ID is replaced, and with the
            // interactive-token logon type, so it runs in the session of the logged-on user.
            try
            {
                taskService = new TaskScheduler.TaskScheduler();
                taskService.Connect(Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                //Set Task Definition with basic information about task
                SetTaskDefinition(author, description, date);

                //Set Task Trigger to set when the task will be run
                SetTriggerInfo(ID, info);

                //Set Task Action to set the action after trigger activated
                SetActionInfo(m_schedulerFile, ID);

                string xmlText = taskDefinition.XmlText;

                //Add task to the task scheduler library
                taskService.GetFolder("\\").RegisterTaskDefinition(ID, taskDefinition, (int)_TASK_CREATION.TASK_CREATE_OR_UPDATE, null, null, _TASK_LOGON_TYPE.TASK_LOGON_INTERACTIVE_TOKEN, null);
            }
            catch (System.Exception ex)
            {
                // Every failure is rethrown as a new plain Exception whose message is the full
                // text of the original, so callers get neither the original type nor an inner
                // exception; trigger errors arrive here already wrapped once by SetTriggerInfo.
                throw new System.Exception(ex.ToString());
            }
        }

        /// <summary>
        /// Start schedule if is it turned off
        /// </summary>
        /// <param name="ID">Task ID that will be started</param>
        public void StartScheduler(string ID)
        {
            try
            {
                ITaskService taskService = new TaskScheduler.TaskScheduler();
                taskService.Connect(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                // Only switches the task's Enabled flag on; it does not start a run, it lets the
                // trigger fire at its next scheduled time. Errors, such as an unknown ID, are
                // logged and not returned.
                taskService.GetFolder("\\").GetTask(ID).Enabled = true;
            }
            catch (System.Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Stop schedule if is it turned on
        /// </summary>
        /// <param name="ID">Task ID that will be stopped</param>
        public void StopScheduler(string ID)
        {
            try
            {
                ITaskService taskService = new TaskScheduler.TaskScheduler();
                taskService.Connect(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                // The task stays registered with its trigger and action, so StartScheduler can
                // enable it again later; removing it needs DeleteScheduler.
                taskService.GetFolder("\\").GetTask(ID).Enabled = false;
            }
            catch (System.Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        #region Private methods

        #region Days

        /// <summary>
        /// Convert small value days in long to use in schedule
        /// </summary>
        /// <param name="i">Integer value used to represent week day</param>
        /// <returns>Number to set day of week at the schedule</returns>
        private short DaysInt(short i)
        {
            // Maps 1 to 7, counted from Monday, to single bits 1, 2, 4 up to 64; for example 3
            // gives 4. Any other value, including 0, gives 0. This Monday-first order is not the
            // Sunday-first order DaysString uses.
            switch (i)
            {
                    //Monday
                case 1:
                    return 1;

                //Tuesday
                case 2:
                    return 2;

                //Wednesday
                case 3:
                    return 4;

                //Thursday
                case 4:
                    return 8;

                //Friday
                case 5:
                    return 16;

                //Saturday
                case 6:
                    return 32;

                //Sunday
                case 7:
                    return 64;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// Convert days to long to use in Schedule
        /// </summary>
        /// <param name="i">Integer value that represent day</param>
        /// <returns>Long value to add day in schedule</returns>
        private int DaysLong(int i)
        {
            // Day of month d becomes bit d-1, the layout of DaysOfMonth on a monthly trigger: 1
            // gives 1, 5 gives 16, 31 gives 1073741824. Values outside 1 to 31 give 0;
            // SetTriggerInfo rejects days above 31 before calling, but 0 or a negative day reaches
            // here and yields an empty mask.
            switch (i)
            {
                case 1:
                    return 1;

                case 2:
                    return 2;

                case 3:
                    return 4;

                case 4:
                    return 8;

                case 5:
                    return 16;

                case 6:
                    return 32;

                case 7:
                    return 64;

                case 8:
                    return 128;

                case 9:
                    return 256;

                case 10:
                    return 512;

                case 11:
                    return 1024;

                case 12:
                    return 2048;

                case 13:
                    return 4096;

                case 14:
                    return 8192;

                case 15:
                    return 16384;

                case 16:
                    return 32768;

                case 17:
                    return 65536;

                case 18:
                    return 131072;

                case 19:
                    return 262144;

                case 20:
                    return 524288;

                case 21:
                    return 1048576;

                case 22:
                    return 2097152;

                case 23:
                    return 4194304;

                case 24:
                    return 8388608;

                case 25:
                    return 16777216;

                case 26:
                    return 33554432;

                case 27:
                    return 67108864;

                case 28:
                    return 134217728;

                case 29:
                    return 268435456;

                case 30:
                    return 536870912;

                case 31:
                    return 1073741824;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// Convert string to short value used in Schedule to set day of week
        /// </summary>
        /// <param name="i">Day of week in string</param>
        /// <returns>Short value that represent day of week in schedule</returns>
        private short DaysString(string i)
        {
            // Maps three-letter day names to the Task Scheduler day-of-week bits, Sunday 1, Monday
            // 2 and so on up to Saturday 64. Matching is exact and case-sensitive, so callers trim
            // names first; any other string, including a full day name, gives 0 and adds no day
            // when ORed into a mask.
            switch (i)
            {
                case "Mon":
                    return 2;

                case "Tue":
                    return 4;

                case "Wed":
                    return 8;

                case "Thu":
                    return 16;

                case "Fri":
                    return 32;

                case "Sat":
                    return 64;

                case "Sun":
                    return 1;

                default:
                    return 0;
            }
        }

        #endregion Days

        #region Months

        /// <summary>
        /// Get month segment to add in schedule
        /// </summary>
        /// <param name="i">Month segment string name</param>
        /// <returns>Short that represent month segment</returns>
        private short MonthsSegment(string i)
        {
            // Maps week-of-month names to WeeksOfMonth bits: First 1, Second 2, Third 4, Fourth 8.
            switch (i)
            {
                case "First":
                    return 1;

                case "Second":
                    return 2;

                case "Third":
                    return 4;

                case "Fourth":
                    return 8;

                // Last gives 0, which SetTriggerInfo reads as the signal to set
                // RunOnLastWeekOfMonth instead of a week bit.
                case "Last":
                    return 0;

                // An unknown name also gives 0, so the caller handles it the same way as Last.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Convert month to short value for schedule
        /// </summary>
        /// <param name="i">Month number</param>
        /// <returns>Short value that represent month in schedule</returns>
        private short MonthsShort(short i)
        {

            // Month m from 1 to 12 becomes bit m-1, the MonthsOfYear layout: 1 gives 1, 12 gives
            // 2048, anything else gives 0. MonthsEvery keeps its arguments inside 1 to 12 before
            // calling.
            switch (i)
            {
                case 1:
                    return 1;

                case 2:
                    return 2;

                case 3:
                    return 4;

                case 4:
                    return 8;

                case 5:
                    return 16;

                case 6:
                    return 32;

                case 7:
                    return 64;

                case 8:
                    return 128;

                case 9:
                    return 256;

                case 10:
                    return 512;

                case 11:
                    return 1024;

                case 12:
                    return 2048;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// Convert short month short value to use in Schedule
        /// </summary>
        /// <param name="i">Short month string, for example: Jan for January</param>
        /// <returns>Short value that represent month at Schedule</returns>
        private short MonthsString(string i)
        {
            // Gives the same bits as MonthsShort, keyed by the exact case-sensitive strings below;
            // any string not listed gives 0.
            switch (i)
            {
                case "Jan":
                    return 1;

                case "Feb":
                    return 2;

                case "Mar":
                    return 4;

                case "Apr":
                    return 8;

                case "May":
                    return 16;

                case "Jun":
                    return 32;

                case "Jul":
                    return 64;

                case "Avg":
                    return 128;

                case "Sep":
                    return 256;

                case "Oct":
                    return 512;

                case "Nov":
                    return 1024;

                case "Dec":
                    return 2048;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// Build month mask for every N months starting from the given month
        /// </summary>
        private short MonthsEvery(int startMonth, int count)
        {
            short mask = 0;
            // A count below 1 is treated as 1, so 0 or a negative count selects all twelve months,
            // mask 4095, while a count of 12 selects only the start month.
            int step = count < 1 ? 1 : count;
            // k runs over 0, step, 2·step and so on below 12, and each offset from the start month
            // is wrapped back into 1 to 12 with modulo. Example: start 11, count 3 gives months
            // 11, 2, 5 and 8, so bits 1024 | 2 | 16 | 128 = 1170. The mask carries no year, so
            // when step does not divide 12 the gap across the year end differs: start 1, count 5
            // gives January, June and November, then January again.
            for (int k = 0; k < 12; k += step)
                mask |= MonthsShort((short)((startMonth - 1 + k) % 12 + 1));
            return mask;
        }

        #endregion Months

        /// <summary>
        /// Set ation information in schedule task
        /// </summary>
        /// <param name="path">Action path</param>
        private void SetActionInfo(string path, string ID)
        {
            // Errors are logged and not rethrown, so Scheduler goes on to register the definition
            // with whatever actions it holds at that point.
            try
            {
                // Set actions
                taskDefinition.Actions.Clear();
                // Actions are cleared first so the definition holds exactly this one exec action;
                // the created action is cast to IExecAction to set its path and arguments.
                execAction = (IExecAction)taskDefinition.Actions.Create(_TASK_ACTION_TYPE.TASK_ACTION_EXEC);

                //command to run after schedule
                execAction.Path = path;
                // The console program gets the scan command and the task ID, which is how a run
                // knows which schedule fired; the ID is appended as given, without quoting.
                execAction.Arguments = "/cmd: scan /ID: " + ID;
            }
            catch (System.Exception ex)
            {
                
                Logger.Exception(ex);
            }
        }
        
        /// <summary>
        /// Set basic information in schedule definition (task)
        /// </summary>
        /// <param name="author">Author name</param>
        /// <param name="description">Description for the schedule</param>
        /// <param name="date">Registration date of the schedule task</param>
        private void SetTaskDefinition(string author, string description, DateTime date)
        {
            // Errors are logged and not rethrown, so Scheduler continues with whatever
            // taskDefinition holds afterwards.
            try
            {
                // NewTask takes a reserved flags value of 0 and returns an empty, unregistered
                // definition, kept in the shared field for the other Set methods.
                taskDefinition = taskService.NewTask(0);

                //Creation information
                taskDefinition.RegistrationInfo.Author = author;
                taskDefinition.RegistrationInfo.Description = description;
                // The custom format writes the date and time with a literal T separator and no
                // time-zone suffix, the same form used for all trigger boundaries below.
                taskDefinition.RegistrationInfo.Date = date.ToString("yyyy-MM-ddTHH:mm:ss");

                //Settings for task
                taskDefinition.Settings.Priority = 7;
                taskDefinition.Settings.Enabled = true;
                taskDefinition.Settings.Hidden = false;
                // PT10M is an ISO 8601 duration of ten minutes, the longest a single run is
                // allowed to take.
                taskDefinition.Settings.ExecutionTimeLimit = "PT10M";
                taskDefinition.Settings.RunOnlyIfNetworkAvailable = false;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Set Trigger information in schedule task
        /// </summary>
        /// <param name="ID">ID of the task used to set it in Trigger</param>
        private void SetTriggerInfo(string ID, ScheduleInfo info)
        {
            //Trigger maker
            try
            {
                //Get type of schedule
                string name = info.GetType().Name;

                //If is it one time schedule
                taskDefinition.Triggers.Clear();
                // The schedule kind is chosen by comparing the runtime type name of info as a
                // plain string, so only these exact class names produce a trigger and any other
                // ScheduleInfo type leaves the task without one. Triggers were cleared just above,
                // so the task ends up with at most one trigger, whose Id is set to the task ID.
                if (name.Equals("OneTimeSchedule"))
                {
                    ITimeTrigger newTrigger = (ITimeTrigger)taskDefinition.Triggers.Create(_TASK_TRIGGER_TYPE2.TASK_TRIGGER_TIME);
                    OneTimeSchedule timeInfo = (OneTimeSchedule)info;

                    //Type of start time
                    DateTime date = timeInfo.OccursOn;
                    // Rebuilding from Ticks keeps the same clock value but resets Kind to
                    // Unspecified; the format string writes no offset in either case.
                    date = new DateTime(date.Ticks);
                    // OccursOn is the single run time, written to the second.
                    newTrigger.StartBoundary = date.ToString("yyyy-MM-ddTHH:mm:ss");

                    //Trigger ID
                    newTrigger.Id = ID;
                }

                //If is it daily schedule
                else if (name.Equals("DailySchedule"))
                {
                    IDailyTrigger newTrigger = (IDailyTrigger)taskDefinition.Triggers.Create(_TASK_TRIGGER_TYPE2.TASK_TRIGGER_DAILY);
                    DailySchedule dayli = (DailySchedule)info;

                    //Check if daily occurence is reccuring or occurs once a day
                    if (dayli.DailyOccurance.OnceAt != null)
                    {
                        //Daily occurs once start time
                        DateTime date = dayli.Duration.StartDate;
                        date = new DateTime(date.Ticks);
                        DateTime dateOnly = date.Date;
                        // Only OnceAt's hour, minute and second are taken, placed on a dummy day
                        // so that TimeOfDay can be added to the start date's midnight. Example:
                        // start date D at 08:00 with OnceAt 14:30:05 gives D at 14:30:05; the
                        // start date's own time is dropped.
                        date = new DateTime(1, 1, 1, dayli.DailyOccurance.OnceAt.Hour, dayli.DailyOccurance.OnceAt.Minute, dayli.DailyOccurance.OnceAt.Second);
                        date = dateOnly + date.TimeOfDay;
                        string boundary = date.ToString("yyyy-MM-ddTHH:mm:ss");
                        newTrigger.StartBoundary = boundary;
                    }
                    else
                    {
                        //Start time
                        DateTime startTime = Convert.ToDateTime(dayli.DailyOccurance.StartAtTime.ToLongTimeString());
                        // Without OnceAt the day's run window is StartAtTime to EndAtTime. Passing
                        // each time through ToLongTimeString and Convert.ToDateTime keeps only its
                        // time of day, using the current culture both ways; that time is added to
                        // the start date's midnight for the first run.
                        newTrigger.StartBoundary = dayli.Duration.StartDate.Date.Add(startTime.TimeOfDay).ToString("yyyy-MM-ddTHH:mm:ss");

                        //Recurrence duration
                        TimeSpan ts = Convert.ToDateTime(dayli.DailyOccurance.EndAtTime.ToLongTimeString()) - startTime;
                        // Duration is the window length written as PT{h}H{m}M{s}S from the
                        // TimeSpan parts, so 09:00 to 17:30 gives PT8H30M0S. Interval is built the
                        // same way from EveryCountTime's Hour, Minute and Second, so 0:15:00 gives
                        // PT0H15M0S, a run every fifteen minutes inside the window.
                        newTrigger.Repetition.Duration = "PT" + ts.ToString("%h") + "H"
                                                            + ts.ToString("%m") + "M"
                                                            + ts.ToString("%s") + "S";

                        //Recurrence interval
                        newTrigger.Repetition.Interval = "PT" + dayli.DailyOccurance.EveryCountTime.Hour + "H"
                                                        + dayli.DailyOccurance.EveryCountTime.Minute + "M"
                                                        + dayli.DailyOccurance.EveryCountTime.Second + "S";
                    }

                    //Days interval (count)
                    newTrigger.DaysInterval = Convert.ToInt16(dayli.EveryCountDays);

                    //End time
                    if (dayli.Duration.EndDate != null)
                        if (dayli.DailyOccurance.EndAtTime != null)
                        {
                            // EndBoundary is set only when EndDate has a value; the else pairs
                            // with the inner if. With an EndAtTime the boundary is the end date at
                            // that time, for example end date E and 17:30 give E at 17:30:00;
                            // without one, EndDate is used with its own time.
                            DateTime endTime = Convert.ToDateTime(dayli.DailyOccurance.EndAtTime.ToLongTimeString());
                            newTrigger.EndBoundary = dayli.Duration.EndDate.Value.Date.Add(endTime.TimeOfDay).ToString("yyyy-MM-ddTHH:mm:ss");
                        }
                        else
                        {
                            newTrigger.EndBoundary = dayli.Duration.EndDate.Value.ToString("yyyy-MM-ddTHH:mm:ss");
                        }

                    //Trigger ID
                    newTrigger.Id = ID;
                }
                else if (name.Equals("WeeklySchedule"))
                {
                    IWeeklyTrigger newTrigger = (IWeeklyTrigger)taskDefinition.Triggers.Create(_TASK_TRIGGER_TYPE2.TASK_TRIGGER_WEEKLY);
                    WeeklySchedule weekly = (WeeklySchedule)info;

                    //Check if daily occurence is reccuring or occurs once a day
                    if (weekly.DailyOccurance.OnceAt != null)
                    {
                        //Weekly occurs once start time
                        DateTime date = weekly.Duration.StartDate;
                        // Same start-time rule as the daily branch: the start date's day combined
                        // with OnceAt's time.
                        date = new DateTime(date.Ticks);
                        DateTime dateOnly = date.Date;
                        date = new DateTime(1, 1, 1, weekly.DailyOccurance.OnceAt.Hour, weekly.DailyOccurance.OnceAt.Minute, weekly.DailyOccurance.OnceAt.Second);
                        date = dateOnly + date.TimeOfDay;
                        string boundary = date.ToString("yyyy-MM-ddTHH:mm:ss");
                        newTrigger.StartBoundary = boundary;
                    }
                    else
                    {
                        //Start time
                        DateTime startTime = Convert.ToDateTime(weekly.DailyOccurance.StartAtTime.ToLongTimeString());
                        newTrigger.StartBoundary = weekly.Duration.StartDate.Date.Add(startTime.TimeOfDay).ToString("yyyy-MM-ddTHH:mm:ss");

                        //Recurrence duration
                        TimeSpan ts = Convert.ToDateTime(weekly.DailyOccurance.EndAtTime.ToLongTimeString()) - startTime;
                        newTrigger.Repetition.Duration = "PT" + ts.ToString("%h") + "H"
                                                            + ts.ToString("%m") + "M"
                                                            + ts.ToString("%s") + "S";

                        //Recurrence interval
                        newTrigger.Repetition.Interval = "PT" + weekly.DailyOccurance.EveryCountTime.Hour + "H"
                                                        + weekly.DailyOccurance.EveryCountTime.Minute + "M"
                                                        + weekly.DailyOccurance.EveryCountTime.Second + "S";
                    }

                    //Weeks interval (count)
                    newTrigger.WeeksInterval = (short)weekly.EveryCountWeeks;

                    //Days of week
                    List<string> dayList;
                    // With no weekday chosen, the weekday of the computed StartBoundary is used,
                    // so the first run falls on a matching day: the boundary string is parsed back
                    // and its English DayOfWeek name is cut to three letters, Tuesday to Tue, the
                    // form DaysString expects.
                    if (weekly.EveryWeekOnDays == WeekDay.None)
                    {
                        DateTime date = Convert.ToDateTime(newTrigger.StartBoundary);
                        var day = date.DayOfWeek.ToString();
                        dayList = new List<string>() { day.Substring(0, 3) };
                    }
                    else
                    {
                        // Otherwise the WeekDay value's name text is split on commas; a combined
                        // value gives names separated by a comma and a space, hence the Trim
                        // before lookup.
                        dayList = new List<string>(weekly.EveryWeekOnDays.ToString().Split(','));
                    }
                    foreach (string dayadd in dayList)
                    {
                        // Bits are ORed into DaysOfWeek, so a repeated name adds nothing; for
                        // example Mon and Fri give 2 | 32 = 34. A name DaysString does not know
                        // adds 0.
                        newTrigger.DaysOfWeek |= DaysString(dayadd.Trim(' '));
                    }

                    //End time
                    if (weekly.Duration.EndDate != null)
                        if (weekly.DailyOccurance.EndAtTime != null)
                        {
                            // Same end-boundary rule as the daily branch.
                            DateTime endTime = Convert.ToDateTime(weekly.DailyOccurance.EndAtTime.ToLongTimeString());
                            newTrigger.EndBoundary = weekly.Duration.EndDate.Value.Date.Add(endTime.TimeOfDay).ToString("yyyy-MM-ddTHH:mm:ss");
                        }
                        else
                        {
                            newTrigger.EndBoundary = weekly.Duration.EndDate.Value.ToString("yyyy-MM-ddTHH:mm:ss");
                        }

                    //Trigger ID
                    newTrigger.Id = ID;
                }
                else if (name.Equals("MonthlySchedule"))
                {
                    // The trigger type depends on the name of monthly.Type: OnMonthDay creates a
                    // day-of-month trigger, OnMonthSegmentWeekDay a weekday-in-week-of-month
                    // trigger, and any other value leaves no trigger.
                    MonthlySchedule monthly = (MonthlySchedule)info;

                    //Monthly schedule type on specific day
                    if (monthly.Type.ToString().Equals("OnMonthDay"))
                    {
                        IMonthlyTrigger newTrigger = (IMonthlyTrigger)taskDefinition.Triggers.Create(_TASK_TRIGGER_TYPE2.TASK_TRIGGER_MONTHLY);

                        // A day above 31 ends the whole call with an exception; the trigger
                        // already exists, but the exception reaches Scheduler before registration,
                        // so nothing is stored.
                        if (monthly.OnMonthDay > 31)
                            throw new Exception("Choose number less than 31");

                        //Day in month to start trigger
                        newTrigger.DaysOfMonth = DaysLong(monthly.OnMonthDay);

                        // Counts above 12 are refused; 0 or less passes this check and MonthsEvery
                        // turns it into every month.
                        if (monthly.EveryCountMonths > 12)
                            throw new Exception("Number of months must be equal or less than 12");

                        //Months that trigger runs in, every N months from the start month
                        newTrigger.MonthsOfYear = MonthsEvery(monthly.Duration.StartDate.Month, monthly.EveryCountMonths);

                        //Check if month occurence is reccuring or occurs once a day
                        if (monthly.DailyOccurance.OnceAt != null)
                        {
                            //Monthly occurs once start time
                            DateTime date = monthly.Duration.StartDate;
                            // Start time and repetition window follow the same rules as the daily
                            // branch.
                            date = new DateTime(date.Ticks);
                            DateTime dateOnly = date.Date;
                            date = new DateTime(1, 1, 1, monthly.DailyOccurance.OnceAt.Hour, monthly.DailyOccurance.OnceAt.Minute, monthly.DailyOccurance.OnceAt.Second);
                            date = dateOnly + date.TimeOfDay;
                            string boundary = date.ToString("yyyy-MM-ddTHH:mm:ss");
                            newTrigger.StartBoundary = boundary;
                        }
                        else
                        {
                            //Start time
                            DateTime startTime = Convert.ToDateTime(monthly.DailyOccurance.StartAtTime.ToLongTimeString());
                            newTrigger.StartBoundary = monthly.Duration.StartDate.Date.Add(startTime.TimeOfDay).ToString("yyyy-MM-ddTHH:mm:ss");

                            //Recurrence duration
                            TimeSpan ts = Convert.ToDateTime(monthly.DailyOccurance.EndAtTime.ToLongTimeString()) - startTime;
                            newTrigger.Repetition.Duration = "PT" + ts.ToString("%h") + "H"
                                                                + ts.ToString("%m") + "M"
                                                                + ts.ToString("%s") + "S";

                            //Recurrence interval
                            newTrigger.Repetition.Interval = "PT" + monthly.DailyOccurance.EveryCountTime.Hour + "H"
                                                            + monthly.DailyOccurance.EveryCountTime.Minute + "M"
                                                            + monthly.DailyOccurance.EveryCountTime.Second + "S";
                        }

                        //End time
                        if (monthly.Duration.EndDate != null)
                            if (monthly.DailyOccurance.EndAtTime != null)
                            {
                                DateTime endTime = Convert.ToDateTime(monthly.DailyOccurance.EndAtTime.ToLongTimeString());
                                newTrigger.EndBoundary = monthly.Duration.EndDate.Value.Date.Add(endTime.TimeOfDay).ToString("yyyy-MM-ddTHH:mm:ss");
                            }
                            else
                            {
                                newTrigger.EndBoundary = monthly.Duration.EndDate.Value.ToString("yyyy-MM-ddTHH:mm:ss");
                            }

                        //Trigger ID
                        newTrigger.Id = ID;
                    }

                    //Monthly schedule type on spacific month segment week day
                    else if (monthly.Type.ToString().Equals("OnMonthSegmentWeekDay"))
                    {
                        // Only one weekday can be set: OnMonthWeekDay's name goes through
                        // DaysString and must match one of its three-letter names to give a
                        // non-zero day. The segment name goes through MonthsSegment; a non-zero
                        // bit becomes WeeksOfMonth, while 0, from Last or an unknown name, sets
                        // RunOnLastWeekOfMonth instead.
                        IMonthlyDOWTrigger newTrigger = (IMonthlyDOWTrigger)taskDefinition.Triggers.Create(_TASK_TRIGGER_TYPE2.TASK_TRIGGER_MONTHLYDOW);

                        if (monthly.EveryCountMonths > 12)
                            throw new Exception("Number of months must be equal or less than 12");

                        //Month end type
                        newTrigger.MonthsOfYear = MonthsEvery(monthly.Duration.StartDate.Month, monthly.EveryCountMonths);

                        //Days of week type
                        newTrigger.DaysOfWeek = DaysString(monthly.OnMonthWeekDay.ToString());

                        //Week of month
                        if (MonthsSegment(monthly.OnMonthSegment.ToString()) == 0)
                            newTrigger.RunOnLastWeekOfMonth = true;
                        else
                            newTrigger.WeeksOfMonth = MonthsSegment(monthly.OnMonthSegment.ToString());

                        //Check if month occurrence is reccuring or occurs once a day
                        if (monthly.DailyOccurance.OnceAt != null)
                        {
                            //Monthly occurs once start time
                            DateTime date = monthly.Duration.StartDate;
                            // Start time and repetition window follow the same rules as the daily
                            // branch.
                            date = new DateTime(date.Ticks);
                            DateTime dateOnly = date.Date;
                            date = new DateTime(1, 1, 1, monthly.DailyOccurance.OnceAt.Hour, monthly.DailyOccurance.OnceAt.Minute, monthly.DailyOccurance.OnceAt.Second);
                            date = dateOnly + date.TimeOfDay;
                            string boundary = date.ToString("yyyy-MM-ddTHH:mm:ss");
                            newTrigger.StartBoundary = boundary;
                        }
                        else
                        {
                            //Start time
                            DateTime startTime = Convert.ToDateTime(monthly.DailyOccurance.StartAtTime.ToLongTimeString());
                            newTrigger.StartBoundary = monthly.Duration.StartDate.Date.Add(startTime.TimeOfDay).ToString("yyyy-MM-ddTHH:mm:ss");

                            //Recurrence duration
                            TimeSpan ts = Convert.ToDateTime(monthly.DailyOccurance.EndAtTime.ToLongTimeString()) - startTime;
                            newTrigger.Repetition.Duration = "PT" + ts.ToString("%h") + "H"
                                                                + ts.ToString("%m") + "M"
                                                                + ts.ToString("%s") + "S";

                            //Recurrence interval
                            newTrigger.Repetition.Interval = "PT" + monthly.DailyOccurance.EveryCountTime.Hour + "H"
                                                            + monthly.DailyOccurance.EveryCountTime.Minute + "M"
                                                            + monthly.DailyOccurance.EveryCountTime.Second + "S";
                        }

                        //End time
                        if (monthly.Duration.EndDate != null)
                            if (monthly.DailyOccurance.EndAtTime != null)
                            {
                                DateTime endTime = Convert.ToDateTime(monthly.DailyOccurance.EndAtTime.ToLongTimeString());
                                newTrigger.EndBoundary = monthly.Duration.EndDate.Value.Date.Add(endTime.TimeOfDay).ToString("yyyy-MM-ddTHH:mm:ss");
                            }
                            else
                            {
                                newTrigger.EndBoundary = monthly.Duration.EndDate.Value.ToString("yyyy-MM-ddTHH:mm:ss");
                            }

                        //Trigger ID
                        newTrigger.Id = ID;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure in this method, including the monthly range checks, is rethrown as
                // a plain Exception carrying the original's full text, which Scheduler wraps once
                // more.
                throw new Exception(ex.ToString());
            }
        }

        /// <summary>
        /// Pauses one second between state checks in RunScheduler, yielding the thread instead of
        /// blocking it.
        /// </summary>
        private async Task WaitUntilFinish()
        {
            await Task.Delay(1000);
        }

        #endregion Private methods
    }
}
