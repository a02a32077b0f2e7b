/*
 * Collects command key strings, each a camel-case name prefixed with cmd, so code that uses these
 * commands refers to one shared constant instead of repeating the literal.
 */
using DevExpress.XtraBars;

namespace SelsaRen.Common.SourceControl.UI.Forms
{
    internal static class CommandKeys
    {
        public const string CmdSelectAll = "cmdSelectAll";
        public const string CmdCheckSelected = "cmdCheckSelected";
        public const string CmdUncheckSelected = "cmdUncheckSelected";
        public const string CmdCheckAll = "cmdCheckAll";
        public const string CmdUncheckAll = "cmdUncheckAll";
        public const string CmdFilterRow = "cmdFilterRow";
        public const string CmdExpandGroups = "cmdExpandGroups";
        public const string CmdCollapseGroups = "cmdCollapseGroups";
    }
}
