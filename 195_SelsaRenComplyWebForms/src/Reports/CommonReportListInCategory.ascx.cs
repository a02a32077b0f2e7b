/*
 * Shows the reports of one category. The host sets Category, and the markup reads the category's
 * image and name through CommonDefinition. On the first request the repeater is bound to the
 * CommonDefinition.Reports entries whose Category matches.
 */
using System;
using System.Linq;
using System.Web.UI;
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Reports.Common.Enums;

namespace SelsaRen.Comply.WebForms.Reports
{
    public partial class CommonReportListInCategory : UserControl
    {
        public Category Category { get; set; }

        public string CategoryImage
        {
            get
            {
                return CommonDefinition.GetCategoryImage(Category);
            }
        }

        public string CategoryName
        {
            get
            {
                return CommonDefinition.GetCategoryName(Category);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Category must already be set when Page_Load runs, because the filter reads it here.
            // On postbacks the repeater is not rebound.
            if (!IsPostBack)
            {
                rptrReports.DataSource =
                    CommonDefinition.Reports.Where(r => r.Category == Category)
                                    .ToList();
                rptrReports.DataBind();
            }
        }
    }
}
