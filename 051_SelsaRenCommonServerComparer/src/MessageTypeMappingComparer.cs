/*
 * Compares a master and a target message type mapping, returning null when both are null.
 * Otherwise it returns a ComparedObject tagged as a mapping, whose message source and name are
 * checked once the base result is Equal.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class MessageTypeMappingComparer : BaseComparer<MessageTypeMapping>
    {
        public override ComparedObject CompareObjects(MessageTypeMapping master, MessageTypeMapping target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            var compObj = base.CompareObjects(master, target, options);
            compObj.Type = ObjectType.MESSAGETYPEMAPPING;

            // Properties are compared only when both sides are present.
            if (compObj.Result == ComparisonResult.Equal)
            {
                CompareProps<MessageSource>("MessageSource", compObj);
                CompareString("Name", compObj, options);
            }

            return compObj;
        }
    }
}
