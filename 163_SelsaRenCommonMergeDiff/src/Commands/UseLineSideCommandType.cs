/*
 * Two line-side commands that add nothing to UseLineSideBaseCommandType and only forward a
 * PanelSides value to its constructor.
 */
using SelsaRen.Common.MergeDiff.UI.Classes;
using static SelsaRen.Common.MergeDiff.UI.Classes.Enums;

namespace SelsaRen.Common.MergeDiff.Commands
{
    internal class UseRightLineSideCommandType : UseLineSideBaseCommandType
    {
        /// <summary>
        /// The side comes from the caller's argument, so the class name does not fix which side is
        /// used.
        /// </summary>
        public UseRightLineSideCommandType(PanelSides panelSide)
            : base(panelSide)
        {
        }
    }

    internal class UseLeftLineSideCommandType : UseLineSideBaseCommandType
    {
        public UseLeftLineSideCommandType(PanelSides panelSide)
            : base(panelSide)
        {
        }
    }
}
