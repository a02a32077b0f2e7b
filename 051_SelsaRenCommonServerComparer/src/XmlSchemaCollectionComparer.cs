/*
 * Compares a master and a target XML schema collection and returns a ComparedObject tagged
 * XMLSCHEMACOLLECTION, or null when both are absent. After the base comparer reports Equal, it
 * checks the timestamps, the ID and the Text content. It then appends extended property results to
 * options.Resultset and checks Schema and Name last.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class XmlSchemaCollectionComparer : BaseComparer<XmlSchemaCollection>
    {
        #region Public methods

        public override ComparedObject CompareObjects(XmlSchemaCollection master, XmlSchemaCollection target, ComparisonOptions options)
        {
            if (master == null && target == null) return null;

            var result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.XMLSCHEMACOLLECTION;

            if (result.Result == ComparisonResult.Equal)
            {
                CompareProps<DateTime>("CreateDate", result);
                CompareProps<DateTime>("DateLastModified", result);
                CompareProps<int>("ID", result);
                // Text is a string check, so like the names it receives the options.
                CompareString("Text", result, options);
                // This is skipped when EXTENDEDPROPERTY is flagged in IgnoreObjectType.
                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(
                        ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }
                CompareString("Schema", result, options);
                CompareString("Name", result, options);
            }
            
            return result;
        }

        #endregion
    }
}
