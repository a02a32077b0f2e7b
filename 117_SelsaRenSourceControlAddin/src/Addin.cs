// Gen B's add-in, the Wrapper 118's package hands to 033's VsPackageLoader (its main menu and Object Explorer menu,
// each command sent to 121's PresentationLayer with the selected node's object, link and session), with 117's texts.
using System;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Extensibility;
using SelsaRen.Common.Extensibility.Windows;
using SelsaRen.SourceControl.Addin.Properties;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.Util;
using SelsaRen.SourceControl.Presentation;
using SelsaRen.SourceControl.Presentation.Database;

namespace SelsaRen.SourceControl.Addin
{
    public class Addin : Wrapper
    {
        private readonly Guid m_cmdSetGuid = new Guid("23468521-e8e1-434c-9990-baeba76c4bbe");
        private readonly Guid m_wrapperGuid = new Guid("1f591e4e-2d76-4885-a38b-d5059578aff0");
        private AddinWindow m_actionCenterWindow;

        public override uint ProductSupportedIde => 15484u;
        public override SelsaRenProductId ProductId => SelsaRenProductId.SourceControl;
        public override Version ProductVersion => typeof(Addin).Assembly.GetName().Version;
        public override Guid CmdSetGuid => m_cmdSetGuid;
        public override Guid WrapperGuid => m_wrapperGuid;

        public override void Initialize()
        {
            OnMainWindowShow += MainWindowShow;
            EventHandlerHelper.IsActionCenterVisible = () => m_actionCenterWindow != null && m_actionCenterWindow.Visible;
            EventHandlerHelper.ActionCenterWindow = control =>
            {
                m_actionCenterWindow = NewAddinWindow(GUIStrings.ACTION_CENTER, Guid.NewGuid().ToString("B"), control);
                m_actionCenterWindow.Show(true);
            };
        }

        private void MainWindowShow()
        {
            PresentationLayer.MainWindow = MainWindow;
            PresentationLayer.UISynchronizationContext = SynchronizationContext.Current;
        }

