/*
 * Compares a master and a target FulltextCatalog, returning null for two null inputs and otherwise
 * the base result tagged FULLTEXTCATALOG. Only when that result is Equal are ten catalog
 * properties compared, covering flags, counts, a completion time, log size and three strings.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
	public class FulltextCatalogComparer : BaseComparer<FulltextCatalog>
	{
		public override ComparedObject CompareObjects (FulltextCatalog master, FulltextCatalog target, ComparisonOptions options)
		{
			if (master == null && target == null)
			{
				return null;
			}

			ComparedObject comparedObject = base.CompareObjects (master, target, options);
			comparedObject.Type = ObjectType.FULLTEXTCATALOG;

			if (comparedObject.Result == ComparisonResult.Equal) {
				CompareProps<bool> ("IsAccentSensitivityEnabled", comparedObject);
				CompareProps<bool> ("IsDefault", comparedObject);
				CompareProps<DateTime> ("PopulationCompleted", comparedObject);
				CompareProps<bool> ("IsPopulationInProgress", comparedObject);
				CompareProps<int> ("ItemCount", comparedObject);
				CompareProps<double> ("LogSize", comparedObject);
				// Path, Owner and Name are compared through CompareString, the only calls here
				// that receive options.
				CompareString ("Path", comparedObject, options);
				CompareString ("Owner", comparedObject, options);
				CompareProps<int> ("UniqueKeyCount", comparedObject);
				CompareString ("Name", comparedObject, options);
			}
			return comparedObject;
		}
	}
}
