/*
 * Connection strings and database managers are built here for the main store and for the data
 * source the user has picked in report options. An RDL report template's tablix is rebuilt from a
 * report definition's display-column groups: every group but the last becomes a nested row group,
 * and the last group becomes the details rows. A view model edits one data source and writes it,
 * encrypted, to the main store. TemplateProcessor needs GetColumnWidth set before Process, which
 * runs in a fixed order: find containers, empty them, add group rows, add detail rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using SelsaRen.Comply.Reports.Shared;
using SelsaRen.Comply.Reports.Shared.Columns;
using SelsaRen.Comply.Reports.Shared.Exporting;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Crd.Api.FluentApi;
using SelsaRen.Comply.Reports.Util;
using SelsaRen.Comply.Reports.Util.Rdl;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.WebForms.Reports.Options;
using System.Data.SqlClient;
using System.Web.Script.Serialization;
using Microsoft.Win32;
using System.Windows;
using SelsaRen.Comply.WebForms.Reports;
using System.Diagnostics;

namespace SelsaRen.Comply.Reports
{
    /// <summary>
    /// Static settings shared by the whole process. CrdConnectionString must be assigned before any
    /// other member is used, because every getter and factory here starts from it.
    /// </summary>
    public class SqlSettings
    {
        public static string CrdConnectionString { get; set; }

        /// <summary>
        /// Gets connection string of ActiveDataSource set by user in report options
        /// </summary>
        public static string GetActiveDataSourceConnectionString(ManagerContext context = null)
        {
            // The user options are read through a manager on the main store, so the active data
            // source is looked up there rather than in itself.
            var dbManager = GetNewDbManager(context);
            var userOptions = UserOptionsData.Load(dbManager);
            // Missing options or a missing ActiveDataSource are logged and reported as null
            // instead of an exception.
            if (userOptions == null || userOptions.ActiveDataSource == null)
            {
                LogHelper.Error("Could not read user options or ActiveDataSource is null");
                return null;
            }
            return userOptions.ActiveDataSource.ConnectionString;
        }

        /// <summary>
        /// Wraps the plain SQL string in an Entity Framework entity connection string that names
        /// the CrdModel csdl, ssdl and msl resources. MultipleActiveResultSets is switched on so
        /// more than one result set can be open on the same connection.
        /// </summary>
        public static string CrdEntityConnectionString
        {
            get
            {
                SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder(CrdConnectionString);
                sqlConnectionStringBuilder.MultipleActiveResultSets = true;
                return "metadata=res://*/Shared.Exporting.CrdModel.csdl|res://*/Shared.Exporting.CrdModel.ssdl|res://*/Shared.Exporting.CrdModel.msl;provider=System.Data.SqlClient;provider connection string='{0}'".FormatWith(sqlConnectionStringBuilder.ConnectionString);
            }
        }

        /// <summary>
        /// Same wrapping as CrdEntityConnectionString, but built from the active data source. The
        /// lookup is made with no ManagerContext.
        /// </summary>
        public static string ActiveDataSourceEntityConnectionString
        {
            get
            {
                SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder( GetActiveDataSourceConnectionString());
                sqlConnectionStringBuilder.MultipleActiveResultSets = true;
                return "metadata=res://*/Shared.Exporting.CrdModel.csdl|res://*/Shared.Exporting.CrdModel.ssdl|res://*/Shared.Exporting.CrdModel.msl;provider=System.Data.SqlClient;provider connection string='{0}'".FormatWith(sqlConnectionStringBuilder.ConnectionString);
            }
        }

        /// <summary>
        /// Each call returns a new context on the main store; nothing is cached.
        /// </summary>
        public static SelsaRenCrdEntities GetNewEntityModelContext()
        {
            return new SelsaRenCrdEntities(CrdEntityConnectionString);
        }

        public static SelsaRenCrdEntities GetNewEntityModelContextForCurrentDataSource()
        {
            return new SelsaRenCrdEntities(ActiveDataSourceEntityConnectionString);
        }

        /// <summary>
        /// The context, or null when none is given, is passed straight to the manager, which always
        /// opens on CrdConnectionString.
        /// </summary>
        public static ComplyDbManager GetNewDbManager(ManagerContext context = null)
        {
            if (context != null)
            {
                return new ComplyDbManager(CrdConnectionString, false, context);
            }
            else
            {
                return new ComplyDbManager(CrdConnectionString, false, null);
            }
        }

        /// <summary>
        /// The active data source string is looked up without the given context; only the returned
        /// manager receives it.
        /// </summary>
        public static ComplyDbManager GetNewDbManagerForCurrentDataSource(ManagerContext context = null)
        {
            string activeDataSourceConnectionString = GetActiveDataSourceConnectionString();
            if (context != null)
            {
                return new ComplyDbManager(activeDataSourceConnectionString, false, context);
            }
            else
            {
                return new ComplyDbManager(activeDataSourceConnectionString, false, null);
            }
        }
    }
}
namespace SelsaRen.Comply.Reports.Shared
{
    /// <summary>
    /// Rewrites the first Tablix in an RDL 2008 template body. Each DisplayColumns entry is an
    /// array of OutputColumn; each entry but the last becomes a nested row group with a header row
    /// and a value row, and the last entry supplies the detail rows.
    /// </summary>
    public class TemplateProcessor
    {
        /// <summary>
        /// For a column whose ReportColumnName is Amount, this gives
        /// (IsNothing(Fields!Amount.Value) OR Fields!Amount.Value = "").
        /// </summary>
        const string IsEmptyExpressionFormat = "(IsNothing(Fields!{0}.Value) OR Fields!{0}.Value = \"\")";
        /// <summary>
        /// Wraps a condition into a Hidden expression, so the element is hidden when the condition
        /// is true.
        /// </summary>
        const string IifExpressionForHidden = "=Iif({0},TRUE,FALSE)";
        /// <summary>
        /// Every element created by AddElement gets this namespace, so new nodes share the
        /// namespace of the template's RDL elements.
        /// </summary>
        const string ReportDefinitionNamespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition";
        const string RowHeight = "0.23622in";
        public const string ON_SCREEN_PAGE_HEIGHT = "455in";
        
