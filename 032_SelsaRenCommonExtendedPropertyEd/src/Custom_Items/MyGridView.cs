using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace SelsaRen.Common.ExtendedPropertyEditor.Custom_Items
{
    /// <summary>
    /// Grid view that MyGridInfoRegistrator makes under the name "MyGridView"; its view options are MyGridOptionsView.
    /// </summary>
    public class MyGridView : GridView
    {
        public MyGridView()
        {
        }

        public MyGridView(GridControl grid) : base(grid)
        {
        }

        public new MyGridOptionsView OptionsView
        {
            get { return (MyGridOptionsView)base.OptionsView; }
        }

        protected override GridOptionsView CreateOptionsView()
        {
            return new MyGridOptionsView();
        }
    }
}
