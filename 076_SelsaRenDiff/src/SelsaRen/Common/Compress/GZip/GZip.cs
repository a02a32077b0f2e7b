using System.IO;

namespace SelsaRen.Common.Compress.GZip
{
    /// <summary>
    /// GZip stream of the compression library that the snapshot files are written with (SharpZipLib's).
    /// </summary>
    public class GZipOutputStream : ICSharpCode.SharpZipLib.GZip.GZipOutputStream
    {
        public GZipOutputStream(Stream baseOutputStream) : base(baseOutputStream)
        {
        }
    }

    /// <summary>
    /// GZip stream of the compression library that the snapshot files are read with (SharpZipLib's).
    /// </summary>
    public class GZipInputStream : ICSharpCode.SharpZipLib.GZip.GZipInputStream
    {
        public GZipInputStream(Stream baseInputStream) : base(baseInputStream)
        {
        }
    }
}
