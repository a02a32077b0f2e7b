/*
 * Keeps validation errors per property name and exposes them through INotifyDataErrorInfo.
 * ErrorsChanged is raised only when a list actually changes. AddError and RemoveError prevent
 * duplicates and drop a key once its list empties, so HasErrors is true exactly while some error
 * is stored.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

#endregion

namespace SelsaRen.Comply.Gui.Alerting.Models.Base
{
    public abstract class BaseValidationViewModel : BaseBindingViewModel, INotifyDataErrorInfo
    {
        #region  Helpers

        /// <summary>
        /// Maps a property name to its distinct error strings; no key is left holding an empty
        /// list.
        /// </summary>
        private readonly Dictionary<string, List<string>> m_validationErrors = new Dictionary<string, List<string>>();

        #endregion

        #region Constructors

        protected BaseValidationViewModel()
        {
        }

        #endregion

        #region INotifyDataErrorInfo

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;


        public bool HasErrors
        {
            get { return m_validationErrors.Any(); }
        }


        public void AddError(string propertyName, string error)
        {
            if (!m_validationErrors.ContainsKey(propertyName))
            {
                m_validationErrors[propertyName] = new List<string>();
            }


            // A repeated error is ignored and raises no ErrorsChanged.
            if (m_validationErrors[propertyName].Contains(error))
            {
                return;
            }

            m_validationErrors[propertyName].Add(error);

            RaiseErrorsChanged(propertyName);
        }

        public IEnumerable GetErrors(string propertyName)
        {
            var propErrors = new List<string>();

            // Null or empty names get an empty list.
            if (string.IsNullOrEmpty(propertyName))
            {
                return propErrors;
            }

            // On a miss, TryGetValue sets propErrors to null, so an unknown name returns null.
            m_validationErrors.TryGetValue(propertyName, out propErrors);

            return propErrors;
        }

        /// <summary>
        /// Returns null for an unknown name, an empty string for a null or empty name, and
        /// otherwise the errors joined by commas, for example "a,b".
        /// </summary>
        public string GetErrorsString(string propertyName)
        {
            var getErrors = GetErrors(propertyName);

            if (getErrors == null)
            {
                return null;
            }

            List<string> enumerable = getErrors.Cast<string>().ToList();

            return !enumerable.Any() ? string.Empty : string.Join(",", enumerable.ToArray());
        }

        public void RaiseErrorsChanged(string propertyName)
        {
            EventHandler<DataErrorsChangedEventArgs> handler = ErrorsChanged;

            if (handler != null)
            {
                handler(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }

        public void RemoveError(string propertyName, string error)
        {
            // Nothing happens, and no event is raised, when that error is not stored for the name.
            if (!m_validationErrors.ContainsKey(propertyName) || !m_validationErrors[propertyName].Contains(error))
            {
                return;
            }

            m_validationErrors[propertyName].Remove(error);
            if (m_validationErrors[propertyName].Count == 0)
            {
                m_validationErrors.Remove(propertyName);
            }

            RaiseErrorsChanged(propertyName);
        }

        #endregion
    }
}
