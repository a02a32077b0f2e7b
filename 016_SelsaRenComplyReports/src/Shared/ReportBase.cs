using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Crd.Api.FluentApi;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Comply.Reports.Shared.Columns;
using Microsoft.Reporting.WebForms;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.IO;
using SelsaRen.Comply.Shared.Types;

using System.Linq.Expressions;

using SelsaRen.Comply.Reports.Util.Rdl;
using System.Threading;
using System.Globalization;

namespace SelsaRen.Comply.Reports.Shared
{
    /// <summary>
    /// Abstract base for all Comply reports
    /// </summary>
    /// <para>Extends NotifyPropertyChanged which means it tells the GUI if a property has been changed.</para>
    public abstract class ReportBase<T> : NotifyPropertyChanged<ReportBase<T>> where T : ReportDefinition
    {
        /// <summary>
        /// Username to use for all operations and report data
        /// </summary>
        public string Username { get; set; }
        /// <summary>
        /// Current manager context
        /// </summary>
        private ManagerContext ManagerContext { get; set; }
        /// <summary>
        /// All report parameters for SSRS
        /// </summary>
        protected List<GenericReportParameter> m_reportParameters = new List<GenericReportParameter>();
        
        internal ReportBase(ManagerContext managerContext, string username)
        {
            ManagerContext = managerContext;
            Username = username;

            // This is to make sure that SSRS will get the date and time in the invariant culture
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }
        /// <summary>
        /// Pager for the report
        /// </summary>
        public Pager Pager { get; set; }
        /// <summary>
        /// Manager for database
        /// </summary>
        public ComplyDbManager Manager { get; set; }
        /// <summary>
        /// Database connection
        /// </summary>
        public SqlConnection SqlConnection { get; set; }
        /// <summary>
        /// Rdl document definition for export.
        /// </summary>
        protected RdlDocument ExportDefinition { get; set; }
        /// <summary>
        /// Rdl document definition for preview.
        /// </summary>
        protected RdlDocument PreviewDefinition { get; set; }
        /// <summary>
        /// Rdl document definition for before after subreports.
        /// </summary>
        protected RdlDocument BeforeAfterSubreportDefinition { get; set; }
        /// <summary>
        /// Current report definition,
        /// all current report parameters.
        /// </summary>
        public T Definition { get; set; }

        /// <summary>
        /// Reads the associated rdl file for this report.
        /// </summary>
        /// <param name="name">The name of the rdl file.</param>
        /// <returns>The rdl file as an <see cref="RdlDocument"/></returns>
        protected RdlDocument ReadDefinition(string name)
        {
            // Throws if no embedded resource matches the name, because GetManifestResourceStream
            // then returns null. The name must be the full manifest resource name.
            var stream = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(name));
            var document = new RdlDocument();
            document.Load((TextReader)stream);
            return document;
        }

        /// <summary>
        /// Initialize a new db manager
        /// </summary>
        /// <param name="isSqlConnectionManuallyManaged">If true a separately managed sql connection is used for the manager</param>
        public void InitializeDbManager(bool isSqlConnectionManuallyManaged = false)
        {
            if (isSqlConnectionManuallyManaged)
            {
                // The caller owns this connection and must open it with OpenSqlConnection before
                // use and close it afterwards.
                SqlConnection = new SqlConnection(SqlSettings.CrdConnectionString);
                Manager = new ComplyDbManager(SqlConnection, ManagerContext);
            }
            else
            {
                // Here the connection comes from SqlSettings. SqlConnection is left as it was, so
                // OpenSqlConnection and CloseSqlConnection must not be relied on in this mode.
                Manager = SqlSettings.GetNewDbManager(ManagerContext);
            }
        }
        /// <summary>
        /// Opens a sql connection 
        /// </summary>
        public void OpenSqlConnection()
        {
            SqlConnection.Open();
        }
        /// <summary>
        /// Closes the sql connection
        /// </summary>
        public void CloseSqlConnection()
        {
            SqlConnection.Close();
        }

