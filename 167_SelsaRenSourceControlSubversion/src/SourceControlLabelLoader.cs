namespace SelsaRen.SourceControl.Subversion
{
    /// <summary>
    /// A label is kept as an item property whose key holds the labelled revision plus this step
    /// (see InternalAddLabel), so the revision of the label commit itself can be told apart.
    /// </summary>
    internal static class SourceControlLabelLoader
    {
        internal const long LABEL_REVISION_INCREMENTOR = 2;
    }
}
