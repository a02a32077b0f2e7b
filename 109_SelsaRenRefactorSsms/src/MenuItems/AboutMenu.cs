using EnvDTE80;
using EnvDTE;

namespace SelsaRen.Refactor.Ssms.MenuItems
{	
	/// <summary>
	/// About entry, separated from the items above and placed at the end of the "SelsaRen Refactor"
	/// menu.
	/// </summary>
	public class AboutMenu : AddInMenuItemBase
	{
		public AboutMenu(DTE2 appObject, AddIn addinInstance) : base(appObject, addinInstance) 
		{	
			SeparatorMenu = true;
		}

		public override string ShortName
		{
			get
			{
				return "RefactorAbout";
			}
		}
		public override string ButtonText
		{
			get
			{
				return "&About";
			}
		}
		public override string ToolTip
		{
			get
			{
				return "Shows the About Dialog for SelsaRen Refactor";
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
                // Always null, so no keyboard binding is registered.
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
			get{return "SelsaRen Refactor";}
		}
		/// <summary>
		/// Keeps About as the last item regardless of creation order.
		/// </summary>
		public override bool ShouldPositionAtEnd
		{
			get{return true;}
		}
	} //Help About

}
