/*
 * Wraps file-system operations so that failures come back as a bool, a null or an error string
 * instead of an exception. When a delete fails, the deletion helpers fall back to renaming the
 * file with a "delete" suffix built by AddFileNameSufix. WaitForFileToUnlock polls CanOpenFile
 * until the file opens or the timeout passes. CalculateFileHash returns an uppercase hex SHA-256
 * string, or null on any error.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Shared.Helpers
{
	public static class FileSystemTester
	{
		public static bool TryCreateDirectory(string path)
		{
			try
			{
				Directory.CreateDirectory(path);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// The timeout is in milliseconds and is checked only after a failed open, so the wait can
		/// overrun by one 300 ms sleep. With a timeout of 1000, the checks run at about 0, 300,
		/// 600, 900 and 1200 ms, and the method returns false after the last one.
		/// </summary>
		public static bool WaitForFileToUnlock(string fileName, int timeout)
		{
			Stopwatch stopWatch = new Stopwatch();
			stopWatch.Start();
			while (!CanOpenFile(fileName))
			{
				if (stopWatch.ElapsedMilliseconds > timeout)
				{
					return false;
				} // if (stopWatch.ElapsedMilliseconds > timeout)

				int sleepTimeout = 300;
				// Wait little so other clients might have a chance to complete their operation
				Thread.Sleep(sleepTimeout);
			}

			return true;
		}

		public static bool CanOpenFile(string fileName)
		{
			try
			{
				// This opens for read and write, so a missing file, a read-only file or a file
				// held open by another writer all report false.
				using (FileStream stream = new FileStream(fileName, FileMode.Open))
				{
					return true;
				} // try - using
			}
			catch
			{
				return false;
			} // try - catch
		}

		/// <summary>
		/// The path is replaced only when the first directory fails and the alternative succeeds.
		/// If both fail, the path is left unchanged.
		/// </summary>
		public static bool TryCreateDirectoryOrTryRedirect(ref string path, string alternativePath)
		{
			bool success = false;
			if (TryCreateDirectory(path))
			{
				success = true;
			}
			else if (TryCreateDirectory(alternativePath))
			{
				path = alternativePath;
				success = true;
			}

			return success;
		} // TryCreateDirectoryOrTryRedirect

		public static bool TryDeleteFile(string fileName)
		{
			try
			{
				File.Delete(fileName);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Returns false only when both the delete and the rename fail.
		/// </summary>
		public static bool TryDeleteOrRenameFile(string fileName)
		{
			bool fileMoved;
			if (!FileSystemTester.TryDeleteFile(fileName))
			{
				try
				{
					string fileMoveName = AddFileNameSufix(fileName, "delete");
					File.Move(fileName, fileMoveName);
					fileMoved = true;
				}
				catch
				{
					fileMoved = false;
				} // try - catch
			}
			else
			{
				return true;
			}

			return fileMoved;
		} // TryDeleteOrRenameFile
		
		/// <summary>
		/// A null result means the delete worked. Otherwise the delete error is returned even if
		/// the rename then succeeded.
		/// </summary>
		public static string DeleteOrRenameFile(string fileName)
		{
			try
			{
				File.Delete(fileName);
			}
			catch (Exception ex)
			{
				string error = MiscFormatting.FormatWith("Deleting file {0} failed. Message {1}", fileName, ex.Message);
				try
				{
					string fileMoveName = AddFileNameSufix(fileName, "delete");
					File.Move(fileName, fileMoveName);
				}
				catch (Exception rex)
				{
					error += Environment.NewLine + MiscFormatting.FormatWith("Moving file {0} failed. Message {1}", fileName, rex.Message);
				}

				return error;
			} // try - catch

			return null;
		} // DeleteOrRenameFile

		[DebuggerHidden]
		public static bool TryMoveFile(string source, string destination)
		{
			try
			{
				File.Move(source, destination);
				return true;
			}
			catch
			{
				return false;
			}
		}

		public static string AddFileNameSufix(string originalName, string suffix)
		{
			string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(originalName);
			string directory = Path.GetDirectoryName(originalName);
			string extension = Path.GetExtension(originalName);
			string newFileName = string.Format("{0}_{1}.{2}", fileNameWithoutExtension, suffix, extension);
			return Path.Combine(directory, newFileName);
		}

		public static string CalculateFileHash(Stream stream)
		{
			string fileHash;
			try
			{
				// Disposing the buffered wrapper also closes the caller's stream. Only the bytes
				// from the stream's current position onward are hashed.
				using (System.IO.BufferedStream bufferedStream = new System.IO.BufferedStream(stream, 1200000))
				{
					SHA256Managed sha256Managed = new SHA256Managed();

					byte[] hash = sha256Managed.ComputeHash(bufferedStream);
					fileHash = BitConverter.ToString(hash).Replace("-", string.Empty);
				}
			}
			catch
			{
				fileHash = null;
			}

			return fileHash;
		}

		public static bool CompareHashs(byte[] hash1, byte[] hash2)
		{
			// Returns true for the same array or when both are null.
			if (hash1 == hash2)
			{
				return true;
			} // if (hash1 == hash2)

			if ((hash1 == null) || (hash2 == null))
			{
				return false;
			}

			if (hash1.Length != hash2.Length)
			{
				return false;
			} // if (hash1.Length != hash2.Length)

			return hash1.SequenceEqual(hash2);
		}
	}
}
