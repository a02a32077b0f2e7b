/*
 * Adds a "SelsaRen Refactor" menu command that runs batch formatting through the shared
 * RefactorManager instance. Its short name, button text and tooltip come from the GuiStrings
 * resources. An optional key shortcut given at construction is bound in two scopes: "Global" and
 * "SQL Query Editor".
 */
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.Refactor.Ssms.MenuItems
{
	/// <summary>
	/// 'Batch Formatting' menu item inside 'SelsaRen Refactor' toolbar
	/// </summary>
	public class BatchFormattingMenu : AddInMenuItemBase
	{
		#region Constructors

        /// <summary>
        /// chSK turns the key binding on, and sh is the key text that Bindings appends to each
        /// scope prefix.
        /// </summary>
        public BatchFormattingMenu(DTE2 appObject, AddIn addinInstance, bool chSK, string sh)
            : base(appObject, addinInstance)
		{
			this.CustomIcon = SelsaRen.Refactor.Properties.Graphics.Scrtipts_small;
            this.m_isShortcut = chSK;
            this.m_shortcutText = sh;
        }

		#endregion 
		
		#region Properties
		
		public override string ShortName
		{
			get
			{
                return Properties.GuiStrings.BATCH_FORMATTING_MENU_SHORTNAME;
			}
		}
		
		public override string ButtonText
		{
			get
			{
                return Properties.GuiStrings.BATCH_FORMATTING_MENU_BUTTON_TEXT;
			}
		}
		
		public override string ToolTip
		{
			get
			{
                return Properties.GuiStrings.BATCH_FORMATTING_MENU_TOOLTIP;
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
                // Both the flag and a non-empty text are needed. For example, chSK true and sh
                // "Ctrl+K" give { "Global::Ctrl+K", "SQL Query Editor::Ctrl+K" }. Any other case
                // returns null, so no keys are bound.
                if (this.m_isShortcut == true && this.m_shortcutText != string.Empty)
                {                   
                    return new object[] { "Global::" + m_shortcutText, "SQL Query Editor::" + m_shortcutText };
                }
                else
                {
                    return null;
                }
			}
		}

		#endregion

		#region Methods
		
		public override void Exec()
		{
            // Holds no state of its own and passes only the refactoring kind.
            RefactorManager.Instance.RefactorSQL(RefactoringType.BatchFormatting);
		}

		public override bool DisplayCommand(UIHierarchyItem item)
		{
            return true;
		}

        public override string MenuName
        {
            get
            {
                return "SelsaRen Refactor";
            }
        }
		#endregion

        #region Fields

        /// <summary>
        /// Set once in the constructor. Read only by Bindings.
        /// </summary>
        private readonly bool m_isShortcut;
        private readonly string m_shortcutText = string.Empty;

        #endregion
    }
}
