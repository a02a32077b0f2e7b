using System;
using System.Text;
using System.Collections.Generic;

using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;

using System.IO;
using Microsoft.SqlServer.Types;
using System.Data.Sql;


namespace SelsaRen.Common.DataScriptLoader
{
	/// <summary>
	/// The BLOB is chunk zero (Value in memory) followed by the chunk files in list order; every
	/// offset calculation walks them in that sequence.
	/// </summary>
	public class SQLTableColumn
	{
		/// <value>The constant holds the maximum allowed size in bytes for each data file chunk.</value>
		public const int MAX_CHUNK_SIZE = 100000;
		// The variable holds the file path for each chunk of data
		private List<string> m_DataFileChunks = new List<string>();

		/// <summary>The constructor MUST be called by any instance before any attempt to set or read BLOB data from the internal submodules.</summary>
		/// <param name="name">The name of the column where the BLOB data is from; This name will also be used into the file prefix name where data will be saved; The character '[' at the beginning and the character ']' at the end of the name is removed.</param>
		/// <param name="fieldType">The data type of the column that the content is going to be added.</param>
		/// <param name="fieldTypeName">The SQL data type name of the column that the content is going to be added.</param>
		/// <param name="sourceText">The source text in the original T-SQL script.</param>
		/// <param name="value">This is optional; holds the initial BLOB data (chunk zero) as a byte array or a string.</param>
		public SQLTableColumn(string name, Type fieldType, string fieldTypeName, string sourceText, object value = null)
		{
			// Name is trimmed of brackets and used in chunk file names, so an empty or blank name
			// is rejected here.
			if (string.IsNullOrWhiteSpace(name))
				throw new Exception("Invalid column name.");

			Name = name;
			FieldType = fieldType;
			SQLDataTypeName = fieldTypeName;
			Source = sourceText;
			Value = value;
		}

		/// <summary>The property returns the Table Column name.</summary>
		public string Name { get; private set; }
		/// <summary>The property returns the data type name.</summary>
		public string SQLDataTypeName { get; private set; }

		/// <summary>The property returns the field type.</summary>
		public Type FieldType { get; private set; }

		/// <summary>The property returns the string that it have been read the text from.</summary>
		public string Source { get; private set; }

		/// <summary>The property returns the Value of the current state is identified by the object.</summary>
		/// <remarks>The value is used as the virtual chunk zero of the BLOB data; it is read as a byte array or as an ASCII string.</remarks>
		public object Value { get; private set; }

		#region External data processing
		/// <summary>The property returns the file paths of all data files chunks to rebuild the data set read from the T-SQL script.</summary>
		public string[] DataFileChunks
		{
			get
			{
				if (m_DataFileChunks == null)
					m_DataFileChunks = new List<string>();
					
				return m_DataFileChunks.ToArray();
			}
		}

		/// <summary>Delete all temporaly files saved into the file system during a T-SQL document is read and parsed.</summary>
		/// <remarks>This funciton needs to be called before a new instance of a parser/class is going to read and parse another T-SQL text.</remarks>
		public void ClearDataFileChunks()
		{
			// The check the class and all containers are unprocessed.
			if (m_DataFileChunks == null)
				return;
			// Iterate and delete all BLOB data files chunks.
			while (m_DataFileChunks.Count > 0)
			{
				// Files are removed from the front one at a time; an entry that is null or blank
				// is never removed, so the loop would not end.
				string filePath = m_DataFileChunks.FirstOrDefault();
				if (!string.IsNullOrWhiteSpace(filePath))
				{
					File.Delete(filePath);
					m_DataFileChunks.RemoveAt(0);
				}
			}
		}

