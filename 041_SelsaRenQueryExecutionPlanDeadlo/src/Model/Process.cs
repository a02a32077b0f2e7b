/*
 * Wraps one deadlock process record for display. On construction it copies the record's execution
 * stack into a list of ProcessFrame. Most other properties read straight from the record. Display
 * attributes either hide a property from generated field lists (AutoGenerateField = false) or
 * label it with a resource string. IsVictim and NodeMode hold state set by callers that is not
 * stored in the record. Only IsVisible raises PropertyChanged.
 */
using SelsaRen.QueryExecutionPlan.Deadlocks.Interop.Diagram;
using SelsaRen.QueryExecutionPlan.Deadlocks.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace SelsaRen.QueryExecutionPlan.Deadlocks.Model
{
    public partial class Process : ICollabsable, IHasProperties, INotifyPropertyChanged
    {
        /// <summary>
        /// Wrapped record; GetDto returns this same reference.
        /// </summary>
        deadlocklistDeadlockProcess _dto;

        /// <summary>
        /// Built once in the constructor. Later changes to the record's frame array are not
        /// reflected here, unlike the executionStack property, which reads the array live.
        /// </summary>
        List<ProcessFrame> _executionStack;

        /// <summary>
        /// Not read from the record; it stays false until a caller sets IsVictim.
        /// </summary>
        bool _isVictim;

        bool m_isVisible;

        public Process(deadlocklistDeadlockProcess dto)
        {
            _dto = dto;
            // Must run after _dto is assigned. It enumerates the frame array, so a record with a
            // null executionStack makes the constructor throw.
            LoadExecutionStack();
        }

        [Display(AutoGenerateField = false)]
        public string BatchId => _dto.sbid.ToString();

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "Application")]
        public string clientapp
        {
            get { return _dto.clientapp; }
        }

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "Database")]
        public int currentdb
        {
            get { return _dto.currentdb; }
        }

        [Display(AutoGenerateField = false)]
        public string DeadlockPriority => _dto.priority.ToString();

        [Display(AutoGenerateField = false)]
        public string Description { get; }

        [Display(AutoGenerateField = false)]
        public string ExecutionContextId => _dto.ecid.ToString();

        [Display(AutoGenerateField = false)]
        public deadlocklistDeadlockProcessFrame[] executionStack
        {
            get { return _dto.executionStack; }
        }

        [Display(AutoGenerateField = false)]
        public List<ProcessFrame> ExecutionStack => _executionStack;

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "Host")]
        public string hostname
        {
            get { return _dto.hostname; }
        }

        [Display(AutoGenerateField = false)]
        public string Id => _dto.id;

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "IsolationLevel")]
        public string isolationlevel
        {
            get { return _dto.isolationlevel; }
        }

        [Display(AutoGenerateField = false)]
        public bool IsVictim
        {
            get { return _isVictim; }
            set { _isVictim = value; }
        }

        [Display(AutoGenerateField = false)]
        public bool IsVisible
        {
            get { return m_isVisible; }
            set
            {
                m_isVisible = value;
                OnPropertyChanged();
            }
        }

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "LastBatchCompletionTime")]
        public DateTime lastbatchcompleted
        {
            get { return _dto.lastbatchcompleted; }
        }

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "LastBatchStartTime")]
        public DateTime lastbatchstarted
        {
            get { return _dto.lastbatchstarted; }
        }

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "TransactionStartTime")]
        public DateTime lasttranstarted
        {
            get { return _dto.lasttranstarted; }
        }

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "Login")]
        public string loginname
        {
            get { return _dto.loginname; }
        }

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "LogUsed")]
        public int logused
        {
            get { return _dto.logused; }
        }

        [Display(AutoGenerateField = false)]
        public string Mode => _dto.lockMode;

        /// <summary>
        /// spid 57, clientapp "App" and hostname "H1" give "#57: App@H1"; a null app or host is
        /// written as empty text.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public string Name => $"#{spid}: {clientapp}@{hostname}";

        /// <summary>
        /// A caller-set value that is not backed by the record, and the only label here given as a
        /// literal instead of a resource key.
        /// </summary>
        [Display(Name = "Lock mode")]
        public string NodeMode { get; set; }

        [Display(AutoGenerateField = false)]
        public string OwnerId => _dto.ownerId.ToString();

        /// <summary>
        /// Yields four fixed entries on each enumeration, with values read from the record at that
        /// moment.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public IEnumerable<DiagramProperty> Properties
        {
            get
            {
                yield return new DiagramProperty { Name = DeadlockColumnNames.Type, Value = "Process" };
                yield return new DiagramProperty { Name = DeadlockColumnNames.Spid, Value = spid };
                yield return new DiagramProperty { Name = DeadlockColumnNames.Application, Value = clientapp };
                yield return new DiagramProperty { Name = DeadlockColumnNames.Host, Value = hostname };
            }
        }

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "Spid")]
        public int spid
        {
            get { return _dto.spid; }
        }

        [Display(AutoGenerateField = false)]
        public string Statement => _dto.inputbuf;

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "Status")]
        public string status
        {
            get { return _dto.status; }
        }

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "DeadlockPriority")]
        public int taskpriority
        {
            get { return _dto.taskpriority; }
        }

        [Display(AutoGenerateField = false)]
        public string TransactionDexcriptor => _dto.XDES;

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "WaitTime")]
        public long waittime
        {
            get { return _dto.waittime; }
        }

        /// <summary>
        /// Returns the wrapped record itself, so changes made through it are seen by this wrapper's
        /// getters.
        /// </summary>
        public deadlocklistDeadlockProcess GetDto()
        {
            return _dto;
        }

        /// <summary>
        /// Keeps the frames in the same order as the record's array, one ProcessFrame per element.
        /// </summary>
        private void LoadExecutionStack()
        {
            _executionStack = new List<ProcessFrame>();
            foreach (var item in _dto.executionStack)
            {
                _executionStack.Add(new ProcessFrame(item));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies "IsVisible" when this is called from that setter.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
