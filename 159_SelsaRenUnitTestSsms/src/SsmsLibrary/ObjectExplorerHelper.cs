/*
 * Finds Object Explorer's service, its WinForms TreeView and particular nodes in it. A node is
 * found by building a context string with NodeContextBuilder and passing it to FindNode. For test
 * classes and tests the lookup goes differently: it finds the owning database node, then walks
 * down its immediate children, matching one URN path per level. Wherever a lookup fails the result
 * is null, and callers must handle that.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SelsaRen.UnitTest.Interfaces.ObjectsExplorer;
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Objects;
using System.Linq;
using static Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache;
using SelsaRen.UnitTest.Ssms.ContextParser;
using EnvDTE80;

namespace SelsaRen.UnitTest.Ssms.SsmsLibrary
{
    public static class ObjectExplorerHelper
    {
        /// <summary>
        /// Static, so every caller shares one DTE2; this class stores it but never reads it.
        /// </summary>
        public static DTE2 DteObject { get; set; }

        public static IObjectExplorerService GetObjectExplorerService()
        {
            return (IObjectExplorerService)ServiceProvider.GetService(
                typeof(IObjectExplorerService));

        }

        public static object GetServiceProvider(Guid serviceGuid)
        {
            return ServiceProvider.GetService(serviceGuid);
        }

        /// <summary>
        /// Reads a private field of the service object by reflection, trying the name "tree" first
        /// and then "objectExplorerTree". It returns null if the service, the field or a TreeView
        /// value is missing, and also when the tree has no nodes.
        /// </summary>
        public static TreeView GetTreeView()
        {
            IObjectExplorerService objectExplorer = GetObjectExplorerService();
            FieldInfo tree = null;

            if (objectExplorer != null)
                tree = objectExplorer.GetType().GetField("tree", BindingFlags.NonPublic | BindingFlags.Instance);

            if (tree == null && objectExplorer != null)
                tree = objectExplorer.GetType().GetField("objectExplorerTree", BindingFlags.NonPublic | BindingFlags.Instance);

            TreeView view = tree == null ? null : tree.GetValue(objectExplorer) as TreeView;

            if (view == null || view.Nodes.Count <= 0)
                return null;

            return view;
        }

        /// <summary>
        /// The context string is handed back through the out parameter so callers can reuse it.
        /// This throws if the explorer service is null, because FindNode is called on it without a
        /// check.
        /// </summary>
        public static INodeInformation FindOENode(IObjectExplorerProvider provider, IObject obj, out string context)
        {
            IObjectExplorerService objectExplorer = GetObjectExplorerService();
            context = NodeContextBuilder.BuildContext(provider, obj);
            return objectExplorer.FindNode(context);
        }

        public static INodeInformation FindParentOENode(IObjectExplorerProvider provider, IObject obj)
        {
            string parentNodeContext;
            string[] urnHierarchy;

            // Test classes and tests are looked up from their database node down a fixed folder
            // path. Every other object type resolves to its parent's node instead.
            switch (obj.ObjectType)
            {
                case ObjectType.TestClass:
                    parentNodeContext = NodeContextBuilder.BuildContext(provider, ((TestClassObject)obj).Database);
                    // From the database node, first take the child with UrnPath
                    // "Server/Database/DatabaseSecurityFolder", then its child
                    // "Server/Database/SchemasFolder".
                    urnHierarchy = new string[]{"Server/Database/DatabaseSecurityFolder", "Server/Database/SchemasFolder"} ;
                    break;

                case ObjectType.Test:
                        parentNodeContext = NodeContextBuilder.BuildContext(provider, ((TestObject)obj).TestClass.Database);
                        urnHierarchy = new string[]{"Server/Database/UserProgrammabilityFolder", "Server/Database/StoredProceduresFolder"} ;
                        break;

                default:
                    string dummyContext;
                    // The context built for the parent is not needed here, so it is discarded.
                    return FindOENode(provider, obj.Parent, out dummyContext);
            }

            var parentNodeInfo = GetObjectExplorerService().FindNode(parentNodeContext);

            if (parentNodeInfo == null)
                return null;

            return GetNodeByUrnsHierarchy(parentNodeInfo, urnHierarchy); 
        }

        /// <summary>
        /// Recursive, and each call uses up the first URN. With ["A","B"] it finds child A,
        /// recurses with ["B"], finds child B under A, then recurses with [] and returns B. Only
        /// the first matching child at each level is followed, and the match is an ordinal,
        /// case-sensitive Equals. Any exception while enumerating is swallowed and gives null.
        /// </summary>
        static INodeInformation GetNodeByUrnsHierarchy(INodeInformation parentNode, params string[] hierarchyUrns)
        {
            if (hierarchyUrns.Length == 0)
                return parentNode;

            INavigableItem item = parentNode.GetService(typeof(INavigableItem)) as INavigableItem;

            if (item == null)
                return null;

            var nextUrn = hierarchyUrns.First();

            try
            {
                foreach (INavigableItem child in item.GetChildren(ItemScope.Immediate))
                {
                    if (child.Context.UrnPath.Equals(nextUrn))
                    {                        
                        return GetNodeByUrnsHierarchy(child.Context, hierarchyUrns.Skip(1).ToArray());
                    }
                }
            }
            catch
            {
            }

            return null;
        }
    }
}
