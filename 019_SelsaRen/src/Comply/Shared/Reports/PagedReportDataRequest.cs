/*
 * Serializable request for one page of report rows, naming the user, the report type or custom
 * definition XML, the rows per page and the page wanted.
 */
using System.Reflection;

namespace SelsaRen.Comply.Shared.Reports
{
    [System.Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class PagedReportDataRequest
    {
        #region Properties
        public string Username { get; set; }
        public bool IsCustom { get; set; }
        public int ReportType { get; set; } 
        public string ReportDefinitionXml { get; set; } 
        public int RowsPerPage { get; set; } 
        public int CurrentPage { get; set; }
        
        #endregion
    }
}
