// The filter export/import file dialog the dialog services open.
using System.Windows.Forms;

namespace SelsaRen.SourceControl.Presentation.Options.Views.Filtering
{
    public static class FiltersDialog<T> where T : FileDialog, new()
    {
        public static T Create()
        {
            return new T { Filter = "JSON files (*.json)|*.json|All files (*.*)|*.*", DefaultExt = "json", AddExtension = true };
        }
    }
}
