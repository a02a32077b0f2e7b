/*
 * Groups switches under a key: adding through a category puts each switch into the shared
 * collection given at construction and stamps the switch with this key. A category built without
 * an order gets int.MaxValue as its output order.
 */
using System.Collections;

namespace SelsaRen.Common.Cli
{
	public class CliCategory
	{
		private readonly CliSwitchCollection r_switches;

		internal CliCategory(CliSwitchCollection collection, string key, string description, int outputOrder)
		{
			r_switches = collection;

			Key = key;
			Description = description;
			OutputOrder = outputOrder;
		}

		internal CliCategory(CliSwitchCollection collection, string key, string description)
			: this(collection, key, description, int.MaxValue)
		{}

		public string Description { get; }

		public string Key { get; }

		internal int OutputOrder { get; set; }

		public void Add(CliSwitch cliSwitch)
		{
			r_switches.Add(cliSwitch);
			cliSwitch.Category = Key;
		}

		public void AddRange(ICollection collection)
		{
			// Each element is cast to CliSwitch, so a non-switch element throws, and the elements
			// before it stay added.
			foreach (CliSwitch cliSwitch in collection)
				Add(cliSwitch);
		}
	}
}