        /// <summary>
        /// Numbers the empty text boxes so each has its own name. It is never reset, so calling
        /// Process again on the same instance keeps counting.
        /// </summary>
        int EmptyTextBoxIndex = 0;

        public RdlDocument Template { get; set; }

        public ReportDefinition Definition { get; set; }

        XmlElement ColumnHierarchyMembers { get; set; }

        XmlElement RowHierarchyMembers { get; set; }

        XmlElement BodyColumns { get; set; }

        XmlElement BodyRows { get; set; }

        /// <summary>
        /// The per-column checks are joined with AND, so the member is hidden only when every
        /// listed column is empty. Callers pass a non-empty set, which keeps the Iif argument from
        /// being blank.
        /// </summary>
        void AddVisibility(XmlElement parent, IEnumerable<OutputColumn> columns)
        {
            var expressions = columns.Select(c => String.Format(IsEmptyExpressionFormat, c.Column.ReportColumnName));
            var expression = IifExpressionForHidden.FormatWith(String.Join(" AND ", expressions.ToArray()));
            AddVisibility(parent, expression);
        }

        void AddVisibility(XmlElement parent, OutputColumn column)
        {
            var expression = IifExpressionForHidden.FormatWith(String.Format(IsEmptyExpressionFormat, column.Column.ReportColumnName));
            AddVisibility(parent, expression);
        }

        void AddVisibility(XmlElement parent, string expression)
        {
            var visibility = AddElement(parent, "Visibility",null);
            AddElement(visibility, "Hidden", expression);
        }

        /// <summary>
        /// Width of the widest group, counting only columns that are not sub-detail. For groups
        /// with 3 columns and with 5 columns of which one is sub-detail, the result is max(3, 4) =
        /// 4. With no groups it is 0.
        /// </summary>
        int ColumnCount
        {
            get
            {
                if (Definition.DisplayColumns != null &&
                    Definition.DisplayColumns.Length > 0)
                {
                    return Definition.DisplayColumns.Select(g => g.Where(c => !c.IsSubDetail).Count()).Max();
                }
                else
                {
                    return 0;
                }
            }
        }

        public bool IsExport { get; set; }

        /// <summary>
        /// Must be set before Process. It gives the width in inches for each visible column of the
        /// last group and for each padding column; the result is written as "{0}in".
        /// </summary>
        public Func<OutputColumn, double> GetColumnWidth { get; set; }

        public TemplateProcessor(RdlDocument template, ReportDefinition definition, bool isExport)
        {
            Template = template;
            Definition = definition;
            IsExport = isExport;
        }

