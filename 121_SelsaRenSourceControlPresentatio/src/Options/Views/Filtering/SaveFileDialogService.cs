/*
 * File-save dialog service that fills in a default file name. The constructor captures the name in
 * a delegate, and the PrepareDialog override applies it to the dialog whenever the base class
 * prepares one.
 */
using System;
using System.Windows.Forms;

namespace SelsaRen.SourceControl.Presentation.Options.Views.Filtering
{
    public class SaveFileDialogService : FileDialogService<SaveFileDialog>
    {
        public SaveFileDialogService(IWin32Window parent, string defaultFileName) : base(parent) 
        {
            Prepare = dialog =>
            {
                dialog.FileName = defaultFileName;
            };
        }

        private Action<SaveFileDialog> Prepare { get; }

        protected override void PrepareDialog(SaveFileDialog dialog) => Prepare(dialog);
    }
}
