/*
 * Base for reports that query events through a ComplyDbManager and render through the Report
 * Viewer. The constructor creates the manager. Derived classes implement PrepareFiltersAndData to
 * add filters to its EventsView, and the helpers here add ordering, paging, row counts and string
 * report parameters. Report parameters accumulate in m_reportParameters until GetParameters
 * converts them for the viewer. Templates are parsed into RdlDocument objects, either from
 * embedded resources or from an XML string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Crd.Api.FluentApi;
using SelsaRen.Comply.Reports.Shared.Columns;
using SelsaRen.Comply.Reports.Util.Rdl;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;
using Microsoft.Reporting.WebForms;

namespace SelsaRen.Comply.Reports.Shared
{
    public abstract partial class ReportBase<T> : NotifyPropertyChanged<ReportBase<T>> where T : ReportDefinition
    {
        /// <summary>
        /// Name and value pairs kept in insertion order. Nothing in this class removes duplicates
        /// or clears the list.
        /// </summary>
        protected List<GenericReportParameter> m_reportParameters = new List<GenericReportParameter>();

        /// <summary>Last selected column type</summary>
        private ColumnType m_orderBy_ColumnType;
        /// <summary>Last selected sorting</summary>
        private bool m_orderBy_Descending;

        internal ReportBase(string connectionString, ManagerContext managerContext)
        {
            ConnectionString = connectionString;
            ManagerContext = managerContext;
            // Sets the invariant culture on the calling thread, which affects number and date
            // formatting done later on that thread.
            Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            // Reads ManagerContext, so it has to run after the assignment above.
            InitializeDbManager();
        }
        
        private ManagerContext ManagerContext { get; set; }
        public string ConnectionString { get; set; }
        public Pager Pager { get; set; }
        public ComplyDbManager Manager { get; set; }
        
        /// <summary>
        /// The report definition as found in RDLC file.
        /// </summary>
        protected RdlDocument ReportDefinition { get; set; }
        protected RdlDocument SubreportDefinition { get; set; }

        /// <summary>
        /// The report definition as defined by the user.
        /// </summary>
        public T Definition { get; set; }

        public string ProcessedTemplateAsString { get; set; }

        public abstract void PrepareFiltersAndData(bool isExport, bool isOnlyCount);
        public abstract object GetLocalReportForExport();

        /// <summary>
        /// Read an embedded XML report definition file.
        /// </summary>
        /// <param name="name">Name of the report.</param>
        /// <returns><see cref="RdlDocument"/> containing the report definition.</returns>
        protected RdlDocument ReadDefinition(string name)
        {
            // The name must be a full manifest resource name. If no resource matches,
            // GetManifestResourceStream returns null and the StreamReader constructor throws.
            var stream = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(name));

            var doc = new RdlDocument();
            doc.Load(stream);

            return doc;
        }

        protected void InitializeDbManager()
        {
            Manager = SqlSettings.GetNewDbManagerForCurrentDataSource(ManagerContext);
        }

        public virtual LocalReport ShowInViewer(ReportViewer reportViewer, Pager pager, bool isExport)
        {
            // Derived reports that support display override this.
            throw new NotSupportedException();
        }

        public ColumnType OrderBy_ColumnType
        {
            get { return m_orderBy_ColumnType; }
            // Each setter raises a change notification for the property it sets.
            set { m_orderBy_ColumnType = value; OnPropertyChanged(p => p.OrderBy_ColumnType); }
        }

        public bool OrderBy_Descending
        {
            get { return m_orderBy_Descending; }
            set { m_orderBy_Descending = value; OnPropertyChanged(p => p.OrderBy_Descending); }
        }

        /// <summary>Orders the results by the specified column</summary>
        private OrderByColumn[] GetOrderBy()
        {
            // Always a single sort column, built from the last selected column type and direction.
            var orderByColumn = new OrderByColumn();
            orderByColumn.ColumnType = OrderBy_ColumnType;
            orderByColumn.Descending = OrderBy_Descending;

            return new[] {orderByColumn};
        }

        public void SetOrderBy()
        {
            var values = GetOrderBy();
            var orderByColumns = values.Select(c => new EntitySetOrderByColumn<EventView>
                                                        {
                                                            PropertyName = c.Column.SourceExpression,
                                                            Descending = c.Descending
                                                        }).ToList();

            // RowVersion is appended as the last sort key, with the main column's direction, so
            // rows with equal sort values keep a fixed order between page requests.
            var orderBy = values.FirstOrDefault();
            var descending = orderBy != null && orderBy.Descending;

            var ev = Expression.Parameter(typeof (EventView), "ev");
            // Builds ev => ev.RowVersion through reflection on the getter declared in
            // BaseEntity<Guid>.
            var keyExpression = Expression.Lambda<Func<EventView, object>>(Expression.Property(ev, typeof (BaseEntity<Guid>).GetMethod("get_RowVersion")), ev);

            orderByColumns.Add(new EntitySetOrderByColumn<EventView>
                                                                {
                                                                    PropertyName = keyExpression,
                                                                    Descending = descending
                                                                });

            Manager.EventsView.OrderByColumns = orderByColumns;
        }

        public void UpdateTotalRows()
        {
            // A new manager drops the filters added earlier. The count-only preparation then adds
            // filters without ordering or paging. Pager must already be set.
            InitializeDbManager();
            PrepareFiltersAndData(true, true);
            Pager.TotalRows = Manager.EventsView.GetCount();
        }

        public void UpdateTotalRows(Pager pager)
        {
            // Unlike the overload above, this one keeps the current manager and the filters
            // already on it.
            Pager = pager;
            PrepareFiltersAndData(true, true);
            Pager.TotalRows = Manager.EventsView.GetCount();
        }

        /// <summary>
        /// Restricts the events to the rows of the current page.
        /// </summary>
        public void SetPaging()
        {
            // Adds the row range of the current page to the query.
            Manager.EventsView.AppendFilter(Pager.FromRow, Pager.ToRow);

            //report is not cached, so data should be reloaded
            if (Manager.EventsView.Count() == 0 && Pager.CurrentPage != 1)
            {
                // A later page that returned no rows gets the real total, and the pager then moves
                // to the last page.
                Pager.TotalRows = Manager.EventsView.GetCount(); //refresh total row count
                Pager.GoToLastPage();
            }
            else
                Pager.TotalRows = 10000000;
        }

        /// <summary>
        /// Adds current date and time in UTC and local time
        /// </summary>
        public void AddDateTimeInfo()
        {
            AddReportParameter("DateTimeInfo", Manager.ManagerContext.GetDateTimeInfo());
        }

        protected void AddReportParameter(string name, string value)
        {
            m_reportParameters.Add(new GenericReportParameter { Name = name, Value = value });
        }

        public ReportParameter[] GetParameters()
        {
            // Converted in insertion order, so every added entry, duplicates included, is passed
            // to the viewer.
            return m_reportParameters.Select(p => new ReportParameter(p.Name, p.Value)).ToArray();
        }

        /// <summary>
        /// Loads the subreport definition (holding data-centric information).
        /// </summary>
        /// <param name="templateXmlString">Definition of the template in XML format.</param>
        /// <returns>Report definition as defined in the XML file.</returns>
        /// <exception cref="System.Exception">Empty of NULL <paramref name="templateXmlString"/> is not allowed.</exception>
        internal RdlDocument GetSubreportDefinitionFromXmlString(string templateXmlString)
        {
            // Null, empty and whitespace-only strings all end in the exception below.
            if (!StringHelper.IsNullOrWhiteSpace(templateXmlString))
            {
                var textReader = new StringReader(templateXmlString);
                var doc = new RdlDocument();
                doc.Load(textReader);
                return doc;
            }
            throw new Exception("Can't create report definition from empty string");
        }
    }
}