        /// <summary>
        /// InitializeElements must come first because ClearElements and the builders use the
        /// containers it finds. Group rows are built before detail rows because AddOutputRows nests
        /// the details under the innermost group's members that AddGroupByRows returns.
        /// </summary>
        public void Process()
        {
            InitializeElements();
            ClearElements();
            var rowHierarchyParent = AddGroupByRows();
            AddOutputRows(rowHierarchyParent);
        }

        /// <summary>
        /// Throws instead of returning null, so a template without a needed section fails at once
        /// and the error names the XPath.
        /// </summary>
        XmlElement SelectSingleNode(XmlNode node, string xpath)
        {
            var resultNode = node.SelectSingleNodeRdl(xpath) as XmlElement;
            if (resultNode == null)
            {
                throw new ApplicationException(String.Format("XPath \"{0}\" not found in report definition", xpath));
            }
            return resultNode;
        }

        /// <summary>
        /// Appends the new element as the last child, so call order sets element order in the
        /// output. A null value leaves the element without text.
        /// </summary>
        XmlElement AddElement(XmlElement parent, string name, string value)
        {
            XmlElement result = parent.OwnerDocument.CreateElement(name, ReportDefinitionNamespace);
            parent.AppendChild(result);

            if (value != null)
            {
                result.InnerText = value;
            }
            return result;
        }

        /// <summary>
        /// Expects at least one display-column group, since the last group's columns become the
        /// detail rows.
        /// </summary>
        void AddOutputRows(XmlElement rowHierarchyParent)
        {
            var lastRowGroup = Definition.DisplayColumns.LastOrDefault();
            var subDetailColumns = lastRowGroup.Where(c => c.IsSubDetail).ToList();

            // A static member kept with the details group. It lines up with the header row,
            // bodyRow1, added below.
            AddElement(AddElement(rowHierarchyParent, "TablixMember", null), "KeepWithGroup", "After");

            // Details group
            var detailsGroup = AddElement(rowHierarchyParent, "TablixMember", null);
            AddElement(detailsGroup, "Group", null).SetAttribute("Name", "Details");
            var detailsMembers = AddElement(detailsGroup, "TablixMembers", null);
            // The first details child is the plain value row, bodyRow2. A second child, for the
            // sub-detail row, is added only when the last group has sub-detail columns.
            AddElement(detailsMembers, "TablixMember", null);

            if (subDetailColumns.Any())
            {
                var subDetailMember = AddElement(detailsMembers, "TablixMember", null);
                AddVisibility(subDetailMember, subDetailColumns);
            }

            var bodyRow1 = AddElement(BodyRows, "TablixRow", null);
            AddElement(bodyRow1, "Height", RowHeight);
            var bodyRow1Cell = AddElement(bodyRow1, "TablixCells", null);

            var bodyRow2 = AddElement(BodyRows, "TablixRow", null);
            AddElement(bodyRow2, "Height", RowHeight);
            var bodyRow2Cell = AddElement(bodyRow2, "TablixCells", null);

            // Column hierarchy members and TablixColumn widths are added only for non-sub-detail
            // columns; the padding below brings their count up to ColumnCount.
            for (int i = 0; i < lastRowGroup.Length; i++)
            {
                var column = lastRowGroup[i];
                if (column.IsSubDetail)
                {
                    continue;
                }
                AddElement(ColumnHierarchyMembers, "TablixMember", null);
                AddElement(AddElement(BodyColumns, "TablixColumn", null), "Width", String.Format("{0}in", GetColumnWidth(column)));

                AddCell(bodyRow1Cell, column, true, GetTextBoxName(column, true));
                AddCell(bodyRow2Cell, column, false, GetTextBoxName(column, false));
            }

            // An upper group wider than the last group's visible columns gets empty body columns,
            // so every row holds ColumnCount cells.
            for (int i = lastRowGroup.Count(c => !c.IsSubDetail); i < ColumnCount; i++)
            {
                // Takes its width from the first group that has a visible column at index i.
                // Because ColumnCount is the maximum over all groups, some group always has one.
                // For example, if the last group has 2 visible columns and ColumnCount is 4, the
                // widths for i = 2 and 3 come from a wider upper group.
                var widerColumn = Definition.DisplayColumns.Select(g => g.Where(c => !c.IsSubDetail).ElementAtOrDefault(i)).First(c => c != null);
                AddElement(ColumnHierarchyMembers, "TablixMember", null);
                AddElement(AddElement(BodyColumns, "TablixColumn", null), "Width", String.Format("{0}in", GetColumnWidth(widerColumn)));

                AddCell(bodyRow1Cell, null, true, GetTextBoxName(null, true));
                AddCell(bodyRow2Cell, null, false, GetTextBoxName(null, false));
            }

            if (subDetailColumns.Any())
            {
                var row = AddElement(BodyRows, "TablixRow", null);
                AddElement(row, "Height", RowHeight);
                var cells = AddElement(row, "TablixCells", null);
                // A single text box spans all ColumnCount columns, and every sub-detail column is
                // added to it as its own paragraph instead of getting a separate cell.
                var cellContent = AddCell(cells, null, false, "SubDetailTextBox", this.ColumnCount, isCustomCell: true);
                foreach (var subDetailColumn in subDetailColumns)
                {
                    AddParagraph(cellContent, subDetailColumn, false, GetTextBoxName(subDetailColumn, false, 0));
                }

                // A row still needs ColumnCount cells, so ColumnCount-1 empty TablixCell
                // placeholders follow the spanning cell.
                for (var i = 0; i < this.ColumnCount-1; i++)
                {
                    AddElement(cells, "TablixCell", null);
                }
            }
        }

