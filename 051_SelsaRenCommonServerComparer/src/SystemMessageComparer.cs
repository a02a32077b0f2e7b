/*
 * Compares a system message on two servers. It returns null when both are absent; otherwise it
 * returns a SYSTEMMESSAGE entry. On an Equal result, IsLogged, LanguageID, Severity and ID go
 * through CompareProps, and Text, Language and Name go through CompareString with the options.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class SystemMessageComparer : BaseComparer<SystemMessage>
    {
        public override ComparedObject CompareObjects(SystemMessage master, SystemMessage target, ComparisonOptions options)
        {
            // Returning null rather than an entry means a message missing from both servers
            // produces nothing.
            if (master == null &&
                target == null)
                return null;

            ComparedObject obj = base.CompareObjects(master, target, options);
            obj.Type = ObjectType.SYSTEMMESSAGE;

            if (obj.Result == ComparisonResult.Equal)
            {
                CompareProps(nameof(SystemMessage.IsLogged), obj);
                CompareProps(nameof(SystemMessage.LanguageID), obj);
                CompareProps(nameof(SystemMessage.Severity), obj);
                CompareString(nameof(SystemMessage.Text), obj, options);
                CompareProps(nameof(SystemMessage.ID), obj);
                CompareString(nameof(SystemMessage.Language), obj, options);
                CompareString(nameof(SystemMessage.Name), obj, options);
            }

            return obj;
        }
    }
}
