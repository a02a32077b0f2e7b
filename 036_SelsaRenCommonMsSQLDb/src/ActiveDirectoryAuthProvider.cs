/*
 * Supplies access tokens to SqlClient for Active Directory interactive sign-in. Each
 * AcquireTokenAsync call builds a new public client application from the stored client id and
 * optional redirect URI and hooks a serialized user token cache to it. It then tries a silent
 * acquisition for the first cached account and falls back to an interactive prompt. IsSupported
 * and the method check inside AcquireTokenAsync both limit it to ActiveDirectoryInteractive, and
 * any other method ends in InvalidOperationException.
 */
using Microsoft.Data.SqlClient;
using Microsoft.Identity.Client;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace SelsaRen.Common.MsSQL.Db
{
    public class ActiveDirectoryAuthProvider : SqlAuthenticationProvider
    {
        private readonly string m_clientId;
        private readonly string m_redirectUri;

        public ActiveDirectoryAuthProvider(string clientId, string redirectUri = null)
        {
            m_clientId = clientId;
            m_redirectUri = redirectUri;
        }

        public override async Task<SqlAuthenticationToken> AcquireTokenAsync(SqlAuthenticationParameters parameters)
        {
            var builder = PublicClientApplicationBuilder.Create(m_clientId);

            if (m_redirectUri != null)
            {
                builder = builder.WithRedirectUri(m_redirectUri);
            }

            var app = builder.Build();

            TokenCacheHelper.EnableSerialization(app.UserTokenCache);

            if (parameters.AuthenticationMethod == SqlAuthenticationMethod.ActiveDirectoryInteractive)
            {
                var accounts = await app.GetAccountsAsync();
                // A resource R becomes the one scope R/.default, and a resource that already ends
                // in /.default is used unchanged.
                string[] scopes = new string[] { parameters.Resource.EndsWith("/.default") ? parameters.Resource : parameters.Resource + "/.default" };
               
                AuthenticationResult result = null;
               
                try
                {
                    result = await app.AcquireTokenSilent(scopes, accounts.FirstOrDefault()).ExecuteAsync();
                } 
                catch
                {
                    // Any exception from the silent call leads here, for example when no account
                    // is cached, so the user is prompted.
                    result = await app.AcquireTokenInteractive(scopes).ExecuteAsync();
                }

                if (result != null)
                {
                    return new SqlAuthenticationToken(result.AccessToken, result.ExpiresOn);
                }
            }

            throw new InvalidOperationException();
        }

        public override bool IsSupported(SqlAuthenticationMethod authenticationMethod)
        {
            return authenticationMethod == SqlAuthenticationMethod.ActiveDirectoryInteractive;
        }
    }
}
