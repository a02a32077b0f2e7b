/*
 * Builds the Object Explorer right-click menu for one node type: a root item with submenu items,
 * turned into WinForms ToolStrip items when SSMS asks for them, each then shown, hidden, enabled
 * or relabelled from the source-control state of the selected node. AddMenuItem copies this menu's
 * parent node and node type onto each item and subscribes its click to
 * SsmsManager.MenuItemClicked. GetMenuItems builds the ToolStrip tree and names each item after
 * its key. UpdateCommands then walks that tree and applies a rule set chosen by whether the
 * database is unlinked, mapped with a shared model, or mapped otherwise. m_context holds the
 * current node only while UpdateMenuItemsAndGetDBSettings runs, so the rule methods work only when
 * called from inside it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControl.SC;

namespace SelsaRen.SourceControl.Ssms.SsmsLibrary
{
	/// <summary>
	/// Use to create one "root menu" (per item)displayed in DropDawn list (after right click on item in 
	/// SQL server studio) with additional "Submenu" items  
	/// </summary>
	internal class SsmsMenu : HierarchyObject, IMultiSelectMenuHandler, IWinformsMenuHandler
	{
		#region events

		/// <summary>
		/// Add Server refresh event
		/// </summary>
		public event EventHandler OnRefresh;

		#endregion

		#region fields

		private readonly string m_name = string.Empty;
		private readonly string m_text = string.Empty;
		private readonly string m_shortcut = string.Empty;
		private readonly string m_nodeType = string.Empty;

		private readonly Image m_img;
		private readonly bool m_breakBefore;
		/// <summary>
		/// One MenuCommand per registered item, filled by AddChild; its ids come from
		/// m_nextCommandId.
		/// </summary>
		private readonly List<MenuCommand> m_menuCommands = new List<MenuCommand>();
		private readonly SsmsMenuItem m_rootMenuItem;
		/// <summary>
		/// Ordered name/item pairs; the order here is the order the submenu is drawn in
		/// GetMenuItems.
		/// </summary>
		private readonly List<KeyValuePair<string, SsmsMenuItem>> m_menuItems = new List<KeyValuePair<string, SsmsMenuItem>>();
	    private readonly bool m_isEnabled = true;
	    /// <summary>
	    /// Counter for the second part of each CommandID; it starts at 0, so the root item
	    /// registered in the constructor gets id 0.
	    /// </summary>
	    private int m_nextCommandId;
		
		/// <summary>
		/// Selected Object Explorer nodes; a single selection is stored as a one-element array by
		/// the Parent setter.
		/// </summary>
		INodeInformation[] m_parents;
		/// <summary>
		/// Node context for the menu being updated; it is non-null only during
		/// UpdateMenuItemsAndGetDBSettings and is read by every UpdateCommands* rule.
		/// </summary>
		SsmsNodeContext m_context;

		#endregion

		#region constructor

		
		public SsmsMenu(string name, string text, string nodeType, bool breakBefore, Image image, string shortcut, bool isEnabled)
		{
			m_name = name;
			m_text = text;
			m_nodeType = nodeType;
			m_breakBefore = breakBefore;
			m_img = image;
			m_shortcut = shortcut;
		    m_isEnabled = isEnabled;

			// The root is never a popup and has no children; its parent is not known yet and is
			// filled in by GetMenuItems on first use.
			m_rootMenuItem = new SsmsMenuItem(text, BreakBefore, image, shortcut, false, null, isEnabled) {NodeType = nodeType};
			
            // Subscribes the root's click before it is registered, so a root built here already
            // reaches SsmsManager.MenuItemClicked.
            AttachClickEvent(m_rootMenuItem);

			AddChild(name, m_rootMenuItem);
		}

		#endregion

		#region properties

		/// <summary>
		/// Return Root menu item
		/// </summary>
		public KeyValuePair<string, SsmsMenuItem> RootMenuItem
		{
			get
			{
				KeyValuePair<string, SsmsMenuItem> keyValue =
						new KeyValuePair<string, SsmsMenuItem>(m_name, m_rootMenuItem);
				return keyValue;
			}
		}

		/// <summary>
		/// Returns SubMenu (children) items
		/// </summary>
		public List<KeyValuePair<string, SsmsMenuItem>> SubmenuItems
		{
			get
			{
				return this.m_menuItems;
			}
		}

		public CommandID ContextMenuID
		{
			get
			{
				return new CommandID(SsmsObjectExplorerGuids.GuidGroup, 4);
			}
		}

		/// <summary>
		/// Breaks menu item from others with separator
		/// </summary>
		public bool BreakBefore
		{
			get
			{
				return this.m_breakBefore;
			}
		}

		/// <summary>
		/// Gets whether the menu is invoked on more than one object
		/// </summary>
		public bool InvokeOnMultipleObjects
		{
			get
			{
				// True only for two or more selected nodes; a single node or no selection gives
				// false.
				return m_parents != null && m_parents.Length > 1;
			}
		}

		/// <summary>
		/// Gets or sets parent
		/// </summary>
		public INodeInformation Parent
		{
			get
			{
				// Returns null both when nothing is selected and when several nodes are selected,
				// so items added during a multi-selection get a null parent.
				return m_parents != null && m_parents.Length == 1 ? m_parents[0] : null;
			}
			set
			{
				// Wraps the node in a one-element array, replacing any earlier multi-node
				// selection; null clears the selection.
				m_parents = value != null ? new[] { value } : null;
			}
		}

		#endregion properties

		#region methods

		/// <summary>
		/// Overload, has required properties to create new menuItem as parameters
		/// </summary>
		/// <param name="name"></param>
		/// <param name="text"></param>
		/// <param name="breakBefore"></param>
		/// <param name="img"></param>
		/// <param name="shortcut"></param>
		/// <param name="isPopup"></param>
		/// <param name="children"></param>
        /// <param name="isEnabled"></param>
		public void AddNewMenuItem(string name, string text, bool breakBefore, Image img, string shortcut, bool isPopup,
								   List<SsmsMenuItemDescription> children, bool isEnabled)
		{
            var newMenuItem = new SsmsMenuItem(text, breakBefore, img, shortcut, isPopup, children, isEnabled);
			AddMenuItem(name, newMenuItem);
		}

		/// <summary>
		/// Add new menu item
		/// </summary>
		/// <param name="name">Name of item (string identificator)</param>
		/// <param name="menuItem">SsmsMenuItem instance</param>
		public void AddMenuItem(string name, SsmsMenuItem menuItem)
		{
			// The parent is copied when the item is added, so a later change to this menu's Parent
			// does not reach items added earlier.
			menuItem.Parent = this.Parent;

			menuItem.NodeType = this.m_nodeType;

			// Runs before the duplicate check, but AttachClickEvent removes the handler before
			// adding it, so a re-added item still has one subscription.
			AttachClickEvent(menuItem);
			
			var keyValue = new KeyValuePair<string, SsmsMenuItem>(name, menuItem);

			//ignore duplicates
			if (!this.m_menuItems.Contains(keyValue))
			{
				this.m_menuItems.Add(keyValue);
				this.AddChild(name, menuItem);
			}
		}

		/// <summary>
		/// Adds a new child (menu item setup).
		/// </summary>
		/// <param name="name">Name of property</param>
		/// <param name="value">Property value</param>
		public override void AddChild(string name, object value)
		{
			// The value is expected to be an SsmsMenuItem; its MenuHandler becomes the command's
			// handler.
			var menuItem = value as SsmsMenuItem;
			var menuCommand = new MenuCommand(menuItem.MenuHandler, new CommandID(menuItem.CommandGuid, this.m_nextCommandId));
			if (!this.m_menuCommands.Contains(menuCommand))
			{
				// A non-zero ItemId moves the counter only after the command above has been built
				// with the old value. For example, with the counter at 0 and ItemId 5, the command
				// gets id 0 and the next item starts at 6.
				if (menuItem.ItemId != 0)
					this.m_nextCommandId = menuItem.ItemId;
				this.m_menuCommands.Add(menuCommand);
				this.m_nextCommandId++;
			}
		}

		/// <summary>
		/// Update MenuCommands status
		/// </summary>
		/// <param name="menuCommand"></param>
		public void UpdateMenuCommandsStatus(MenuCommand menuCommand)
		{
			m_menuCommands.Contains(menuCommand);
		}

		/// <summary>
		/// Adds a property
		/// WARNING: not implemented for this object type
		/// </summary>
		/// <param name="name">Name of property</param>
		/// <param name="value">Property value</param>
		public override void AddProperty(string name, object value)
		{

		}

		/// <summary>
		/// Clones this menu, deep copy every element of menu
		/// </summary>
		/// <returns>clone of SsmsMenu</returns>
		public override object Clone()
		{
			var rm = new SsmsMenu(m_name, m_text, m_nodeType, m_breakBefore, m_img, m_shortcut, m_isEnabled);

			// Parents is assigned after Parent, so the copy ends up with the full selection
			// array; both are set before the items are added, so each shared item keeps this
			// menu's parent.
			rm.Parent = this.Parent;
			rm.Parents = this.Parents;

			// The clone takes the same item instances, not copies, so both menus share their item
			// state.
			foreach (var key in this.m_menuItems)
			{
				rm.AddMenuItem(key.Key, key.Value);
			}
			
			return rm;
		}

		/// <summary>
		/// Do default action when item is double click
		/// </summary>
		public void DoDefaultAction()
		{

		}

		/// <summary>
		/// Registers the OnRefresh handler as the refresh command, if one is attached
		/// </summary>
		public void FillMenuCommands(IMenuCommandService menuCommands)
		{
			// With no subscriber nothing is registered, so SSMS keeps its own refresh handling.
			if (OnRefresh != null)
				menuCommands.AddCommand(new MenuCommand(OnRefresh,
					new CommandID(SsmsObjectExplorerGuids.StandardCommandSet97, SsmsCommandIDs.Refresh)));
		}

	    /// <summary>
		/// Invoke properties (no action for this object type)
		/// </summary>
		public void InvokeProperties()
		{
		}

		/// <summary>
		/// Gets or sets Parents array
		/// </summary>
		public INodeInformation[] Parents
		{
			get
			{
				return m_parents;
			}
			set
			{
				m_parents = value;
			}
		}

		#endregion

		#region protected members

		/// <summary>
		/// SSMS calls this method when a context menu is generated for the specified node and exposes it as a collection of WinForm.ToolStripItem instances. 
		/// </summary>
		ToolStripItem[] IWinformsMenuHandler.GetMenuItems()
		{
			//since some items could not be inicialized on constucotor time because of the lacking of data
			//inicialize it on first request for this item's menu
			if (m_rootMenuItem.ItemId == 0 || m_rootMenuItem.Parent == null)
			{
				m_rootMenuItem.NodeType = m_nodeType;
				m_rootMenuItem.Parent = this.Parent;
				AttachClickEvent(m_rootMenuItem);
				AddChild(m_name, m_rootMenuItem);
			}

			// The root starts hidden. In an unlinked database the block below is skipped, and SSMS
			// gets this hidden root with no submenu.
			var topWinformsMenuItem = CreateWinformsMenuItem(m_name, m_rootMenuItem);
		    topWinformsMenuItem.Visible = false;
		    if (!SsmsManager.IsObjectIsInUnlinkedDb)
		    {
		        foreach (var keyValue in this.m_menuItems)
                {
                    var itemName = keyValue.Key;
                    var ssmsMenuItem = keyValue.Value;

                    // Items hidden through SsmsMenuItem.Visible are left out of the tree entirely.
                    // UpdateCommands only hides ToolStrip items and never removes them.
                    if (ssmsMenuItem.Visible)
                    {
                        var childWinFormName = CreateWinformsMenuItem(itemName, ssmsMenuItem);

                        // The separator goes before its item inside the dropdown. UpdateCommands
                        // hides it later if nothing visible precedes it.
                        if (ssmsMenuItem.BreakBefore)
                        {
                            var separator = new ToolStripSeparator();
                            topWinformsMenuItem.DropDownItems.Add(separator);
                        }

                        if (ssmsMenuItem.IsPopup)
                        {
                            // Popup children are named after their Text, not a key. That is why
                            // the rule switches also match display texts such as "Object
                            // history...".
                            foreach (var child in ssmsMenuItem.Children)
                            {
                                var childWinFormItem = CreateWinformsMenuItem(child.Text, child);
                                childWinFormName.DropDownItems.Add(childWinFormItem);
                            }
                        }

                        topWinformsMenuItem.DropDownItems.Add(childWinFormName);
                    }
                }

                // Re-runs the state update each time the submenu opens, so the item states follow
                // the node selected at that moment rather than at build time.
                topWinformsMenuItem.DropDownOpening += topWinformsMenuItem_DropDownOpening;

                foreach (var menuCommand in this.m_menuCommands)
                {
                    UpdateMenuCommandsStatus(menuCommand);
                }

                // Only the root whose text is "More source control options" is shown; every other
                // root stays hidden even when it has items.
                topWinformsMenuItem.Visible = m_rootMenuItem.Text.Equals("More source control options");

                // This path returns before UpdateMenuItemsAndGetDBSettings, so a root with
                // BreakBefore gets its item states only from the DropDownOpening handler.
                if (m_rootMenuItem.BreakBefore)
                {
                    var separator = new ToolStripSeparator();
                    return new ToolStripItem[] { separator, topWinformsMenuItem };
                }

                UpdateMenuItemsAndGetDBSettings(topWinformsMenuItem);
		    }
		    return new ToolStripItem[] { topWinformsMenuItem };
		}

        public void UpdateMenuItemsAndGetDBSettings(ToolStripMenuItem mi)
		{
			if (mi == null)
				return;

			// Built from the node SSMS reports as current, not from Parent, so it follows the live
			// selection.
			m_context = new SsmsNodeContext(SsmsManager.CurrentNodeInfo);
			try
			{
				// Item states are set before the database data below is loaded, so they use the
				// flags already held by SsmsHelper and SsmsManager.
				UpdateCommands(mi);
				// The data load runs only for a mapped, shared-model database and only while
				// SsmsManager.LoadObjectStatus is set. Clearing the flag at the end makes later
				// openings skip it until the flag is set again.
				if (SsmsHelper.IsDatabaseMapped(m_context) && SsmsHelper.IsDatabaseModelShared(m_context) && SsmsManager.LoadObjectStatus)
				{
					SsmsManager.CanCommitOtherChanges = SsmsHelper.CanCommitOtherChanges(WrapperContainer.GetDatabaseMapping(m_context.Server, m_context.Database));
					// On a database node, the per-object data and the database policies are not
					// fetched; only the commit permission is updated.
					if (m_context.NodeType != "Database")
					{
						SsmsHelper.GetDataForSelectedObject(m_context);
						SsmsHelper.GetDatabasePolicies(m_context.Server, m_context.Database);
					}
					SsmsManager.LoadObjectStatus = false;
				}
			}
			finally
			{
				// Cleared even when an update throws, so no rule method can run against a stale
				// node afterwards.
				m_context = null;
			}
		}

		#endregion

		#region private methods

		/// <summary>
		/// Creates a new Winforms menu item
		/// </summary>
		/// <param name="name">Name of item</param>
		/// <param name="menuItem">SsmsMenuItem instance</param>
		/// <returns>Winforms menu item created</returns>
		private static ToolStripMenuItem CreateWinformsMenuItem(string name, SsmsMenuItem menuItem)
		{
			// The Name set here is the key the UpdateCommands* switches match on. The item's
			// MenuHandler is the WinForms click handler.
			var item = new ToolStripMenuItem(menuItem.Text, null, menuItem.MenuHandler)
			{
				Name = name,
				Enabled = menuItem.Enabled,
				Image = menuItem.Image,
				ShowShortcutKeys = true,
				ShortcutKeyDisplayString = menuItem.Shortcut
			};

			return item;
		}

		/// <summary>
		/// Attach OnClick event for menu item
		/// </summary>
		/// <param name="menuItem">SsmsMenuItem instance</param>
		private static void AttachClickEvent(SsmsMenuItem menuItem)
		{
			// A popup gets no click handler of its own; its children take its parent and are
			// subscribed recursively, at any depth.
			if (menuItem.IsPopup)
				foreach (var menuItemChildren in menuItem.Children)
				{
					menuItemChildren.Parent = menuItem.Parent;
					AttachClickEvent(menuItemChildren);
				}
			else
			{
                // Removing the handler first keeps one subscription even though this runs from the
                // constructor, AddMenuItem and GetMenuItems for the same item.
                menuItem.OnClick -= SsmsManager.MenuItemClicked;
				menuItem.OnClick += SsmsManager.MenuItemClicked;
			}
		}

		/// <summary>
		/// Task to do when DropDown menu item clicked
		/// </summary>
		private void topWinformsMenuItem_DropDownOpening(object sender, EventArgs e)
		{
			// The sender is the dropdown root; if it is not a ToolStripMenuItem the cast gives
			// null and the update returns at once.
			ToolStripMenuItem topWinformsMenuItem = sender as ToolStripMenuItem;
			UpdateMenuItemsAndGetDBSettings(topWinformsMenuItem);
		}

		/// <summary>
		/// Enable or disable state for menus
		/// </summary>
		/// <param name="item"></param>
		private void UpdateCommands(ToolStripItem item)
		{
			if (item is ToolStripSeparator)
				return;

			// Only items with a dropdown have children to visit; the others are handled by the
			// state update alone.
			ToolStripDropDownItem parent = item as ToolStripDropDownItem;

			if (parent == null)
			{
				UpdateCommandState(item);
			}
			else
			{
				UpdateCommandState(item);

				// Handling the grouping of menus drawing
				int visibleCount = 0;
				// A separator stays available only if at least one available item comes between it
				// and the previous separator. For example, with [hidden A, separator, B,
				// separator, C], the first separator sees 0 and is hidden, the second sees 1 and
				// is shown. A separator after the last item is never checked.
				foreach (ToolStripItem child in parent.DropDownItems)
				{
					if (child is ToolStripSeparator)
					{
						child.Available = (visibleCount > 0);
						visibleCount = 0;
					}
					else
					{
						// The recursion sets each child's state before its Available flag is
						// counted.
						UpdateCommands(child);
						if (child.Available)
							visibleCount++;
					}
				}
			}
		}

		private void UpdateCommandState(ToolStripItem item)
		{
			try
			{
				// Mapped with a shared model selects the shared rules, mapped otherwise selects
				// the dedicated rules, and not mapped selects the unlinked rules.
				if (SsmsHelper.IsDatabaseMapped(m_context))
				{
					if (SsmsHelper.IsDatabaseModelShared(m_context))
						UpdateCommandsShared(item);
					else
						UpdateCommandsDedicated(item);
				}
				else
					UpdateCommandsUnlinked(item);
			}
			catch (Exception e)
			{
				LogHelper.LogException(
					SC.Utility.StringUtility.Format("Error with menu item  {0}", item.Name), e);
			}
		}
		
		private void UpdateCommandsUnlinked(ToolStripItem item)
		{
			string itemName = item.Name;
			switch (itemName)
			{
				// Only the link command can show in an unlinked database, and only on a database
				// node; its Enabled value is left as built.
				case "menuLinkDatabaseToSourceControl":
					item.Visible = SsmsHelper.IsDatabase(m_context);
					break;
				// Any other named item is hidden and disabled. The same applies to unknown names
				// in the shared and dedicated rules.
				default:
					item.Visible = false;
					item.Enabled = false;
					break;
			}
		}

		private void UpdateCommandsShared(ToolStripItem item)
		{
			string menuItemName = item.Name;
			switch (menuItemName)
			{
				case "menuActionCenter":
					item.Visible = SsmsHelper.IsDatabaseMapped(m_context);
					break;

				case "menuRemoveLinkToSourceControl":
					item.Visible = SsmsHelper.IsDatabase(m_context);
					break;
				case "menuCheckIn":
					{
						if (SsmsHelper.IsObjectCurrentlyMapped(m_context))
						{
							bool isCommitted = SsmsHelper.IsObjectCommitted(m_context);
							// Enabled when the object is committed, when it was edited by the
							// current user, or when another user edited it and
							// SsmsManager.CanCommitOtherChanges allows committing their changes.
							item.Enabled = isCommitted || (SsmsHelper.IsEdited && SsmsHelper.IsTheSameUser()) || (SsmsHelper.IsEdited && !SsmsHelper.IsTheSameUser() && SsmsManager.CanCommitOtherChanges);
							item.Visible = SsmsHelper.IsObject(m_context) && !m_context.IsSystemObject;
							if (!item.Enabled)
								item.ToolTipText = GuiStrings.TOOLTIP_DISABLED_CHECKIN;
							// The label changes only for an edited or committed object: "Check
							// in..." when it is checked out or locked, otherwise "Commit
							// changes...". Otherwise the text is left as built.
							if (SsmsHelper.IsEdited || isCommitted)
							{
								string text = SsmsHelper.IsCheckedOut || SsmsHelper.IsLocked ? "Check in..." : "Commit changes...";
								item.Text = text;
							}
						}
						else
						{
							item.Enabled = false;
							item.Visible = false;
						}
					}
					break;
				case "menuCheckOut":
					{
						// Blocked by a ModifyLocked policy; otherwise allowed when the object is
						// neither checked out nor locked, or when it is not locked and is checked
						// out by another user.
						item.Enabled = SsmsHelper.DatabasePolicy != DatabaseEvaluationResult.ModifyLocked &&
									   (!SsmsHelper.IsCheckedOut && !SsmsHelper.IsLocked || !SsmsHelper.IsLocked && (
											SsmsHelper.IsCheckedOut && !SsmsHelper.IsTheSameUser()));
						item.Visible = SsmsHelper.IsObject(m_context) && !m_context.IsSystemObject;
						if (!item.Enabled)
						{
							string toolTip;
							// The tooltip follows the same order as the test above: the policy
							// first, then the current user's own lock or checkout, then another
							// user's lock.
							if (SsmsHelper.DatabasePolicy == DatabaseEvaluationResult.ModifyLocked)
								toolTip = GuiStrings.TOOLTIP_DISABLED_CHECKOUT_POLICY;
							else if (SsmsHelper.IsTheSameUser())
								toolTip = SsmsHelper.IsLocked ? GuiStrings.TOOLTIP_DISABLED_LOCKED_CURRENT : GuiStrings.TOOLTIP_DISABLED_CHECKOUT_CURRENT;
							else
								toolTip = GuiStrings.TOOLTIP_DISABLED_LOCKED_OTHER;
							item.ToolTipText = toolTip;
						}
					}
					break;
				case "menuLock":
					item.Enabled = !SsmsHelper.IsLocked;
					item.Visible = SsmsHelper.IsObject(m_context) && !m_context.IsSystemObject;
					if (!item.Enabled)
						item.ToolTipText = SsmsHelper.IsTheSameUser() ? GuiStrings.TOOLTIP_DISABLED_LOCKED_CURRENT : GuiStrings.TOOLTIP_DISABLED_LOCKED_OTHER;
					break;
				case "menuUndoCheckOut":
					// Undo is offered only to the current user, and only for an object that is
					// checked out or locked.
					item.Enabled = SsmsHelper.IsTheSameUser() && (SsmsHelper.IsCheckedOut || SsmsHelper.IsLocked);
					item.Visible = SsmsHelper.IsObject(m_context) && !m_context.IsSystemObject;
					if (!item.Enabled)
						item.ToolTipText = GuiStrings.TOOLTIP_DISABLED_UNDO;
					break;
				case "Create label...":
				case "menuLabel":
					item.Enabled = !SsmsHelper.IsObjectFileTableInMappedDb(m_context) && (SsmsHelper.IsDatabase(m_context) || SsmsHelper.CanBeScFolder(m_context) || SsmsHelper.IsObjectMapped(m_context));
					item.Visible = SsmsHelper.IsDatabase(m_context) && SsmsHelper.IsNative(m_context);
					break;
				case "menuShowLabels":
				case "Show labels...":
					item.Enabled = !SsmsHelper.IsObjectFileTableInMappedDb(m_context) && (SsmsHelper.IsDatabase(m_context) || SsmsHelper.CanBeScFolder(m_context) || SsmsHelper.IsObjectMapped(m_context));
					item.Visible = SsmsHelper.IsDatabase(m_context) && SsmsHelper.IsNative(m_context);
					break;
				case "menuOnlineStatus":
					item.Visible = SsmsHelper.IsDatabase(m_context) && SsmsHelper.IsDatabaseMapped(m_context);
					// The text follows the repository connection, so the same item reads "Go
					// offline" or "Go online".
					string onlineStatusText = SsmsHelper.IsConnectedToRepo(m_context) ? "Go offline" : "Go online";
					item.Text = onlineStatusText;
					break;
				case "Object history...":
				case "menuViewHistory":
					item.Enabled = !SsmsHelper.IsObjectFileTableInMappedDb(m_context) && (SsmsHelper.IsDatabase(m_context) || SsmsHelper.CanBeScFolder(m_context) || SsmsHelper.IsObjectMapped(m_context));
					item.Visible = SsmsHelper.IsObject(m_context) && SsmsHelper.IsNative(m_context);
					break;
				case "menuViewAllHistory":
					item.Visible = SsmsHelper.IsDatabaseMapped(m_context) && SsmsHelper.IsNative(m_context);
					break;
				case "menuStaticData":
					item.Visible = SsmsHelper.IsDatabaseMapped(m_context);
					break;
				case "menuMigrationScripts":
					// Migration scripts are always hidden under a shared model; the dedicated
					// rules show them for a mapped database.
					item.Visible = false;
					break;
				case "menuLinkObject":
					item.Visible = SsmsHelper.IsDatabaseMapped(m_context) && !SsmsHelper.IsObjectCurrentlyMapped(m_context);
					break;
				case "menuUnlinkObject":
					item.Visible = SsmsHelper.IsDatabaseMapped(m_context) && SsmsHelper.IsObjectCurrentlyMapped(m_context);
					break;
				case "menuStaticDataSingle":
					item.Visible = SsmsHelper.IsDatabaseMapped(m_context) && SsmsHelper.IsTable(m_context) && SsmsHelper.IsObjectCurrentlyMapped(m_context);
					// The label toggles between unlinking and linking according to whether the
					// table's static data is already linked.
					string staticDataLinkText = SsmsHelper.IsStaticDataLinked(m_context) ? "Unlink static data" : "Link static data";
					item.Text = staticDataLinkText;
					break;
				case "menuStatus":
					item.Visible = SsmsHelper.IsDatabaseMapped(m_context);
					break;
				case "menuSourceControlObject":
					item.Visible = SsmsHelper.IsObjectCurrentlyMapped(m_context);
					break;
				case "menuViewLogging":
					item.Enabled = SsmsHelper.IsDatabaseModelShared(m_context);
					item.Visible = SsmsHelper.IsObjectMapped(m_context) || SsmsHelper.IsDatabase(m_context);
					break;
				case "menuBranchingMerging":
					item.Visible = SsmsHelper.IsDatabaseMapped(m_context);
					break;
				case "menuBranch":
				case "menuMerge":
					item.Visible = true;
					break;
				// These containers and the options root keep their built state, so the default
				// branch does not hide them.
				case "menuSourceControlDatabase":
					break;
				case "menuSourceControlFolder":
					break;
				case "More source control options":
					break;
				default:
					item.Visible = false;
					item.Enabled = false;
					break;
			}
		}

		/// <summary>
		/// Compared with the shared rules, this set adds menuCommit and menuApplyAllFromSc. The
		/// check-in, check-out, lock and undo items fall to the default branch here and are hidden.
		/// </summary>
		private void UpdateCommandsDedicated(ToolStripItem item)
		{
			string itemName = item.Name;
			switch (itemName)
			{
				case "menuOnlineStatus":
					item.Visible = SsmsHelper.IsDatabase(m_context) && SsmsHelper.IsDatabaseMapped(m_context);
					string onlineStatusText = SsmsHelper.IsConnectedToRepo(m_context) ? "Go offline" : "Go online";
					item.Text = onlineStatusText;
					break;
				case "Create label...":
				case "menuLabel": item.Enabled = (!SsmsHelper.IsObjectFileTableInMappedDb(m_context) && SsmsHelper.IsDatabase(m_context)) || (SsmsHelper.IsObjectMapped(m_context));
					item.Visible = (SsmsHelper.IsDatabase(m_context) && SsmsHelper.IsNative(m_context));
					break;
				case "menuShowLabels":
				case "Show labels...":
					item.Enabled = !SsmsHelper.IsObjectFileTableInMappedDb(m_context) && (SsmsHelper.IsDatabase(m_context) || SsmsHelper.IsObjectMapped(m_context));
					item.Visible = (SsmsHelper.IsDatabase(m_context) && SsmsHelper.IsNative(m_context));
					break;
				case "Object history...":
				case "menuViewHistory":
					// History is enabled for non-database nodes, and for a database only when
					// SsmsHelper.CanBeScFolder allows it.
					item.Enabled = !SsmsHelper.IsObjectFileTableInMappedDb(m_context) && ((!SsmsHelper.IsDatabase(m_context)) || SsmsHelper.CanBeScFolder(m_context));
					item.Visible = SsmsHelper.IsObject(m_context) && SsmsHelper.IsNative(m_context);
					break;
				case "menuViewAllHistory":
					item.Visible = SsmsHelper.IsDatabaseMapped(m_context) && SsmsHelper.IsNative(m_context);
					break;
				case "menuRemoveLinkToSourceControl":
					item.Visible = SsmsHelper.IsDatabase(m_context) && SsmsHelper.IsDatabaseMapped(m_context);
					break;
				case "Apply all from source control...":
				// Enabled for a mapped database or folder, or for a mapped object; disabled for
				// file-table objects in a mapped database.
				case "menuApplyAllFromSc": item.Enabled = (!SsmsHelper.IsObjectFileTableInMappedDb(m_context) && ((SsmsHelper.IsDatabaseOrFolder(m_context) && SsmsHelper.IsDatabaseMapped(m_context)) || SsmsHelper.IsObjectMapped(m_context)));
					item.Visible = (SsmsHelper.IsDatabaseMapped(m_context));
					break;
				case "menuActionCenter":
					item.Visible = SsmsHelper.IsDatabaseMapped(m_context);
					break;
				case "menuStaticData":
					item.Visible = SsmsHelper.IsDatabaseMapped(m_context);
					break;
				case "menuMigrationScripts":
					item.Visible = SsmsHelper.IsDatabaseMapped(m_context);
					break;
				case "menuLinkObject":
					item.Visible = SsmsHelper.IsDatabaseMapped(m_context) && !SsmsHelper.IsObjectCurrentlyMapped(m_context);
					break;
				case "menuUnlinkObject":
					item.Visible = SsmsHelper.IsDatabaseMapped(m_context) && SsmsHelper.IsObjectCurrentlyMapped(m_context);
					break;
				case "menuStaticDataSingle":
					item.Visible = SsmsHelper.IsDatabaseMapped(m_context) && SsmsHelper.IsTable(m_context) && SsmsHelper.IsObjectCurrentlyMapped(m_context);
					string staticDataLinkText = SsmsHelper.IsStaticDataLinked(m_context) ? "Unlink static data" : "Link static data";
					item.Text = staticDataLinkText;
					break;
				case "menuCommit":
					bool isCurrentlyMapped = SsmsHelper.IsObjectCurrentlyMapped(m_context);
					if (isCurrentlyMapped)
					{
						bool isCommitted = SsmsHelper.IsObjectCommitted(m_context);
						// Enabled for an object that is committed or edited according to
						// SsmsHelper.IsEditedDedicated. There is no per-user check as in the
						// shared menuCheckIn rule.
						item.Enabled = isCommitted || SsmsHelper.IsEditedDedicated(m_context);
						item.Visible = SsmsHelper.IsObject(m_context) && !m_context.IsSystemObject && isCurrentlyMapped;
						if (!item.Enabled)
							item.ToolTipText = GuiStrings.TOOLTIP_DISABLED_DEDICATED;
					}
					else
					{
						item.Enabled = false;
						item.Visible = false;
					}
					break;
				case "menuSourceControlObject":
					item.Visible = SsmsHelper.IsObjectCurrentlyMapped(m_context);
					break;
				case "menuBranchingMerging":
					item.Visible = SsmsHelper.IsDatabaseMapped(m_context);
					break;
				case "menuBranch":
				case "menuMerge":
					item.Visible = true;
					break;
				case "menuSourceControlDatabase": break;
				case "More source control options":
					break;
				default: item.Visible = false;
					item.Enabled = false;
					break;
			}
		}

		#endregion
	}
}
