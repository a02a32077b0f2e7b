namespace SelsaRen.Monitor.Reporting.Model
{
    /// <summary>
    /// Pdf report data
    /// </summary>
    public class PdfReport
    {
        /// <summary>
        /// The file name for the pdf report
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// The file bytes for the pdf report
        /// </summary>
        public byte[] FileBytes { get; set; }
    }
}
