/*
 * Describes the split-table command to AddInMenuItemBase through overrides: short name, menu text
 * with an S access key, tooltip, the TableSplit_small icon, the parent menu name, and key bindings
 * formed from the constructor's shortcut flag and text.
 */
using SelsaRen.Refactor.Properties;

namespace SelsaRen.Refactor.Ssms.MenuItems
{
	/// <summary>
	/// Menu entry for splitting a table, shown under the shared "SelsaRen Refactor" menu with its
	/// own small table icon.
	/// </summary>
	public class SplitTableMenu : AddInMenuItemBase
	{
		private readonly bool m_isShortcut;
		private readonly string m_shortcutText = string.Empty;
		public SplitTableMenu(EnvDTE80.DTE2 appObject, EnvDTE.AddIn addinInstance, bool chSK, string sh) : base(appObject, addinInstance) 
		{	
			CustomIcon = Graphics.TableSplit_small;
			m_isShortcut = chSK;
			m_shortcutText = sh;
		}

		public override string ShortName
		{
			get
			{
				return "SplitTable";
			}
		}
		public override string ButtonText
		{
			get
			{
				return "&Split table";
			}
		}
		public override string ToolTip
		{
			get
			{
				return "Split table Tooltip TODO!";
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
                // A set flag and non-empty text yield the same keys bound under Global and SQL
                // Query Editor as Scope::keys strings; any other combination gives null.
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
			get{return "SelsaRen Refactor"; }
		}
	} //SplitTableMenu
}
