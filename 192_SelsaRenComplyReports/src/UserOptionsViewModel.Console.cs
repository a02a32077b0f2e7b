using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.WebForms.Reports.Options;

namespace SelsaRen.Comply.Reports
{
	/// <summary>
	/// The console's user options (006): read from and saved to the central through the reports model's messages; the data
	/// sources are the central's list.
	/// </summary>
	public partial class UserOptionsViewModel
	{
		private readonly ReportsModel m_model;
		private ObservableCollection<DataSourceViewModel> m_dataSources;

		public UserOptionsViewModel(ReportsModel model)
		{
			m_model = model;
		}

		/// <summary>
		/// Replaces the options and the data sources; data and dataSources must not be null.
		/// </summary>
		public void Init(UserOptionsData data, IEnumerable<DataSource> dataSources, InstanceName centralInstance)
		{
			DateTimeFormatString = data.DateTimeFormatString;
			ShowTimeAsUtc = data.ShowTimeAsUtc;
			CaseSensitiveSearch = data.CaseSensitiveSearch;
			QuickExportFormat = data.QuickExportFormat;
			m_dataSources = new ObservableCollection<DataSourceViewModel>(dataSources.Select(d => new DataSourceViewModel(d, centralInstance)));
			DataSourcesChanged();
		}

		public void DataSourcesChanged()
		{
			OnPropertyChanged(p => p.DataSources);
		}

		public UserOptionsData CurrentModelToUserOptions()
		{
			return new UserOptionsData
			{
				DateTimeFormatString = DateTimeFormatString,
				ShowTimeAsUtc = ShowTimeAsUtc,
				CaseSensitiveSearch = CaseSensitiveSearch,
				QuickExportFormat = QuickExportFormat
			};
		}

		public ReplyMessage<CommReportUserOptionsSaveMessage> Save()
		{
			return m_model.SendMessage(new CommReportUserOptionsSaveMessage(m_model.CurrentUser, CurrentModelToUserOptions().ToXmlString()), 30000);
		}
	}
}
