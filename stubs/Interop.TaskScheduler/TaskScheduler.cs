// Stand-in for the Task Scheduler 2.0 COM library (Windows only): the declarations the callers use, and a scheduler that keeps
// the tasks registered with it (for the process) and refuses to run them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace TaskScheduler
{
    /// <summary>
    /// The linked declarations name this attribute: in the interop library they are its own types, not types embedded from it,
    /// so the name resolves here (a marker only) rather than to the framework's embedded-type attribute, which would hide them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Enum | AttributeTargets.Struct | AttributeTargets.Delegate)]
    internal sealed class TypeIdentifierAttribute : Attribute
    {
    }

    public enum _TASK_STATE { TASK_STATE_UNKNOWN = 0, TASK_STATE_DISABLED = 1, TASK_STATE_QUEUED = 2, TASK_STATE_READY = 3, TASK_STATE_RUNNING = 4 }

    public enum _TASK_ACTION_TYPE { TASK_ACTION_EXEC = 0, TASK_ACTION_COM_HANDLER = 5, TASK_ACTION_SEND_EMAIL = 6, TASK_ACTION_SHOW_MESSAGE = 7 }

    public enum _TASK_CREATION { TASK_VALIDATE_ONLY = 1, TASK_CREATE = 2, TASK_UPDATE = 4, TASK_CREATE_OR_UPDATE = 6, TASK_DISABLE = 8 }

    public enum _TASK_LOGON_TYPE { TASK_LOGON_NONE = 0, TASK_LOGON_PASSWORD = 1, TASK_LOGON_S4U = 2, TASK_LOGON_INTERACTIVE_TOKEN = 3 }

    public enum _TASK_TRIGGER_TYPE2 { TASK_TRIGGER_TIME = 1, TASK_TRIGGER_DAILY = 2, TASK_TRIGGER_WEEKLY = 3, TASK_TRIGGER_MONTHLY = 4, TASK_TRIGGER_MONTHLYDOW = 5 }

    public interface ITaskService
    {
        void Connect(object serverName = null, object user = null, object domain = null, object password = null);
        ITaskFolder GetFolder(string path);
        ITaskDefinition NewTask(uint flags);
    }

    public interface ITaskFolder
    {
        IRegisteredTask GetTask(string path);
        IRegisteredTaskCollection GetTasks(int flags);
        void DeleteTask(string name, int flags);
        IRegisteredTask RegisterTaskDefinition(string path, ITaskDefinition pDefinition, int flags, object userId, object password, _TASK_LOGON_TYPE logonType, object sddl);
    }

    public interface ITaskDefinition
    {
        IRegistrationInfo RegistrationInfo { get; set; }
        ITriggerCollection Triggers { get; set; }
        ITaskSettings Settings { get; set; }
        IActionCollection Actions { get; set; }
        string XmlText { get; set; }
    }

    public interface ITaskSettings
    {
        bool RunOnlyIfNetworkAvailable { get; set; }
        string ExecutionTimeLimit { get; set; }
        bool Enabled { get; set; }
        bool Hidden { get; set; }
        int Priority { get; set; }
    }

    public interface ITriggerCollection : IEnumerable
    {
        ITrigger Create(_TASK_TRIGGER_TYPE2 type);
        void Clear();
    }

    public interface ITrigger
    {
        string Id { get; set; }
        IRepetitionPattern Repetition { get; set; }
        string StartBoundary { get; set; }
        string EndBoundary { get; set; }
    }

    public interface ITimeTrigger : ITrigger
    {
    }

    public interface IWeeklyTrigger : ITrigger
    {
        short DaysOfWeek { get; set; }
        short WeeksInterval { get; set; }
    }

    public interface IRepetitionPattern
    {
        string Interval { get; set; }
        string Duration { get; set; }
    }

    public interface IAction
    {
        string Id { get; set; }
    }

    public interface IRunningTask
    {
    }

    /// <summary>The scheduler object: one task store for the process, shared by every instance.</summary>
    public class TaskScheduler : ITaskService
    {
        private static readonly Folder s_root = new Folder();

        public void Connect(object serverName = null, object user = null, object domain = null, object password = null)
        {
        }

        public ITaskFolder GetFolder(string path)
        {
            return s_root;
        }

        public ITaskDefinition NewTask(uint flags)
        {
            return new Definition();
        }

        private class Folder : ITaskFolder
        {
            private readonly List<RegisteredTask> m_tasks = new List<RegisteredTask>();

            public IRegisteredTask GetTask(string path)
            {
                lock (m_tasks)
                {
                    RegisteredTask task = m_tasks.Find(t => t.Name == path.TrimStart('\\'));
                    if (task == null)
                        throw new COMException("The system cannot find the file specified.", unchecked((int)0x80070002));
                    return task;
                }
            }

            public IRegisteredTaskCollection GetTasks(int flags)
            {
                lock (m_tasks)
                    return new TaskCollection(m_tasks.ToArray());
            }

            public void DeleteTask(string name, int flags)
            {
                lock (m_tasks)
                {
                    if (m_tasks.RemoveAll(t => t.Name == name.TrimStart('\\')) == 0)
                        throw new COMException("The system cannot find the file specified.", unchecked((int)0x80070002));
                }
            }

            public IRegisteredTask RegisterTaskDefinition(string path, ITaskDefinition pDefinition, int flags, object userId, object password, _TASK_LOGON_TYPE logonType, object sddl)
            {
                var task = new RegisteredTask(path.TrimStart('\\'), (Definition)pDefinition);
                lock (m_tasks)
                {
                    int index = m_tasks.FindIndex(t => t.Name == task.Name);
                    if (index >= 0 && (flags & (int)_TASK_CREATION.TASK_UPDATE) == 0)
                        throw new COMException("Cannot create a file when that file already exists.", unchecked((int)0x800700B7));
                    if (index < 0 && (flags & (int)_TASK_CREATION.TASK_CREATE) == 0)
                        throw new COMException("The system cannot find the file specified.", unchecked((int)0x80070002));
                    if (index >= 0)
                        m_tasks[index] = task;
                    else
                        m_tasks.Add(task);
                }
                return task;
            }
        }

        private class TaskCollection : IRegisteredTaskCollection
        {
            private readonly RegisteredTask[] m_tasks;

            public TaskCollection(RegisteredTask[] tasks)
            {
                m_tasks = tasks;
            }

            public IEnumerator GetEnumerator()
            {
                return m_tasks.GetEnumerator();
            }
        }

        private class RegisteredTask : IRegisteredTask
        {
            public RegisteredTask(string name, Definition definition)
            {
                Name = name;
                Definition = definition;
                Enabled = definition.Settings.Enabled;
            }

            public Definition Definition { get; }

            public string Name { get; }

            public string Path => "\\" + Name;

            public _TASK_STATE State => Enabled ? _TASK_STATE.TASK_STATE_READY : _TASK_STATE.TASK_STATE_DISABLED;

            public bool Enabled { get; set; }

            public IRunningTask Run(object @params)
            {
                throw new COMException("The Task Scheduler service is not available on this system.", unchecked((int)0x80070422));
            }

            public DateTime LastRunTime => new DateTime(1999, 11, 30);

            // SCHED_S_TASK_HAS_NOT_RUN
            public int LastTaskResult => 267011;

            public DateTime NextRunTime
            {
                get
                {
                    DateTime next = DateTime.MinValue;
                    foreach (Trigger trigger in Definition.TriggerList.Items)
                    {
                        if (Enabled && DateTime.TryParse(trigger.StartBoundary, out DateTime start) && start > DateTime.Now && (next == DateTime.MinValue || start < next))
                            next = start;
                    }
                    return next;
                }
            }
        }

        private class Definition : ITaskDefinition
        {
            public Definition()
            {
                RegistrationInfo = new Registration();
                Settings = new TaskSettings();
                Triggers = TriggerList = new Triggers();
                Actions = ActionList = new Actions();
            }

            public Triggers TriggerList { get; }

            public Actions ActionList { get; }

            public IRegistrationInfo RegistrationInfo { get; set; }

            public ITriggerCollection Triggers { get; set; }

            public ITaskSettings Settings { get; set; }

            public IActionCollection Actions { get; set; }

            public string XmlText
            {
                get
                {
                    var xml = new StringBuilder("<Task><RegistrationInfo><Author>" + RegistrationInfo.Author + "</Author><Description>" + RegistrationInfo.Description + "</Description></RegistrationInfo><Triggers>");
                    foreach (Trigger trigger in TriggerList.Items)
                        xml.Append("<Trigger><StartBoundary>" + trigger.StartBoundary + "</StartBoundary></Trigger>");
                    xml.Append("</Triggers><Actions>");
                    foreach (ExecAction action in ActionList.Items)
                        xml.Append("<Exec><Command>" + action.Path + "</Command><Arguments>" + action.Arguments + "</Arguments></Exec>");
                    return xml.Append("</Actions></Task>").ToString();
                }
                set { }
            }
        }

        private class Registration : IRegistrationInfo
        {
            public string Description { get; set; }
            public string Author { get; set; }
            public string Date { get; set; }
        }

        private class TaskSettings : ITaskSettings
        {
            public bool RunOnlyIfNetworkAvailable { get; set; }
            public string ExecutionTimeLimit { get; set; }
            public bool Enabled { get; set; } = true;
            public bool Hidden { get; set; }
            public int Priority { get; set; } = 7;
        }

        private class Triggers : ITriggerCollection
        {
            public readonly List<Trigger> Items = new List<Trigger>();

            public ITrigger Create(_TASK_TRIGGER_TYPE2 type)
            {
                var trigger = new Trigger();
                Items.Add(trigger);
                return trigger;
            }

            public void Clear()
            {
                Items.Clear();
            }

            public IEnumerator GetEnumerator()
            {
                return Items.GetEnumerator();
            }
        }

        private class Trigger : ITimeTrigger, IDailyTrigger, IWeeklyTrigger, IMonthlyTrigger, IMonthlyDOWTrigger
        {
            public string Id { get; set; }
            public IRepetitionPattern Repetition { get; set; } = new Repetition();
            public string StartBoundary { get; set; }
            public string EndBoundary { get; set; }
            public short DaysInterval { get; set; }
            public short DaysOfWeek { get; set; }
            public short WeeksInterval { get; set; }
            public short WeeksOfMonth { get; set; }
            public short MonthsOfYear { get; set; }
            public bool RunOnLastWeekOfMonth { get; set; }
            public int DaysOfMonth { get; set; }
        }

        private class Repetition : IRepetitionPattern
        {
            public string Interval { get; set; }
            public string Duration { get; set; }
        }

        private class Actions : IActionCollection
        {
            public readonly List<ExecAction> Items = new List<ExecAction>();

            public IAction Create(_TASK_ACTION_TYPE type)
            {
                if (type != _TASK_ACTION_TYPE.TASK_ACTION_EXEC)
                    throw new NotSupportedException("Only program actions are kept.");
                var action = new ExecAction();
                Items.Add(action);
                return action;
            }

            public void Clear()
            {
                Items.Clear();
            }

            public IEnumerator GetEnumerator()
            {
                return Items.GetEnumerator();
            }
        }

        private class ExecAction : IExecAction
        {
            public string Id { get; set; }
            public string Path { get; set; }
            public string Arguments { get; set; }
        }
    }
}
