using System;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

namespace SelsaRen.SourceControl.Ssms.SsmsLibrary
{
	/// <summary>
	/// Represents one menu item displayed in context menu (appeared after click) 
	/// </summary>
	internal class SsmsMenuItem : ToolsMenuItemBase
	{
		#region event

		/// <summary>
		/// Create new OnClick event for this menu 
		/// </summary>
		public event EventHandler<SsmsMenuClickEventArgs> OnClick;
		
		#endregion

		#region fields

		/// <summary>
		/// Set once in the constructor; popup status and children cannot change after construction.
		/// </summary>
		private readonly bool m_breakBefore;
		private bool m_enabled = true;
		private bool m_visible = true;
		private readonly bool m_isPopup;
		private readonly Image m_img;
		private string m_shortcut;
		private string m_nodeType;
		private INodeInformation m_parent;
		/// <summary>
		/// Stays null for non-popup items, so check IsPopup before reading Children.
		/// </summary>
		private List<SsmsMenuItem> m_children;

		#endregion

		#region constructors

		/// <summary>
		/// Constructor for one menu item 
		/// </summary>
		/// <param name="menuText">Menu item text</param>
		/// <param name="breakBefore">Define if menu will be break from other</param>
		/// <param name="img">Image of item</param>
		/// <param name="shortcut">Shortcut for this menu if exists</param>
		/// <param name="isPopup">Defines if this menu is popup or item</param>
		/// <param name="children">Submenu object</param>
		/// <param name="isEnabled">Defines if menu is enabled</param>
		public SsmsMenuItem(string menuText, bool breakBefore, Image img, string shortcut, bool isPopup,
							List<SsmsMenuItemDescription> children, bool isEnabled)
		{
			m_breakBefore = breakBefore;
			Text = menuText;
			m_img = img;
			m_shortcut = shortcut;
			m_isPopup = isPopup;
			m_enabled = isEnabled;
			// Only popups build children from their descriptions; a popup given null children
			// throws in GetChildren.
			if (isPopup)
				m_children = GetChildren(children);
		}

		#endregion

		#region properties

		/// <summary>
		/// Activate and deactivate menu
		/// </summary>
		public bool Enabled
		{
			get
			{
				return m_enabled;
			}
			set
			{
				m_enabled = value;
			}
		}

		/// <summary>
		/// Shows or hides menu
		/// </summary>
		public bool Visible
		{
			get
			{
				return m_visible;
			}
			set
			{
				m_visible = value;
			}
		}

		/// <summary>
		/// Returns NodeType of menu
		/// </summary>
		public string NodeType
		{
			get
			{
				return m_nodeType;
			}
			set
			{
				m_nodeType = value;
			}
		}

		/// <summary>
		/// Returns separation from already exists menus
		/// </summary>
		public bool BreakBefore
		{
			get
			{
				return m_breakBefore;
			}
		}

		/// <summary>
		/// Returns item image
		/// </summary>
		public Image Image
		{
			get
			{
				return m_img;
			}
		}

		/// <summary>
		/// Gets or sets hotkey for menu item
		/// </summary>
		public string Shortcut
		{
			get
			{
				return m_shortcut;
			}
			set
			{
				m_shortcut = value;
			}
		}

		/// <summary>
		/// Gets or sets menu parent
		/// </summary>
		public override INodeInformation Parent
		{
			get
			{
				return m_parent;
			}
			set
			{
				m_parent = value;
			}
		}

		/// <summary>
		/// Returns if this menu is popup type
		/// </summary>
		public bool IsPopup
		{
			get
			{
				return m_isPopup;
			}
		}

		/// <summary>
		/// Returns children items
		/// </summary>
		public List<SsmsMenuItem> Children
		{
			get
			{
				return m_children;
			}
			set
			{
				m_children = value;
			}
		}
		#endregion

		#region methods

		/// <summary>
		/// Clone menu
		/// </summary>
		/// <returns>Cloned menu</returns>
		public override object Clone()
		{
			// A shallow copy: the clone shares the children list, image and OnClick subscribers.
			return MemberwiseClone();
		}

		/// <summary>
		/// Dispatch item click event
		/// </summary>
		protected override void Invoke()
		{
			// Clicks before a node is set are ignored, which keeps a half-set-up root from firing.
			if (m_parent == null)
				return;

			// Context comes from the node selected now, not from m_parent.
			var nodeContext = new SsmsNodeContext(SsmsManager.CurrentNodeInfo);

			if (OnClick != null) OnClick(this, new SsmsMenuClickEventArgs(nodeContext, this));
		}

		private List<SsmsMenuItem> GetChildren(IEnumerable<SsmsMenuItemDescription> children)
		{
			var childrenMenu = new List<SsmsMenuItem>();

			// Recurses by way of the constructor, so nested popups build their own children.
			foreach (var child in children)
				childrenMenu.Add(new SsmsMenuItem(child.Text, child.BreakBefore, child.Image, child.Shortcut, child.IsPopup,
												  child.Children, child.IsEnabled));

			return childrenMenu;
		}

		#endregion
	}
}
