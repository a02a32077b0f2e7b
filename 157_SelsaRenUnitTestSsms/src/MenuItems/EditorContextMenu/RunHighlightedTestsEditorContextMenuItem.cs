/*
 * Defines the editor context menu command that runs the highlighted tests, with its command name,
 * caption, tooltip and icon, and places it at the end of the menu. Binding, menu name and
 * visibility come from AddInEditorContextMenuItemBase.
 */
using SelsaRen.UnitTest.UI;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.UnitTest.Ssms.MenuItems.EditorContextMenu
{
    public class RunHighlightedTestsEditorContextMenuItem : AddInEditorContextMenuItemBase
    {
        public const string COMMAND = "EditorContextMenuRunHighlightedTests";
        internal const string CAPTION = "Run highlighted";

        public override string ShortName => COMMAND;

        public override string ButtonText => CAPTION;

        public override string ToolTip => "Select stored procedure name in Query window";

        public override bool ShouldPositionAtEnd => true;
        
        internal RunHighlightedTestsEditorContextMenuItem(DTE2 appObject, AddIn addinInstance, string bindingLocalized) : base(appObject, addinInstance, bindingLocalized)
        {
            CustomIcon = ResourceHelper.RunHighlighted;
        }
    }
}
