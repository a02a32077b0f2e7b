using SelsaRen.SourceControl.Domain.Options.Enums;

namespace SelsaRen.SourceControl.Domain.Options
{
    /// <summary>
    /// The action center page of the options.
    /// </summary>
    public class OptionsActionCenter
    {
        public bool RequireComments { get; set; } = true;

        public bool ShowCommentBlock { get; set; } = true;

        public MergingDifferencesTypes ShowDifferencesAs { get; set; }

        public bool ShowDifferentRowsOnly { get; set; }
    }
}
