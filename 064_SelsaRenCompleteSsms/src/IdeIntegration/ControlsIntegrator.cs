using System.Windows.Forms;

namespace SelsaRen.Complete.Ssms.IdeIntegration
{
    /// <summary>
    /// Finds SSMS controls inside a query window
    /// </summary>
    internal static class ControlsIntegrator
    {
        private const string GRID_RESULTS_GRID_TYPE_NAME = "Microsoft.SqlServer.Management.UI.VSIntegration.Editors.GridResultsGrid";

        /// <summary>
        /// Returns the first results grid among the controls under the given one (depth first), or null
        /// </summary>
        /// <param name="control">The query window's tab pages host</param>
        internal static Control GetGridResultGridControl(Control control)
        {
            if (control == null) return null;

            foreach (Control child in control.Controls)
            {
                if (child.GetType().FullName == GRID_RESULTS_GRID_TYPE_NAME) return child;

                Control grid = GetGridResultGridControl(child);
                if (grid != null) return grid;
            }

            return null;
        }
    }
}
