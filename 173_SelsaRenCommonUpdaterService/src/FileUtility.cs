using System;
using System.IO;

namespace SelsaRen.Common.UpdaterService
{
	internal class FileUtility
	{
		#region Constants
		// path delimiter - http
		private const string delimiterForwardslash = "/";

		// path delimiter - file system
		private const string delimiterBackslash = "\\";

		#endregion

		#region Constructor
		private FileUtility()
		{
		}
		#endregion

		#region Public static methods
		public static string ConvertToURLPath(string path)
		{
			return path.Replace(delimiterBackslash, delimiterForwardslash);
		}

		public static string AppendTerminalForwardSlash(string path)
		{
			if (path.IndexOf(delimiterForwardslash, path.Length - 1) == -1)
			{
				return path + delimiterForwardslash;
			}
			else
			{
				return path;
			}
		}

		public static void DeleteDirectoryFull(string path)
		{
			if (Directory.Exists(path))
			{
				// Delete Files first 
				foreach (string file in Directory.GetFiles(path))
				{
					try
					{
						// Delete this file
						File.Delete(file);

					}
					catch
					{
						// We don't want the installation to stop 
						// because a single file could not be deleted 
					}
				}

				// Then do recursive passes with subdirectories
				foreach (string subDirectory in Directory.GetDirectories(path))
				{
					DeleteDirectoryFull(subDirectory);
				}

				// Finally remove the directory - the parent of the parent
				try
				{
					// Delete this directory
					Directory.Delete(path);
				}
				catch
				{
					// We don't want the installation to stop 
					// because a single directory could not be deleted 
				}
			}
		}


		public static void RemoveReadOnly(string path)
		{
			// Remove attributes at the current path
			DirectoryInfo curDirInfo = new DirectoryInfo(path);
			curDirInfo.Attributes = FileAttributes.Normal;

			// get subdirectory list
			foreach (FileSystemInfo fileInfo in curDirInfo.GetFileSystemInfos())
			{
				fileInfo.Attributes = FileAttributes.Normal;
			}

			foreach (DirectoryInfo subDir in curDirInfo.GetDirectories())
			{
				RemoveReadOnly(subDir.FullName);
			}
		}
		#endregion

	}
}
