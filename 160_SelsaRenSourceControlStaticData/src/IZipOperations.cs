namespace SelsaRen.SourceControl.StaticData
{
    /// <summary>
    /// Methods for zipping
    /// </summary>
    public interface IZipOperations
    {
        /// <summary>
        /// Decompress given zip file
        /// </summary>
        /// <param name="zippedPath">Path to zipped file</param>
        void DecompressStaticDataFile(string zippedPath);

        /// <summary>
        /// Compress given file
        /// </summary>
        /// <param name="filePath">File path</param>
        void CompressStaticDataFile(string filePath);
    }

}