        /// <summary>
        /// Returns the Paragraphs element, not the cell, so custom cells can have paragraphs added
        /// later. When isCustomCell is set, no default paragraph is written. A ColSpan element is
        /// written only when colSpan is not 1.
        /// </summary>
        XmlElement AddCell(XmlElement tablixRowHeaderCells, OutputColumn outputColumn, bool isHeader, string textBoxName, int colSpan = 1, bool isCustomCell = false)
        {
            var cell = AddElement(AddElement(tablixRowHeaderCells, "TablixCell", null), "CellContents", null);

            var textBox = AddElement(cell, "Textbox", null);
            textBox.SetAttribute("Name", textBoxName);
            AddElement(textBox, "CanGrow", "true");
            AddElement(textBox, "KeepTogether", "true");
            var paragraphs = AddElement(textBox, "Paragraphs", null);

            if (!isCustomCell)
            {
                AddParagraph(paragraphs, outputColumn, isHeader, textBoxName);
            }
            var textBoxStyle = AddElement(textBox, "Style", null);
            var border = AddElement(textBoxStyle, "Border", null);
            AddElement(border, "Color", "#262626");
            AddElement(border, "Style", "Solid");

            if (isHeader)
            {               
                AddElement(textBoxStyle, "BackgroundColor", "#F2F2F4");
                AddElement(textBoxStyle, "PaddingLeft", "3pt");
                AddElement(textBoxStyle, "PaddingRight", "3pt");
                AddElement(textBoxStyle, "PaddingTop", "4pt");
                AddElement(textBoxStyle, "PaddingBottom", "1pt");
            }
            else
            {
                AddElement(textBoxStyle, "PaddingLeft", "2pt");
                AddElement(textBoxStyle, "PaddingRight", "2pt");
                AddElement(textBoxStyle, "PaddingTop", "3pt");
                AddElement(textBoxStyle, "PaddingBottom", "2pt");
            }

            if (colSpan != 1)
            {
                AddElement(cell, "ColSpan", colSpan.ToString());
            }

            return paragraphs;
        }

        /// <summary>
        /// Header paragraphs show NameForReport, and value paragraphs show GetValueCellString. A
        /// null column gives an empty Value element, which is a blank padding cell. Exports use 7pt
        /// text and on-screen output uses 9pt.
        /// </summary>
        public XmlElement AddParagraph(XmlElement parent, OutputColumn outputColumn, bool isHeader, string textBoxName)
        {
            var paragraph = AddElement(parent, "Paragraph", null);
            var paragraphStyle = AddElement(paragraph, "Style", null);
            if (!isHeader)
            {
                AddElement(paragraphStyle, "TextAlign", "Left");
            }

            var textRun = AddElement(AddElement(paragraph, "TextRuns", null), "TextRun", null);
            string value = outputColumn == null ? null :
                isHeader ? outputColumn.Column.NameForReport : 
                outputColumn.Column.GetValueCellString();
            AddElement(textRun, "Value", value);

            var textRunStyle = AddElement(textRun, "Style", null);
            AddElement(textRunStyle, "FontFamily", "Segoe UI");
            if (IsExport)
            {
                AddElement(textRunStyle, "FontSize", "7pt");
            }
            else
            {
                AddElement(textRunStyle, "FontSize", "9pt");
            }

            if (isHeader)
            {
                AddElement(textRunStyle, "Color", "#000000");
                
            }
            else
            {
                AddElement(textRunStyle, "Color", "#262626");
            }
            return paragraph;
        }