		/// <summary>Save the current BLOB data as a new binary chunk file(s), and write data into an append or inserted data in a chunk file(s).</summary>
		/// <param name="rootDir">The root folder that held all chunk files.</param>
		/// <param name="data">A string that holds the binary or the string data if the data is ASCII only.</param>
		/// <param name="insertOffset">The position, as zero based offset, where to insert the data.</param>
		/// <param name="deleteLength">The length to deleted the BLOB data; NULL or empty value if the data has to be append instead to be insered into a given offset position</param>
		/// <returns>Array of files that holds all BLOB data chunks.</returns>
		/// <remarks>The ASCII only data is saved as plain text.</remarks>
		public string[] CreateDataFileChunk(string rootDir, string data, string insertOffset, string deleteLength)
		{
			// This shouldn't be thrown; The API functions are no called if the data is null.
			if (data == null)
				throw new ArgumentNullException("The BLOB data to save in a chunk is null");

			// A missing, blank or "NULL" offset means append; any other text must parse as an
			// unsigned number or an exception is thrown.
			bool offsetTypeNULL = true;
			bool deleteTypeNULL = true;
			uint insertOffsetValue = 0;
			uint deleteLengthValue = 0;

			#region Parse the Insert Offset or the NULL value
			if (!string.IsNullOrWhiteSpace(insertOffset))
			{
				if (insertOffset.Trim().ToUpper() == "NULL")
					offsetTypeNULL = true;
				else
				{
					offsetTypeNULL = false;
					if (!uint.TryParse(insertOffset.Trim(), out insertOffsetValue))
						throw new Exception(string.Format("Invalid Insert Offset location value. {0}", insertOffset));
				}
			}
			#endregion


			#region Parse the Delete Length or the NULL value
			if (!string.IsNullOrWhiteSpace(deleteLength))
			{
				if (deleteLength.Trim().ToUpper() == "NULL")
					deleteTypeNULL = true;
				else
				{
					deleteTypeNULL = false;
					if (!uint.TryParse(deleteLength.Trim(), out deleteLengthValue))
						throw new Exception(string.Format("Invalid Delete Length value. {0}", deleteLength));
				}
			}
			#endregion

			// If there is not data, the list is created.
			if (m_DataFileChunks == null)
				m_DataFileChunks = new List<string>();

			List<string> chunkPaths = new List<string>();
			// Streaming NULL to BLOB field is before or is the only streaming data to a BLOB field.
			if (offsetTypeNULL)
			{
				string chunk = "";
				long remainingLength = 0;
				int chunkLength = 0;
				MemoryStream stream = null;
				bool hexData = data.StartsWith("0x");

				// Each pass consumes at most one chunk's worth of text, either filling the last
				// file up to MAX_CHUNK_SIZE or starting a new file.
				while (data.Length > 0)
				{
					string fileChunk = m_DataFileChunks.LastOrDefault();
					bool createNewFile = true;

					if (string.IsNullOrWhiteSpace(fileChunk))
						createNewFile = true;

					// Check the last FileChunk in the list have to be renewed.
					if (File.Exists(fileChunk))
					{
						// Example: a 60000-byte last file leaves 40000 bytes of room, so at most
						// 40000 characters are appended to it.
						long fileLength = new FileInfo(fileChunk).Length;
						remainingLength = MAX_CHUNK_SIZE - fileLength;
						createNewFile = remainingLength <= (hexData ? 1 : 0);
					}

					try
					{
						if (createNewFile)
						{
							// Saves the new FileChunk in the list
							int fileChunkNo = (m_DataFileChunks.Count + 1);
							// Chunk numbers start at 1 because chunk zero is the in-memory Value
							// and has no file.
							fileChunk = string.Format("[{0}]-{1}.chk", GetValidFileNameFromColumn(Name.Trim().TrimStart('[').TrimEnd(']')), fileChunkNo);
							fileChunk = Path.Combine(rootDir, fileChunk);

							// Get the maximum length of the first set of data
							chunkLength = Math.Min(MAX_CHUNK_SIZE, data.Length);

							// The limit counts characters of the script text, so a hex piece of
							// 100000 characters becomes a file of about 50000 bytes.
							chunk = data.Substring(0, chunkLength);
							bool hexValue = hexData;
							// Only the first piece of a hex literal starts with "0x"; later pieces
							// of the same literal are decoded as hex as well.
							if (chunk.StartsWith("0x"))
							{
								hexValue = true;
								chunk = chunk.Substring(2);
							}

							// Create a new file
							if (hexValue)
							{
								// Create a binary FileChunk
								using (FileStream fs = File.Create(fileChunk))
								{
									Byte[] title = Helpers.HexStringToByteArray(chunk);
									fs.Write(title, 0, title.Length);
									fs.Flush();
									fs.Close();
								}
							}
							else
							{
								// Data that is not a hex constant is saved as text
								using (StreamWriter chunkFile = File.CreateText(fileChunk))
								{
									chunkFile.Write(chunk);
									chunkFile.Flush();
									chunkFile.Close();
								}
							}

							m_DataFileChunks.Add(fileChunk);
							chunkPaths.Add(fileChunk);
							continue;
						}

						// Add data in the existing FileChunk
						chunkLength = (int)Math.Min(remainingLength, data.Length);
						// A hex piece keeps whole bytes, so it takes an even number of characters
						if (hexData && chunkLength < data.Length)
							chunkLength -= chunkLength % 2;
						chunk = data.Substring(0, chunkLength);
						bool hexValue2 = hexData;

						if (chunk.StartsWith("0x"))
						{
							hexValue2 = true;
							chunk = chunk.Substring(2);
						}

						// Appends every file chunk into the current FileChunk
						if (hexValue2)
						{
							using (FileStream fs = new FileStream(fileChunk, FileMode.Append, FileAccess.Write, FileShare.None))
							{
								Byte[] title2 = Helpers.HexStringToByteArray(chunk);
								fs.Write(title2, 0, title2.Length);
								fs.Flush();
								fs.Close();
							}
						}
						else
						{
							// Data that is not a hex constant is appended as text
							using (StreamWriter chunkFile = File.AppendText(fileChunk))
							{
								chunkFile.Write(chunk);
								chunkFile.Flush();
								chunkFile.Close();
							}
						}

					}
					finally
					{
						// Runs in finally so the consumed text is dropped even after the continue
						// above; chunkLength is the character count taken from the data string.
						data = data.Substring(chunkLength);
					}
				}
			}
			else
			{
				// Delete then insert: bytes are first removed from the offset onward, then the new
				// data is written at the same offset.
				int chunkNo = 0;
				byte[] zeroChunk = GetChunkZero();
				int offset = (int)insertOffsetValue;
				// A delete length of zero or NULL skips this loop entirely.
				while (deleteLengthValue > 0)
				{
					long relativeOffset;
					// Get the chunkNo and Offset for the match
					chunkNo = GetChunkNumber(offset, zeroChunk.Length, out relativeOffset);
					// Delete the amount of data byte count
					deleteLengthValue = TrimChunkFromPoint(chunkNo, relativeOffset, deleteLengthValue);

					// Adjust insertation after the current offset in a next file chunk
					if (deleteLengthValue > 0)
						offset = (int)(GetTotalSizeBeforeChunk(chunkNo) + GetChunkSize(chunkNo));

					// Delete may or not empty the whole file chunk
					if (deleteTypeNULL)
					{
						// Deletes all rest of following file chunks
						foreach (string filePathToDelete in m_DataFileChunks.Skip(chunkNo).ToList())
							File.Delete(filePathToDelete);
						// Can exit from deletation
						break;
					}
				}
				// Inserts the data into tha file chunk
				chunkPaths.AddRange(InsertDataFromPoint(rootDir, (int)insertOffsetValue, data));
			}
			// Return the distinct file chunks written by this call.
			return chunkPaths.Distinct().ToArray();
		}

