/*
 * Saves and loads a HeadersHash as a gzip-compressed blob whose first four bytes hold an int hash
 * code, followed by the data the HeadersHash writes itself. CreateResourceFile writes that layout
 * to a file. The two public loaders read it back, one from an embedded manifest resource and one
 * from a file on disk. Both pass through the private reader, which gives null when the stored hash
 * does not match the expected one.
 */
using System.IO;
using System.Reflection;
using System.Security;
using System;
using System.Security.Cryptography;
using System.IO.Compression;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ParserContextHelper;

namespace SelsaRen.Common.Formatting.Helpers 
{
	internal static class ResourceHelper
	{
		internal static void CreateResourceFile(string fileName, HeadersHash serializable, int hashCode)
		{
			FileStream fileStream = null;
			try
			{
				fileStream = new FileStream(fileName, FileMode.Create);
				using (GZipStream stream = new GZipStream(fileStream, CompressionMode.Compress))
				{
					// The GZipStream now owns the file stream and closes it when disposed, so the
					// local is cleared to keep the finally block from closing it again; the
					// finally only acts if the GZipStream constructor threw.
					fileStream = null;
					byte[] hashCodeBuff = BitConverter.GetBytes(hashCode);
					stream.Write(hashCodeBuff, 0, hashCodeBuff.Length);
					serializable.SaveInStream(stream);
				}
			}
			finally
			{
				if (fileStream != null)
					fileStream.Close();
			}
		}
		
		private static HeadersHash GetResourceAsSerializable(Stream compressedStream, int hashCode)
		{
			using (GZipStream stream = new GZipStream(compressedStream, CompressionMode.Decompress))
			{
				byte[] bytesBuff = new byte[sizeof(int)];
				stream.Read(bytesBuff, 0, bytesBuff.Length);
				// A hashCode of 0 skips the check, so any stored hash is accepted; otherwise a
				// stale blob, e.g. stored 17 against expected 42, yields null.
				if (hashCode != 0 && BitConverter.ToInt32(bytesBuff, 0) != hashCode)
					return null;

				HeadersHash serializable = new HeadersHash();
				serializable.LoadFromStream(stream);

				return serializable;
			}
		}

		internal static object GetResourceAsSerializable(string resourceName, int hashCode)
		{
			using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
			{
				return stream == null ? null : GetResourceAsSerializable(stream, hashCode);
			}
		}
		
		internal static object GetResourceFileAsSerializable(string resourceFileName, int hashCode)
		{
			if (!File.Exists(resourceFileName))
				return null;

			using (Stream stream = (Stream)new FileStream(resourceFileName, FileMode.Open))
			{
				// An empty file is treated like a missing one and yields null before decompression
				// is tried.
				return stream.Length == 0 ? null : GetResourceAsSerializable(stream, hashCode);
			}
		}
	}
}
