namespace SelsaRen.Comply.Reports.Common
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using SelsaRen.Comply.Reports.Custom;
    using SelsaRen.Comply.Reports.Shared;
    using SelsaRen.Comply.Reports.Shared.Columns;
    using SelsaRen.Comply.Shared;
    using SelsaRen.Comply.Shared.Alerts;
    using SelsaRen.Comply.Shared.Messages;
    using SelsaRen.Comply.Shared.Types;
    using SelsaRen.Comply.Shared.Types.Entities;

    /// <summary>
    /// The reports screens of the console (006): the report data, definitions and options come from the central through
    /// messages, which the console sends (it sets SendMessageHandler).
    /// </summary>
    public partial class ReportsModel
    {
        /// <summary>
        /// Sends a message to the central and waits for its reply; set by the console.
        /// </summary>
        public static Func<CommMessageBase, int, ReplyMessage<CommMessageBase>> SendMessageHandler { get; set; }

        public ReplyMessage<T> SendMessage<T>(T message, int timeoutMiliseconds) where T : CommMessageBase
        {
            var reply = SendMessageHandler(message, timeoutMiliseconds);
            return reply.Success ? reply.ConvertToGeneric<T>() : new ReplyMessage<T>(reply.Error, reply.StackTrace);
        }

        public Task<ReplyMessage<T>> SendMessageAsync<T>(T message, int timeoutMiliseconds) where T : CommMessageBase
        {
            return Task.Factory.StartNew(() => SendMessage(message, timeoutMiliseconds));
        }

        public string CurrentUser
        {
            get { return Environment.UserDomainName + "\\" + Environment.UserName; }
        }

        private bool m_isCustomReports;

        public bool IsCustomReports
        {
            get { return m_isCustomReports; }
            set { m_isCustomReports = value; OnPropertyChanged(p => p.IsCustomReports); }
        }

        public ObservableCollection<DataSource> DataSources { get; set; }

        public ReplyMessage<CommReportUserOptionsGetMessage> GetUserOptions()
        {
            return SendMessage(new CommReportUserOptionsGetMessage(CurrentUser), 1800000);
        }

        #region Common reports

        private CommonDefinition m_commonDefinition;

        public CommonDefinition CommonDefinition
        {
            get { return m_commonDefinition; }
            set { m_commonDefinition = value; OnPropertyChanged(p => p.CommonDefinition); }
        }

        private CommonReport m_commonReport;

        public CommonReport CommonReport
        {
            get { return m_commonReport; }
            set { m_commonReport = value; OnPropertyChanged(p => p.CommonReport); }
        }

        /// <summary>
        /// Opens a report of the list: a copy of its definition (with its default parameters) and a report on it that
        /// starts on page 1, newest first.
        /// </summary>
        public void SelectCommonDefinition(CommonDefinition definition)
        {
            var commonDefinition = CommonDefinition.Copy(definition);
            Pager = new Pager { RowsPerPage = ReportingConfiguration.Instance.PageSize, CurrentPage = 1 };
            OrderBy_ColumnType = ColumnType.StartTime;
            OrderBy_Descending = true;
            CommonDefinition = commonDefinition;
            CommonReport = new CommonReport(commonDefinition) { Pager = Pager };
        }

        #endregion

        #region Order by

        private ColumnType m_orderBy_ColumnType = ColumnType.StartTime;

        public ColumnType OrderBy_ColumnType
        {
            get { return m_orderBy_ColumnType; }
            set { m_orderBy_ColumnType = value; OnPropertyChanged(p => p.OrderBy_ColumnType); }
        }

        private bool m_orderBy_Descending = true;

        public bool OrderBy_Descending
        {
            get { return m_orderBy_Descending; }
            set { m_orderBy_Descending = value; OnPropertyChanged(p => p.OrderBy_Descending); }
        }

        #endregion

        #region Custom reports

        public Guid NewDefinitionId { get; private set; }

        private ObservableCollection<ReportDefinitionEntity> m_definitions;

        public ObservableCollection<ReportDefinitionEntity> Definitions
        {
            get { return m_definitions; }
            set { m_definitions = value; OnPropertyChanged(p => p.Definitions); }
        }

        /// <summary>
        /// The user's definition without a name: what the new report starts from.
        /// </summary>
        public ReportDefinitionEntity DefaultDefinition { get; set; }

        private ReportDefinitionEntity m_selectedCustomDefinitionEntity;

        public ReportDefinitionEntity SelectedCustomDefinitionEntity
        {
            get { return m_selectedCustomDefinitionEntity; }
            set { m_selectedCustomDefinitionEntity = value; OnPropertyChanged(p => p.SelectedCustomDefinitionEntity); }
        }

        private CustomReportDefinition m_customDefinition;

        public CustomReportDefinition CustomDefinition
        {
            get { return m_customDefinition; }
            set { m_customDefinition = value; OnPropertyChanged(p => p.CustomDefinition); }
        }

        private CustomReport m_customReport;

        public CustomReport CustomReport
        {
            get { return m_customReport; }
            set { m_customReport = value; OnPropertyChanged(p => p.CustomReport); }
        }

        public ReplyMessage<CommReportCustomDefinitionsListMessage> GetCustomReportDefinitions()
        {
            return SendMessage(new CommReportCustomDefinitionsListMessage(CurrentUser), 1800000);
        }

        /// <summary>
        /// A new definition: the user's default one's columns and order (the events view saves the columns chosen for the new
        /// report there), else every output column, newest first; no filter, a new Id, owned by the current user.
        /// </summary>
        public ReportDefinitionEntity GetNewReportDefinition()
        {
            var defaultReportDefinition = new CustomReportDefinition()
            {
                FilterProxy = new List<Condition>(),
                DisplayColumns = new[] { CommonDefinition.AllOutputColumns.Select(t => new OutputColumn() { ColumnType = t }).ToArray() },
                OrderBy = new[] { new OrderByColumn() { ColumnType = ColumnType.StartTime, Descending = true } },
            };
            if (DefaultDefinition != null && DefaultDefinition.DefinitionData != null)
            {
                var userDefault = CustomReportDefinition.GetDefinitionData(DefaultDefinition);
                defaultReportDefinition.DisplayColumns = userDefault.DisplayColumns;
                defaultReportDefinition.OrderBy = userDefault.OrderBy;
            }
            var definition = new ReportDefinitionEntity();
            definition.Id = Guid.NewGuid();
            definition.DefinitionData = defaultReportDefinition.GetDefinitionDataBinary();
            definition.DefinitionName = "New report";
            definition.UserName = CurrentUser;
            NewDefinitionId = definition.Id;
            return definition;
        }

        /// <summary>
        /// Opens a saved (or the new) definition: its stored filter, columns and order, on page 1.
        /// </summary>
        public void SelectCustomDefinition(ReportDefinitionEntity entity)
        {
            SelectedCustomDefinitionEntity = entity;
            var customDefinition = CustomReportDefinition.GetDefinitionData(entity);
            Pager = new Pager { RowsPerPage = ReportingConfiguration.Instance.PageSize, CurrentPage = 1 };
            OrderBy_ColumnType = customDefinition.OrderBy[0].ColumnType;
            OrderBy_Descending = customDefinition.OrderBy[0].Descending;
            CustomDefinition = customDefinition;
            CustomReport = new CustomReport(customDefinition) { Pager = Pager };
        }

        private ObservableCollection<OutputColumn> m_displayedColumnsEditable;

        public ObservableCollection<OutputColumn> DisplayedColumnsEditable
        {
            get { return m_displayedColumnsEditable; }
            set { m_displayedColumnsEditable = value; OnPropertyChanged(p => p.DisplayedColumnsEditable); }
        }

        private ObservableCollection<OutputColumn> m_availableDisplayColumns;

        public ObservableCollection<OutputColumn> AvailableDisplayColumns
        {
            get { return m_availableDisplayColumns; }
            set { m_availableDisplayColumns = value; OnPropertyChanged(p => p.AvailableDisplayColumns); }
        }

        public IEnumerable<OutputColumn> AllDisplayColumns
        {
            get { return CommonDefinition.AllOutputColumns.Select(t => new OutputColumn() { ColumnType = t }); }
        }

        #endregion

        private bool m_isCommonFilterVisible;

        public bool IsCommonFilterVisible
        {
            get { return m_isCommonFilterVisible; }
            set { m_isCommonFilterVisible = value; OnPropertyChanged(p => p.IsCommonFilterVisible); }
        }

        private bool m_isCustomFilterVisible;

        public bool IsCustomFilterVisible
        {
            get { return m_isCustomFilterVisible; }
            set { m_isCustomFilterVisible = value; OnPropertyChanged(p => p.IsCustomFilterVisible); }
        }

        /// <summary>
        /// What the command line's export_report reads: the open report's definition with the user's options.
        /// </summary>
        public CliReportDefinition GetCliDefinition()
        {
            return new CliReportDefinition
            {
                CommonDefinition = IsCustomReports ? null : CommonDefinition,
                CustomDefinition = IsCustomReports ? CustomDefinition : null,
                UserOptions = UserOptions != null ? UserOptions.CurrentModelToUserOptions() : null,
                ExportReportType = IsCustomReports ? ExportReportType.Custom : ExportReportType.Common
            };
        }
    }
}
