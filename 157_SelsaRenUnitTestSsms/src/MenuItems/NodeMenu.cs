/*
 * Adds an entry to the add-in's menu whose caption names the kind of node in the given
 * SsmsNodeContext. The caption is fixed at construction, so a different node type needs a new
 * instance. The command name is always TestObject, so registering a new instance deletes and
 * replaces the previous instance's command. The entry starts a separator group and uses front
 * placement.
 */
using SelsaRen.UnitTest.Objects;
using SelsaRen.UnitTest.Ssms.SsmsLibrary;
using EnvDTE;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    internal class NodeMenu : AddInMenuItemBase
    {
        private readonly string m_ButtonText;
        internal const string SHORT_NAME = "TestObject";

        public override string ShortName => SHORT_NAME;

        public override string ButtonText => m_ButtonText;

        public override string ToolTip => string.Empty;

        public override int Bitmap => 0;

        public override object[] Bindings => null;

        public override string MenuName => MENU_ID;

        internal NodeMenu(SsmsCommandTarget ssmsCommandTarget, SsmsNodeContext nodeContext):base(ssmsCommandTarget.DteObject,ssmsCommandTarget.GetAddInObject)
        {
            SeparatorMenu = true;
            m_ButtonText = EvalCaption(nodeContext);
        }

        public override void Exec()
        {
        }

        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }

        /// <summary>
        /// Maps server, database, class and test nodes to their captions; any other ObjectType
        /// gives Unknown.
        /// </summary>
        private string EvalCaption(SsmsNodeContext nodeContext)
        {
            switch (nodeContext.NodeType)
            {
                case ObjectType.ServerNode:
                    return "Server";
                case ObjectType.DatabaseNode:
                    return "Database";
                case ObjectType.ClassNode:
                    return "Class";
                case ObjectType.TestNode:
                    return "Test";
                default:
                    return "Unknown";
            }
        }
    }
}
