using System.IO;
using System.IO.Compression;

namespace SelsaRen.SourceControl.StaticData
{
    /// <summary>
    /// Provides methods for zipping static data files
    /// </summary>
    public class ZipOperations : IZipOperations
    {
        /// <summary>
        /// Decompress given zip file
        /// </summary>
        /// <param name="zippedPath">Path to zipped file</param>
        public void DecompressStaticDataFile(string zippedPath)
        {
            var fileToDecompress = new FileInfo(zippedPath);

            using (FileStream originalFileStream = fileToDecompress.OpenRead())
            {
                using (FileStream decompressedFileStream = File.Create(zippedPath.Replace(Path.GetExtension(zippedPath), ".xml")))
                {
                    using (var decompressionStream = new GZipStream(originalFileStream, CompressionMode.Decompress))
                    {
                        decompressionStream.CopyTo(decompressedFileStream);
                    }
                }
            }
        }

        /// <summary>
        /// Compress given file
        /// </summary>
        /// <param name="filePath">Path to file</param>
        public void CompressStaticDataFile(string filePath)
        {
            // create path string for a new file and replace the original directory
            string fileToCompressPath = filePath.Replace(Path.GetExtension(filePath), ".zip");

            // create the fileInfo objects based on above strings
            FileInfo fileToCompress = new FileInfo(filePath);

            using (FileStream originalFileStream = fileToCompress.OpenRead())
            {
                if (((File.GetAttributes(fileToCompress.FullName) & FileAttributes.Hidden) != FileAttributes.Hidden) & fileToCompress.Extension != ".zip")
                {
                    using (FileStream compressedFileStream = File.Create(fileToCompressPath))
                    {
                        //GZip Stream will take the uncompressed file and compress it to a new file
                        using (var compressionStream = new GZipStream(compressedFileStream, CompressionMode.Compress))
                        {
                            originalFileStream.CopyTo(compressionStream);
                        }
                    }
                }
            }
        }
    }
}
