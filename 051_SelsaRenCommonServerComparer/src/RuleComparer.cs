/*
 * Compares two Rule objects, returning null for two nulls and otherwise the base result tagged
 * RULE. On an Equal base result it compares the dates and ID, then the extended properties into
 * options.Resultset, then header and body text, text mode, schema and name.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class RuleComparer : BaseComparer<Rule>
    {
        public override ComparedObject CompareObjects(Rule master, Rule target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject comparedObject = base.CompareObjects(master, target, options);
            comparedObject.Type = ObjectType.RULE;

            if (comparedObject.Result == ComparisonResult.Equal)
            {
                CompareProps<DateTime>("CreateDate", comparedObject);
                CompareProps<DateTime>("DateLastModified", comparedObject);
                CompareProps<int>("ID", comparedObject);

                // Setting EXTENDEDPROPERTY in IgnoreObjectType skips only this block; the text,
                // schema and name checks after it still run.
                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }

                CompareString("TextBody", comparedObject, options);
                CompareString("TextHeader", comparedObject, options);
                CompareProps<bool>("TextMode", comparedObject);
                CompareString("Schema", comparedObject, options);
                CompareString("Name", comparedObject, options);
            }
            return comparedObject;
        }


    }
}
