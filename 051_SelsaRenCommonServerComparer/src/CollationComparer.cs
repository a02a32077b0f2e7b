/*
 * Compares two collations. When both are null there is no result. Otherwise the base comparison
 * creates the result and it is tagged as a collation. Only when the base reports Equal are the
 * name, the description and three integer properties checked into that result.
 */
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.Shared;
using System;

namespace SelsaRen.Common.ServerComparer
{
    public class CollationComparer : BaseComparer<SelsaRen.Common.ServerLoader.Collation>
    {
        public override ComparedObject CompareObjects(SelsaRen.Common.ServerLoader.Collation master, SelsaRen.Common.ServerLoader.Collation target, ComparisonOptions options)
        {
            if (master == null && target == null)
                return null;

            ComparedObject res = base.CompareObjects(master, target, options);
            res.Type = ObjectType.COLLATION;
            
            // If the base reports anything but Equal, the base outcome is returned unchanged. The
            // three integer codes never see the options, which only the two string checks receive.
            if (res.Result == ComparisonResult.Equal)
            {
                CompareString("Name", res, options);
                CompareString("Description", res, options);
                CompareProps<int>("CodePage", res);
                CompareProps<int>("LocaleID", res);
                CompareProps<int>("ComparisonStyle", res);
            }

            return res;
        }
    }
}
