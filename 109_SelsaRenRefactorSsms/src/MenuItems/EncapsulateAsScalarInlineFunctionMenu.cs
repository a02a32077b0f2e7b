/*
 * Child item of the encapsulate popup for the scalar inline function case. Its constructor takes a
 * shortcut flag and key text, and Bindings turns them into command bindings.
 */
using EnvDTE;
using EnvDTE80;
using SelsaRen.Refactor.Properties;

namespace SelsaRen.Refactor.Ssms.MenuItems
{
    public class EncapsulateAsScalarInlineFunctionMenu : AddInMenuItemBase
    {
        /// <summary>
        /// Set from the shortcut option flag; when false, no binding is produced whatever the text.
        /// </summary>
        private readonly bool m_isShortcut;
        private readonly string m_shortcutText = string.Empty;

        public EncapsulateAsScalarInlineFunctionMenu(DTE2 appObject, AddIn addinInstance, bool chSK, string sh)
            : base(appObject, addinInstance)
        {
            m_isShortcut = chSK;
            m_shortcutText = sh;
            CustomIcon = Graphics.FunctionScalar;
        }

        public override string ShortName
        {
            get { return "EncapsulateAsScalarInlineFunction"; }
        }

        public override string ButtonText
        {
            get { return "Scalar inline function"; }
        }

        public override string ToolTip
        {
            get { return "Encapsulate code as scalar inline function"; }
        }

        public override int Bitmap
        {
            get { return 0; }
        }

        public override object[] Bindings
        {
            get
            {
                // For the text Ctrl+Shift+Alt+L this yields Global::Ctrl+Shift+Alt+L and SQL Query
                // Editor::Ctrl+Shift+Alt+L, binding the keys in the global scope and in the query
                // editor scope.
                if (m_isShortcut && m_shortcutText != string.Empty)
                {
                    return new object[] { 
                        "Global::" + m_shortcutText,
                        "SQL Query Editor::" + m_shortcutText
                    };
                }
                // Null is returned when the flag is off or the text is empty, leaving the command
                // unbound.
                return null;
            }
        }

        public override void Exec()
        {

        }

        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }

        public override string MenuName
        {
            get { return "SelsaRen Refactor"; }
        }
    }
}