        protected override void InitializeMenuInternal()
        {
            Menu.Add(Command(GUIStrings.OE_MENU_ITEM_NAME_ACTION_CENTER, MenuEnum.ActionCenter));
            Menu.Add(Command(GUIStrings.OE_MENU_ITEM_NAME_LINK, MenuEnum.LinkDatabase));
            Menu.Add(Command(GUIStrings.OE_MENU_ITEM_NAME_OPTIONS, MenuEnum.Options));
            var resources = new Item(GUIStrings.MENU_ITEM_NAME_RESOURCES);
            resources.Items.Add(new Item(GUIStrings.MENU_ITEM_NAME_HELP, onClick: i => PresentationLayer.Help()));
            resources.Items.Add(new Item(GUIStrings.MENU_ITEM_NAME_SEND_LOGS, onClick: i => PresentationLayer.SendLogs()));
            resources.Items.Add(new Item(GUIStrings.MENU_ITEM_NAME_SUPPORT_CENTER, onClick: i => PresentationLayer.SupportCenter()));
            resources.Items.Add(new Item(GUIStrings.MENU_ITEM_NAME_PRODUCT_PAGE, onClick: i => PresentationLayer.ProductPage()));
            resources.Items.Add(new Item(GUIStrings.MENU_ITEM_NAME_ABOUT, onClick: i => PresentationLayer.About()));
            resources.Items.Add(new Item(GUIStrings.MENU_ITEM_NAME_ACTIVATE, onClick: i => PresentationLayer.Activate()));
            resources.Items.Add(new Item(GUIStrings.MENU_ITEM_NAME_GET_UPDATES, onClick: i => PresentationLayer.GetUpdates()));
            resources.Items.Add(new Item(GUIStrings.MANAGE_UPDATES, onClick: i => PresentationLayer.ManageUpdates()));
            Menu.Add(resources);

            NodeMenu.Add(Command(GUIStrings.OE_MENU_ITEM_NAME_LINK, MenuEnum.LinkDatabase));
            NodeMenu.Add(Command(GUIStrings.OE_MENU_ITEM_NAME_ACTION_CENTER, MenuEnum.ActionCenter));
            NodeMenu.Add(Command(GUIStrings.OE_MENU_ITEM_NAME_COMMIT_CHANGES, MenuEnum.CommitChange));
            NodeMenu.Add(Command(GUIStrings.OE_MENU_ITEM_NAME_APPLY_ALL_FROM_REPO, MenuEnum.ApplyAllToDatabase));
            var more = new Item(GUIStrings.OE_MENU_ITEM_NAME_MORE_SC_OPTIONS);
            more.Items.Add(Command(GUIStrings.OE_MENU_ITEM_NAME_CHECK_OUT, MenuEnum.CheckOut));
            more.Items.Add(Command(GUIStrings.OE_MENU_ITEM_NAME_CHECK_OUT_AND_LOCK, MenuEnum.CheckOutAndLock));
            more.Items.Add(Command(GUIStrings.OE_MENU_ITEM_NAME_UNDO_CHECK_OUT_LOCK, MenuEnum.UndoCheckOutAndLock));
            more.Items.Add(Command(GUIStrings.OE_MENU_ITEM_NAME_LINK_OBJECT, MenuEnum.LinkObject));
            more.Items.Add(Command(GUIStrings.OE_MENU_ITEM_NAME_UNLINK_OBJECT, MenuEnum.UnlinkObject));
            more.Items.Add(Command(GUIStrings.OE_MENU_ITEM_NAME_LINK_STATIC_DATA, MenuEnum.StaticDataLink));
            more.Items.Add(Command(GUIStrings.OE_MENU_ITEM_NAME_STATIC_DATA, MenuEnum.StaticDataForm));
            more.Items.Add(Command(GUIStrings.OE_MENU_ITEM_NAME_OBJECT_HISTORY, MenuEnum.ObjectHistory));
            more.Items.Add(Command(GUIStrings.OE_MENU_ITEM_NAME_PROJECT_HISTORY, MenuEnum.ProjectHistory));
            more.Items.Add(Command(GUIStrings.OE_MENU_ITEM_NAME_OBJECT_CHANGE_LOG, MenuEnum.ViewLogging));
            more.Items.Add(Command(GUIStrings.OE_MENU_ITEM_NAME_OBJECT_STATUS, MenuEnum.ObjectStatus));
            more.Items.Add(Command(GUIStrings.OE_MENU_ITEM_NAME_MIGRATION_SCRIPTS, MenuEnum.MigrationScripts));
            more.Items.Add(Command(GUIStrings.OE_MENU_ITEM_NAME_LABELS, MenuEnum.Labels));
            more.Items.Add(Command(GUIStrings.OE_MENU_ITEM_NAME_CREATE_BRANCH, MenuEnum.Branch));
            more.Items.Add(Command(GUIStrings.OE_MENU_ITEM_NAME_MERGE, MenuEnum.Merge));
            more.Items.Add(Command(GUIStrings.OE_MENU_ITEM_NAME_GO_OFFLINE, MenuEnum.GoOnline));
            more.Items.Add(Command(GUIStrings.OE_MENU_ITEM_NAME_REMOVE_LINK, MenuEnum.UnlinkDatabase));
            NodeMenu.Add(more);
        }

        private Item Command(string text, MenuEnum menuEnum)
        {
            return new Item(text, onClick: i => InvokeMenuCommand(menuEnum));
        }

        /// <summary>
        /// The command on the Object Explorer's selected node: its object (none for a database or folder node), the
        /// database's link and the node's session.
        /// </summary>
        private void InvokeMenuCommand(MenuEnum menuEnum)
        {
            var node = ObjectExplorer?.SelectedSQLNode;
            var session = node?.Session?.Session;
            if (session == null)
            {
                MessageBox.Show(MainWindow, GUIStrings.TO_OPEN_AC_CONNECT_TO_SERVER);
                return;
            }
            var sqlObject = node.IsDatabaseNode() || node.IsFolderNode() ? null : node.ToSQLObject();
            PresentationLayer.InvokeMenuCommand(menuEnum, sqlObject, session.GetLinkInfo(), node.IsDatabaseNode(), session,
                status => { }, link => { });
        }
    }
}
