/*
 * Provides a layout control with user customization turned off and parent auto-scaling on, plus a
 * read-only holder that pairs a SQL data type with optional integer parameters and a statement.
 */
using DevExpress.XtraLayout;

namespace SelsaRen.Common.DependencyExplorer.Utils {
    class LayoutWrapper: LayoutControl {
        public LayoutWrapper() {
            AllowCustomization = false;
            OptionsView.UseParentAutoScaleFactor = true;
        }
    }

    public class SqlDataTypesHelper
    {
        /// <summary>
        /// Both optional arguments default to null and are stored as given, so readers of
        /// Parameters and Statement must allow for null.
        /// </summary>
        public SqlDataTypesHelper(Model.Types.SqlDataTypes type, System.Collections.Generic.List<int> parameters = null, string statement = null)
        {
            Type = type;
            Parameters = parameters;
            Statement = statement;
        }

        public System.Collections.Generic.List<int> Parameters { get; }
        public string Statement { get; }

        public Model.Types.SqlDataTypes Type { get; }
    }
}
