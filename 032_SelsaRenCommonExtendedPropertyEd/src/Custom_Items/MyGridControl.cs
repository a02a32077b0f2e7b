/*
 * Makes a DevExpress grid control create a custom view by default. The control adds a registrator
 * under the name "MyGridView" and asks for a view by that name; the registrator then builds the
 * view and its matching view-info object.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;

namespace SelsaRen.Common.ExtendedPropertyEditor.Custom_Items
{
    public class MyGridControl : GridControl
    {
        protected override BaseView CreateDefaultView()
        {
            // This name must equal ViewName in MyGridInfoRegistrator, because that is the only
            // registration this control adds.
            return CreateView("MyGridView");
        }

        protected override void RegisterAvailableViewsCore(InfoCollection collection)
        {
            base.RegisterAvailableViewsCore(collection);
            collection.Add(new MyGridInfoRegistrator());
        }
    }

    public class MyGridInfoRegistrator : GridInfoRegistrator
    {
        public override string ViewName
        {
            get { return "MyGridView"; }
        }
        public override BaseView CreateView(global::DevExpress.XtraGrid.GridControl grid)
        {
            return new MyGridView(grid);
        }
        public override BaseViewInfo CreateViewInfo(BaseView view)
        {
            return new MyGridViewInfo((MyGridView)view);
        }
    }
}
