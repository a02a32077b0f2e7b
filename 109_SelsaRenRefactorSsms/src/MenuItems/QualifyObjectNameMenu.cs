/*
 * Describes the object-name-qualifying command to AddInMenuItemBase through overrides: short name,
 * menu text with an O access key, tooltip, the QuailfyObjectNames_small icon, the parent menu
 * name, and key bindings driven by the constructor's shortcut flag and text.
 */
using SelsaRen.Refactor.Properties;

namespace SelsaRen.Refactor.Ssms.MenuItems
{
	/// <summary>
	/// Menu entry for qualifying object names, shown under the shared "SelsaRen Refactor" menu with
	/// its own icon.
	/// </summary>
	public class QualifyObjectNameMenu : AddInMenuItemBase
	{
		private readonly bool m_isShortcut;
		private readonly string m_shortcutText = string.Empty;
		public QualifyObjectNameMenu(EnvDTE80.DTE2 appObject, EnvDTE.AddIn addinInstance, bool chSK, string sh) : base(appObject, addinInstance) 
		{	
			m_isShortcut = chSK;
			m_shortcutText = sh;
			CustomIcon = Graphics.QuailfyObjectNames_small;
		}

		public override string ShortName
		{
			get
			{
				return "ObjectNameQualifying";
			}
		}
		public override string ButtonText
		{
			get
			{
				return "&Object name qualifying";
			}
		}
		public override string ToolTip
		{
			get
			{
				return "Object name qualifying";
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
                // Both conditions must hold: the flag set and the shortcut text not empty; then
                // one key string is bound in the Global and SQL Query Editor scopes, else null.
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
	} //QualifyObjectName

}
