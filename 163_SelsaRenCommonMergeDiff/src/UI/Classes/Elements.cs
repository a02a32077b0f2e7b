namespace SelsaRen.Common.MergeDiff.UI.Classes
{
    /// <summary>
    /// The controls of the merge session in use: the commands and panels reach the left, right and merged viewers
    /// through it. Each session call makes its own session the one in use.
    /// </summary>
    public static class Elements
    {
        public static bool IsInitialized => MergedSessionUI != null;

        public static MergedSessionUI MergedSessionUI { get; private set; }

        public static TextDifferencesUI TextDifferencesUI => MergedSessionUI?.TextDifferenceUI;

        public static MergedTextUI MergedTextUI => MergedSessionUI?.MergedTextUI;

        public static TextViewerUI LeftTextViewerUI => TextDifferencesUI?.LeftTextViewer;

        public static TextViewerUI RightTextViewerUI => TextDifferencesUI?.RightTextViewer;

        public static TextViewerUI MergedTextViewerUI => MergedTextUI?.TextViewer;

        public static void Initialize(MergedSessionUI mergedSessionUI)
        {
            if (MergedSessionUI == mergedSessionUI)
            {
                return;
            }

            MergedSessionUI = mergedSessionUI;
            DiffCheckBoxController.Attach(mergedSessionUI);
        }
    }
}
