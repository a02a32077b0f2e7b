/*
 * Attaches an integer output order to a property and exposes it unchanged through OutputOrder.
 */
using System;

namespace SelsaRen.Common.Cli
{
	[AttributeUsage(AttributeTargets.Property)]
	public class CliOutputOrderAttribute : Attribute
	{
		private readonly int r_outputOrder;
		public CliOutputOrderAttribute(int outputOrder)
		{
			r_outputOrder = outputOrder;
		}

		public int OutputOrder
		{
			get { return r_outputOrder; }
		}
	}
}
