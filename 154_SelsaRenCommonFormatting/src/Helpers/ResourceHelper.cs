/*
 * Saves and loads a gzip-compressed HeadersHash. CreateResourceFile writes a 4-byte hash code and
 * then the object's own SaveInStream data. The private GetResourceAsSerializable reads that layout
 * back in the same order. The two internal loaders open either a manifest resource of the
 * executing assembly or a file on disk and pass it on; a missing, empty or hash-mismatched source
 * yields null.
 */
using System;
using System.Reflection;
using System.IO;
using System.IO.Compression;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;

namespace SelsaRen.Common.Formatting.Helpers
{
    internal static class ResourceHelper
    {
        internal static void CreateResourceFile(string fileName, Autocomplete.Helpers.ParserContextAnalyzer.ParserContextHelper.HeadersHash serializable, int hashCode)
        {
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Create);
                using (GZipStream zipStream = new GZipStream(fileStream, CompressionMode.Compress))
                {
                    // GZipStream now owns the file stream and closes it when disposed, so the
                    // local reference is cleared to stop finally from closing it a second time; if
                    // the GZipStream constructor throws, the reference is still set and finally
                    // closes the file.
                    fileStream = null;
                    // The hash code is the first thing written inside the compressed data, as the
                    // 4 bytes BitConverter gives in machine byte order, and the reader expects
                    // exactly this prefix.
                    byte[] bHashCode = BitConverter.GetBytes(hashCode);
                    zipStream.Write(bHashCode, 0, bHashCode.Length);
                    serializable.SaveInStream(zipStream);
                }
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }

        internal static object GetResourceAsSerializable(string resourceName, int hashCode)
        {
            using (Stream tempDataManagerStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                return (tempDataManagerStream == null) ? null : GetResourceAsSerializable(tempDataManagerStream, hashCode);
            }
        }

        internal static object GetResourceFileAsSerializable(string resourceFileName, int hashCode)
        {
            if (!File.Exists(resourceFileName))
            {
                return null;
            }

            using (Stream tempDataManagerStream = new FileStream(resourceFileName, FileMode.Open))
            {
                // A zero-length file returns null without attempting decompression.
                return (tempDataManagerStream.Length > 0) ? GetResourceAsSerializable(tempDataManagerStream, hashCode) : null;
            }
        }

        private static Autocomplete.Helpers.ParserContextAnalyzer.ParserContextHelper.HeadersHash GetResourceAsSerializable(Stream compressedStream, int hashCode)
        {
            using (GZipStream zipStream = new GZipStream(compressedStream, CompressionMode.Decompress))
            {
                byte[] hashCodeArray = new byte[4];
                zipStream.Read(hashCodeArray, 0, hashCodeArray.Length);
                // A hashCode of 0 skips the comparison and accepts any stored prefix; otherwise a
                // stored 42 against a requested 43 returns null without reading the payload.
                if (hashCode != 0 && BitConverter.ToInt32(hashCodeArray, 0) != hashCode)
                {//resource data was changed so we need to recreate resource files
                    return null;
                }
                else
                {
                    Autocomplete.Helpers.ParserContextAnalyzer.ParserContextHelper.HeadersHash headersHash = new Autocomplete.Helpers.ParserContextAnalyzer.ParserContextHelper.HeadersHash();
                    headersHash.LoadFromStream(zipStream);
                    return headersHash;
                }
            }
        }
    }
}
