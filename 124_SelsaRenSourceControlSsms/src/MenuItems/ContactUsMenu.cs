using EnvDTE;
using System.Drawing;
using SelsaRen.SourceControlTool;

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    /// <summary>
    /// Contact item in the add-in's own menu, appended at the end and begun as a new group.
    /// </summary>
    public class ContactUsMenu : AddInMenuItemBase
    {
        #region Constructor
        /// <summary>
        /// Takes the IDE and add-in objects from the command target instead of receiving them
        /// directly.
        /// </summary>
        internal ContactUsMenu(SsmsCommandTarget ssmsCommandTarget)
            : base(ssmsCommandTarget.DteObject, ssmsCommandTarget.GetAddInObject)
        {
            CustomIcon = ResourceHelper.ContactUs;
            // Draws a separator above this button when it is placed in the add-in menu.
            SeparatorMenu = true;
        }
        #endregion

        #region Implement abstract methods
        /// <summary>
        /// Registration name; FullName is built from it, so renaming it changes the command's
        /// identity in the IDE.
        /// </summary>
        public const string command = "ContactUs";
        /// <summary>
        /// Gets short ContactUs command name.
        /// </summary>
        public override string ShortName
        {
            get { return command; }
        }

        /// <summary>
        /// Gets button text for ContactUs.
        /// </summary>
        public override string ButtonText
        {
            get
            {
                return "Contact us";
            }
        }

        /// <summary>
        /// Gets tool tip for ContactUs command.
        /// </summary>
        public override string ToolTip
        {
            // An empty tooltip is passed through to the IDE as is.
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
        /// Check whether ContactUs command should be place at end of sub menu
        /// </summary>
        public override bool ShouldPositionAtEnd
        {
            get
            {
                // True appends this button after existing controls instead of inserting it at
                // position 1.
                return true;
            }
        }
    }
}
