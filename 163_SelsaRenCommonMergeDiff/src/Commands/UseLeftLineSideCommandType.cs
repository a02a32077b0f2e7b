using static SelsaRen.Common.MergeDiff.UI.Classes.Enums;

namespace SelsaRen.Common.MergeDiff.Commands
{
    /// <summary>
    /// Used to execute a Use Left Text Side command
    /// </summary>
    internal class UseLeftLineSideCommandType : UseLineSideBaseCommandType
    {
        /// <summary>
        /// The side to apply is given by the caller; this class adds no behaviour of its own.
        /// </summary>
        public UseLeftLineSideCommandType(PanelSides panelSide) : base(panelSide)
        {
        }
    }
}