		/// <summary>
		/// Removes deleteSize bytes starting at relativeOffset from the 1-based file chunk and
		/// returns how many bytes still lie past its end.
		/// </summary>
		private uint TrimChunkFromPoint(int chunkNo, long relativeOffset, uint deleteSize)
		{
			long fileSizeToDelete = 0;
			string filePath = m_DataFileChunks[(chunkNo - 1)];
			long fileTotalSize = new FileInfo(filePath).Length;
			byte[] chunkBuffer = new byte[fileTotalSize];

			using (FileStream fs = File.Open(filePath, FileMode.Open, FileAccess.ReadWrite))
			{
				// Shorten the current file chunk if delete size is set to zero
				if (deleteSize == 0)
				{
					fs.Seek(0, SeekOrigin.Begin);
					// With a zero delete size the length is cut by relativeOffset, not set to
					// relativeOffset.
					fs.SetLength((fileTotalSize - relativeOffset));
				}
				else
				{
					// Separate the FileChunk at the given DeleteLength and relative Offset parameters
					int pos = fs.Read(chunkBuffer, 0, (int)relativeOffset);
					// Skip the deleted data
					fs.Seek(deleteSize, SeekOrigin.Current);
					// Calculate amount of remained data
					fileSizeToDelete = (fileTotalSize - relativeOffset - deleteSize);
					// Remained data
					if (fileSizeToDelete > 0)
						pos += fs.Read(chunkBuffer, pos, (int)fileSizeToDelete);

					fs.Seek(0, SeekOrigin.Begin);
					fs.SetLength(0);
					fs.Write(chunkBuffer, 0, pos);
				}

				fs.Close();
			}
			
			// Calculate the remaining amount of bytes to delete in the following file chunks
			long calculate = fileTotalSize - relativeOffset - deleteSize;
			// Example: a 1000-byte file, offset 900, delete 300 leaves 200 bytes to delete in the
			// next chunk; a negative count means the delete fit inside this file.
			return (uint)((calculate > 0) ? 0 : Math.Abs(calculate));
		}

