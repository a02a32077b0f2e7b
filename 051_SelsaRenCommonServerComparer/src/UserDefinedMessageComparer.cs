/*
 * Compares a user-defined message on two servers. It returns null when both are absent; otherwise
 * it returns a USERDEFINEDMESSAGE entry. On an Equal result, IsLogged, LanguageID, Severity and ID
 * go through CompareProps, and Text, Language and Name go through CompareString with the options.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class UserDefinedMessageComparer : BaseComparer<UserDefinedMessage>
    {
        public override ComparedObject CompareObjects(UserDefinedMessage master, UserDefinedMessage target, ComparisonOptions options)
        {
            if (master == null &&
                target == null)
                return null;

            ComparedObject obj = base.CompareObjects(master, target, options);
            obj.Type = ObjectType.USERDEFINEDMESSAGE;

            // A message present on one server only keeps the result set by base.CompareObjects and
            // skips all seven property checks.
            if (obj.Result == ComparisonResult.Equal)
            {
                CompareProps(nameof(UserDefinedMessage.IsLogged), obj);
                CompareProps(nameof(UserDefinedMessage.LanguageID), obj);
                CompareProps(nameof(UserDefinedMessage.Severity), obj);
                CompareString(nameof(UserDefinedMessage.Text), obj, options);
                CompareProps(nameof(UserDefinedMessage.ID), obj);
                CompareString(nameof(UserDefinedMessage.Language), obj, options);
                CompareString(nameof(UserDefinedMessage.Name), obj, options);
            }
            return obj;
        }
    }
}
