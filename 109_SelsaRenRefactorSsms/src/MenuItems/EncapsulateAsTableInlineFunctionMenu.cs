/*
 * Describes the encapsulate-as-table-inline-function command to AddInMenuItemBase through
 * overrides: short name, menu text, tooltip, the FunctionTable icon, the parent menu name, and
 * optional key bindings taken from the constructor's flag and shortcut text.
 */
using SelsaRen.Refactor.Properties;

namespace SelsaRen.Refactor.Ssms.MenuItems
{
	/// <summary>
	/// Menu entry for encapsulating code as a table inline function, shown under the shared
	/// "SelsaRen Refactor" menu.
	/// </summary>
	public class EncapsulateAsTableInlineFunctionMenu : AddInMenuItemBase
	{
		private readonly bool m_isShortcut;
		private readonly string m_shortcutText = string.Empty;
		public EncapsulateAsTableInlineFunctionMenu(EnvDTE80.DTE2 appObject, EnvDTE.AddIn addinInstance, bool chSK, string sh): base(appObject, addinInstance) 
		{	
			m_isShortcut = chSK;
			m_shortcutText = sh;
			CustomIcon = Graphics.FunctionTable;
		}

		public override string ShortName
		{
			get
			{
				return "EncapsulateAsTableInlineFunction";
			}
		}
		public override string ButtonText
		{
			get
			{
				// Unlike most sibling entries, this text has no & access key.
				return "Table inline function";
			}
		}
		public override string ToolTip
		{
			get
			{
				return "Encapsulate code as table inline function";
			}
		}
		public override int Bitmap
		{
			get {return 0;}
		}

        public override object[] Bindings
        {
            get
            {
                // When enabled with non-empty text, the one shortcut is bound twice, as
                // Global::keys and SQL Query Editor::keys; a disabled flag or empty text gives
                // null.
                if (m_isShortcut && m_shortcutText != string.Empty)
                {
                    return new object[]{
						   "Global::" + m_shortcutText,
						   "SQL Query Editor::" + m_shortcutText
									  };
                }
                return null;
            }
        }

		public override void Exec()
		{
		}


		/// <summary>
		/// Accepts every hierarchy item.
		/// </summary>
		public override bool DisplayCommand(EnvDTE.UIHierarchyItem item)
		{
			return true;
		}
		public override string MenuName
		{
			get{return "SelsaRen Refactor"; }
		}
	} //EncapsulateAsTableInlineFunctionMenu
}
