/*
 * Describes a named attachment stored at a file or folder path. OpenPath hands the folder itself,
 * or the folder that contains a file, to Process.Start. It does nothing when that directory does
 * not exist.
 */
using System.Diagnostics;
using System.IO;

namespace SelsaRen.Common.Utils
{
    /// <summary>
    /// Arguments for attachment item
    /// </summary>
    public class Attachment
    {
        #region PROPERTIES

        private string m_AttachmentName;
        /// <summary>
        /// Returns name of attachment item
        /// </summary>
        public string AttachmentName
        {
            get { return m_AttachmentName; }
            set { m_AttachmentName = value; }
        }

        private string m_AttachmentPath;
        /// <summary>
        /// Returns path to attachment item folder or file
        /// </summary>
        public string AttachmentPath
        {
            get { return m_AttachmentPath; }
            set { m_AttachmentPath = value; }
        }

        /// <summary>
        /// Defaults to true, but the constructor always overwrites it.
        /// </summary>
        private bool m_isFolder = true;

        public bool IsFolder
        {
            get { return m_isFolder; }
            set { m_isFolder = value; }
        }

        #endregion

        public Attachment(string attachmentName, string attachmentPath, bool isFolder)
        {
            m_AttachmentName = attachmentName;
            m_AttachmentPath = attachmentPath;
            this.m_isFolder = isFolder;
        }

        public void OpenPath()
        {
            string path = m_AttachmentPath;

            if (!IsFolder)
            {
                path = Path.GetDirectoryName(m_AttachmentPath);
            }

            // Directory.Exists also returns false for a null or empty path, so those cases do
            // nothing.
            if (!Directory.Exists(path))
                return;
            else
            {
                Process.Start(path);
            }
        }
    }
}