		/// <summary>
		/// The new data always goes into a newly named file numbered after the current last chunk;
		/// relativeOffset is measured against the chunk found for the offset.
		/// </summary>
		private List<string> InsertDataFromPoint(string rootDir, long offset, string data)
		{
			long relativeOffset;
			byte[] chunkZero = GetChunkZero();
			int chunkNo = GetChunkNumber(offset, chunkZero.Length, out relativeOffset);
			// The found chunk holds the data after the offset; past the last chunk nothing follows
			byte[] sourceChunk = (chunkNo <= m_DataFileChunks.Count) ? GetChunk(chunkNo) : new byte[0];

			List<string> chunkPaths = new List<string>();

			// Create a new FileChunk in the list
			int fileChunkNo = (m_DataFileChunks.Count + 1);
			string fileChunk = string.Format("{0}-{1}.chk", GetValidFileNameFromColumn(Name.Trim().TrimStart('[').TrimEnd(']')), fileChunkNo);
			fileChunk = Path.Combine(rootDir, fileChunk);

			using (FileStream file = File.Create(fileChunk))
			{
				// The new file starts with the inserting value
				file.Seek(0, SeekOrigin.Begin);
				int streamLength = (int)Math.Max(sourceChunk.Length - relativeOffset, 0);
				Byte[] strBuffer = new byte[streamLength];

				// Read the remaining data after the offset from the found chunk
				Array.Copy(sourceChunk, relativeOffset, strBuffer, 0, streamLength);
				// Shorten the found chunk at the offset; its remaining data follows the inserted value
				if (chunkNo == 0)
					Value = (Value is string) ? (object)Encoding.ASCII.GetString(sourceChunk, 0, (int)relativeOffset) : sourceChunk.Take((int)relativeOffset).ToArray();
				else if (chunkNo <= m_DataFileChunks.Count)
					using (FileStream source = File.Open(m_DataFileChunks[chunkNo - 1], FileMode.Open))
						source.SetLength(relativeOffset);
				Byte[] insValue = new byte[data.Length];
				// Strip the hex prefix and convert the hex string to bytes
				if (data.StartsWith("0x"))
				{
					data = data.Substring(2);
					insValue = Helpers.HexStringToByteArray(data);
				}
				// Data that is not a hex constant is inserted as text
				else
					insValue = Encoding.ASCII.GetBytes(data);

				// Insert given data to the chunk
				file.Write(insValue, 0, insValue.Length);
				// Restore the remained data
				file.Write(strBuffer, 0, streamLength);
				file.Flush();
				file.Close();
			}
			m_DataFileChunks.Insert(Math.Min(chunkNo, m_DataFileChunks.Count), fileChunk);
			chunkPaths.Add(fileChunk);
			return chunkPaths;
		}
		#endregion // External data processing

