using System.Collections.Generic;

namespace SelsaRen.Common.MergeDiff.UI.Classes
{
    /// <summary>
    /// Check boxes of the difference lines, reused as lines scroll in and out of view.
    /// </summary>
    public static class DiffCheckBoxPool
    {
        private static readonly Stack<DiffCheckBox> s_checkBoxes = new Stack<DiffCheckBox>();

        public static IDiffCheckBox GetNewCheckBox()
        {
            return s_checkBoxes.Count > 0 ? s_checkBoxes.Pop() : new DiffCheckBox();
        }

        public static void Recycle(DiffCheckBox checkBox)
        {
            checkBox.ClearCheckedChangedHandlers();
            s_checkBoxes.Push(checkBox);
        }
    }
}
