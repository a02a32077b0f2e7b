/*
 * Feeds a DevExpress TreeList in virtual mode from a list of server-tree wrappers. When the tree
 * asks for a node's children, it gets the wrapper's own Children list, but only when that list is
 * non-empty. When it asks for a cell, only the "Text" column is filled, from the wrapper's Text.
 * Values the tree writes back are ignored.
 */
using DevExpress.XtraTreeList;
using System.Collections.Generic;

namespace SelsaRen.Audit.UI.Shared.Classes.ViewModel
{
    public class ServersTreeDatasource : List<ServersTreeItemWrapper>, TreeList.IVirtualTreeListData
    {
        void TreeList.IVirtualTreeListData.VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo e)
        {
            ServersTreeItemWrapper itemWrapper = e.Node as ServersTreeItemWrapper;
            if ((itemWrapper != null) && (e.Column.FieldName.Equals("Text")))
            {
                e.CellData = itemWrapper.Text;              
            }
        }

        void TreeList.IVirtualTreeListData.VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo e)
        {
            ServersTreeItemWrapper itemWrapper = e.Node as ServersTreeItemWrapper;

            if ((itemWrapper != null) && (itemWrapper?.Children.Count > 0))
            {
                e.Children = itemWrapper.Children;
            }
        }

        void TreeList.IVirtualTreeListData.VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo e)
        {          
        }
    }
}
