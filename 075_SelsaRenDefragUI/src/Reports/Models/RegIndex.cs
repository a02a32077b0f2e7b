/*
 * An index record that FillData attaches to the table whose Id equals TableId, compared as
 * strings.
 */
namespace SelsaRen.Defrag.UI.Reports.Models
{
    public class RegIndex
    {
        public string DatabaseName { get; set; }
        public string Name { get; set; }
        public string ServerName { get; set; }        
        public string TableId { get; set; }        
        public string TableName { get; set; }
    }
}
