/*
 * Drives the import and export of filters through a FilterViewModel. A file-path provider asks for
 * a path, the view model does the file work, and on success a message is shown to the parent
 * window and a telemetry event is recorded. The two Create overloads differ only in the provider
 * they set. The constructor leaves FileNameProvider null, so it must be set before Export or
 * Import.
 */
using System.Windows.Forms;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControl.Presentation.Options.ViewModels;

namespace SelsaRen.SourceControl.Presentation.Options.Views.Filtering
{
    public class FilterService
    {
        public FilterService(IWin32Window parent, FilterViewModel viewModel)
        {
            Parent = parent;
            ViewModel = viewModel;
        }

        public IGetFilePath FileNameProvider { get; set; }

        public IWin32Window Parent { get; set; }

        public FilterViewModel ViewModel { get; set; }

        public static FilterService Create(IWin32Window parent, FilterViewModel viewModel)
        {
            return new FilterService(parent, viewModel)
            {
                FileNameProvider = new OpenFileDialogService(parent)
            };
        }

        public static FilterService Create(IWin32Window parent, FilterViewModel viewModel, string defaultFileName)
        {
            return new FilterService(parent, viewModel)
            {
                FileNameProvider = new SaveFileDialogService(parent, defaultFileName)
            };
        }

        /// <summary>
        /// Returns false without touching the view model when no path was chosen. Exceptions from
        /// ViewModel.Export are not caught here.
        /// </summary>
        public bool Export()
        {
            var result = FileNameProvider.GetFilePath();
            if (!result.Success)
            {
                return false;
            }

            ViewModel.Export(result.FilePath);
            MetroMessage.Info(Parent, "Export succeeded");
            Telemetry.Instance.FeatureClick("Filters.Local", "ExportFilters", null);
            return true;
        }

        public bool Import()
        {
            var result = FileNameProvider.GetFilePath();
            if (!result.Success)
            {
                return false;
            }

            try
            {
                ViewModel.Import(result.FilePath);
                MetroMessage.Info(Parent, "Import succeeded");
                Telemetry.Instance.FeatureClick("Filters.Local", "ImportFilters", null);
                return true;
            }
            catch (System.Exception e)
            {
                MetroMessage.Info(Parent, e.Message);
            }

            return false;
        }
    }
}
