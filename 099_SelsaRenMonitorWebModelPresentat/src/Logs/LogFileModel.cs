/*
 * Carries log file bytes for download, with a default zip file name and zip content type unless
 * they are set.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.Logs
{
    public class LogFileModel
    {
        public byte[] FileBytes { get; set; }
        public string FileName { get; set; } = "SelsaRenMonitorLog.zip";
        public string TypeHeaderValue { get; set; } = "application/zip";
    }
}
