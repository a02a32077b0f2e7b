/*
 * Compares the server's default user options. When both are null there is no result. Otherwise the
 * base comparison creates the result and tags it as SERVER, so these options are reported against
 * the server. Only when the base reports Equal are the option flags and the name checked into that
 * result.
 */
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.Shared;
using System;

namespace SelsaRen.Common.ServerComparer
{
    public class UserOptionsComparer : BaseComparer<SelsaRen.Common.ServerLoader.UserOptions>
    {
        public override ComparedObject CompareObjects(SelsaRen.Common.ServerLoader.UserOptions  master, SelsaRen.Common.ServerLoader.UserOptions  target, ComparisonOptions options)
        {
            if (master == null && target == null)
                return null;

            ComparedObject res = base.CompareObjects(master, target, options);
            // The SERVER tag is shared with the configuration and settings comparers, so their
            // checks all report under the same object type.
            res.Type = ObjectType.SERVER;

            if (res.Result == ComparisonResult.Equal)
            {
                // All fourteen flags are booleans compared with CompareProps, which takes no
                // options, and only Name goes through CompareString. AnsiNullDefaultOff and
                // AnsiNullDefaultOn are separate properties, and each is compared on its own.
                CompareProps<bool>("AbortOnArithmeticErrors", res);
                CompareProps<bool>("AbortTransactionOnError", res);
                CompareProps<bool>("AnsiNullDefaultOff", res);
                CompareProps<bool>("AnsiNullDefaultOn", res);
                CompareProps<bool>("AnsiNulls", res);
                CompareProps<bool>("AnsiPadding", res);
                CompareProps<bool>("AnsiWarnings", res);
                CompareProps<bool>("ConcatenateNullYieldsNull", res);
                CompareProps<bool>("CursorCloseOnCommit", res);
                CompareProps<bool>("DisableDefaultConstraintCheck", res);
                CompareProps<bool>("ImplicitTransactions", res);
                CompareProps<bool>("NoCount", res);
                CompareProps<bool>("NumericRoundAbort", res);
                CompareProps<bool>("QuotedIdentifier", res);
                CompareString("Name", res, options);
            }

            return res;
        }
    }
}