        #region OrderBy
        /// <summary>
        /// Sorting column in the report
        /// </summary>
        ColumnType m_orderBy_ColumnType;
        /// <summary>
        /// Sorting column in the report
        /// </summary>
        public ColumnType OrderBy_ColumnType
        {
            get { return m_orderBy_ColumnType; }
            set
            {
                m_orderBy_ColumnType = value;
                // The OrderBy column list on the definition is only kept in sync when it exists,
                // and only its first entry is updated. An empty array here throws.
                if (this.Definition.OrderBy != null)
                    this.Definition.OrderBy[0].ColumnType = value;
                OnPropertyChanged(p => p.OrderBy_ColumnType);
            }
        }

        /// <summary>
        /// Sorting order for the report
        /// </summary>
        bool m_orderBy_Descending;
        /// <summary>
        /// Sorting order for the report
        /// </summary>
        public bool OrderBy_Descending
        {
            get { return m_orderBy_Descending; }
            set
            {
                m_orderBy_Descending = value;
                // Same rule as OrderBy_ColumnType: only the first OrderBy entry of the definition
                // follows this value.
                if (this.Definition.OrderBy != null)
                    this.Definition.OrderBy[0].Descending = value;
                OnPropertyChanged(p => p.OrderBy_Descending);
            }
        }

        /// <summary>
        /// Gets the orderby 
        /// </summary>
        /// <returns>Returns an array of ORderByColumn from OrderBy properties</returns>
        private OrderByColumn[] GetOrderBy()
        {
            return new OrderByColumn[]{new OrderByColumn()
                {
                    ColumnType = this.OrderBy_ColumnType,
                    Descending = this.OrderBy_Descending
                }};
        }

        /// <summary>
        /// Prepares manager for sorting 
        /// </summary>
        /// <param name="manager">manager which is being used currently.</param>
        public void SetOrderBy(ComplyDbManager manager)
        {
            var orderBy = GetOrderBy();

            var orderByColumns = orderBy.Select(c =>
                new EntitySetOrderByColumn<EventView>()
                {
                    PropertyName = c.Column.SourceExpression,
                    Descending = c.Descending,
                }).ToList();

            // The secondary sort follows the direction of the primary column, so ties are ordered
            // consistently in the same direction. GetOrderBy always returns one element, so first
            // is never null here.
            var first = orderBy.FirstOrDefault();

            // RowVersion is appended as a final sort key so rows that share the primary column
            // value keep a stable order between pages.
            orderByColumns.Add(new EntitySetOrderByColumn<EventView>()
            {
                PropertyName = ev => ev.RowVersion,
                Descending = first.Descending,
            });

            manager.EventsView.OrderByColumns = orderByColumns;
        }
        #endregion

        #region Paging
        /// <summary>
        ///  Count total number of rows from database
        /// </summary>
        public void UpdateTotalRows()
        {
            // Replaces any existing Manager with a new one on the shared connection setting. A
            // manually managed SqlConnection from an earlier call is not reused here.
            InitializeDbManager();

            PrepareFiltersAndData(true, true, Manager);
            Pager.TotalRows = Manager.EventsView.GetCount();
        }

        /// <summary>
        /// Gets total number of rows from database + sets the pager
        /// </summary>
        public void UpdateTotalRows(Pager pager)
        {
            InitializeDbManager();

            // The pager has to be assigned before PrepareFiltersAndData runs, because
            // implementations may read Pager while building filters.
            Pager = pager;

            PrepareFiltersAndData(true, true, Manager);
            Pager.TotalRows = Manager.EventsView.GetCount();
        }

        public long GetTotalRows()
        {
            // Uses a separate manager, so the count query leaves Manager and its filters
            // unchanged.
            var manager = SqlSettings.GetNewDbManager(ManagerContext);
            PrepareFiltersAndData(true, true, manager);
            return manager.EventsView.GetCount();
        }

