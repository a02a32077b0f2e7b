namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
    /// <summary>
    /// A run of changed rows, from StartLine to EndLine inclusive.
    /// </summary>
    public class DiffSection
    {
        public int StartLine { get; set; }

        public int EndLine { get; set; }
    }
}
