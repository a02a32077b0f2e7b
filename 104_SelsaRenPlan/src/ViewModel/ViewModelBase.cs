/*
 * Adds data-annotation validation, per-property error tracking and a busy flag to view models.
 * Validate runs the validator over all properties under a lock and updates the m_errors entries.
 * For each property it touches, it raises ErrorsChanged and rebuilds the flat AllErrors list. That
 * rebuild is posted to the synchronization context captured at construction when it is called from
 * another thread, which lets ValidateAsync validate on the thread pool.
 */
using SelsaRen.Plan.DataModel;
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

namespace SelsaRen.Plan.ViewModel
{
	public class ViewModelBase : BindingAndDisposable
	{
		private readonly ConcurrentDictionary<string, List<string>> m_errors = new ConcurrentDictionary<string, List<string>>();	
		private bool m_IsBusyIndicator;
		private ObservableCollection<string> m_allErrors = new ObservableCollection<string>();
		private readonly object _lock = new object();
		/// <summary>
		/// Captured when the instance is constructed; when it is null, AllErrors is filled on
		/// whichever thread calls FillAllErrors.
		/// </summary>
		private readonly SynchronizationContext m_syncContext = SynchronizationContext.Current;

		public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

		public void OnErrorsChanged(string propertyName)
		{
			var handler = ErrorsChanged;
			
			if (handler != null)
				handler(this, new DataErrorsChangedEventArgs(propertyName));

			FillAllErrors();
		}

		private void FillAllErrors()
		{
			// The snapshot is taken now, so a posted fill uses the error lists present at this
			// moment.
			var snapshot = m_errors.Values.ToList();
			Action fill = () =>
			{
				AllErrors.Clear();
				snapshot.ForEach(strList =>
					{
						foreach (var err in strList)
						{
							AllErrors.Add(err);
						}
					});
			};
			if (m_syncContext != null && SynchronizationContext.Current != m_syncContext)
				m_syncContext.Post(_ => fill(), null);
			else
				fill();
		}

		[XmlIgnore]
		public ObservableCollection<string> AllErrors
		{
			get { return m_allErrors; }
			private set { m_allErrors = value; }
		}

    #region INotifyDataErrorInfo

		public IEnumerable GetErrors(string propertyName)
		{
			if (propertyName != null)
			{
				List<string> errors;
				m_errors.TryGetValue(propertyName, out errors);
				// A property with no recorded errors yields null.
				return errors;
			}
			else
			{
				return new List<string>();
			}
		}

		[XmlIgnore]
		public bool HasErrors { get { return m_errors.Any(kv => kv.Value != null&& kv.Value.Count > 0); } }
		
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
				// Passing true checks all validation attributes, not only required ones.
				Validator.TryValidateObject(this, validationContext, validationResults, true);
				
				//clear previous errors from tested entity
				foreach (var kv in m_errors.ToList())//use ToList fix calls Enumerator.MoveNext in a loop
				{
					// A key is removed when no new result names it; for example, once Name passes,
					// its old entry goes and ErrorsChanged fires for Name.
					if (validationResults.All(r => r.MemberNames.All(m => m != kv.Key)))
					{
						List<string> outLi;
						m_errors.TryRemove(kv.Key, out outLi);
						OnErrorsChanged(kv.Key);
					}
				}
				//add current errors
				foreach (var ge in validationResults.SelectMany(r => r.MemberNames, (r, m) => new { r, m }).GroupBy(a => a.m, a => a.r))
				{
					var errorsList = ge.Select(r => r.ErrorMessage).ToList();
					if (m_errors.ContainsKey(ge.Key))
					{
						List<string> outList;
						// Removing and then adding replaces the stored list for a property that
						// still has errors.
						m_errors.TryRemove(ge.Key, out outList);
					}
					m_errors.TryAdd(ge.Key, errorsList);
					OnErrorsChanged(ge.Key);
				}
			}
		}
		#endregion

		#region INotifyPropertyChanged
		public virtual bool IsBusyIndicator
		{
			get { return m_IsBusyIndicator; }
			set
			{
				m_IsBusyIndicator = value;
				RaisePropertyChanged(() => IsBusyIndicator);
			}
		}
		#endregion
	}
}
