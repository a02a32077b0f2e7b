using EnvDTE;
using EnvDTE80;

namespace SelsaRen.Refactor.Ssms.MenuItems
{
	/// <summary>
	/// 'Send logs' menu item inside 'SelsaRen Refactor' toolbar
	/// </summary>
	internal class SendLogsMenu : AddInMenuItemBase
	{
		#region Constructors

		/// <summary>
		/// Registers the 'Send logs' entry on the add-in toolbar. It only sets the icon; caption,
		/// tooltip and menu name are fixed literals below rather than resource strings.
		/// </summary>
		internal SendLogsMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
		{
			this.CustomIcon = SelsaRen.Refactor.Properties.Graphics.send_logs_16x16;
		}

		#endregion 
		
		#region Properties
		/// <summary>
		/// Used as ShortName, so it is the key the command is registered under; renaming it changes
		/// the command identity.
		/// </summary>
		internal const string COMMAND = "SendLogs";
		
		public override string ShortName
		{
			get
			{
				return COMMAND;
			}
		}
		
		public override string ButtonText
		{
			get
			{
                return "Send logs";
			}
		}
		
		public override string ToolTip
		{
			get
			{
                return "Send logs";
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
				// Null means no keyboard shortcut is bound to this command.
				return null;
			}
		}

		public override string MenuName
		{
			get
			{
				return "SelsaRen Refactor";
			}
		}

		#endregion

		#region Methods
		
		/// <summary>
		/// Does nothing when invoked; any action has to be added here.
		/// </summary>
		public override void Exec()
		{
		}

		/// <summary>
		/// Shown for every hierarchy item, whatever is selected.
		/// </summary>
		public override bool DisplayCommand(UIHierarchyItem item)
		{
			return true;
		}

        /// <summary>
        /// Determines whether SelsaRen menu item should be displayed at the end of the list or not
        /// </summary>
        public override bool ShouldPositionAtEnd
        {
            get
            {
                return true;
            }
        }
		#endregion

	}
}
