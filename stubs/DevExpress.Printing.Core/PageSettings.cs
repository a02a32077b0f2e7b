// Stand-in for the DevExpress printing system's page settings (Printing.Core, not served by NuGet): the orientation an export lays its pages out in
namespace DevExpress.XtraPrinting
{
    public class XtraPageSettingsBase
    {
        public bool Landscape { get; set; }
    }

    public partial class PrintingSystemBase
    {
        public XtraPageSettingsBase PageSettings { get; } = new XtraPageSettingsBase();
    }
}
