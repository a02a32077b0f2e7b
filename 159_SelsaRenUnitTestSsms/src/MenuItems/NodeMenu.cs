/*
 * Defines an entry on the add-in menu whose caption depends on the kind of tree node it was
 * created for. The constructor reads the node type from an SsmsNodeContext and maps it to a fixed
 * caption once. The command's short name stays TestObject for every node kind. Like the other
 * items, it is registered under MENU_ID by the base class and starts a new group there.
 */
using SelsaRen.UnitTest.Objects;
using SelsaRen.UnitTest.Ssms.SsmsLibrary;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    internal class NodeMenu : AddInMenuItemBase
    {
        private readonly string m_ButtonText;
        /// <summary>
        /// Shared by every instance, so all node menus resolve to the same full command name, and
        /// registering one deletes any earlier one.
        /// </summary>
        internal const string SHORT_NAME = "TestObject";

        #region Class properties



        public override string ShortName
        {
            get
            {
                return SHORT_NAME;
            }
        }

        public override string ButtonText
        {
            get
            {
                return m_ButtonText;
            }
        }

        public override string ToolTip
        {
            get
            {
                return string.Empty;
            }
        }

        public override int Bitmap
        {
            get
            {
                return 0;
            }
        }

        public override object[] Bindings
        {
            get
            {
                return null;
            }
        }

        public override string MenuName
        {
            get
            {
                return MENU_ID;
            }
        }

        #endregion

        internal NodeMenu(SsmsCommandTarget ssmsCommandTarget, SsmsNodeContext nodeContext) :
            base(ssmsCommandTarget.DteObject, ssmsCommandTarget.GetAddInObject)
        {
            SeparatorMenu = true;
            m_ButtonText = EvalCaption(nodeContext);
        }

        #region Public members

        public override void Exec()
        {
        }
        
        #region Can display command virtual members
        
        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }
        #endregion
        #endregion

        #region Private members

        /// <summary>
        /// Maps the node type to a fixed caption: Database gives "Server", TestProject gives
        /// "Database", TestClass gives "Class" and Test gives "Test"; any other type gives
        /// "Unknown".
        /// </summary>
        private string EvalCaption(SsmsNodeContext nodeContext)
        {
            switch (nodeContext.NodeType)
            {
                case ObjectType.Database:
                    return "Server";
                case ObjectType.TestProject:
                    return "Database";
                case ObjectType.TestClass:
                    return "Class";
                case ObjectType.Test:
                    return "Test";
                default:
                    return "Unknown";
            }
        }
        #endregion
    }
}
