// Stand-in for the DevExpress layout group's item text options (XtraLayout, not served by NuGet): kept only; the stand-in lays items out without text distances
namespace DevExpress.XtraLayout
{
    public class OptionsItemText
    {
        public int TextToControlDistance { get; set; } = 5;
        public TextAlignModeGroup TextAlignMode { get; set; }
    }

    public enum TextAlignModeGroup { UseParentOptions, AlignLocal, AlignWithChildren, AutoSize, CustomSize }
}
