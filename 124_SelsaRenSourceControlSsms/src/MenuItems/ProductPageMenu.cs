using EnvDTE;
using System.Drawing;
using SelsaRen.SourceControlTool;

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    /// <summary>
    /// Product page item in the add-in's own menu, appended at the end.
    /// </summary>
    public class ProductPageMenu : AddInMenuItemBase
    {
        #region Constructor
        /// <summary>
        /// IDE and add-in objects come from the command target.
        /// </summary>
        internal ProductPageMenu(SsmsCommandTarget ssmsCommandTarget)
            : base(ssmsCommandTarget.DteObject, ssmsCommandTarget.GetAddInObject)
        {
            // The icon makes the command register with picture and text and sets the button
            // picture.
            CustomIcon = ResourceHelper.ProductPage;
        }
        #endregion

        #region Implement abstract methods
        /// <summary>
        /// Registration name; FullName is derived from it, so a rename yields a different IDE
        /// command.
        /// </summary>
        public const string command = "ProductPage";
        /// <summary>
        /// Gets short ProductPage command name.
        /// </summary>
        public override string ShortName
        {
            get { return command; }
        }

        /// <summary>
        /// Gets button text for ProductPage.
        /// </summary>
        public override string ButtonText
        {
            get
            {
                return "Product page";
            }
        }

        /// <summary>
        /// Gets tool tip for ProductPage command.
        /// </summary>
        public override string ToolTip
        {
            // An empty tooltip is passed to the IDE as is.
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets bitmap
        /// </summary>
        public override int Bitmap
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets bindings for the command. 
        /// </summary>
        public override object[] Bindings
        {
            get { return null; }
        }

        /// <summary>
        /// Executes command itself.
        /// </summary>
        public override void Exec()
        {
        }

        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }

        /// <summary>
        /// Gets command menu name
        /// </summary> 
        public override string MenuName
        {
            get
            {
                return "SelsaRen Source Control";
            }
        }

        #endregion Implement abstract methods

        #region Implement virtual methods
        #endregion Implement virtual methods

        /// <summary>
        /// Check whether ProductPage command should be place at end of sub menu
        /// </summary>
        public override bool ShouldPositionAtEnd
        {
            get
            {
                // True appends this button after existing menu controls rather than putting it
                // first.
                return true;
            }
        }
    }
}
