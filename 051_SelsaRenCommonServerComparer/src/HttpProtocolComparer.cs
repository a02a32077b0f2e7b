/*
 * Compares the HTTP protocol settings of an endpoint on two servers and tags the result
 * HTTPPROTOCOL. It returns null for a pair missing on both sides. It also returns null for a
 * system object on either side while IgnoreSystemObjects is set. Otherwise the property checks
 * follow only when the base comparison reports Equal.
 */
using System;
using SelsaRen.Common.Shared;
using SelsaRen.Common.ServerLoader;
namespace SelsaRen.Common.ServerComparer
{
    public class HttpProtocolComparer : BaseComparer<HttpProtocol>
    {
        public override ComparedObject CompareObjects(HttpProtocol master, HttpProtocol target, ComparisonOptions options)
        {
            if (master == null && target == null) return null;
            if (options.IgnoreSystemObjects)
            {
                if ((master != null && master.IsSystemObject) || (target != null && target.IsSystemObject))
                    return null;
            }
            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.HTTPPROTOCOL;
            if (result.Result == ComparisonResult.Equal)

            {
                CompareString("AuthenticationRealm", result, options);
                // ClearPort and SslPort are compared separately as integers, and the
                // authentication modes and port types through their own enum types.
                CompareProps<int>("ClearPort", result);
                CompareString("DefaultLogonDomain", result, options);
                CompareProps<HttpAuthenticationModes>("HttpAuthenticationModes", result);
                CompareProps<HttpPortTypes>("HttpPortTypes", result);
                CompareProps<bool>("IsCompressionEnabled", result);
                CompareProps<bool>("IsSystemObject", result);
                CompareProps<int>("SslPort", result);
                CompareString("WebSite", result, options);
                CompareString("WebSiteUrlPath", result, options);
                CompareString("Name", result, options);
            }
            return result;
        }
    }
}
