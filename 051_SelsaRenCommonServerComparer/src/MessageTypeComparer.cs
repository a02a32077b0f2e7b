/*
 * Compares a master and a target message type, returning null when both are null and otherwise a
 * ComparedObject tagged as a message type. When the base result is Equal, the identity, ownership
 * and validation settings are checked by property name. Extended properties are compared as a
 * child collection whose results are appended to options.Resultset, and the name is checked last.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class MessageTypeComparer : BaseComparer<MessageType>
    {
        public override ComparedObject CompareObjects(MessageType master, MessageType target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            var compObj = base.CompareObjects(master, target, options);
            compObj.Type = ObjectType.MESSAGETYPE;

            // Property checks are skipped unless both sides are present.
            if (compObj.Result == ComparisonResult.Equal)
            {
                CompareProps<int>("ID", compObj);
                CompareProps<bool>("IsSystemObject", compObj);
                // The validation setting is compared as its enum value through CompareProps,
                // unlike the schema collection names below, which go through CompareString with
                // the options.
                CompareProps<MessageTypeValidation>("MessageTypeValidation", compObj);
                CompareString("Owner", compObj, options);
                CompareString("ValidationXmlSchemaCollection", compObj, options);
                CompareString("ValidationXmlSchemaCollectionSchema", compObj, options);

                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }

                CompareString("Name", compObj, options);
            }

            return compObj;
        }
    }
}
