/*
 * Pairs a file name with the file's raw bytes, with no data contract attributes.
 */
namespace SelsaRen.Ssc.Communication
{
    public class LogFileData
    {
        public LogFileData()
        {
        }

        public LogFileData(string filename, byte[] data)
        {
            Filename = filename;
            Data = data;
        }

        public byte[] Data { get; set; }
        public string Filename { get; set; }
    }
}
