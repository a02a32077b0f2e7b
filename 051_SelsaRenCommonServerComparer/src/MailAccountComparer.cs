/*
 * Compares a mail account on two servers. It returns null when both are absent; otherwise it
 * returns a MAILACCOUNT entry whose descriptive and address fields, ID and IsBusyAccount are
 * checked on an Equal result. The account's mail servers are matched through the collection
 * comparer from ComparerFactory unless MAILSERVER is set in IgnoreObjectType, and Name is checked
 * after them.
 */
using System.Collections.Generic;

using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.ServerLoader.Exceptions;

namespace SelsaRen.Common.ServerComparer
{
    public class MailAccountComparer : BaseComparer<MailAccount>
    {
        public override ComparedObject CompareObjects(MailAccount master, MailAccount target, ComparisonOptions options)
        {
            if (master == null &&
                target == null)
                return null;

            ComparedObject obj = base.CompareObjects(master, target, options);
            obj.Type = ObjectType.MAILACCOUNT;

            if (obj.Result == ComparisonResult.Equal)
            {
                CompareString(nameof(MailAccount.Description), obj, options);
                CompareString(nameof(MailAccount.DisplayName), obj, options);
                CompareString(nameof(MailAccount.EmailAddress), obj, options);
                CompareProps(nameof(MailAccount.ID), obj);
                CompareString(nameof(MailAccount.ReplyToAddress), obj, options);
                CompareProps(nameof(MailAccount.IsBusyAccount), obj);

                // Mail server entries go to options.Resultset, not this account's Differences.
                if (!options.IgnoreObjectType[ObjectType.MAILSERVER])
                {
                    // Both MailServers collections are read without null checks, which relies on
                    // both accounts being present inside the Equal branch.
                    options.Resultset.AddRange(
                        ComparerFactory.GetObjectCollectionComparer(typeof(MailServerCollection)).CompareObjects(master.MailServers, target.MailServers, options));
                }

                CompareString(nameof(MailAccount.Name), obj, options);
            }

            return obj;
        }
    }
}
