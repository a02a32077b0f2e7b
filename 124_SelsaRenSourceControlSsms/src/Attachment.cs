using System.Diagnostics;
using System.IO;

namespace SelsaRen.SourceControl.Ssms
{
	/// <summary>
	/// Attachment class
	/// </summary>
	public class Attachment
	{
		#region Properties

		/// <summary>
		/// Attachment file/folder name
		/// </summary>
		public string AttachmentName { get; set; }

		/// <summary>
		/// Attachment file/folder path
		/// </summary>
		public string AttachmentPath { get; set; }

		/// <summary>
		/// If attachment is folder or file
		/// </summary>
		public bool IsFolder { get; set; } = true;

		#endregion

		#region Constructor

		/// <summary>
		/// Attachment constructor
		/// </summary>
		/// <param name="attachmentName">Attachment file/folder name</param>
		/// <param name="attachmentPath">Attachment file/folder path</param>
		/// <param name="isFolder">If attachment is folder or file</param>
		public Attachment(string attachmentName, string attachmentPath,bool isFolder)
		{
			AttachmentName = attachmentName;
			AttachmentPath = attachmentPath;
			IsFolder = isFolder;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Open file/folder
		/// </summary>
		public void OpenPath()
		{
			var path = AttachmentPath;

			// A file is opened through its containing directory, so the folder is shown rather
			// than the file launched.
			if(!IsFolder)
			{
				path = Path.GetDirectoryName(AttachmentPath);
			}

			// A missing folder is skipped silently; a null or empty path also fails this check, so
			// nothing is started.
			if(!Directory.Exists(path))
				return;

			// Starting a directory path hands it to the shell, which opens it in a file browser
			// window.
			Process.Start(path);
		}

		#endregion
	}

}