		#region Handling BLOB data chunks
		/// <summary>The function reads the BLOB data specified by the offset and length from all data chunks.</summary>
		/// <param name="offset">The offset position to start the BLOB data read.</param>
		/// <param name="length">Length of the data to read in BLOB.</param>
		/// <remarks>the Currently, the class doesn't supports XML, geography, hierarchyid, or geometry.</remarks>
		public byte[] ReadData(long offset, long length = -1)
		{
			// -1 means read to the end; any smaller length is rejected.
			if (length < -1)
				throw new ArgumentException("Invalid length value.");
			else
			if (offset < 0)
				throw new ArgumentException("Invalid offset value.");

			if (m_DataFileChunks == null)
				throw new Exception();

			long totalSize = GetTotalSize();

			if (length == -1)
				length = totalSize - offset;

			if (offset >= totalSize)
				throw new Exception("The offset is out of bounds.");

			byte[] chunkZero = GetChunkZero();

			long endOffset = offset + length;
			// Example: total size 500, offset 450, length 100 reads only 50 bytes.
			endOffset = Math.Min(endOffset, totalSize);
			// Calculate its size
			long relativeOffset;
			Byte[] readBuffer = new Byte[(endOffset - offset)];
			long chunkSizeToCopy = 0;
			long readBufferStartIndex = 0;

			while (offset < endOffset)
			{
				// Get the chunk number and offset
				int chunkNo = GetChunkNumber(offset, chunkZero.Length, out relativeOffset);
				long chunkSize = GetChunkSize(chunkNo);
				byte[] chunkBuffer = GetChunk(chunkNo);

				chunkSizeToCopy = (endOffset - offset);

				// Check setting the position is after this chunk
				if ((chunkSizeToCopy + relativeOffset) > chunkSize)
					chunkSizeToCopy = chunkSize - relativeOffset;

				// Copy the browsed part of the chunk into the read buffer
				Array.Copy(chunkBuffer, relativeOffset, readBuffer, readBufferStartIndex, chunkSizeToCopy);
				offset += chunkSizeToCopy;
				readBufferStartIndex += chunkSizeToCopy;
			}
			return readBuffer;
		}

		private byte[] GetChunkZero()
		{
			// The chunk zero holds the source value as bytes
			byte[] chunkZero;

			// Value must be a byte array or string; a null Value is an empty chunk zero.
			if (Value is byte[])
				chunkZero = (Value as byte[]);
			else
			if (Value is string)
				chunkZero = Encoding.ASCII.GetBytes(Value as string);
			else
			if (Value == null)
				chunkZero = new byte[0];
			else
				throw new Exception("Can't read the source value as bytes.");

			return chunkZero;
		}

		/// <summary>
		/// Example: chunk zero of 10 bytes and files of 100 and 100 bytes; offset 150 gives chunk 2
		/// with relativeOffset 40.
		/// </summary>
		private int GetChunkNumber(long offset, int chunkZeroLength, out long relativeOffset)
		{
			// 0 Based chunk number; 0 = chunk zero
			int chunkNo = 0;

			// If the offset is higher then the length of the chunkZero, continue to seek the chunk file
			if (offset >= chunkZeroLength)
			{
				chunkNo++;
				// File chunks are counted from 1, so chunkNo is raised before scanning the list.
				offset -= chunkZeroLength;
				long chunkSize = 0;

				for (int i = 0; i < m_DataFileChunks.Count; i++)
				{
					// Calculate file chunk total size
					chunkSize = new FileInfo(m_DataFileChunks[i]).Length;

					// If the offset is a value under 0, it belongs the found chunk
					if ((offset - chunkSize) < 0)
						break;

					// Continue with calculating the offset in the next file chunk
					offset -= chunkSize;
					chunkNo++;
				}
			}

			relativeOffset = offset;
			return chunkNo;
		}

