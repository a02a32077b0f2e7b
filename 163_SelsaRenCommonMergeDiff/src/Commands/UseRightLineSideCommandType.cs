using static SelsaRen.Common.MergeDiff.UI.Classes.Enums;

namespace SelsaRen.Common.MergeDiff.Commands
{
    /// <summary>
    /// Used to execute a Use Right Text Side command
    /// </summary>
    internal class UseRightLineSideCommandType : UseLineSideBaseCommandType
    {
        /// <summary>
        /// The side to apply is given by the caller; this class adds no behaviour of its own.
        /// </summary>
        public UseRightLineSideCommandType(PanelSides panelSide) : base(panelSide)
        {
        }
    }
}
