using System.Collections;
using System.IO;

namespace SelsaRen.Common.Compress.Zip
{
    /// <summary>
    /// Zip archive of the compression library the downloaded framework packages are read with (SharpZipLib's).
    /// </summary>
    public class ZipFile : IEnumerable
    {
        private readonly ICSharpCode.SharpZipLib.Zip.ZipFile m_zip;

        public ZipFile(string name)
        {
            m_zip = new ICSharpCode.SharpZipLib.Zip.ZipFile(name);
        }

        public IEnumerator GetEnumerator()
        {
            foreach (ICSharpCode.SharpZipLib.Zip.ZipEntry entry in m_zip)
                yield return new ZipEntry(entry);
        }

        public Stream GetInputStream(ZipEntry entry)
        {
            return m_zip.GetInputStream(entry.Entry);
        }

        public void Close()
        {
            m_zip.Close();
        }
    }

    /// <summary>
    /// Entry of a <see cref="ZipFile"/>.
    /// </summary>
    public class ZipEntry
    {
        internal ICSharpCode.SharpZipLib.Zip.ZipEntry Entry { get; private set; }

        internal ZipEntry(ICSharpCode.SharpZipLib.Zip.ZipEntry entry)
        {
            Entry = entry;
        }

        public string Name
        {
            get { return Entry.Name; }
        }

        public bool IsDirectory
        {
            get { return Entry.IsDirectory; }
        }
    }
}
