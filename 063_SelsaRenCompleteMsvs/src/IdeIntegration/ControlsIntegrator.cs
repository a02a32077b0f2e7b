using System.Linq;
using System.Windows.Forms;

namespace SelsaRen.Complete.Msvs.IdeIntegration
{
    /// <summary>
    /// Docks the add-in's panes beside the script editor of a Visual Studio
    /// 2010 query window (a WinForms editor), in the editor's own container.
    /// </summary>
    internal static class ControlsIntegrator
    {
        internal static bool ScriptEditorContainsControl<T>(Control scriptEditor) where T : Control
        {
            return scriptEditor.Parent != null && scriptEditor.Parent.Controls.OfType<T>().Any();
        }

        internal static void RemoveControlFromScriptEditor<T>(Control scriptEditor) where T : Control
        {
            foreach (T control in scriptEditor.Parent.Controls.OfType<T>().ToList())
                scriptEditor.Parent.Controls.Remove(control);
        }

        internal static bool AddCodeStructureToScriptEditor(CodeStructureView codeStructureView, Control scriptEditor)
        {
            return AddControlToScriptEditor(codeStructureView, scriptEditor, DockStyle.Left);
        }

        internal static bool AddErrorListToScriptEditor(ErrorList errorList, Control scriptEditor)
        {
            return AddControlToScriptEditor(errorList, scriptEditor, DockStyle.Bottom);
        }

        private static bool AddControlToScriptEditor(Control control, Control scriptEditor, DockStyle dock)
        {
            if (control == null || scriptEditor == null || scriptEditor.Parent == null)
                return false;

            control.Dock = dock;
            scriptEditor.Parent.Controls.Add(control);
            return true;
        }
    }
}
