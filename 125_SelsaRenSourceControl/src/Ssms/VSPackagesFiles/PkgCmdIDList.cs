/*
 * Holds the numeric command IDs that the package pairs with its command-set GUID to create menu
 * commands, and uses as keys in its map of command names.
 */
using System.ComponentModel.Design;

namespace SelsaRen.SourceControl.Ssms.VSPackagesFiles
{
    /// <summary>
    /// Helper class that encapsulates all CommandIDs uses by this package.
    /// </summary>
    static class PkgCmdIDList
    {
        public const int cmdOptions = 0x4;
        public const int cmdHelp = 0x5;
        public const int cmdSendLogs = 0x6;
        public const int cmdSupportCenter = 0x7;
        public const int cmdProductPage = 0x8;
        public const int cmdAbout = 0x9;
        public const int cmdContactUs = 0xA;
        public const int cmdCheckForUpdates = 0xB;        
        public const int cmdActivate = 0xE;
        /// <summary>
        /// Written in decimal: 12 equals 0xC, and InitVsPackage uses the literal 12 as the key for
        /// the action-centre entry.
        /// </summary>
        public const int cmdToolbarActionCenter = 12;
        public const int cmdProjectHistory = 0xF;
        public const int cmdObjectStatus = 0x10;
        public const int cmdStaticData = 0x11;        
    }
}
