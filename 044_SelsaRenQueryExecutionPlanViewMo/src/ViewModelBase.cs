using SelsaRen.QueryExecutionPlan.DataModel;

using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    /// <summary>
    /// Base for the view models. It holds per-property validation errors, a flattened list of all
    /// messages for display, and a busy flag.
    /// </summary>
    public class ViewModelBase : BindingAndDisposable
    {
        #region Private private fields

        //collection of errors
        private readonly ConcurrentDictionary<string, List<string>> m_errors = new ConcurrentDictionary<string, List<string>>();

        //collection of all errors
        private ObservableCollection<string> m_allErrors = new ObservableCollection<string>();

        private object _lock = new object();

        //context and thread that created this instance, used to rebuild AllErrors on that thread
        private readonly SynchronizationContext m_syncContext = SynchronizationContext.Current;

        private readonly int m_ownerThreadId = Environment.CurrentManagedThreadId;

        private bool m_IsBusyIndicator = false;

        #endregion

        #region Public public properties

        [field: NonSerialized]
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Gets all errors.
        /// </summary>
        /// <value>
        /// All errors.
        /// </value>
        [XmlIgnore()]
        public ObservableCollection<string> AllErrors
        {
            get { return m_allErrors; }
            private set { m_allErrors = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has errors.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has errors; otherwise, <c>false</c>.
        /// </value>
        [XmlIgnore()]
        public bool HasErrors
        {
            // A key whose list is null or empty does not count as an error.
            get { return m_errors.Any(kv => kv.Value != null && kv.Value.Count > 0); }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether this instance is view model busy.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is view model busy; otherwise, <c>false</c>.
        /// </value>
        [XmlIgnore()]
        public virtual bool IsBusyIndicator
        {
            get { return m_IsBusyIndicator; }
            set
            {
                m_IsBusyIndicator = value;
                RaisePropertyChanged<bool>(() => IsBusyIndicator);
            }
        }
        #endregion

        #region Public public methods

        /// <summary>
        /// Gets the properties errors.
        /// </summary>
        /// <param name="propertyName">Name of the property</param>
        public IEnumerable GetErrors(string propertyName)
        {
            // For a null name this returns an empty list. For a name with no entry it returns
            // null, because the TryGetValue out value is the default.
            if (propertyName != null)
            {
                m_errors.TryGetValue(propertyName, out List<string> errorsForName);
                return errorsForName;
            }

            return new List<string>();
        }

        /// <summary>
        /// Raises the <see cref="E:ErrorsChanged" /> event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public void OnErrorsChanged(string propertyName)
        {
            var handler = ErrorsChanged;

            handler?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));

            // The flattened list is rebuilt after every notification, so a single Validate call
            // that touches three properties rebuilds it three times.
            FillAllErrors();
        }

        /// <summary>
        /// Perform data validation and show the error, if any
        /// </summary>
        public void Validate()
        {
            // Validate can run on a pool thread through ValidateAsync. The lock keeps two
            // validations from interleaving their remove and add steps.
            lock (_lock)
            {
                var validationContext = new ValidationContext(this, null, null);

                List<ValidationResult> validationResults = new List<ValidationResult>();

                // The final true validates every property attribute, not only Required ones.
                Validator.TryValidateObject(this, validationContext, validationResults, true);

                //Clears and adds only still valid errors
                foreach (var kv in m_errors.ToList())
                {
                    // A property is dropped only when no current result names it. A result that
                    // still names it keeps the entry until it is replaced below.
                    if (validationResults.All(r => r.MemberNames.All(m => m != kv.Key)))
                    {
                        m_errors.TryRemove(kv.Key, out List<string> outLi);
                        OnErrorsChanged(kv.Key);
                    }

                }
                
                // Flattens each result across its member names and groups by member. A result
                // naming both A and B adds its message under A and under B.
                var newErrors = validationResults.SelectMany(r => r.MemberNames, (r, m) => new { r, m }).GroupBy(a => a.m, a => a.r);
                
                foreach (var propertyName in newErrors)
                {
                    var errorList = propertyName.Select(r => r.ErrorMessage).ToList();
                    if (m_errors.ContainsKey(propertyName.Key))
                    {
                        // Remove-then-add replaces the list outright, so messages from earlier
                        // runs never pile up.
                        m_errors.TryRemove(propertyName.Key, out List<string> outLi);
                    }

                    m_errors.TryAdd(propertyName.Key, errorList);
                    OnErrorsChanged(propertyName.Key);
                }
            }
        }

        /// <summary>
        /// Performs data validation and show the error, if any
        /// </summary>
        public Task ValidateAsync()
        {
            // ErrorsChanged is then raised on the pool thread, not the caller's thread. AllErrors is
            // rebuilt on the thread that created this instance when it has a context.
            return Task.Run(() =>
            {
                Validate();
            });
        }

        #endregion

        #region Private private methods

        /// <summary>
        /// Fill the all errors collection.
        /// </summary>
        private void FillAllErrors()
        {
            if (m_syncContext != null && Environment.CurrentManagedThreadId != m_ownerThreadId)
            {
                m_syncContext.Post(_ => FillAllErrors(), null);
                return;
            }
            // Clear and re-add raise a collection change for each item on this observable
            // collection.
            AllErrors.Clear();
            m_errors.Values
                .ToList()
                .ForEach(strList =>
            {
                foreach (var str in strList)
                {
                    AllErrors.Add(str);
                }
            });
        }
        #endregion
    }
}
