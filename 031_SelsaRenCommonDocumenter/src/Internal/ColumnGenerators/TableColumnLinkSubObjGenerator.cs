/*
 * Renders a cell that links to a sub-object of a database object. A caller-supplied delegate finds
 * the sub-object for the row, given the context's database data source. A found sub-object becomes
 * a hyperlink labelled by GeneralHelper.GetSubObjectName and pointed at both its parent SQL object
 * and the sub-object itself. Otherwise the delegate's out text is written when it is non-empty.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.Internal.ColumnGenerators
{
    internal class TableColumnLinkSubObjGenerator<T> : TableColumnGenerator<IDatabaseContext<IDatabaseDatasource>, T> where T : class
    {
        /// <summary>
        /// Returning null means there is nothing to link; the out text is then the fallback shown
        /// in the cell.
        /// </summary>
        internal delegate SqlSubObject GetLinkedSubObject(IDatabaseDatasource scripting, T obj, out string text);
        private readonly GetLinkedSubObject getSubObject;

        public TableColumnLinkSubObjGenerator(GetLinkedSubObject method, string caption)
            : this(method, caption, null)
        {
            getSubObject = method;
        }

        public TableColumnLinkSubObjGenerator(GetLinkedSubObject method, string caption, WidthDescription width) : base(caption, width)
        {
            getSubObject = method;
        }

        public override void InsertDataInCell(DocumentGenerator generator, IDatabaseContext<IDatabaseDatasource> context, T obj)
        {
            if (getSubObject != null)
            {
                string strText;
                SqlSubObject objSubObj = getSubObject(context.Database, obj, out strText);
                if (objSubObj != null)
                {
                    // The 'as' cast passes a parent of any other type to InsertHyperlink as null.
                    var parent = objSubObj.Parent as SqlObject;
                    generator.InsertHyperlink(GeneralHelper.GetSubObjectName(objSubObj, generator.Options), context, parent, objSubObj);
                }
                else if (!string.IsNullOrEmpty(strText))
                    {
                        // An empty or null fallback leaves the cell blank.
                        generator.Write(strText);
                    }
            }
        }
    }
}
