/*
 * Three commands pick a side for merge blocks, one fixed side per class: left, right, or NotSet.
 * Each one overrides execute to run the base command's execute and then call changePanelSide with
 * its own side. Each class has two constructors. One passes a block list to the base class, and
 * the other uses the base class's parameterless constructor. All the list handling and side logic
 * lives in UseBlockSideBaseCommandType.
 */
using SelsaRen.Common.MergeDiff.DifferenceReader;
using SelsaRen.Common.MergeDiff.UI.Classes.Enums;
using SelsaRen.Common.MergeDiff.Utils;

namespace SelsaRen.Common.MergeDiff.Commands
{
    internal class UseLeftBlockSideCommandType : UseBlockSideBaseCommandType
    {
        public UseLeftBlockSideCommandType(ObservableList<IMergeBlock> blocks) : base(blocks)
        {
        }

        public UseLeftBlockSideCommandType()
        {
        }

        protected override void execute(object parameter)
        {
            // The base execute step runs first, and only after it returns is the side changed.
            base.execute(parameter);
            // The side is fixed by the class and does not depend on parameter.
            changePanelSide(PanelSides.Left);
        }
    }

    internal class UseRightBlockSideCommandType : UseBlockSideBaseCommandType
    {
        public UseRightBlockSideCommandType(ObservableList<IMergeBlock> blocks) : base(blocks)
        {
        }
        
        public UseRightBlockSideCommandType()
        {
        }

        protected override void execute(object parameter)
        {
            base.execute(parameter);
            changePanelSide(PanelSides.Right);
        }
    }

    internal class UseEmptyBlockSideCommandType : UseBlockSideBaseCommandType
    {
        public UseEmptyBlockSideCommandType(ObservableList<IMergeBlock> blocks) : base(blocks)
        {
        }

        public UseEmptyBlockSideCommandType()
        {
        }

        protected override void execute(object parameter)
        {
            base.execute(parameter);
            // Passes PanelSides.NotSet rather than Left or Right.
            changePanelSide(PanelSides.NotSet);
        }
    }
}
