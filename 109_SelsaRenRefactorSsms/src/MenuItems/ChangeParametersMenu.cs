/*
 * Describes the change-parameters command to AddInMenuItemBase through overrides: short name, menu
 * text with a C access key, tooltip, the Parameters_small icon, the parent menu name, and key
 * bindings built from the constructor's shortcut flag and text.
 */
using SelsaRen.Refactor.Properties;

namespace SelsaRen.Refactor.Ssms.MenuItems
{
	/// <summary>
	/// Menu entry for changing parameters, shown under the shared "SelsaRen Refactor" menu with a
	/// parameters icon.
	/// </summary>
	public class ChangeParametersMenu : AddInMenuItemBase
	{
		private readonly bool m_isShortcut;
		private readonly string m_shortcutText = string.Empty;
		public ChangeParametersMenu(EnvDTE80.DTE2 appObject, EnvDTE.AddIn addinInstance, bool chSK, string sh): base(appObject, addinInstance) 
		{	
			CustomIcon = Graphics.Parameters_small;
			m_isShortcut = chSK;
			m_shortcutText = sh;
		}

		public override string ShortName
		{
			get
			{
				return "ChangeParameters";
			}
		}
		public override string ButtonText
		{
			get
			{
				return "&Change parameters";
			}
		}
		public override string ToolTip
		{
			get
			{
				return "ChangeParameters Tooltip TODO!";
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
                // Only with the flag on and non-empty text are the same keys bound in two scopes,
                // Global and SQL Query Editor, each as a Scope::keys string; otherwise null is
                // returned.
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
		/// Returns true for any hierarchy item.
		/// </summary>
		public override bool DisplayCommand(EnvDTE.UIHierarchyItem item)
		{
			return true;
		}
		public override string MenuName
		{
			get{return "SelsaRen Refactor";}
		}
	} //Change Parameters
}
