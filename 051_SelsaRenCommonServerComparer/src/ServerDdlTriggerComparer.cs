/*
 * Compares a server-level DDL trigger across two servers. It returns null when the trigger is
 * absent from both, or when IgnoreSystemObjects is set and either side is a system trigger;
 * otherwise the base comparison builds a SERVERDDLTRIGGER entry. On an Equal result, status flags,
 * dates and IDs go through CompareProps. The assembly, class, method, execution login and text
 * fields go through CompareString with the options, covering the full Text as well as its
 * TextHeader and TextBody.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class ServerDdlTriggerComparer : BaseComparer<ServerDdlTrigger>
    {
        public override ComparedObject CompareObjects(ServerDdlTrigger master, ServerDdlTrigger target, ComparisonOptions options)
        {
            if (master == null &&
                target == null)
                return null;

            if (options.IgnoreSystemObjects)
            {
                // If only one side is a system trigger, the pair is still dropped, so a trigger
                // that is a system object on one server only never appears as a difference.
                if ((master != null && master.IsSystemObject) ||
                    (target != null && target.IsSystemObject))
                {
                    return null;
                }
            }

            ComparedObject obj = base.CompareObjects(master, target, options);
            obj.Type = ObjectType.SERVERDDLTRIGGER;

            if (obj.Result == ComparisonResult.Equal)
            {
                CompareProps(nameof(ServerDdlTrigger.AnsiNullsStatus), obj);
                CompareString(nameof(ServerDdlTrigger.AssemblyName), obj, options);
                CompareProps(nameof(ServerDdlTrigger.BodyStartIndex), obj);
                CompareString(nameof(ServerDdlTrigger.ClassName), obj, options);
                CompareProps(nameof(ServerDdlTrigger.CreateDate), obj);
                CompareProps(nameof(ServerDdlTrigger.DateLastModified), obj);
                CompareProps(nameof(ServerDdlTrigger.ExecutionContext), obj);
                CompareString(nameof(ServerDdlTrigger.ExecutionContextLogin), obj, options);
                CompareProps(nameof(ServerDdlTrigger.ID), obj);
                CompareProps(nameof(ServerDdlTrigger.ImplementationType), obj);
                CompareProps(nameof(ServerDdlTrigger.IsEnabled), obj);
                CompareProps(nameof(ServerDdlTrigger.IsEncrypted), obj);
                // IsSystemObject is still compared, but when IgnoreSystemObjects is set, both
                // triggers that reach this point are non-system.
                CompareProps(nameof(ServerDdlTrigger.IsSystemObject), obj);
                CompareString(nameof(ServerDdlTrigger.MethodName), obj, options);
                CompareProps(nameof(ServerDdlTrigger.QuotedIdentifierStatus), obj);
                CompareString(nameof(ServerDdlTrigger.Text), obj, options);
                CompareString(nameof(ServerDdlTrigger.TextBody), obj, options);
                CompareString(nameof(ServerDdlTrigger.TextHeader), obj, options);
                CompareString(nameof(ServerDdlTrigger.Name), obj, options);
                CompareProps(nameof(ServerDdlTrigger.TextMode), obj);
            }

            return obj;
        }
    }
}
