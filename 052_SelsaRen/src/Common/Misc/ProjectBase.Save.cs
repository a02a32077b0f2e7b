using System;
using System.IO;
using System.Windows.Forms;

namespace SelsaRen.Common.Misc
{
    public abstract partial class ProjectBase
    {
        /// <summary>
        /// When set, an error while saving is shown to the user and Save returns false; otherwise it
        /// is thrown to the caller.
        /// </summary>
        public bool HandleException { get; set; } = true;

        /// <summary>
        /// Saves the project under its current file name.
        /// </summary>
        public bool Save()
        {
            try
            {
                Save(FileName);
                return true;
            }
            catch (Exception ex) when (HandleException)
            {
                MessageBox.Show(ex.Message, FileTypeName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Asks for a file name and saves the project there; false when the user cancels.
        /// </summary>
        public bool SaveAs()
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = Filter;
                dialog.FileName = FileNameOnly;
                if (!string.IsNullOrEmpty(FileName) && Path.IsPathRooted(FileName))
                    dialog.InitialDirectory = Path.GetDirectoryName(FileName);
                if (dialog.ShowDialog() != DialogResult.OK)
                    return false;
                FileName = dialog.FileName;
            }
            return Save();
        }
    }
}
