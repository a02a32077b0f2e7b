/*
 * Compares two FulltextIndex objects. For an Equal base result it checks tracking, the catalog and
 * search property list names, the indexed column names as a string collection, and the enabled
 * flag. It then compares extended properties into the shared result set. Apart from the final
 * StoplistName check, all property comparisons come before the extended properties.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
	public class FulltextIndexComparer : BaseComparer<FulltextIndex>
	{
		public override ComparedObject CompareObjects (FulltextIndex master, FulltextIndex target, ComparisonOptions options)
		{
			if (master == null && target == null)
			{
				return null;
			}

			ComparedObject comparedObject = base.CompareObjects (master, target, options);
			comparedObject.Type = ObjectType.FULLTEXTINDEX;

			if (comparedObject.Result == ComparisonResult.Equal) {
				CompareProps<bool> ("ChangeTracking", comparedObject);
				CompareString ("FulltextCatalogName", comparedObject, options);
				// Column names go through CompareStringCollection rather than CompareString, with
				// options passed along.
				CompareStringCollection ("FulltextIndexColumns", comparedObject, options);
				CompareProps<bool> ("IsEnabled", comparedObject);
				CompareString ("SearchPropertyList", comparedObject, options);

				if (!options.IgnoreObjectType [ObjectType.EXTENDEDPROPERTY]) {
					options.Resultset.AddRange (ComparerFactory.GetObjectCollectionComparer (typeof(ExtendedPropertyCollection)).CompareObjects (master.ExtendedProperties, target.ExtendedProperties, options));
				}

				CompareString ("StoplistName", comparedObject, options);
			}
			return comparedObject;
		}
	}
}
