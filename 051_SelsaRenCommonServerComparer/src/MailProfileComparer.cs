/*
 * Compares a mail profile on two servers. It returns null when both are absent; otherwise it
 * returns a MAILPROFILE entry. On an Equal result it checks Description and Name as strings with
 * the options, and ID, ForceDeleteForActiveProfiles and IsBusyProfile as plain values.
 */
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.ServerLoader.Exceptions;

namespace SelsaRen.Common.ServerComparer
{
    public class MailProfileComparer : BaseComparer<MailProfile>
    {
        public override ComparedObject CompareObjects(MailProfile master, MailProfile target, ComparisonOptions options)
        {
            // No entry is built when neither server has the profile.
            if (master == null &&
                target == null)
                return null;

            ComparedObject obj = base.CompareObjects(master, target, options);
            obj.Type = ObjectType.MAILPROFILE;

            if (obj.Result == ComparisonResult.Equal)
            {
                CompareString(nameof(MailProfile.Description), obj, options);
                CompareProps(nameof(MailProfile.ID), obj);
                CompareProps(nameof(MailProfile.ForceDeleteForActiveProfiles), obj);
                CompareProps(nameof(MailProfile.IsBusyProfile), obj);
                CompareString(nameof(MailProfile.Name), obj, options);
            }

            return obj;
        }
    }
}
