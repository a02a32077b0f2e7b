using System.Diagnostics;
using System.IO;

namespace SelsaRen.Common.Utils
{
    /// <summary>
    /// Attachment class
    /// </summary>
    public class Attachment
    {
        /// <summary>
        /// string for attachment Name
        /// </summary>
        private string m_AttachmentName;

        /// <summary>
        /// string for attachment Path
        /// </summary>
        private string m_AttachmentPath;

        /// <summary>
        /// Get or Set the attachment Name
        /// </summary>
        public string AttachmentName
        {
            get
            {
                return m_AttachmentName;
            }
            set
            {
                m_AttachmentName = value;
            }
        }

        /// <summary>
        /// Get or Set the attachment Path
        /// </summary>
        public string AttachmentPath
        {
            get
            {
                return m_AttachmentPath;
            }
            set
            {
                m_AttachmentPath = value;
            }
        }

        /// <summary>
        /// Attachment folder/file
        /// </summary>
        public bool IsFolder
        {
            set
            {
                m_isFolder = value;
            }
            get
            {
                return m_isFolder;
            }
        }
        /// <summary>
        /// Defaults to true so that the path is treated as a folder unless told otherwise, though
        /// the constructor always sets it.
        /// </summary>
        bool m_isFolder = true;


        /// <summary>
        /// Attachment constructor
        /// </summary>
        /// <param name="attachmentName">Attachment name</param>
        /// <param name="attachmentPath">Attachment path</param>
        /// <param name="isFolder">Indicate if attachment is folder</param>
        public Attachment(string attachmentName, string attachmentPath, bool isFolder)
        {
            m_AttachmentName = attachmentName;
            m_AttachmentPath = attachmentPath;
            // The isFolder flag decides in OpenPath whether the path itself or its parent
            // directory is opened.
            m_isFolder = isFolder;
        }

        /// <summary>
        /// Open attachment path in Windows explorer
        /// </summary>
        public void OpenPath()
        {
            // open attached path.
            string openPath = m_AttachmentPath;
            // filter only for files.
            if (!IsFolder)
                openPath = Path.GetDirectoryName(m_AttachmentPath);
            
            // Nothing is started when the folder is missing, so a stale or empty path is silently
            // ignored rather than raising from Process.Start.
            if (Directory.Exists(openPath))
                Process.Start(openPath);
        }
    }
}
