// Stand-in for the DevExpress file and folder dialogs: the WinForms common dialogs.
using System.Windows.Forms;

namespace DevExpress.Utils.CommonDialogs
{
    public enum FolderBrowserDialogStyle { Default, Compact, Wide }
}

namespace DevExpress.XtraEditors.Base
{
    public abstract class FileDialogBase : System.ComponentModel.Component
    {
        protected abstract FileDialog Dialog { get; }

        public bool UseParentFormIcon { get; set; }
        public string Title { get { return Dialog.Title; } set { Dialog.Title = value; } }
        public string InitialDirectory { get { return Dialog.InitialDirectory; } set { Dialog.InitialDirectory = value; } }
        public string Filter { get { return Dialog.Filter; } set { Dialog.Filter = value; } }
        public int FilterIndex { get { return Dialog.FilterIndex; } set { Dialog.FilterIndex = value; } }
        public string FileName { get { return Dialog.FileName; } set { Dialog.FileName = value; } }
        public string[] FileNames { get { return Dialog.FileNames; } }
        public string DefaultExt { get { return Dialog.DefaultExt; } set { Dialog.DefaultExt = value; } }
        public bool CheckFileExists { get { return Dialog.CheckFileExists; } set { Dialog.CheckFileExists = value; } }
        public bool CheckPathExists { get { return Dialog.CheckPathExists; } set { Dialog.CheckPathExists = value; } }
        public bool AddExtension { get { return Dialog.AddExtension; } set { Dialog.AddExtension = value; } }
        public bool RestoreDirectory { get { return Dialog.RestoreDirectory; } set { Dialog.RestoreDirectory = value; } }

        public DialogResult ShowDialog() { return Dialog.ShowDialog(); }
        public DialogResult ShowDialog(IWin32Window owner) { return Dialog.ShowDialog(owner); }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Dialog.Dispose();
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.XtraEditors
{
    using DevExpress.Utils.CommonDialogs;
    using DevExpress.XtraEditors.Base;

    public class XtraOpenFileDialog : FileDialogBase
    {
        private readonly OpenFileDialog m_dialog = new OpenFileDialog();
        protected override FileDialog Dialog { get { return m_dialog; } }
        public bool Multiselect { get { return m_dialog.Multiselect; } set { m_dialog.Multiselect = value; } }
    }

    public class XtraSaveFileDialog : FileDialogBase
    {
        private readonly SaveFileDialog m_dialog = new SaveFileDialog();
        protected override FileDialog Dialog { get { return m_dialog; } }
        public bool OverwritePrompt { get { return m_dialog.OverwritePrompt; } set { m_dialog.OverwritePrompt = value; } }
        public bool CreatePrompt { get { return m_dialog.CreatePrompt; } set { m_dialog.CreatePrompt = value; } }
        public bool ShowHelp { get { return m_dialog.ShowHelp; } set { m_dialog.ShowHelp = value; } }
    }

    public class XtraFolderBrowserDialog : System.ComponentModel.Component
    {
        private readonly FolderBrowserDialog m_dialog = new FolderBrowserDialog();

        public string Description { get { return m_dialog.Description; } set { m_dialog.Description = value; } }
        /// <summary>The dialog's title, shown as its description (the WinForms dialog has no title of its own).</summary>
        public string Title { get { return m_dialog.Description; } set { m_dialog.Description = value; } }
        public string SelectedPath { get { return m_dialog.SelectedPath; } set { m_dialog.SelectedPath = value; } }
        public bool ShowNewFolderButton { get { return m_dialog.ShowNewFolderButton; } set { m_dialog.ShowNewFolderButton = value; } }
        public FolderBrowserDialogStyle DialogStyle { get; set; }
        public bool UseParentFormIcon { get; set; }

        public DialogResult ShowDialog() { return m_dialog.ShowDialog(); }
        public DialogResult ShowDialog(IWin32Window owner) { return m_dialog.ShowDialog(owner); }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_dialog.Dispose();
            base.Dispose(disposing);
        }
    }
}
