/*
 * File and compression helpers for the activation data: gzip turns strings to bytes and back as
 * UTF-8, ReadFile loads a whole file, and WriteFile stores bytes, optionally hidden, granting the
 * built-in Users group modify rights. Zip and Unzip are inverses, so Unzip(Zip(s)) returns s.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;

namespace SelsaRen.Activation.Helpers
{
    internal static class FileHelper
    {
        #region publci methods

        public static string Unzip(byte[] bytes)
        {
            using (var memoryStreamWithActivationData = new MemoryStream(bytes))
            {
                using (var memoryStreamWithResult = new MemoryStream())
                {
                    // Invalid gzip input throws while reading from this stream; the output bytes
                    // are decoded as UTF-8.
                    using (var gzipStream = new GZipStream(memoryStreamWithActivationData, CompressionMode.Decompress))
                    {
                        CopyTo(gzipStream, memoryStreamWithResult);
                    }
                    return Encoding.UTF8.GetString(memoryStreamWithResult.ToArray());
                }
            }
        }
        
        public static byte[] Zip(string str)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(str);

            using (var msi = new MemoryStream(bytes))
            {
                using (var mso = new MemoryStream())
                {
                    // The GZipStream must be disposed before ToArray, because disposing flushes
                    // the last compressed block and writes the gzip trailer.
                    using (GZipStream gs = new GZipStream(mso, CompressionMode.Compress))
                    {
                        CopyTo(msi, gs);
                    }
                    return mso.ToArray();
                }
            }
        }

        internal static byte[] ReadFile(string fileName)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                int nSize = (int) fs.Length;
                byte[] buffer = new byte[nSize];
                fs.Read(buffer, 0, nSize);
                return buffer;
            }
        }

        public static AccessRule GetAllAccessSecurity()
        {
            AccessRule ar;
            // Grants Modify, not FullControl, to the built-in Users group, so every local user
            // account can rewrite the file.
            var sid = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
            ar = new FileSystemAccessRule(sid, FileSystemRights.Modify, AccessControlType.Allow);
            return ar;
        }

        internal static void WriteFile(string fileName, byte[] buffer, bool hideFile)
        {
            // Any exception from writing, access control or attributes is caught and discarded, so
            // callers get no sign that the file was not written.
            try
            {
                // Opening a hidden file with FileMode.Create throws UnauthorizedAccessException,
                // so the attributes are reset to Normal first.
                if (hideFile && File.Exists(fileName))
                {
                    File.SetAttributes(fileName, FileAttributes.Normal);
                }

                using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    fs.Write(buffer, 0, buffer.Length);
                }

                if(File.Exists(fileName))
                {
                    var fi = new FileInfo(fileName);
                    var ac = fi.GetAccessControl();
                    bool modified;
                    // Adds the Users rule to the file's existing access list instead of replacing
                    // it.
                    ac.ModifyAccessRule(AccessControlModification.Add, GetAllAccessSecurity(), out modified);
                    fi.SetAccessControl(ac);
                }

                if(hideFile && File.Exists(fileName))
                {
                    // Hidden becomes the only attribute, replacing any the file had.
                    File.SetAttributes(fileName, FileAttributes.Hidden);
                }
            }
            catch (Exception) { }
        }

        #endregion

        #region private methods

        private static void CopyTo(Stream src, Stream dest)
        {
            // Copies 4096-byte chunks until Read returns 0 at the end of the stream.
            byte[] bytes = new byte[4096];

            int cnt;

            while ((cnt = src.Read(bytes, 0, bytes.Length)) != 0)
            {
                dest.Write(bytes, 0, cnt);
            }
        }
        #endregion
    }
}
