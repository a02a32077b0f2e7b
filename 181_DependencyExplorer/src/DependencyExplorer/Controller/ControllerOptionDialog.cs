/*
 * Holds the DeContext model and OptionDialog view it is given at construction; it has no other
 * members that use them.
 */
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using DependencyExplorer.Model;
using DependencyExplorer.UI.Dialogs;
using DependencyExplorer.Utils;
using DevExpress.XtraEditors;

namespace DependencyExplorer.Controller
{
    internal class ControllerOptionDialog
    {
        private DeContext m_model;
        private OptionDialog m_view;

        public ControllerOptionDialog(DeContext model, OptionDialog view)
        {
            m_model = model;
            m_view = view;
        }
    }
}