        /// <summary>
        /// Process does not call this. It sets the page height to ON_SCREEN_PAGE_HEIGHT and creates
        /// PageHeight under Page when it is missing. A template with no Page element throws.
        /// </summary>
        public void UpdatePageSize()
        {
            var heightElement = Template.SelectSingleNodeRdl("//x:Page/x:PageHeight") as XmlElement;
            if (heightElement != null)
            {
                heightElement.InnerText = ON_SCREEN_PAGE_HEIGHT;
            }
            else
            {
                AddElement(SelectSingleNode(Template, "//x:Page"), "PageHeight", ON_SCREEN_PAGE_HEIGHT);
            }
        }

        /// <summary>
        /// A column named Amount in group 2, as a header, gives "Group2_AmountHeaderTextBox". Null
        /// columns take the counter instead: "Empty0TextBox", then "Empty1HeaderTextBox", and so
        /// on.
        /// </summary>
        string GetTextBoxName(OutputColumn outputColumn, bool isHeader, int? groupIndex = null)
        {
            string propName = outputColumn != null ? outputColumn.Column.Name : "Empty" + EmptyTextBoxIndex++;
            string groupText = groupIndex == null ? String.Empty : String.Format("Group{0}_", groupIndex);
            return groupText + propName + (isHeader ? "Header" : String.Empty) + "TextBox";
        }

        /// <summary>
        /// XmlElement.RemoveAll drops the children and attributes of all four containers, so
        /// nothing from the template's sample tablix is left behind.
        /// </summary>
        void ClearElements()
        {
            ColumnHierarchyMembers.RemoveAll();
            RowHierarchyMembers.RemoveAll();
            BodyColumns.RemoveAll();
            BodyRows.RemoveAll();
        }

        /// <summary>
        /// All four containers must exist inside the body Tablix. A missing one throws through
        /// SelectSingleNode.
        /// </summary>
        void InitializeElements()
        {
            var tablix = SelectSingleNode(Template, "//x:Body/x:ReportItems/x:Tablix");
            ColumnHierarchyMembers = SelectSingleNode(tablix, "x:TablixColumnHierarchy/x:TablixMembers");
            RowHierarchyMembers = SelectSingleNode(tablix, "x:TablixRowHierarchy/x:TablixMembers");
            var body = SelectSingleNode(tablix, "x:TablixBody");
            BodyRows = SelectSingleNode(body, "x:TablixRows");
            BodyColumns = SelectSingleNode(body, "x:TablixColumns");
        }

        /// <summary>
        /// With three groups, Group1 contains Group2, and the third group becomes the details. With
        /// one group the loop adds nothing and RowHierarchyMembers itself is returned as the
        /// parent. Each group adds its header row and value row to BodyRows before any deeper group
        /// adds its own.
        /// </summary>
        XmlElement AddGroupByRows()
        {
            XmlElement parent = RowHierarchyMembers;
            int groupIndex = 0;
            // The last group is left out because AddOutputRows turns it into the details.
            foreach (var group in Definition.DisplayColumns.Take(Definition.DisplayColumns.Length - 1))
            {
                var rowHierarchyMember = AddElement(parent, "TablixMember", null);
                var rowHierarchyGroup = AddElement(rowHierarchyMember, "Group", null);
                rowHierarchyGroup.SetAttribute("Name", "Group" + (groupIndex + 1));
                var rowHierarchyGroupExpressions = AddElement(rowHierarchyGroup, "GroupExpressions", null);

                var rowHierarchySortExpressions = AddElement(rowHierarchyMember, "SortExpressions", null);

                var bodyRow1 = AddElement(BodyRows, "TablixRow", null);
                AddElement(bodyRow1, "Height", RowHeight);
                var bodyRow1Cell = AddElement(bodyRow1, "TablixCells", null);

                var bodyRow2 = AddElement(BodyRows, "TablixRow", null);
                AddElement(bodyRow2, "Height", RowHeight);
                var bodyRow2Cell = AddElement(bodyRow2, "TablixCells", null);

                for (int i = 0; i < ColumnCount; i++)
                {
                    // Groups narrower than ColumnCount are padded with empty header and value
                    // cells, so every body row has the same number of cells.
                    if (i < group.Length)
                    {
                        var column = group[i];
                        // Grouping and sorting use Column.Name, while the visibility expressions
                        // use ReportColumnName.
                        AddElement(rowHierarchyGroupExpressions, "GroupExpression", String.Format("=Fields!{0}.Value", column.Column.Name));

                        var rowHierarchySortExpression = AddElement(rowHierarchySortExpressions, "SortExpression", null);
                        AddElement(rowHierarchySortExpression, "Value", String.Format("=Fields!{0}.Value", column.Column.Name));

                        AddCell(bodyRow1Cell, column, true, GetTextBoxName(column, true, groupIndex + 1));
                        AddCell(bodyRow2Cell, column, false, GetTextBoxName(column, false, groupIndex + 1));
                    }
                    else
                    {
                        AddCell(bodyRow1Cell, null, true, GetTextBoxName(null, true, groupIndex + 1));
                        AddCell(bodyRow2Cell, null, false, GetTextBoxName(null, false, groupIndex + 1));
                    }
                }

                var nestedMembers = AddElement(rowHierarchyMember, "TablixMembers", null);
                // These two static members line up with the group's header row and value row just
                // added to BodyRows.
                AddElement(AddElement(nestedMembers, "TablixMember", null), "KeepWithGroup", "After");
                AddElement(AddElement(nestedMembers, "TablixMember", null), "KeepWithGroup", "After");

                // The next group nests inside this one, which gives the parent chain AddOutputRows
                // extends.
                parent = nestedMembers;
                groupIndex++;
            }
            return parent;
        }
    }
}
namespace SelsaRen.Comply.Reports
{
    public partial class DataSourceViewModel : NotifyPropertyChanged<DataSourceViewModel>
    {
        /// <summary>
        /// Backing fields for properties whose setters raise change notifications through
        /// OnPropertyChanged.
        /// </summary>
        private Guid m_id;
        private string m_name;

