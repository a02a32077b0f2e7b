/*
 * Holds the user's export header choices and turns them into an ExporterOptions. ToExporterOptions
 * copies Author and Legal only when their export flags are set. When ExportDateTime is set, it
 * formats the current local time with the pattern that DateTimeFormat picks from DatesFormats. Any
 * field whose flag is off becomes an empty string.
 */
namespace SelsaRen.Discover.UI.Classes
{
    public class ExportOptions
    {
        public string Author { get; set; } = "[Insert author name]";
        public string Legal { get; set; } = "© 2020 [Insert company name]";
        public bool ExportAuthor { get; set; }
        public bool ExportDateTime { get; set; }
        public bool ExportLegal { get; set; }
        /// <summary>
        /// Index into DatesFormats. Valid values are 0 through 16, and the index is read only when
        /// ExportDateTime is true.
        /// </summary>
        public int DateTimeFormat { get; set; }

        public readonly static string[] DatesFormats = {
            "M/dd/yyyy",                             // 0
            "dddd, dd MMMM yyyy",                    // 1
            "dddd, dd MMMM yyyy H:mm",               // 2
            "dddd, dd MMMM yyyy h:mm tt",            // 3
            "dddd, dd MMMM yyyy HH:mm:ss",           // 4
            "MM/dd/yyyy H:mm",                       // 5
            "MM/dd/yyyy h:mm tt",                    // 6
            "MM/dd/yyyy HH:mm:ss",                   // 7
            "MMMM dd",                               // 8
            "ddd, dd MMM yyyy HH':'mm':'ss 'GMT'",   // 9
            "yyyy'-'MM'-'dd'T'HH':'mm':'ss",         // 10
            "HH:mm",                                 // 11
            "hh:mm tt",                              // 12
            "HH:mm:ss",                              // 13
            "yyyy'-'MM'-'dd HH':'mm':'ss'Z'",        // 14
            "dddd, dd MMMM yyyy HH:mm:ss",           // 15
            "yyyy MMMM",                             // 16
        };

        public ExporterOptions ToExporterOptions()
        {
            // An out-of-range DateTimeFormat throws IndexOutOfRangeException here, but only when
            // ExportDateTime is true. For example, index 11 formats 14:05 as "14:05".
            return new ExporterOptions()
            {
                Author = ExportAuthor ? Author : string.Empty,
                Legal = ExportLegal ? Legal : string.Empty,
                Date = ExportDateTime ? System.DateTime.Now.ToString(DatesFormats[DateTimeFormat]) : string.Empty,
            };
        }
    }
}
