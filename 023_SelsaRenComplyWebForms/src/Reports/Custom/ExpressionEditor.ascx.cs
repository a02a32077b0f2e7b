/*
 * On every load, postbacks included, sets both the visible and the selected operations of the
 * operation filter to Mappings.AllOperationTypes, then loads its tree view, so the lists are
 * assigned before the tree is built.
 */
namespace SelsaRen.Comply.WebForms.Reports.Custom
{
    using System;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Common.Resources;
    using Shared.Definitions;
    using Shared.Enums;
    using SelsaRen.Comply.Shared.Event;
    using SelsaRen.Comply.WebForms.Reports.Common;

    public partial class ExpressionEditor : UserControl
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            operationFilter.VisibleOperations = Mappings.AllOperationTypes;
            operationFilter.SelectedOperations = Mappings.AllOperationTypes;
            operationFilter.LoadTreeView();
        }
    }
}
