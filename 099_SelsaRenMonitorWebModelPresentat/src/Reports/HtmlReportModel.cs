/*
 * Describes a file to hand back: its name, content type and bytes.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports
{
    public class HtmlReportModel
    {
        public string FileName { get; set; } = String.Empty;
        /// <summary>
        /// Defaults to the PDF media type, while FileName and FileBytes default to empty values,
        /// never null.
        /// </summary>
        public string TypeHeaderValue { get; set; } = "application/pdf";
        public byte[] FileBytes { get; set; } = new byte[] { };
    }
}
