/*
 * Defines the "Send logs" entry of the "SelsaRen Search" menu as an AddInMenuItemBase subclass
 * whose overrides return fixed values. The constructor hands the host objects to the base and sets
 * the send-logs icon, leaving SeparatorMenu untouched. ShouldPositionAtEnd returns true, and
 * DisplayCommand returns true for any item passed in.
 */
using System;
using SelsaRen.Search.Msvs.Properties;
using Microsoft.VisualStudio.CommandBars;

namespace SelsaRen.Search.Msvs.MenuItems
{
    /// <summary>
    /// Menu entry that sends logs; it is placed at the end of the "SelsaRen Search" menu and shown
    /// for every hierarchy item.
    /// </summary>
    internal class SendLogsMenu : AddInMenuItemBase
    {
        /// <summary>
        /// ShortName returns this constant, while ButtonText and ToolTip use the spaced form "Send
        /// logs".
        /// </summary>
        internal const string COMMAND = "SendLogs";

        internal SendLogsMenu(EnvDTE80.DTE2 appObject, EnvDTE.AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            CustomIcon = ResourcesHelper.SendLogsIcon;
        }

        public override string ShortName
        {
            get { return COMMAND; }
        }

        public override string ButtonText
        {
            get { return "Send logs"; }
        }

        public override string ToolTip
        {
            get { return "Send logs"; }
        }

        public override int Bitmap
        {
            get { return 0; }
        }

        public override Object[] Bindings
        {
            get { return null; }
        }

        public override string MenuName
        {
            get { return "SelsaRen Search"; }
        }

        public override void Exec()
        {
        }

        /// <summary>
        /// item is not read, so the entry is reported as displayable for every node, null included.
        /// </summary>
        public override bool DisplayCommand(EnvDTE.UIHierarchyItem item)
        {
            return true;
        }

        /// <summary>
        /// Returns true, the same value ContactUsMenu, ProductPageMenu and SupportCenterMenu give.
        /// Only its position among the members differs from those classes.
        /// </summary>
        public override bool ShouldPositionAtEnd
        {
            get { return true; }
        }
    }
}
