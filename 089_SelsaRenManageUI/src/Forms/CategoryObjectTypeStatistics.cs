// Used by 089's result summary: one row of the per-category or per-object-type counts; the header
// row holds the column titles in the same fields, so all are text.
namespace SelsaRen.Manage.UI.Forms
{
    public class CategoryObjectTypeStatistics
    {
        public string Name { get; set; }
        public string Total { get; set; }
        public string Fail { get; set; }
        public string Pass { get; set; }
        public string Ignore { get; set; }
        public string Error { get; set; }
        public string TotalPercent { get; set; }
        public string FailPercent { get; set; }
    }
}
