/*
 * Compares two Function objects, returning null when both are null and otherwise the base result
 * tagged FUNCTION. An Equal base result leads to checks of dates, flags, schema, header and body
 * text, function type and name. It then compares the two Parameters collections, whose results are
 * appended to options.Resultset rather than attached to the returned object.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
	public class FunctionComparer : BaseComparer<Function>
	{
		public override ComparedObject CompareObjects (Function master, Function target, ComparisonOptions options)
		{
			if (master == null && target == null)
			{
				return null;
			}

			ComparedObject comparedObject = base.CompareObjects (master, target, options);
			comparedObject.Type = ObjectType.FUNCTION;

			if (comparedObject.Result == ComparisonResult.Equal) {
				CompareProps<DateTime> ("CreateDate", comparedObject);
				CompareProps<DateTime> ("DateLastModified", comparedObject);
				CompareProps<int> ("ID", comparedObject);
				CompareProps<bool> ("ImplementationType", comparedObject);
				CompareProps<bool> ("IsDeterministic", comparedObject);
				CompareProps<bool> ("IsEncrypted", comparedObject);
				CompareProps<bool> ("IsQuotedIdentifierOn", comparedObject);
				CompareProps<bool> ("IsSchemaBound", comparedObject);
				CompareProps<bool> ("IsSystemObject", comparedObject);
				CompareProps<bool> ("IsTableFunction", comparedObject);
				CompareString ("Schema", comparedObject, options);
				CompareString ("TextBody", comparedObject, options);
				CompareString ("TextHeader", comparedObject, options);
				CompareProps<FunctionType> ("FunctionType", comparedObject);
				CompareString ("Name", comparedObject, options);

				// Parameters are compared only when PARAMETER is not ignored and the base result
				// was Equal. The Result value is read once, before the property checks, so what
				// those checks record does not change this gate.
				if (!options.IgnoreObjectType [ObjectType.PARAMETER]) {
					options.Resultset.AddRange (ComparerFactory.GetObjectCollectionComparer (typeof(ParameterCollection)).CompareObjects (master.Parameters, target.Parameters, options));
				}
			}
			return comparedObject;
		}
	}
}
