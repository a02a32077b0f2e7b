/*
 * Extension methods on Loader that fetch one top-level server member, chosen either by a name
 * string or by a ServerObjects value. The string overload converts the name to the enum and
 * delegates to the enum overload. The enum overload's switch maps each handled value to the
 * matching Loader property. The result is typed object, so callers cast it according to the member
 * they asked for.
 */
using System;

using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Mail;
namespace SelsaRen.Common.ServerLoader
{
    public static class LoaderMethods
    {

        public static object Get(this Loader Loader, string DesiredObject)
        {
            ServerObjects DesiredObjectEnum;
            // Parsing ignores case, so "databases" and "Databases" both select
            // ServerObjects.Databases. Enum.TryParse also accepts numeric strings: a number that
            // matches no named member parses successfully and then reaches the default branch of
            // the enum overload.
            var X = Enum.TryParse(DesiredObject, true, out DesiredObjectEnum);
            if (X)
            {
                // Any name that does not parse never reaches the switch and throws
                // InvalidOperationException instead.
                return Get(Loader, DesiredObjectEnum);
            }
            else
                throw new InvalidOperationException("Unknown object type !");
        }

        /// <summary>
        /// Retrieve all objects with the specified enum. Use (Enum)Value.GetType() to check
        /// for the return object type
        /// </summary>
        /// <param name="DesiredObject"></param>
        /// <returns></returns>
        public static object Get(this Loader Loader, ServerObjects DesiredObject)
        {
            // Each handled case returns the Loader property of the same name.
            switch (DesiredObject)
            {
                case ServerObjects.Audits:
                    return Loader.Audits;
                case ServerObjects.AvailabilityGroups:
                    return Loader.AvailabilityGroups;
                case ServerObjects.BackupDevices:
                    return Loader.BackupDevices;
                case ServerObjects.Collations:
                    return Loader.Collations;
                case ServerObjects.Configuration:
                    return Loader.Configuration;
                case ServerObjects.Credentials:
                    return Loader.Credentials;
                case ServerObjects.CryptographicProviders:
                    return Loader.CryptographicProviders;
                case ServerObjects.Databases:
                    return Loader.Databases;
                case ServerObjects.Endpoints:
                    return Loader.Endpoints;
                case ServerObjects.FullTextService:
                    return Loader.FullTextService;
                case ServerObjects.Information:
                    return Loader.Information;
                case ServerObjects.Jobs:
                    // Jobs hangs off JobServer, and the null-conditional yields null instead of
                    // throwing when there is no JobServer.
                    return Loader.JobServer?.Jobs;
                case ServerObjects.JobServer:
                    return Loader.JobServer;
                case ServerObjects.Languages:
                    return Loader.Languages;
                case ServerObjects.LinkedServers:
                    return Loader.LinkedServers;
                case ServerObjects.Logins:
                    return Loader.Logins;
                case ServerObjects.Mail:
                    return Loader.Mail;
                case ServerObjects.Roles:
                    return Loader.Roles;
                case ServerObjects.ServerAuditSpecifications:
                    return Loader.ServerAuditSpecifications;
                case ServerObjects.ServiceMasterKey:
                    return Loader.ServiceMasterKey;
                case ServerObjects.Settings:
                    return Loader.Settings;
                case ServerObjects.SystemDataTypes:
                    return Loader.SystemDataTypes;
                case ServerObjects.SystemMessages:
                    return Loader.SystemMessages;
                case ServerObjects.Triggers:
                    return Loader.Triggers;
                case ServerObjects.UserDefinedMessages:
                    return Loader.UserDefinedMessages;
                case ServerObjects.UserOptions:
                    return Loader.UserOptions;
                // Enum values without a case, including numeric values that match no name, end
                // here with NotImplementedException.
                default:
                    throw new NotImplementedException("There is no handler implemented for this object");
            }
        }
    }
}
