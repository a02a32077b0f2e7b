/*
 * Carries the chosen export format out, and the export's tracking key back.
 */
using System;

namespace SelsaRen.Comply.WebForms.Reports.Exported
{
    public class ExportRequestedEventArgs : EventArgs
    {
        public string Format { get; set; }

        public string UniqueExportingKey { get; set; }
    }
}
