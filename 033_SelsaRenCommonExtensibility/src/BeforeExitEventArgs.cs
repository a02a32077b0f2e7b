namespace SelsaRen.Common.Extensibility
{
	using System;

	/// <summary>
	/// Summary description for BeforeExitEventArgs.
	/// </summary>
	public class BeforeExitEventArgs : EventArgs
	{
		/// <summary>
		/// Cancel event  
		/// </summary>
		public bool IsCancel { get; set; }
	}
}
