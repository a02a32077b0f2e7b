/*
 * User control that lists the reports of one category. The host sets Category, and on the first
 * load the repeater binds to every entry in CommonDefinition.Reports whose category matches it.
 */
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Reports.Common.Enums;
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using SelsaRen.Comply.WebForms.Reports;

namespace SelsaRen.Comply.WebForms.Reports
{
    public partial class CommonReportListInCategory : UserControl
    {
        /// <summary>
        /// Must be set before Page_Load runs, because the filter reads it then; if it is never set
        /// it holds the enum's default value.
        /// </summary>
        public Category Category { get; set; }
        public string CategoryName
        {
            get
            {
                return CommonDefinition.GetCategoryName(this.Category);
            }
        }

        protected void Page_Load(object sender,EventArgs e)
        {
            // Binds only on the first request; view state restores the repeater on postbacks.
            if (!IsPostBack)
            {
                rptrReports.DataSource = CommonDefinition.Reports
                    .Where(r => r.Category == Category).ToList();
                rptrReports.DataBind();
            }
        }
    }
}
