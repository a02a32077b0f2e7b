/*
 * Keeps the DeContext model and OptionDialog view passed to its constructor in read-only fields;
 * nothing in this class reads or changes either one.
 */
using SelsaRen.Common.DependencyExplorer.Model;
using SelsaRen.Common.DependencyExplorer.UI.Dialogs;

namespace SelsaRen.Common.DependencyExplorer.Controller
{
    internal class ControllerOptionDialog
    {
        private readonly DeContext m_model;
        private readonly OptionDialog m_view;
        public ControllerOptionDialog(DeContext model, OptionDialog view)
        {
            m_model = model;
            m_view = view;
        }
    }
}
