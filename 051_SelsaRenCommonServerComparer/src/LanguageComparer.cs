/*
 * Compares two server languages. A pair where both are null gives no result. Otherwise the base
 * comparison creates the result and it is tagged as a language. On an Equal outcome the alias, the
 * date format, the day and month name lists, and the numeric identifiers are checked into it.
 */
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.Shared;
using Microsoft.SqlServer.Management.Smo;
using System;

namespace SelsaRen.Common.ServerComparer
{
    public class LanguageComparer : BaseComparer<SelsaRen.Common.ServerLoader.Language>
    {
        public override ComparedObject CompareObjects(SelsaRen.Common.ServerLoader.Language master, SelsaRen.Common.ServerLoader.Language target, ComparisonOptions options)
        {
            if (master == null && target == null)
                return null;

            ComparedObject res = base.CompareObjects(master, target, options);
            res.Type = ObjectType.LANGUAGE;
            
            // The type arguments differ by property: byte for FirstDayOfWeek, short for LangID and
            // MsgLangID, and int for LocaleID and Upgrade. If a loaded property's type changes,
            // its type argument here has to be changed to match.
            if (res.Result == ComparisonResult.Equal)
            {
                CompareString("Alias", res, options);
                CompareString("DateFormat", res, options);
                CompareString("Days", res, options);
                CompareProps<byte>("FirstDayOfWeek", res);
                CompareProps<short>("LangID", res);
                CompareProps<int>("LocaleID", res);
                CompareString("Months", res, options);
                CompareProps<short>("MsgLangID", res);
                CompareString("ShortMonths", res, options);
                CompareProps<int>("Upgrade", res);
                CompareString("Name", res, options);
            }

            return res;
        }
    }
}
