/*
 * Marks a property with a hidden flag that is read back through Hidden.
 */
using System;

namespace SelsaRen.Common.Cli
{
	[AttributeUsage(AttributeTargets.Property)]
	public class CliHiddenAttribute : Attribute
	{
		private readonly bool r_hidden;
		public CliHiddenAttribute(bool hidden)
		{
			r_hidden = hidden;
		}

		public bool Hidden
		{
			get { return r_hidden; }
		}
	}
}
