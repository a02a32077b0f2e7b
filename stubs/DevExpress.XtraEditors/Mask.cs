// Stand-in for DevExpress.XtraEditors.Mask (not served by NuGet): the input mask a text editor checks its text against
namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, Simple, Regular, RegEx, Numeric, DateTime, DateTimeAdvancingCaret, Custom }
    public enum AutoCompleteType { Default, None, Strong, Optimistic }

    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
        public string EditMask { get; set; }
        public AutoCompleteType AutoComplete { get; set; }
        public bool IgnoreMaskBlank { get; set; } = true;
        public bool ShowPlaceHolders { get; set; } = true;
        public bool UseMaskAsDisplayFormat { get; set; }

        /// <summary>True when the text meets a regular-expression mask (or there is none).</summary>
        public bool IsMatch(string text)
        {
            if (MaskType != MaskType.RegEx || string.IsNullOrEmpty(EditMask))
                return true;
            if (string.IsNullOrEmpty(text))
                return IgnoreMaskBlank;
            return System.Text.RegularExpressions.Regex.IsMatch(text, "^(" + EditMask + ")$");
        }
    }
}
