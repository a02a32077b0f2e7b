/*
 * Marks a field or property with an alias string, stored with its surrounding whitespace trimmed.
 */
using System;

namespace SelsaRen.Common.Cli
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class CliAliasAttribute : Attribute
	{
		public CliAliasAttribute(string alias)
		{
			Alias = alias.Trim();
		}

		public string Alias { get; }
	}
}
