namespace FastColoredTextBoxNS.Reader
{
    using System.IO;
    using System.Text;

    /// <summary>
    /// Finds a text file's encoding from its byte order mark.
    /// </summary>
    public static class EncodingDetector
    {
        /// <summary>
        /// UTF-16 little or big endian when the file starts with their mark, otherwise the
        /// Encoding.UTF8 instance (UTF-8 with or without a mark, and plain ASCII).
        /// </summary>
        public static Encoding DetectTextFileEncoding(string filePath)
        {
            byte[] bom = new byte[2];
            int read;
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                read = fs.Read(bom, 0, 2);
            }

            if (read == 2 && bom[0] == 0xFF && bom[1] == 0xFE)
            {
                return Encoding.Unicode;
            }

            if (read == 2 && bom[0] == 0xFE && bom[1] == 0xFF)
            {
                return Encoding.BigEndianUnicode;
            }

            return Encoding.UTF8;
        }
    }
}
