/*
 * Describes the replace-one-to-many-relationship command to AddInMenuItemBase through overrides:
 * short name, menu text, tooltip, the OneToMany_small icon, the parent menu name, and optional key
 * bindings built from the shortcut flag and text given to the constructor.
 */
using SelsaRen.Refactor.Properties;

namespace SelsaRen.Refactor.Ssms.MenuItems
{
	/// <summary>
	/// Menu entry for replacing a one-to-many relationship, shown under the shared "SelsaRen
	/// Refactor" menu.
	/// </summary>
	public class ReplaceOneToManyLinkMenu : AddInMenuItemBase
	{
		private readonly bool m_isShortcut;
		private readonly string m_shortcutText = string.Empty;
		public ReplaceOneToManyLinkMenu(EnvDTE80.DTE2 appObject, EnvDTE.AddIn addinInstance, bool chSK, string sh) : base(appObject, addinInstance)
		{	
			m_isShortcut = chSK;
			m_shortcutText = sh;
			CustomIcon = Graphics.OneToMany_small;
		}

		public override string ShortName
		{
			get
			{
				return "ReplaceOneToManyLink";
			}
		}
		public override string ButtonText
		{
			get
			{
				return "Replace one-to-many relationship";
			}
		}
		public override string ToolTip
		{
			get
			{
				return "ReplaceOneToManyLink Tooltip TODO!";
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
                // With the flag set and text present, the shortcut is returned for two scopes,
                // Global::keys and SQL Query Editor::keys; otherwise null.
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
	} //ReplaceOneToManyLink
}
