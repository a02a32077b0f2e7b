using System;
using SC = System.Collections.Generic;

namespace SelsaRen.Common.Activation
{
	/// <summary>
	/// This is exception that signals that activation has expired.
	/// </summary>
	public class TrialExpiredException : Exception
	{
		/// <summary>
		/// Kept so a handler can reach the expired product's manager from the exception itself.
		/// </summary>
		private readonly ActivationManager manager;

		/// <summary>
		/// Initializes a new instance with the specified activation manager.
		/// </summary>
		/// <param name="mgr">The activation manager.</param>
		public TrialExpiredException( ActivationManager mgr )
			: base( "The trial period for this evaluataion has expired." )
		{
			this.manager = mgr;
		}

		/// <summary>
		/// Returns the actiavtion manager.
		/// </summary>
		public ActivationManager Manager
		{
			get { return this.manager; }
		}
	}
}
