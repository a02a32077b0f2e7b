using System;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.SourceControl.Ssms.WrapperClasses;

namespace SelsaRen.SourceControl.Ssms.SsmsLibrary
{
	/// <summary>
	/// Custom EventArgs class used when OnClick event fired
	/// </summary>
	internal class SsmsMenuClickEventArgs : EventArgs
	{
		#region fields

		/// <summary>
		/// Holds the node selected when the click happened, captured at that moment.
		/// </summary>
		private readonly SsmsNodeContext m_nodeContext;
		private readonly SsmsMenuItem m_menuItem;
		
		#endregion

		#region constructor

		/// <summary>
		/// Custom EventArgs constructor
		/// </summary>
		/// <param name="nodeContext">SSMSNodeContext instance</param>
		/// <param name="menuItem">SSMSMenuItem instance</param>
		public SsmsMenuClickEventArgs(SsmsNodeContext nodeContext, SsmsMenuItem menuItem)
		{
			m_nodeContext = nodeContext;
			m_menuItem = menuItem;
		}

		#endregion

		#region properties

		/// <summary>
		/// Return related NodeContext object
		/// </summary>
		public SsmsNodeContext NodeContext
		{
			get { return m_nodeContext; }
		}

		/// <summary>
		/// Return related MenuItem object
		/// </summary>
		public SsmsMenuItem MenuItem
		{
			get { return m_menuItem; }
		}

		#endregion
	}
}