		private long GetChunkSize(int chunkNo)
		{
			// Check for the ChunkZero
			if (chunkNo == 0)
				return GetChunkZero().Length;

			// Access the List of file chunks
			string filePath = this.m_DataFileChunks.Skip(chunkNo - 1).FirstOrDefault();
			if (filePath == null)
				throw new Exception(string.Format("Chunk No: {0} is missing", chunkNo));

			// Return value in bytes
			return new FileInfo(filePath).Length;
		}

		private long GetTotalSizeBeforeChunk(int chunkNo)
		{
			long totalSize = 0;
			if (chunkNo < 0)
				throw new ArgumentException("Invalid chunk number.");
			else
			if (chunkNo == 0)
				return 0;

			/* If there are more then one file chunk, calculate from chunk
			 * zero at the start or to the last required for the function.
			 */
			totalSize = GetChunkZero().Length;
			if (chunkNo > 1)
			{
				/* ChunkZero is a virtual present file chunk that is used if
				 * the first amount of BLOB data bytes are static. It is not
				 * included into the counter.
				 */
				for (int i = 1; i < chunkNo; i++)
				{
					string filePath = this.m_DataFileChunks.Skip(i - 1).FirstOrDefault();
					if (filePath == null)
						throw new Exception(string.Format("Chunk No: {0} is missing", i));

					// Return value in bytes
					totalSize += new FileInfo(filePath).Length;
				}
			}
			
			return totalSize;
		}

		/// <summary>The function calculates the size of the BLOB data per all data chunks.</summary>
		/// <remarks>Currently, the class doesn't supports XML, geography, hierarchyid, or geometry.</remarks>
		public long GetTotalSize()
		{
			long totalSize = 0;

			// Calculate total length of the virtual file chunk zero
			totalSize = GetChunkZero().Length;
			// Calculate total length of all real written chunks on the file system
			foreach (string filePath in m_DataFileChunks)
			{
				if (filePath != null)
					totalSize += new FileInfo(filePath).Length;
			}
			return totalSize;
		}

		private long GetSize(int fromChunk, int toChunk)
		{
			long totalSize = 0;
			// Both bounds are inclusive; chunk zero counts as Value.
			for (int i = fromChunk; i <= toChunk; i++)
			{
				// Check for the chunk zero
				if (i == 0)
					totalSize += GetChunkZero().Length;
				else
					totalSize += new FileInfo(m_DataFileChunks[i - 1]).Length;

				// Break when the required chunk is reaches
				if (i == toChunk)
					break;
			}

			return totalSize;
		}

		/// <summary>The function gets the file or virtual chunk 0 holds the BLOB data chunk file system referenced file path.</summary>
		/// <param name="chunkNo">The BLOB data chunk reference file path number.</param>
		/// <remarks>Currently, the class doesn't supports XML, geography, hierarchyid, or geometry.</remarks>
		private byte[] GetChunk(int chunkNo)
		{
			// Check for the chunk zero
			if (chunkNo == 0)
				return GetChunkZero();

			// Access the List of file chunks
			string fileName = m_DataFileChunks.Skip(chunkNo - 1).FirstOrDefault();
			if (fileName == null)
				throw new Exception(string.Format("Chunk No: {0} is missing", chunkNo));

			return File.ReadAllBytes(fileName);
		}
		#endregion // Handling BLOB data chunks

		#region HELPERS
		/// <summary>Replaces all characters that are not allowed in a file name with '_'.</summary>
		private static string GetValidFileNameFromColumn(string name)
		{
			foreach (char ch in Path.GetInvalidFileNameChars())
				name = name.Replace(ch, '_');

			return name;
		}

		/// <summary>Close BLOB data file handles if they exists on the file system.</summary>
		public void Close()
		{
			ClearDataFileChunks();
		}
		#endregion // HELPERS
	}

}
