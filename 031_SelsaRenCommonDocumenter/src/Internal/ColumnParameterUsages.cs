/*
 * Groups the usages of one column or parameter under its name and link; callers fill Usages, and
 * the static getters feed table columns.
 */
namespace SelsaRen.Common.Documenter.Internal
{
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;

	internal sealed class ColumnParameterUsages
	{
		public ColumnParameterUsages(string name, string link)
		{
			Name = name;
			Link = link;
		}

		public string Link { get; }

		public string Name { get; }

		public List<ColumnParameterUsage> Usages { get; } = new List<ColumnParameterUsage>();
		public static string GetLink(ColumnParameterUsages obj, out string text)
		{
			text = obj.Name;
			return obj.Link;
		}

		[SuppressMessage("Usage", "CA1062:Validate arguments of public methods", MessageId = "0#", Justification = "Used in Report Extensibility")]
		public static string GetTotalCount(ColumnParameterUsages usages)
		{
			return usages.Usages.Count.ToString(CultureInfo.InvariantCulture);
		}
	}
}
