/*
 * Compares one mail server of an account across the two servers. It returns null when both are
 * absent; otherwise it returns a MAILSERVER entry. On an Equal result, EnableSsl, Port,
 * UseDefaultCredentials and NoCredentialChange go through CompareProps, while ServerType, UserName
 * and Name go through CompareString with the options.
 */
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.ServerLoader.Exceptions;

namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// Compares the mail servers of an account. MailAccountComparer calls this only for accounts
    /// present on both sides.
    /// </summary>
    public class MailServerComparer : BaseComparer<MailServer>
    {
        public override ComparedObject CompareObjects(MailServer master, MailServer target, ComparisonOptions options)
        {
            if (master == null &&
                target == null)
                return null;

            ComparedObject obj = base.CompareObjects(master, target, options);
            obj.Type = ObjectType.MAILSERVER;

            // When only one side exists, the entry keeps the result set by base.CompareObjects and
            // none of the seven property checks runs.
            if (obj.Result == ComparisonResult.Equal)
            {
                CompareProps(nameof(MailServer.EnableSsl), obj);
                CompareProps(nameof(MailServer.Port), obj);
                CompareString(nameof(MailServer.ServerType), obj, options);
                CompareProps(nameof(MailServer.UseDefaultCredentials), obj);
                CompareString(nameof(MailServer.UserName), obj, options);
                CompareProps(nameof(MailServer.NoCredentialChange), obj);
                CompareString(nameof(MailServer.Name), obj, options);
            }

            return obj;
        }
    }
}