        private bool m_isNew;

        #region Public interface
        public SqlConnectionParameters ConnectionParameters { get; set; }

        public Guid Id
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
                OnPropertyChanged(p => p.Id);
            }
        }

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
                OnPropertyChanged(o => o.Name);
            }
        }

        public bool IsNew
        {
            get
            {
                return m_isNew;
            }
            set
            {
                m_isNew = value;
                OnPropertyChanged(o => o.IsNew);
            }
        }
        #endregion

        /// <summary>
        /// IsNew stays false unless the caller sets it, so a view model built from a stored data
        /// source updates that record when saved.
        /// </summary>
        public DataSourceViewModel(DataSource dataSource)
        {
            Id = dataSource.Id;
            Name = dataSource.Name;
            ConnectionParameters = new SqlConnectionParameters(dataSource.ConnectionString);
        }

        /// <summary>
        /// Does nothing unless the last connection test succeeded. It always writes to the main
        /// store.
        /// </summary>
        public void Save()
        {
            if (ConnectionParameters.IsTestSuccess)
            {
                try
                {

                    var crdDbManager = SqlSettings.GetNewDbManager();
                    DataSourceEntity dataSourceEntity = null;

                    if (IsNew)
                    {
                        dataSourceEntity = new DataSourceEntity();
                        dataSourceEntity.Id = Id;
                        // A new entity is added under the view model's Id, so that Id must already
                        // be set.
                        crdDbManager.DataSources.Add(dataSourceEntity);
                    }
                    else
                    {
                        // Finds the stored record by Id. If none is found, the method returns
                        // without saving anything.
                        crdDbManager.DataSources.AppendFilter(ds => ds.Id, EntitySetFilterConstants.Equal, Id);
                        dataSourceEntity = crdDbManager.DataSources.FirstOrDefault();
                        if (dataSourceEntity == null)
                        {
                            return;
                        }
                    }
                    dataSourceEntity.Name = Name;
                    // The full data source, including its connection string, is serialized and
                    // encrypted into Data, while Name is also stored as plain text.
                    dataSourceEntity.Data = Serialization.CryptoSerialize(GetDataSource());
                    crdDbManager.Save();
                }
                catch (Exception ex)
                {
                    LogHelper.Error("Could not save data source: {0}", ex.Message);
                    // A bare throw rethrows the exception with its stack trace after it has been
                    // logged.
                    throw;
                }
            }
        }

        /// <summary>
        /// A snapshot built from the current Id, Name and the connection string produced by
        /// ConnectionParameters.
        /// </summary>
        public DataSource GetDataSource()
        {
            return new DataSource { Id = Id, Name = Name, ConnectionString = ConnectionParameters.ConnectionString };
        }
    }
}
