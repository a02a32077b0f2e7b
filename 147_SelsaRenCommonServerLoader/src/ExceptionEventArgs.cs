/*
 * Carries an exception together with the SqlObjectBase it came from, for exception event handlers.
 */
using System;

namespace SelsaRen.Common.ServerLoader
{
	public class ExceptionEventArgs : EventArgs
	{
		public ExceptionEventArgs(Exception Ex, SqlObjectBase Sender)
		{
			Exception = Ex;
			this.Sender = Sender;
		}
		public Exception Exception { get; internal set; }
		public SqlObjectBase Sender { get; internal set; }
	}
}
