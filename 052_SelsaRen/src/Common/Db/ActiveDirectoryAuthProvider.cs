using System;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Identity.Client;

namespace SelsaRen.Common.Db
{
    /// <summary>
    /// Token provider for ActiveDirectoryInteractive sign-in only: a cached account is tried
    /// silently first, then the user is asked to sign in.
    /// </summary>
    public class ActiveDirectoryAuthProvider : SqlAuthenticationProvider
    {
        private readonly string m_clientId;
        private readonly Uri m_redirectUri;

        public ActiveDirectoryAuthProvider(string clientId, Uri redirectUri = null)
        {
            m_clientId = clientId;
            m_redirectUri = redirectUri;
        }

        public override async Task<SqlAuthenticationToken> AcquireTokenAsync(SqlAuthenticationParameters parameters)
        {
            var builder = PublicClientApplicationBuilder.Create(m_clientId);

            if (m_redirectUri != null)
            {
                builder = builder.WithRedirectUri(m_redirectUri.OriginalString);
            }

            var app = builder.Build();

            TokenCacheHelper.EnableSerialization(app.UserTokenCache);

            if (parameters.AuthenticationMethod == SqlAuthenticationMethod.ActiveDirectoryInteractive)
            {
                var accounts = await app.GetAccountsAsync();
                string[] scopes = new string[] { parameters.Resource.EndsWith("/.default") ? parameters.Resource : parameters.Resource + "/.default" };

                AuthenticationResult result;

                try
                {
                    result = await app.AcquireTokenSilent(scopes, accounts.FirstOrDefault()).ExecuteAsync();
                }
                catch
                {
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
