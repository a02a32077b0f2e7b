/*
 * Fills a collection with one Credential per SMO credential on the server, leaving it empty for
 * servers older than version 9.0.
 */
using System;

namespace SelsaRen.Enforce.SqlServer
{
    public sealed class CredentialCollection : SqlObjectsBase<Credential>
    {
        #region Constructors

        internal CredentialCollection(Server s)
        {
            Parent = s;

            // Parent is set before this early return, so even an empty collection knows its
            // server.
            if (s.SmoServer.Information.Version < new Version(9, 0))
            {
                return;
            }

            foreach (Microsoft.SqlServer.Management.Smo.Credential c in s.SmoServer.Credentials)
            {
                Add(new Credential(c, s));
            }
        }

        #endregion

        #region Properties

        public  Server Parent
        {
            get;
        }

        #endregion

    }
}
