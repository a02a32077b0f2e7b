/*
 * Holds an editable copy of one user's report options for a form and raises PropertyChanged
 * whenever a value is set, even to the same value. The constructor copies the fields from a
 * UserOptionsData. Setting ActiveDataSourceId also looks up the matching data source in the
 * database and replaces ActiveDataSource, so one change raises two notifications. UpdateOptions
 * rebuilds a UserOptionsData from the current values and saves it for the signed-in user. Every
 * database lookup opens its own manager through SqlSettings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Crd.Api.FluentApi;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.WebForms.Reports.Options;

namespace SelsaRen.Comply.Reports
{
	/// <summary>
	/// A non-intrusive class for UserOptionsForm. Property Changed event will fire from model, UserOptionsForm will just bind a method to this property to handle what happens in this case.
	/// </summary>
	public partial class UserOptionsViewModel : INotifyPropertyChanged
	{
		public UserOptionsViewModel(UserOptionsData data)
		{
			DateTimeFormatString = data.DateTimeFormatString;
			ShowTimeAsUtc = data.ShowTimeAsUtc;
			CaseSensitiveSearch = data.CaseSensitiveSearch;
			// Requires data.ActiveDataSource to be non-null. Its Id goes through the setter below,
			// which loads the matching view model.
			ActiveDataSourceId = data.ActiveDataSource.Id;
			QuickExportFormat = data.QuickExportFormat;
		}

		private string m_dateTimeFormatString;
		public string DateTimeFormatString
		{
			get { return m_dateTimeFormatString; }
			set
			{
				m_dateTimeFormatString = value;
				OnPropertyChanged(o => o.DateTimeFormatString);
			}
		}

		private bool m_showTimeAsUtc;
		public bool ShowTimeAsUtc
		{
			get { return m_showTimeAsUtc; }
			set
			{
				m_showTimeAsUtc = value;
				OnPropertyChanged(o => o.ShowTimeAsUtc);
			}
		}

		private bool m_CaseSensitiveSearch;
		public bool CaseSensitiveSearch
		{
			get { return m_CaseSensitiveSearch; }
			set
			{
				m_CaseSensitiveSearch = value;
				OnPropertyChanged(o => o.CaseSensitiveSearch);
			}
		}

		private DataSourceViewModel m_activeDataSourceViewModel;
		public DataSourceViewModel ActiveDataSource
		{
			get { return m_activeDataSourceViewModel; }
			set
			{
				m_activeDataSourceViewModel = value;
				OnPropertyChanged(o => o.ActiveDataSource);
			}
		}

		private Guid m_activeDataSourceId;
		public Guid ActiveDataSourceId
		{
			get { return m_activeDataSourceId; }
			set
			{
				m_activeDataSourceId = value;
				OnPropertyChanged(o => o.ActiveDataSourceId);

				// An Id with no matching row leaves ActiveDataSource null.
				ActiveDataSource = GetDataSourceViewModelFromId(m_activeDataSourceId);
			}
		}

		private string m_quickExportFormat;
		public string QuickExportFormat
		{
			get { return m_quickExportFormat; }
			set
			{
				m_quickExportFormat = value;
				OnPropertyChanged(p => p.QuickExportFormat);
			}
		}

		public ObservableCollection<DataSourceViewModel> DataSources
		{
			// While m_dataSources is null, each read queries all data sources and returns a new
			// collection, so two reads do not give the same instance.
			get { return m_dataSources ?? new ObservableCollection<DataSourceViewModel>(GetDataSources().Select(ds => new DataSourceViewModel(ds))); }
		}

		private IEnumerable<DataSource> GetDataSources()
		{
			var manager = SqlSettings.GetNewDbManager();
			// Each row's Data is decoded into a DataSource by CryptoDeserialize.
			var dataSources = manager.DataSources.Select(ds => ds.Data.CryptoDeserialize<DataSource>());
			return dataSources;
		}

		private DataSourceViewModel GetDataSourceViewModelFromId(Guid dataSourceId)
		{
			var manager = SqlSettings.GetNewDbManager();
			manager.DataSources.AppendFilter(ds => ds.Id, EntitySetFilterConstants.Equal, dataSourceId);
			var dataSource = manager.DataSources.FirstOrDefault();

			if (dataSource != null)
				return new DataSourceViewModel(dataSource.Data.CryptoDeserialize<DataSource>());

			return null;
		}

		private DataSource GetDataSourceFromId(Guid dataSourceId)
		{
			var manager = SqlSettings.GetNewDbManager();
			manager.DataSources.AppendFilter(ds => ds.Id, EntitySetFilterConstants.Equal, dataSourceId);
			var dataSource = manager.DataSources.FirstOrDefault();

			if (dataSource != null)
				return dataSource.Data.CryptoDeserialize<DataSource>();

			return null;
		}

		private DataSourceViewModel GetDataSourceFromName(string dataSourceName)
		{
			var manager = SqlSettings.GetNewDbManager();
			manager.DataSources.AppendFilter(ds => ds.Name, EntitySetFilterConstants.Equal, dataSourceName);
			var dataSource = manager.DataSources.FirstOrDefault();

			if (dataSource != null)
				return new DataSourceViewModel(dataSource.Data.CryptoDeserialize<DataSource>());

			return null;
		}

		/// <summary>
		/// The data source is re-read from the database by ActiveDataSourceId rather than taken
		/// from ActiveDataSource. Save with no arguments writes under the current username.
		/// </summary>
		public void UpdateOptions()
		{
			var options = new UserOptionsData
			{
				DateTimeFormatString = DateTimeFormatString,
				ShowTimeAsUtc = ShowTimeAsUtc,
				CaseSensitiveSearch = CaseSensitiveSearch,
				ActiveDataSource = GetDataSourceFromId(ActiveDataSourceId),
				QuickExportFormat = QuickExportFormat
			};
			options.Save();
		}

		/// <summary>
		/// Removes the row whose Id equals ActiveDataSourceId. ActiveDataSourceId itself is left
		/// unchanged, and only DataSources is announced, so bound lists re-read it.
		/// </summary>
		public void DeleteSelectedDataSource()
		{
			var manager = SqlSettings.GetNewDbManager();
			manager.DataSources.AppendFilter(ds => ds.Id, EntitySetFilterConstants.Equal, ActiveDataSourceId);
			var ds = manager.DataSources.FirstOrDefault();
			manager.DataSources.Remove(ds);
			manager.Save();

			OnPropertyChanged(o => o.DataSources);
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		/// <summary>
		/// Turns a property lambda such as o =&gt; o.ShowTimeAsUtc into its name through
		/// Meta.GetName before raising the event.
		/// </summary>
		protected void OnPropertyChanged(Expression<Func<UserOptionsViewModel, object>> expression)
		{
			OnPropertyChanged(Meta.GetName(expression));
		}

		/// <summary>
		/// This is the same format string that UserOptionsData writes as its default.
		/// </summary>
		public void ResetDateTimeFormatString()
		{
			DateTimeFormatString = "MM/dd/yyyy hh:mm:ss.fff tt";
		}

		public void ResetShowTimeAsUtc()
		{
			ShowTimeAsUtc = false;
		}

		public void ResetCaseSensitiveSearch()
		{
			CaseSensitiveSearch = false;
		}

		/// <summary>
		/// Points at the data source named "Current CRD", the same one UserOptionsData picks by
		/// default. A missing row makes .Id throw NullReferenceException.
		/// </summary>
		public void ResetActiveDataSource()
		{
			ActiveDataSourceId = GetDataSourceFromName("Current CRD").Id;

		}

		/// <summary>
		/// Raises the two notifications without changing any value, so bindings re-read DataSources
		/// (queried again while m_dataSources is null) and ActiveDataSource.
		/// </summary>
		public void ReloadDataSources()
		{
			OnPropertyChanged(p => p.DataSources);
			OnPropertyChanged(p => p.ActiveDataSource);
		}
	}
}
