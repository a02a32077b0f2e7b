using System;
using System.Data.SqlClient;
using SelsaRen.Common.GrammarParser;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.Refactor.Msvs.MenuItems
{
    /// <summary>
    /// Command whose names, bitmap and bindings are supplied after construction through
    /// InitializeCommand. Until that call, the strings are empty and the bindings are null.
    /// Not among this part's menus: taken from the SSMS Refactor add-in's copy (109).
    /// </summary>
    public class DynamicCommand : AddInMenuItemBase
    {
        private int bitmap = 0;
        private object[] bindings;
        private String shortName = String.Empty;
        private String buttonText = String.Empty;
        private String tooltip = String.Empty;

        public DynamicCommand(DTE2 appObject, EnvDTE.AddIn addinInstance) : base(appObject, addinInstance)
        {
        }

        /// <summary>
        /// Must be called before the command is registered, since the overridden properties return
        /// whatever is stored here.
        /// </summary>
        public void InitializeCommand(string shortName, string buttonText, string tooltip, int bitmap, object[] bindings)
        {
            this.shortName = shortName;
            this.buttonText = buttonText;
            this.tooltip = tooltip;
            this.bitmap = bitmap;
            this.bindings = bindings;
        }

        public override string ShortName
        {
            get
            {
                return shortName;
            }
        }

        public override string ButtonText
        {
            get
            {
                return buttonText;
            }
        }

        public override string ToolTip
        {
            get
            {
                return tooltip;
            }
        }

        public override int Bitmap
        {
            get
            {
                return bitmap;
            }
        }

        public override object[] Bindings
        {
            get
            {
                return bindings;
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
            get
            {
                return "SelsaRen Refactor";
            }
        }
    }
}
