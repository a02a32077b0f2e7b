/*
 * Resolves the SSMS `SqlScriptEditorControl` type by its full name from the given assembly and
 * caches `FieldInfo` handles for three of its private fields, along with the query window control.
 * `DisplaySqlResultsTabControl` and `QueryExecution` call `GetValue` on the window with these
 * handles to reach the inner results control, status bar manager and tab pages host.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace SelsaRen.Complete.Ssms
{
    /// <summary>
    /// Handles SSMS internal SqlScriptEditorControl type
    /// </summary>
    public class SqlScriptEditorControl
    {
        #region Fields
        /// <summary>
        /// A field handle, not the control itself; callers pass the query window to `GetValue`.
        /// </summary>
        private readonly FieldInfo m_sqlResultsControl;
        private readonly Type m_sqlScriptEditorControl;
        private readonly FieldInfo m_qeStatusBarManager;
        /// <summary>
        /// The control passed to the constructor. `QueryExecution` attaches its `ClientSizeChanged`
        /// handler to it.
        /// </summary>
        private readonly object m_sqlResultsControlObject;
        private readonly FieldInfo m_tabPagesHost;
        #endregion
        #region Constructors
        /// <summary>
        /// Main constructor
        /// </summary>
        /// <param name="sqlEditor">SSMS query window (control)</param>
        /// <param name="control">SSMS query window (control)</param>
        public SqlScriptEditorControl(Assembly sqlEditor, Control control)
        {
            // `Assembly.GetType` returns null when the name is not found in this assembly.
            m_sqlScriptEditorControl = sqlEditor.GetType(
                "Microsoft.SqlServer.Management.UI.VSIntegration.Editors.SqlScriptEditorControl");
            m_sqlResultsControlObject = control;
            // `GetField` returns null for a missing field, and callers get that null from the
            // matching property.
            m_sqlResultsControl = m_sqlScriptEditorControl.GetField("m_sqlResultsControl",
                                                                    BindingFlags.NonPublic | BindingFlags.Instance);
            m_qeStatusBarManager = m_sqlScriptEditorControl.GetField("statusBarManager",
                                                                    BindingFlags.NonPublic | BindingFlags.Instance);
            m_tabPagesHost = m_sqlScriptEditorControl.GetField("tabPagesHost",
                                                               BindingFlags.NonPublic | BindingFlags.Instance);
        }
        #endregion
        #region Properties
        /// <summary>
        /// Gets the SqlResultsControl
        /// </summary>
        public FieldInfo SqlResultsControl
        {
            get { return m_sqlResultsControl; }
        }

        /// <summary>
        /// Get SqlScriptEditorControl type
        /// </summary>
        protected internal Type SqlScriptEditorControlType
        {
            get { return m_sqlScriptEditorControl; }
        }

        /// <summary>
        /// Gets the QeStatusBarManager
        /// </summary>
        protected internal FieldInfo QeStatusBarManager
        {
            get { return m_qeStatusBarManager; }
        }

        /// <summary>
        /// Gets the SqlResultsControlObject (form/window object)
        /// </summary>
        protected internal object SqlResultsControlObject
        {
            get { return m_sqlResultsControlObject; }
        }

        /// <summary>
        /// Gets the _tabPagesHost
        /// </summary>
        protected internal FieldInfo TabPagesHost
        {
            get { return m_tabPagesHost; }
        }
        #endregion
    }
}
