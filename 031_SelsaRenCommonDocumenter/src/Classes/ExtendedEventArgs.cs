/*
 * Event arguments that carry one value of any type, fixed at construction.
 */
using System;

namespace SelsaRen.Common.Documenter.Classes
{
	public class ExtendedEventArgs<T> : EventArgs
	{
		public T Argument
		{
			get;
		}

		public ExtendedEventArgs(T arg)
		{
			this.Argument = arg;
		}
	}
}
