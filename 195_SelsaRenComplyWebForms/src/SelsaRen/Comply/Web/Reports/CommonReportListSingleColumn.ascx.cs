/*
 * On the first request, binds a repeater to every Category enum value. Each value is wrapped in an
 * anonymous object whose Category property the item template can bind to.
 */
using System;
using System.Linq;
using System.Web.UI;
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Reports.Common.Enums;

namespace SelsaRen.Comply.Web.Reports
{
    public partial class CommonReportListSingleColumn : UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                var categoryList = Enum.GetValues(typeof(Category)).Cast<Category>().Select(c => new { Category = c });

                rptrCategory.DataSource = categoryList;
                rptrCategory.DataBind();
            }
        }
    }
}
