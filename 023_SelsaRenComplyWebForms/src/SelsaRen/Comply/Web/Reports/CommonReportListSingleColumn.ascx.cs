/*
 * User control that, on first load, binds its category repeater to every value of the Category
 * enum in order of underlying value, each wrapped in an anonymous object whose category property
 * the markup can bind to.
 */
using System;
using System.Linq;
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Reports.Common.Enums;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SelsaRen.Comply.Web.Reports
{
    public partial class CommonReportListSingleColumn : UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                var categories = Enum.GetValues(typeof(Category)).Cast<Category>().Select(c => new { category = c });

                rptrCategory.DataSource = categories;
                rptrCategory.DataBind();
            }
        }
    }
}
