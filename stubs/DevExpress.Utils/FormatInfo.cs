// Stand-in for DevExpress.Utils.FormatInfo: the format a value is shown with.
namespace DevExpress.Utils
{
    public class FormatInfo
    {
        public string FormatString { get; set; }
        public FormatType FormatType { get; set; }
    }
}
