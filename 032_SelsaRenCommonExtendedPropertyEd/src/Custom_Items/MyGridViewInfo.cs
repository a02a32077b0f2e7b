/*
 * Hands a MyGridView to the stock DevExpress GridViewInfo base, adding no behaviour of its own.
 */
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace SelsaRen.Common.ExtendedPropertyEditor.Custom_Items
{   
    public class MyGridViewInfo : GridViewInfo
    {
        public MyGridViewInfo(MyGridView gridView) : base(gridView)
        {
        }
    }
}