        /// <summary>
        /// Prepare manager for paging.
        /// </summary>
        /// <param name="manager">The manager which is being used during the neccessary operations.</param>
        public void SetPaging(ComplyDbManager manager)
        {

            // Narrows the event view to the current page's row range; the count below is then the
            // number of rows on this page only.
            manager.EventsView.AppendFilter(Pager.FromRow, Pager.ToRow);
            // Redirect to the last page if current page is empty
            if (manager.EventsView.Count() == 0 && Pager.CurrentPage != 1)
            {
                // An empty page that is not the first means the view has shrunk. The full count is
                // taken so GoToLastPage can work out the last page that still holds rows.
                Pager.TotalRows = manager.EventsView.GetCount();
                Pager.GoToLastPage();
            }

            else Pager.TotalRows = 10000000;
        }
        #endregion
        /// <summary>
        /// Adds a report parameter of type DateTimeInfo with the current timezone and date time format on the current user.
        /// </summary>
        public void AddDateTimeInfo()
        {
            // The value comes from the manager context of the user this report was created for.
            AddReportParameter("DateTimeInfo", ManagerContext.GetDateTimeInfo());
        }

        /// <summary>
        /// Add a parameter to the current report parameters.
        /// </summary>
        /// <param name="name">Name of the property</param>
        /// <param name="value">Value of the property</param>
        protected void AddReportParameter(string name, string value)
        {
            m_reportParameters.Add(new GenericReportParameter { Name = name, Value = value });
        }
        /// <summary>
        /// Gets all current report parameters.
        /// </summary>
        /// <returns>All current report parameters.</returns>
        public ReportParameter[] GetParameters()
        {
            // Parameters accumulate in the order they were added. Adding the same name twice
            // produces two parameters with that name.
            return m_reportParameters.Select(p => new ReportParameter(p.Name, p.Value)).ToArray();
        }

        /// <summary>
        /// Creates a report definition from an xml string.
        /// </summary>
        /// <param name="templateXmlString">String containing report's xml structure.</param>
        internal RdlDocument GetSubreportDefinitionFromXmlString(string templateXmlString)
        {
            // Empty or whitespace-only templates are rejected so that a subreport definition is
            // never loaded from empty XML.
            if (!StringHelper.IsNullOrWhiteSpace(templateXmlString))
            {
                var reader = new StringReader(templateXmlString);
                var document = new RdlDocument();
                document.Load((TextReader)reader);
                return document;
            }
            else
            {
                throw new Exception("Can't create report definition from empty string");
            }
        }

        /// <summary>
        /// Gets the events
        /// </summary>
        /// <returns>Returns all EventView reader from the database</returns>
        public IEnumerable<EventView> GetEventsReader()
        {            
            // Returns null rather than an empty sequence when InitializeDbManager has not been
            // called, so callers must check the result.
            if (Manager != null)
            {
                return Manager.EventsView.GetReader();
            }
            return null;
        }

        /// <summary>
        /// Method to Prepare Filters and Load Data.
        /// <para>This method assembles the filter predicates and the data to show in the report.</para>
        /// </summary>
        /// <param name="isExport">Export mode or preview mode.</param>
        /// <param name="isOnlyCount">If true only paging will be applied.</param>
        /// <param name="manager">Manager for database</param>
        public abstract void PrepareFiltersAndData(bool isExport, bool isOnlyCount, ComplyDbManager manager);
        /// <summary>
        /// Gets the local report for export
        /// </summary>
        /// <param name="isSqlConnectionManuallyManaged">If true the sql connection is managed manually</param>
        /// <returns>Returns local report for export</returns>
        public abstract object GetLocalReportForExport (bool isSqlConnectionManuallyManaged = false);
        /// <summary>
        /// Load the templates for this report
        /// </summary>
        public abstract void LoadTemplates();
    }
}
