/*
 * Sets up the operation parameter controls during Init. It offers five value parameter types, lets
 * the shared parameter control build its controls, and then clears any preselected check-box
 * items.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using SelsaRen.Comply.Reports.Common.Enums;

namespace SelsaRen.Comply.WebForms.Reports.Custom
{
    public partial class ExpressionEditor : System.Web.UI.UserControl
    {
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            InitializeControls();
        }

        private void InitializeControls()
        {
            // The parameter types must be assigned before InitializeControls runs, and the loop
            // that follows reads the controls it creates.
            OperationParameters.Parameters = 
                new [] { ParameterType.Value1, ParameterType.Value2,
                         ParameterType.Value3, ParameterType.Value4,
                         ParameterType.Value5 };
            OperationParameters.InitializeControls();
            //uncheck all selected values
            foreach (var ctl in OperationParameters.OperationControls.Values)
            {
                // Only CheckBoxList controls are cleared; a SelectedIndex of -1 leaves no item
                // selected.
                if (ctl is CheckBoxList)
                {
                    ((CheckBoxList)ctl).SelectedIndex = -1;
                }
            }
        }

        private Dictionary<ParameterType, Control> m_parameterControls = new Dictionary<ParameterType, Control>();
        private List<Panel> m_operationFilterPanels = new List<Panel>();

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
