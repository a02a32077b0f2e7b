/*
 * Carries an export's outcome: whether it failed, and with which exception.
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
