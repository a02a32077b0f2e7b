using DevExpress.XtraTreeList.Columns;

namespace SelsaRen.Audit.UI.Shared.Controls.Configure
{
    /// <summary>
    /// Overriding <see cref="DevExpress.XtraTreeList.Columns.TreeListColumn"/> class to get the proper column width
    /// </summary>
    public class ZeroColumn : TreeListColumn 
    {
        /// <summary>
        /// Always reports zero so the column can be narrowed to nothing, effectively hiding it.
        /// </summary>
        public override int MinWidth
        {
            get { return 0; }
            // Any assigned value is ignored; the base minimum is forced to zero so it cannot block
            // shrinking.
            set { base.MinWidth = 0; }
        }
    }
}
