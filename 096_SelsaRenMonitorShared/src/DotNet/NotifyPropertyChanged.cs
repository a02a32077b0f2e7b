/*
 * Base class for observable objects that raises property-change notifications and tracks
 * DataAnnotations validation errors per property. Notify raises PropertyChanged and then runs
 * Validate, which holds a lock while it drops errors for members that now pass, stores the new
 * messages for members that fail, and raises ErrorsChanged for each. Every ErrorsChanged rebuilds
 * the flat AllErrors list. SuspendNotify and ResumeNotify switch Notify on and off, and that
 * includes its validation.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace SelsaRen.Monitor.Shared.DotNet
{

    /// <summary>
    /// Base class for Monitor objects which supports notification du change a property
    /// </summary>
    [Serializable]
    [DataContract(IsReference = false)]

    public class NotifyPropertyChanged : INotifyPropertyChanged, INotifyDataErrorInfo
    {
        public NotifyPropertyChanged()
        {
        }

        /// <summary>
        /// Raised when a property of the object is changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// While true, Notify returns at once, so neither the event nor validation happens.
        /// </summary>
        private bool m_notifysuspended;
        /// <summary>
        /// Current error messages, keyed by member name.
        /// </summary>
        private readonly ConcurrentDictionary<string, List<string>> m_errors = new ConcurrentDictionary<string, List<string>>();
        /// <summary>
        /// A flattened copy of every message in m_errors, rebuilt by FillAllErrors.
        /// </summary>
        private ObservableCollection<string> m_allErrors = new ObservableCollection<string>();
        /// <summary>
        /// Serializes Validate, since ValidateAsync runs it on a thread-pool thread.
        /// </summary>
        private object _lock = new object();

        public void Notify<T>(Expression<Func<T>> property)
        {
            if (m_notifysuspended)
            {
                return;
            }
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(Extensions.GetMemberInfo(property).Name));
            }

            // Validation runs on every Notify, even when no handler is attached.
            Validate();
        }

        public virtual void InitializeData()
        {
            // The collection is replaced rather than cleared, so the notification below is needed
            // for bindings to pick up the new instance.
            m_allErrors = new ObservableCollection<string>();
            Notify(() => AllErrors);
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public void OnErrorsChanged(string propertyName)
        {
            EventHandler<DataErrorsChangedEventArgs> handler = ErrorsChanged;
            if (handler != null) handler(this, new DataErrorsChangedEventArgs(propertyName));

            // The whole AllErrors list is rebuilt on each call, so a Validate run that changes
            // three properties rebuilds it three times.
            FillAllErrors();
        }

        private void FillAllErrors()
        {
            AllErrors.Clear();
            m_errors.Values.ToList().ForEach(strList =>
            {
                foreach (string str in strList)
                {
                    AllErrors.Add(str);
                }
            });
        }

        public ObservableCollection<string> AllErrors => m_allErrors;

        public IEnumerable GetErrors(string propertyName)
        {
            List<string> list;
            // A null name returns null here rather than any object-level errors.
            if (propertyName == null)
                return null;

            // An unknown name leaves list null, and that null is returned.
            m_errors.TryGetValue(propertyName, out list);

            return list;
        }

        public bool HasErrors => m_errors != null && m_errors.Any(kv => kv.Value != null && kv.Value.Count > 0);

        public Task ValidateAsync()
        {
            return Task.Run(() => Validate());
        }

        public void Validate()
        {
            lock (_lock)
            {
                var validationContext = new ValidationContext(this, null, null);
                var validationResults = new List<ValidationResult>();
                Validator.TryValidateObject(this, validationContext, validationResults, validateAllProperties: true);

                //clear previous errors from tested validation results
                m_errors.ToList().ForEach(kv =>
                {
                    // A stored key survives only if some result names it. With stored errors for
                    // Name and Age but results naming only Age, Name is removed and ErrorsChanged
                    // is raised for Name.
                    if (validationResults.All(r => r.MemberNames.All(m => m != kv.Key)))
                    {
                        //remove error
                        List<string> res;
                        m_errors.TryRemove(kv.Key, out res);

                        OnErrorsChanged(kv.Key);
                    }
                });

                // Groups results by member name, so a result naming two members lands in both
                // groups.
                var q =
                    from r in validationResults
                    from m in r.MemberNames
                    group r by m into g
                    select g;

                foreach (var prop in q)
                {
                    var messages = prop.Select(r => r.ErrorMessage).ToList();

                    //remove old
                    if (m_errors.ContainsKey(prop.Key))
                    {
                        List<string> old;
                        m_errors.TryRemove(prop.Key, out old);
                    }
                    // Stores the new messages in place of the old ones, and ErrorsChanged fires
                    // for each failing member on every run, even when its messages have not
                    // changed.
                    m_errors.TryAdd(prop.Key, messages);

                    OnErrorsChanged(prop.Key);
                }
            }
        }

        public void SuspendNotify()
        {
            m_notifysuspended = true;
        }

        public void ResumeNotify()
        {
            m_notifysuspended = false;
        }
    }
}
