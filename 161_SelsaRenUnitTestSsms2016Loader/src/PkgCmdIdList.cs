namespace SelsaRen.UnitTest.Ssms2016Loader
{
    /// <summary>
    /// The package's command ids in its command set (its .vsct is not in the sources; 19 is the toolbar item the package
    /// names by number)
    /// </summary>
    static class PkgCmdIdList
    {
        public const uint about = 1;
        public const uint activate = 2;
        public const uint checkForUpdates = 3;
        public const uint contactUs = 4;
        public const uint help = 5;
        public const uint options = 6;
        public const uint productPage = 7;
        public const uint sendLogs = 8;
        public const uint supportCenter = 9;
        public const uint unitTestExplorerToolbarItem = 10;
        public const uint EditorContextMenuRunHighlightedTests = 11;
        public const uint activate_toolbar = 12;
        public const uint quickNewTestToolbarItem = 13;
        public const uint recordQueryToolbarItem = 14;
        public const uint runSelectedTestsToolbarItem = 15;
        public const uint runLastTestToolbarItem = 16;
        public const uint runHighlightedTestsToolbarItem = 17;
        public const uint stopTestToolbarItem = 18;
    }
}
