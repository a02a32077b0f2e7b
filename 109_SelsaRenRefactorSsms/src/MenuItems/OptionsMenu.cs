/*
 * Describes the Options entry to AddInMenuItemBase through overrides: the OPTIONS icon,
 * SeparatorMenu set, fixed short name, text and tooltip, the shared parent menu, and no keyboard
 * bindings.
 */
using EnvDTE80;
using EnvDTE;

using SelsaRen.Refactor.Properties;

namespace SelsaRen.Refactor.Ssms.MenuItems
{
	/// <summary>
	/// Options entry in the "SelsaRen Refactor" menu, preceded by a separator; it never takes a
	/// keyboard shortcut.
	/// </summary>
	public class OptionsMenu : AddInMenuItemBase
	{
		public OptionsMenu(DTE2 appObject, AddIn addinInstance) : base(appObject, addinInstance) 
		{
			CustomIcon = Graphics.OPTIONS;
			SeparatorMenu = true;
		}

		public override string ShortName
		{
			get
			{
				return "Options";
			}
		}
		public override string ButtonText
		{
			get
			{
				return "Options";
			}
		}
		public override string ToolTip
		{
			get
			{
				return "Show options for SelsaRen Refactor";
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
                // Returns null whatever the settings, since this constructor takes no shortcut
                // flag or text.
                return null;
            }
        }

		public override void Exec()
		{
		}

		/// <summary>
		/// Accepts every hierarchy item.
		/// </summary>
		public override bool DisplayCommand(UIHierarchyItem item)
		{
			return true;
		}
		public override string MenuName
		{
			get{return "SelsaRen Refactor"; }
		}
	} //OptionsMenu
}
