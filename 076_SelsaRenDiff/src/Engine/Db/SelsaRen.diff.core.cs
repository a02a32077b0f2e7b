/*
 * Writes and reads snapshot files, which hold a header padded to 1000 characters, a HASH line with
 * the Base64 SHA-1 of the content as UTF-16, and then the content GZip-compressed and
 * Base64-encoded. SaveSnapshot has the scripter write the content to a temp file, then compresses
 * and hashes it in one pass before writing the target file. GetStream decodes the file once
 * through GetSnapshotStream into another temp file, checks the hash, caches that stream and
 * rewinds it on each call. GetSnapshotInfo reads header attributes from that stream, and Dispose
 * closes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Security.Cryptography;
using SelsaRen.Common.Compress.GZip;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Properties;
using Microsoft.Data.SqlClient;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Common.Dependency;

namespace SelsaRen.Diff.Engine.Db
{
	#region class Snapshot

	public class Snapshot : IDisposable
	{
		/// <summary>
		/// Chunk size for temp-file buffering and for the first read of a snapshot, which must hold
		/// the whole header and hash line.
		/// </summary>
		private const int BUFFER_SIZE = 4096;

		public Snapshot(string fileName)
		{
			FileName = fileName;
		}

		public string FileName { get; }

		private bool m_disposed;
		private FileStream m_stream;
		/// <summary>
		/// Set from the file's timestamp by GetSnapshotStream, so it stays MinValue until GetStream
		/// first loads the file.
		/// </summary>
		private DateTime m_lastWriteTime = DateTime.MinValue;

		public void Dispose()
		{
			if(!m_disposed)
			{
				if(m_stream != null)
				{
					m_stream.Close();
					m_stream.Dispose();
					m_stream = null;
				}
				
				m_disposed = true;
			}
		}

		/// <summary>
		/// Any failure, such as a bad header, a hash mismatch, or a missing or non-numeric
		/// attribute, returns false with the outputs left at their empty defaults.
		/// </summary>
		public bool GetSnapshotInfo(out string serverName, out int serverVersion, out string dbName, out int dbVersion, out DateTime snapshotLastWriteTime)
		{
			bool rc = false;
			dbVersion = 0;
			dbName = string.Empty;
			serverVersion = 0;
			serverName = string.Empty;
			snapshotLastWriteTime = DateTime.MinValue;

			try
			{
				System.Xml.XmlTextReader rdr = new System.Xml.XmlTextReader(GetStream());
				// A null resolver keeps the reader from fetching DTDs or external entities named
				// in the file.
				rdr.XmlResolver = null;
				bool founded = false;
				while(rdr.Read())
				{
					if(rdr.NodeType == System.Xml.XmlNodeType.Element)
					{
						if(String.Compare(rdr.Name, "database", StringComparison.OrdinalIgnoreCase) == 0)
						{
							founded = true;
						}
						if(founded)
						{
							break;
						}
					}
				}
				if(!founded)
				{
					throw new DiffApplicationException(strings.InvalidSnapshotFile);
				}
				dbVersion = int.Parse(rdr.GetAttribute("dbversion"));
				dbName = rdr.GetAttribute("dbname");
				serverVersion = int.Parse(rdr.GetAttribute("serverversion"));
				serverName = rdr.GetAttribute("servername");

				// Valid here because the GetStream call above ran GetSnapshotStream, which records
				// the time.
				snapshotLastWriteTime = m_lastWriteTime;
				rc = true;
			}
			catch
			{
				rc = false;
			}
			return rc;
		}

		/// <summary>
		/// Callers share one cached stream and its position, so each call rewinds it to the start.
		/// </summary>
		public Stream GetStream()
		{
			if(m_stream == null)
			{
				m_stream = GetSnapshotStream(FileName);
			}
			m_stream.Seek(0, SeekOrigin.Begin);
			return m_stream;
		}

		public static void SaveSnapshot(Scripting scripter, string fileName)
		{
			const int BUFFER_SIZE = 4096;
			// 3072 is a multiple of 3, so each chunk encodes to Base64 without padding and the
			// chunks can be joined: 3072 bytes become exactly 4096 characters, filling data.
			const int FLUSH_LEN = BUFFER_SIZE / 4 * 3;
			try
			{
				using(Stream stream = CreateFileStream())
				{
					scripter.CreateSnapshot2(stream);
					stream.Seek(0, SeekOrigin.Begin);
					StreamReader reader = new StreamReader(stream);
					char[] cbuf = new char[BUFFER_SIZE / 2];
					// Sized for the worst-case UTF-8 of 2048 characters (6147 bytes), which also
					// fits their 4096 UTF-16 bytes and the 3072-byte reads below.
					byte[] ubuf = new byte[Encoding.UTF8.GetMaxByteCount(cbuf.Length)];
					using(Stream tmp = CreateFileStream())
					using(GZipOutputStream w = new GZipOutputStream(tmp))
					{
						SHA1CryptoServiceProvider cs = new SHA1CryptoServiceProvider();
						while(!reader.EndOfStream)
						{
							int charLen = reader.Read(cbuf, 0, cbuf.Length);
							if(charLen == 0) break;
							int byteLen = Encoding.UTF8.GetBytes(cbuf, 0, charLen, ubuf, 0);
							w.Write(ubuf, 0, byteLen);
							// The compressed data is UTF-8, but the hash covers UTF-16 bytes;
							// GetSnapshotStream hashes the same UTF-16 form after decoding.
							byteLen = Encoding.Unicode.GetBytes(cbuf, 0, charLen, ubuf, 0);
							cs.TransformBlock(ubuf, 0, byteLen, ubuf, 0);
						}
						// Writes the GZip trailer so tmp holds a complete stream before it is read
						// back.
						w.Finish();
						cs.TransformFinalBlock(ubuf, 0, 0);
						string hash = Convert.ToBase64String(cs.Hash);
						using(StreamWriter sw = new StreamWriter(fileName))
						{
							try
							{
								var sb = new StringBuilder();
								sb.Append(ProductInfo.Instance.ProductName + " " + ProductInfo.Instance.FormatVersion);
								sb.Append("\r\n");
								sb.Append("http://www.vendor.example");
								sb.Append("\r\n");
								// Pads the header to exactly 1000 characters, since
								// GetSnapshotStream skips that many to find the HASH line.
								sb.Append(" ".PadRight(1000 - sb.Length));

								sw.Write(sb.ToString());
								sw.Write("\r\nHASH:");
								sw.Write(hash);
								sw.Write("\r\n");
								tmp.Seek(0, SeekOrigin.Begin);
								char[] data = new char[BUFFER_SIZE];
								int rr;
								while((rr = tmp.Read(ubuf, 0, FLUSH_LEN)) > 0)
								{
									int cc = Convert.ToBase64CharArray(ubuf, 0, rr, data, 0);
									sw.Write(data, 0, cc);
								}
								sw.Flush();
								sw.Close();
							}
							catch(Exception)
							{
								sw.Close();
								// Removes the partly written target file before the error
								// propagates.
								try{ File.Delete(fileName); } catch(Exception){}
								throw;
							}
						}
					}
				}
			}
			catch(System.IndexOutOfRangeException)
			{
			}
		}

		private static FileStream CreateFileStream()
		{
			string fileName = Path.Combine(SelsaRen.Diff.Engine.Core.TemporaryPath, Path.GetRandomFileName());
			if(!Directory.Exists(SelsaRen.Diff.Engine.Core.TemporaryPath))
			{
				Directory.CreateDirectory(SelsaRen.Diff.Engine.Core.TemporaryPath);
			}
			// DeleteOnClose makes each temp file disappear when its stream is closed.
			return new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.Read, BUFFER_SIZE, FileOptions.DeleteOnClose);
		}

		/// <summary>
		/// Returns a rewound temp stream of the decoded UTF-8 content after checking its hash; on
		/// success the caller owns and must dispose it.
		/// </summary>
		private FileStream GetSnapshotStream(string fileName)
		{
			using(StreamReader sr = new StreamReader(fileName))
			{
				m_lastWriteTime = File.GetLastWriteTime(fileName);
				char[] buffer = new char[BUFFER_SIZE];
				int pos = sr.Read(buffer, 0, buffer.Length);

				StringBuilder sb = new StringBuilder();
				sb.Append(buffer, 0, pos);

				string head = sb.ToString();

				// At most 1000 characters means the first read holds no room for a hash line.
				if(head.Length <= 1000)
				{
					throw new DiffApplicationException(strings.SnapshotFileHasIncorrectHeader);
				}
				string rest = head.Substring(1000, head.Length - 1000);
				int pos_hash = rest.IndexOf("HASH:", StringComparison.Ordinal) + "HASH:".Length;
				// Base64 data contains no line breaks, so the last CRLF in the first block ends
				// the hash line.
				int pos_cr = rest.LastIndexOf("\r\n", StringComparison.Ordinal) + "\r\n".Length;
				if(pos_hash < 0 || pos_cr < pos_hash)
				{
					throw new DiffApplicationException(strings.SnapshotFileDoesNotHaveHash);
				}

				string snapShotHash = rest.Substring(pos_hash, pos_cr - 9);
				// Leaves only the Base64 characters that followed the hash line in the first
				// block.
				sb.Remove(0, pos_cr + 1000);
				using(Stream b64 = CreateFileStream())
				{
					while(!sr.EndOfStream)
					{
						pos = sr.Read(buffer, sb.Length, buffer.Length - sb.Length);
						sb.Append(buffer, sb.Length, pos);
						if(sb.Length >= BUFFER_SIZE)
						{
							if(sb.Length > 2)
							{
								byte[] bytes = Convert.FromBase64String(sb.ToString());
								b64.Write(bytes, 0, bytes.Length);
							}
							sb.Length = 0;
						}
					}
					if(sb.Length > 2)
					{
						byte[] bytes = Convert.FromBase64String(sb.ToString());
						b64.Write(bytes, 0, bytes.Length);
					}
					b64.Seek(0, SeekOrigin.Begin);
					FileStream f = CreateFileStream();
					try
					{
						using(GZipInputStream stream = new GZipInputStream(b64))
						{
							int sectionSize = BUFFER_SIZE;
							byte[] ubuf = new byte[sectionSize];
							char[] cbuf = new char[Encoding.UTF8.GetMaxCharCount(sectionSize)];
							byte[] buf2 = new byte[Encoding.Unicode.GetMaxByteCount(cbuf.Length)];
							Decoder decoder = Encoding.UTF8.GetDecoder();
							Encoding unicode = Encoding.Unicode;
							SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
							while(true)
							{
								sectionSize = stream.Read(ubuf, 0, ubuf.Length);
								if(sectionSize <= 0)
								{
									break;
								}
								// The decoder runs without flushing, so a multibyte sequence split
								// between chunks is carried into the next chunk; the raw bytes go
								// to f unchanged.
								int charLen = decoder.GetChars(ubuf, 0, sectionSize, cbuf, 0, false);
								f.Write(ubuf, 0, sectionSize);
								charLen = unicode.GetBytes(cbuf, 0, charLen, buf2, 0);
								sha1.TransformBlock(buf2, 0, charLen, buf2, 0);
							}
							sha1.TransformFinalBlock(ubuf, 0, 0);
							string loadedHash = Convert.ToBase64String(sha1.Hash);
							if(string.Compare(snapShotHash, loadedHash, StringComparison.Ordinal) != 0)
							{
								throw new DiffApplicationException(strings.SnapshotFileHasIncorrectHashValue);
							}
						}
					}
					catch(Exception)
					{
						// Disposing f on failure also deletes its temp file.
						if(f != null)
						{
							f.Dispose();
						}
						throw;
					}
					f.Flush();
					f.Seek(0, SeekOrigin.Begin);
					return f;
				}
			}
		}
	}
	#endregion
}
