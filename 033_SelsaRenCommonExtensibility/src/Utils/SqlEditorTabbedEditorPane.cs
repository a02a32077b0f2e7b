using System;
using System.Linq;
using System.Reflection;

namespace SelsaRen.Common.Extensibility.Utils
{
    /// <summary>
    /// Reaches the tabbed SQL editor pane of Visual Studio through the editor assembly: the field
    /// of the pane that holds its results control.
    /// </summary>
    public class SqlEditorTabbedEditorPane
    {
        private const string PANE_TYPE_NAME = "Microsoft.VisualStudio.Data.Tools.SqlEditor.UI.TabbedEditor.SqlEditorTabbedEditorPane";
        private const string RESULTS_CONTROL_TYPE_NAME = "DisplaySQLResultsControl";

        public SqlEditorTabbedEditorPane(Assembly sqlEditorAssembly)
        {
            Type paneType = sqlEditorAssembly.GetType(PANE_TYPE_NAME, false);
            if (paneType != null)
            {
                DisplaySqlResultsControl = paneType.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                    .FirstOrDefault(f => f.FieldType.Name.Equals(RESULTS_CONTROL_TYPE_NAME, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>
        /// The pane's field that holds its results control.
        /// </summary>
        public FieldInfo DisplaySqlResultsControl { get; }
    }
}
