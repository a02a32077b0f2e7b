/*
 * Carries an error flag and an exception, each set independently.
 */
using System;

namespace SelsaRen.Comply.Reports.Exporting
{
    public class ExportingFinishedEventArgs
    {
        public bool HasError { get; set; }
        public Exception Exception { get; set; }
    }
}
